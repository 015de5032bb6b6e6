using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for an element that docks in its container.
    /// </summary>
    [ComVisible(true),
    Guid("3c3f7cbe-31dd-4308-88c6-b70943ca01a5"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDockInteropProvider
    {
        /// <summary>Docks the element at a position.</summary>
        bool SetDockStyle(DockPosition dockPosition);
    }
}
