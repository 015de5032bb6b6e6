using System.Security.Permissions;
using MS.Internal.Automation;
using UmsProvider = System.Windows.Automation.InteropProvider;

namespace System.Windows.Automation
{
    /// <summary>
    /// MultipleViewPattern - a control that shows its content in several views
    /// </summary>
    public class MultipleViewPattern : BasePattern
    {
        /// <summary>
        /// Pattern of a control with several views.
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("MultipleView");

        /// <summary>
        /// Property - the current view
        /// </summary>
        public static readonly AutomationProperty CurrentViewProperty
                                = AutomationProperty.Register("MultipleView.CurrentView");

        /// <summary>
        /// Property - the views the control supports
        /// </summary>
        public static readonly AutomationProperty SupportedViewsProperty
                                = AutomationProperty.Register("MultipleView.SupportedViews");

        private UmsProvider.IMultipleViewInteropProvider _target;

        // Constructors
        private MultipleViewPattern(LogicalElement el, UmsProvider.IMultipleViewInteropProvider target)
                                : base( el, target )
        {
            _target = target;
        }

        /// <summary>
        /// Property: CurrentView
        /// </summary>
        public int CurrentView
        {
            get { return (int)GetPropertyValueUseDefault(CurrentViewProperty); }
        }

        /// <summary>
        /// Returns the ids of the supported views.
        /// </summary>
        public int[] GetSupportedViews()
        {
            return (int[])GetPropertyValueUseDefault(SupportedViewsProperty);
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new MultipleViewPattern(el, (UmsProvider.IMultipleViewInteropProvider)target);
        }
    }
}
