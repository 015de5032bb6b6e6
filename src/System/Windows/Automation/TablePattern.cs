using System.Security.Permissions;
using MS.Internal.Automation;

namespace System.Windows.Automation
{
    /// <summary>
    /// TablePattern - a grid with row and column headers
    /// </summary>
    public class TablePattern : GridPattern
    {
        /// <summary>
        /// Pattern of a grid with headers.
        /// </summary>
        public static new readonly AutomationPattern Pattern = AutomationPattern.Register("Table");

        /// <summary>
        /// Property - the row headers
        /// </summary>
        public static readonly AutomationProperty RowHeadersProperty
                                = AutomationProperty.Register("Table.RowHeaders");

        /// <summary>
        /// Property - the column headers
        /// </summary>
        public static readonly AutomationProperty ColumnHeadersProperty
                                = AutomationProperty.Register("Table.ColumnHeaders");

        /// <summary>
        /// Property - whether the table is read by rows or by columns
        /// </summary>
        public static readonly AutomationProperty RowOrColumnMajorProperty
                                = AutomationProperty.Register("Table.RowOrColumnMajor");

        // Constructors
        private TablePattern(LogicalElement el, TablePatternProviderSideWrapper target)
                                : base( el, target )
        {
        }

        /// <summary>
        /// Returns the row headers.
        /// </summary>
        public LogicalElement[] GetRowHeaders()
        {
            return (LogicalElement[])GetPropertyValueUseDefault(RowHeadersProperty);
        }

        /// <summary>
        /// Returns the column headers.
        /// </summary>
        public LogicalElement[] GetColumnHeaders()
        {
            return (LogicalElement[])GetPropertyValueUseDefault(ColumnHeadersProperty);
        }

        /// <summary>
        /// Property: RowOrColumnMajor
        /// </summary>
        public RowOrColumnMajor RowOrColumnMajor
        {
            get { return (RowOrColumnMajor)GetPropertyValueUseDefault(RowOrColumnMajorProperty); }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static new object Wrap(LogicalElement el, object target)
        {
            return new TablePattern(el, (TablePatternProviderSideWrapper)target);
        }
    }
}
