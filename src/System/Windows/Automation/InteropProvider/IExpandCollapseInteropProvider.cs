using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a control that expands and collapses its children.
    /// </summary>
    [ComVisible(true),
    Guid("ec550e96-2d59-42c9-bcfa-133ff1ee0a61"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExpandCollapseInteropProvider
    {
        /// <summary>Shows the children.</summary>
        bool Expand();

        /// <summary>Hides the children.</summary>
        bool Collapse();

        /// <summary>The expand or collapse state.</summary>
        ExpandCollapseState State { get; }
    }
}
