using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a container of cells in rows and columns.
    /// </summary>
    [ComVisible(true),
    Guid("0d9d43d2-a783-4995-8dea-d69509207952"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGridInteropProvider
    {
        /// <summary>The cell at a row and a column.</summary>
        IRawElementProviderSimple GetCell(int row, int column);

        /// <summary>The number of rows.</summary>
        int RowCount { get; }

        /// <summary>The number of columns.</summary>
        int ColumnCount { get; }
    }
}
