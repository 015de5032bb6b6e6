/*
 * Wraps a visual-information provider for a logical element and exposes its one string property.
 * Wrap casts the untyped target and hands it, with the element, to the private constructor, which
 * passes both to BasePattern. Information is read through the inherited
 * GetPropertyValueUseDefault, keyed by the registered InformationProperty, and not through the
 * stored provider.
 */
using System.Security;
using System.Security.Permissions;

using MS.Internal.Automation;

namespace System.Windows.Automation
{
    /// <summary>
    /// Provides access to a UI Automation control's VisualInformation pattern.
    /// </summary>
    public class VisualInformationPattern : BasePattern
    {
        internal static object Wrap(LogicalElement el, object target)
        {
            // The cast throws InvalidCastException if target is a non-null object of another type.
            return new VisualInformationPattern(el, (System.Windows.Automation.InteropProvider.IVisualInformationInteropProvider) target);
        }

        private VisualInformationPattern(LogicalElement el, System.Windows.Automation.InteropProvider.IVisualInformationInteropProvider target)
            : base(el, target)
        {
            _target = target;
        }

        /// <summary>
        /// pattern
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("VisualInformation");

        /// <summary>
        /// InformationProperty
        /// </summary>
        public static readonly AutomationProperty InformationProperty = AutomationProperty.Register("VisualInformation.Information");

        /// <summary>
        /// Information
        /// </summary>
        public string Information
        {
            get
            {
                // The cast throws if the returned value is not a string; a null value comes back
                // as null.
                return (string)GetPropertyValueUseDefault(InformationProperty);
            }
        }

        private System.Windows.Automation.InteropProvider.IVisualInformationInteropProvider _target;
    }//End of class VisualInformationPattern
}//End of namespace System.Windows.Automation
