using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// The root of a fragment of provider elements: finds the element at a point and the focused element.
    /// </summary>
    [ComVisible(true),
    Guid("1c026693-f6ff-4ee1-b578-11e6a9a90d27"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRawElementProviderFragmentRoot : IRawElementProviderFragment
    {
        /// <summary>The element at a point in screen coordinates.</summary>
        IRawElementProviderSimple ElementProviderFromPoint(double x, double y);

        /// <summary>The element of this fragment that has the focus.</summary>
        IRawElementProviderSimple GetFocus();
    }
}
