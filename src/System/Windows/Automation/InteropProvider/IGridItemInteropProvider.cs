using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a cell of a grid.
    /// </summary>
    [ComVisible(true),
    Guid("deb0a7e0-2f7b-4b0e-9bd8-4568093b3e51"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGridItemInteropProvider
    {
        /// <summary>The zero-based row.</summary>
        int Row { get; }

        /// <summary>The zero-based column.</summary>
        int Column { get; }

        /// <summary>The number of rows the cell spans.</summary>
        int RowSpan { get; }

        /// <summary>The number of columns the cell spans.</summary>
        int ColumnSpan { get; }

        /// <summary>The grid that holds the cell.</summary>
        IRawElementProviderSimple ContainingGrid { get; }
    }
}
