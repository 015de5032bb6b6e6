using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a container whose items can be selected.
    /// </summary>
    [ComVisible(true),
    Guid("9128bb68-36af-4b25-acb3-6262d5deea63"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISelectionInteropProvider
    {
        /// <summary>The selected items, as element providers.</summary>
        IEnumerable Selection { get; }

        /// <summary>Whether more than one item can be selected.</summary>
        bool SupportsMultipleSelection { get; }

        /// <summary>Whether one item at least must stay selected.</summary>
        bool AtLeastOneSelectionRequired { get; }
    }
}
