using System;
using System.Security;
using System.Security.Permissions;
using MS.Internal.Automation;

namespace System.Windows.Automation
{
    /// <summary>
    /// SortInformation structure
    /// </summary>
	[Serializable]
    public struct SortInformation 
    {
        /// <summary>
        /// SortInformation Constructor
        /// </summary>
        public SortInformation(int key, bool ascending)
        {
            // Fields are set only here and have no setters, so a SortInformation is fixed once
            // built. A default instance has Key 0 and Ascending false.
            _key = key;
            _ascending = ascending;
        }

        /// <summary>
        /// Key
        /// </summary>
        public int Key
        {
            get
            {
                return _key;
            }
        }

        /// <summary>
        /// Ascending
        /// </summary>
        public bool Ascending
        {
            get
            {
                return _ascending;
            }
        }

        private int _key;
        private bool _ascending;
    }

    /// <summary>
    /// Provides access to a UI Automation control's Sort pattern.
    /// </summary>
    public class SortPattern : BasePattern     
    {
        /// <summary>
        /// Casts to ISortInteropProvider here, so a target that does not implement it fails with
        /// InvalidCastException when wrapped, not on the first call.
        /// </summary>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new SortPattern(el,(System.Windows.Automation.InteropProvider.ISortInteropProvider) target);
        }                

        private SortPattern(LogicalElement el, System.Windows.Automation.InteropProvider.ISortInteropProvider target) : base(el, target) 
        {            
            _target = target;
        }
        
        /// <summary>
        /// Gets the name of the item at the specified level of the current sort order.
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public string GetKeyName(int key)
        {
            // Asserts Read permission for the remote call so it passes even when callers further
            // up the stack lack it. The assert holds until this method returns.
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Read).Assert();
            return _target.GetKeyName(key);
        }

        /// <summary>
        /// Sets the specified new sort order.
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public bool Sort(SortInformation[] newOrder)
        {
            // Sort changes the control's order, so it asserts Write rather than Read. newOrder is
            // passed on unchanged; null or empty arrays are left to the provider.
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.Sort(newOrder);
        }

        /// <summary>
        /// GetKeys
        /// </summary>
        public int[] GetKeys()
        {
            // Reads go through the base property lookup rather than the provider, so no permission
            // is asserted here. The cast expects the stored value to be an int[].
            return (int[]) GetPropertyValueUseDefault(KeysProperty);
        }

        /// <summary>
        /// GetOrder
        /// </summary>
        public SortInformation[] GetOrder()
        {
            // A stored value that is not a SortInformation[] throws InvalidCastException here.
            return (SortInformation[])GetPropertyValueUseDefault(OrderProperty);
        }


        /// <summary>
        /// Depth
        /// </summary>
        public int Depth
        {
            get
            {
                // Unboxing to int throws if the lookup yields null or a value of another type.
                return (int) GetPropertyValueUseDefault(DepthProperty);
            }
        }

        /// <summary>
        /// MaintainsSortOrder
        /// </summary>
        public bool MaintainsSortOrder
        {
            get
            {
                // Unboxing to bool throws if the lookup yields null.
                return (bool) GetPropertyValueUseDefault(MaintainsSortOrderProperty);
            }
        }

        /// <summary>
        /// pattern
        /// </summary>
        public static readonly AutomationPattern             Pattern = AutomationPattern.Register("Sort");

        /// <summary>
        /// KeysProperty
        /// </summary>
        public static readonly AutomationProperty KeysProperty                  = AutomationProperty.Register("Sort.Keys");

        /// <summary>
        /// OrderProperty
        /// </summary>
        public static readonly AutomationProperty           OrderProperty       = AutomationProperty.Register("Sort.Order");

        /// <summary>
        /// DepthProperty
        /// </summary>
        public static readonly AutomationProperty           DepthProperty       = AutomationProperty.Register("Sort.Depth");

        /// <summary>
        /// MaintainsSortOrderProperty
        /// </summary>
        public static readonly AutomationProperty           MaintainsSortOrderProperty  = AutomationProperty.Register("Sort.MaintainsSortOrder");
         
        /// <summary>
        /// Kept so the Read and Write calls can reach the provider directly. Property reads use the
        /// base lookup instead.
        /// </summary>
        private System.Windows.Automation.InteropProvider.ISortInteropProvider _target;

    }//End of class SortPattern
}//End of namespace System.Windows.Automation
