using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a grid with row and column headers.
    /// </summary>
    [ComVisible(true),
    Guid("b00cc6fc-e696-4183-9d15-4f96ebf1fb24"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITableInteropProvider : IGridInteropProvider
    {
        /// <summary>The row headers.</summary>
        IRawElementProviderSimple[] GetRowHeaders();

        /// <summary>The column headers.</summary>
        IRawElementProviderSimple[] GetColumnHeaders();

        /// <summary>Whether the table is read by rows or by columns.</summary>
        RowOrColumnMajor RowOrColumnMajor { get; }
    }
}
