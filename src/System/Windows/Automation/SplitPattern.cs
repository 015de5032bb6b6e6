using System.Security;
using System.Security.Permissions;
using MS.Internal.Automation;

namespace System.Windows.Automation
{    
    /// <summary>
    /// Provides access to a UI Automation control's Split pattern.
    /// </summary>
    public class SplitPattern : BasePattern     
    {
        /// <summary>
        /// Casts to ISplitInteropProvider when wrapped, so a mismatched target throws
        /// InvalidCastException here.
        /// </summary>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new SplitPattern(el,(System.Windows.Automation.InteropProvider.ISplitInteropProvider) target);
        }                        

        private SplitPattern(LogicalElement el, System.Windows.Automation.InteropProvider.ISplitInteropProvider target) : base(el, target) 
        {            
            _target = target;
        }

        /// <summary>
        /// SplitWindow
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public bool SplitWindow(SplitStyles splitStyle)
        {
            // Splitting changes the window layout, so this asserts Write permission. The
            // provider's bool result is returned as given.
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();        
            return _target.SplitWindow(splitStyle);
        }

        /// <summary>
        /// pattern
        /// </summary>
        public static readonly AutomationPattern             Pattern              = AutomationPattern.Register("Split");

        /// <summary>
        /// CanSplitHorizontallyProperty
        /// </summary>
        public static readonly AutomationProperty             CanSplitHorizontallyProperty    = AutomationProperty.Register("Split.CanSplitHorizontally");

        /// <summary>
        /// CanSplitVerticallyProperty
        /// </summary>
        public static readonly AutomationProperty             CanSplitVerticallyProperty      = AutomationProperty.Register("Split.CanSplitVertically");

        /// <summary>
        /// CanSplitHorizontally
        /// </summary>
        public  bool CanSplitHorizontally
        {
            get
            {
                // Read through the base property lookup, with no assert here. Unboxing throws if
                // the value is null.
                return (bool) GetPropertyValueUseDefault(CanSplitHorizontallyProperty);
            }
        }

        /// <summary>
        /// CanSplitVertically
        /// </summary>
        public  bool CanSplitVertically
        {
            get
            {
                // Both capability flags are separate lookups, so each can change between reads.
                return (bool) GetPropertyValueUseDefault(CanSplitVerticallyProperty);
            }
        }     

        /// <summary>
        /// Used only for calls that go straight to the provider. The capability flags come from the
        /// base lookup.
        /// </summary>
        private System.Windows.Automation.InteropProvider.ISplitInteropProvider _target;        

    }//End of class SplitPattern

}//End of namespace System.Windows.Automation
