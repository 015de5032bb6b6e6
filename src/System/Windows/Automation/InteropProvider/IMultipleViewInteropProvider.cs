using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a control that shows its content in several views.
    /// </summary>
    [ComVisible(true),
    Guid("6bb0ab0d-5f51-4b2f-a34e-85c6de689ba4"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMultipleViewInteropProvider
    {
        /// <summary>The current view.</summary>
        int CurrentView { get; }

        /// <summary>The ids of the views the control supports.</summary>
        int[] GetSupportedViews();
    }
}
