using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for an item of a selection container.
    /// </summary>
    [ComVisible(true),
    Guid("0b3bd04c-871a-4fee-aff1-9b6e60a14afa"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISelectionItemInteropProvider
    {
        /// <summary>Whether the item is selected.</summary>
        bool IsSelected { get; }

        /// <summary>The container of the item.</summary>
        IRawElementProviderSimple SelectionContainer { get; }
    }
}
