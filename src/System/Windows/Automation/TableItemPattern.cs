using System.Security;
using System.Security.Permissions;
using MS.Internal.Automation;

namespace System.Windows.Automation
{
    /// <summary>
    /// Provides access to a UI Automation control's TableItem pattern.
    /// </summary>

    public class TableItemPattern : BasePattern     
    {
        /// <summary>
        /// Casts to ITableItemInteropProvider when wrapped, so a mismatched target throws
        /// InvalidCastException here.
        /// </summary>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new TableItemPattern(el, (System.Windows.Automation.InteropProvider.ITableItemInteropProvider) target);
        }                        

        private TableItemPattern(LogicalElement el, System.Windows.Automation.InteropProvider.ITableItemInteropProvider target) : base(el, target) 
        {      
            _target = target;
        }

        /// <summary>
        /// Gets the collection of row headers associated with the current table cell.
        /// </summary>
        public LogicalElement[] GetRowHeaders()
        {
            // Header lists come from the base property lookup, not a provider call. A null value
            // passes through the reference cast as null.
            return (LogicalElement[]) GetPropertyValueUseDefault(RowHeadersProperty);
        }

        /// <summary>
        /// Gets the collection of column headers associated with the current table cell.
        /// </summary>
        public LogicalElement[] GetColumnHeaders()
        {
            // Same path as GetRowHeaders. The caller must handle a null or empty array.
            return (LogicalElement[]) GetPropertyValueUseDefault(ColumnHeadersProperty);
        }

        private System.Windows.Automation.InteropProvider.ITableItemInteropProvider _target;

        /// <summary>
        /// pattern
        /// </summary>
        public static readonly AutomationPattern             Pattern = AutomationPattern.Register("TableItem");

        /// <summary>
        /// RowHeadersProperty
        /// </summary>
        public static readonly AutomationProperty                RowHeadersProperty    = AutomationProperty.Register("TableItem.RowHeaders");

        /// <summary>
        /// ColumnHeadersProperty
        /// </summary>
        public static readonly AutomationProperty                ColumnHeadersProperty = AutomationProperty.Register("TableItem.ColumnHeaders");


    }//End of class TableItemPattern
}//End of namespace System.Windows.Automation
