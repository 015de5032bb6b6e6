using System.Security.Permissions;
using MS.Internal.Automation;
using UmsProvider = System.Windows.Automation.InteropProvider;

namespace System.Windows.Automation
{
    /// <summary>
    /// SelectionItemPattern - an item of a container whose items can be selected
    /// </summary>
    public class SelectionItemPattern : BasePattern
    {
        /// <summary>
        /// Pattern of an item that can be selected.
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("SelectionItem");

        /// <summary>
        /// Property - whether the item is selected
        /// </summary>
        public static readonly AutomationProperty IsSelectedProperty
                                = AutomationProperty.Register("SelectionItem.IsSelected");

        /// <summary>
        /// Property - the container of the item
        /// </summary>
        public static readonly AutomationProperty SelectionContainerProperty
                                = AutomationProperty.Register("SelectionItem.SelectionContainer");

        private UmsProvider.ISelectionItemInteropProvider _target;

        // Constructors
        private SelectionItemPattern(LogicalElement el, UmsProvider.ISelectionItemInteropProvider target)
                                : base( el, target )
        {
            _target = target;
        }

        /// <summary>
        /// Property: IsSelected
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetPropertyValueUseDefault(IsSelectedProperty); }
        }

        /// <summary>
        /// Property: SelectionContainer
        /// </summary>
        public LogicalElement SelectionContainer
        {
            get { return (LogicalElement)GetPropertyValueUseDefault(SelectionContainerProperty); }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new SelectionItemPattern(el, (UmsProvider.ISelectionItemInteropProvider)target);
        }
    }
}
