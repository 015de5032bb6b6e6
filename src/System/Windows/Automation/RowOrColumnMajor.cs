namespace System.Windows.Automation
{
    /// <summary>
    /// Whether the cells in a table are first laid out by row or column.  If cells are not laid out in either form, this is Indeterminate.
    /// </summary>
    public enum RowOrColumnMajor
    {
        /// <summary>The cells in a table are first laid out by row.</summary>
        RowMajor,
        /// <summary>The cells in a table are first laid out by column.</summary>
        ColumnMajor,
        /// <summary>It is unknown whether cells in a table are first laid out by row or column.</summary>
        Indeterminate,
    }
}
