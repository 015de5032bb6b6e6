using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a cell of a table.
    /// </summary>
    [ComVisible(true),
    Guid("c598425b-4e5c-47a4-9759-1b42a7724b16"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITableItemInteropProvider
    {
        /// <summary>The headers of the cell's row.</summary>
        IRawElementProviderSimple[] GetRowHeaders();

        /// <summary>The headers of the cell's column.</summary>
        IRawElementProviderSimple[] GetColumnHeaders();
    }
}
