using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;
using System.Windows;
using MS.Internal.Automation;

namespace System.Windows.Automation
{
    /// <summary>
    ///     Represents a UI Automation element that can zoom content
    /// </summary>
    public class ZoomPattern : BasePattern
    {
        /// <summary>
        /// Typed view of the provider passed to the base class.
        /// </summary>
        IZoomInteropProvider _target;

        /// <summary>
        /// Private; instances are made only through Wrap.
        /// </summary>
        private ZoomPattern(LogicalElement el, IZoomInteropProvider target) : base(el, target) {_target = target;}

        #region Methods
        /// <summary>
        ///     Zooms the viewport of the control to the specified zoom level
        /// </summary>
        /// <param name="percent">The zoom percentage</param>
        /// <returns>True if control was successfully zoomed, otherwise false</returns>
        public bool SetZoomPercent(float percent)
        {
            // The percent is not checked against MinimumPercent or MaximumPercent here; the
            // provider decides and returns false to refuse.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.SetZoomPercent(percent);
        }

        /// <summary>
        ///     Returns the set of supported zoom levels
        /// </summary>
        /// <returns>An array of zoom levels</returns>
        public float[] GetLimitedSupportedPercents()
        {
            // Read as a property value even though it is exposed as a method; the result may be
            // null, and the cast to float[] needs the stored value to be a float array.
            return (float[])GetPropertyValueUseDefault(LimitedSupportedPercentsProperty);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Identifies the <see cref="CurrentPercent"/> property
        /// </summary>
        public static readonly AutomationProperty CurrentPercentProperty = AutomationProperty.Register("Zoom.CurrentPercent");
        /// <summary>
        /// Identifies the <see cref="MinimumPercent"/> property
        /// </summary>
        public static readonly AutomationProperty MinimumPercentProperty = AutomationProperty.Register("Zoom.MinimumPercent");
        /// <summary>
        /// Identifies the <see cref="MaximumPercent"/> property
        /// </summary>
        public static readonly AutomationProperty MaximumPercentProperty = AutomationProperty.Register("Zoom.MaximumPercent");
        /// <summary>
        /// Identifies the <see cref="LimitedSupportedPercentsProperty"/> property
        /// </summary>
        public static readonly AutomationProperty LimitedSupportedPercentsProperty = AutomationProperty.Register("Zoom.LimitedSupportedPercents");

        /// <summary>
        /// Current level of zoom
        /// </summary>
        public float CurrentPercent
        {
            // Unboxed to float, so the stored value must be a boxed float, not a double or an int.
            get {return (float)GetPropertyValueUseDefault(CurrentPercentProperty);}
        }

        /// <summary>
        /// Minimum possible level of zoom
        /// </summary>
        public float MinimumPercent
        {
            get {return (float)GetPropertyValueUseDefault(MinimumPercentProperty);}
        }

        /// <summary>
        /// Maximum possible level of zoom
        /// </summary>
        public float MaximumPercent
        {
            get {return (float)GetPropertyValueUseDefault(MaximumPercentProperty);}
        }
        #endregion

        #region Pattern Info Boilerplate

        /// <summary>
        /// Identifies this pattern (<see cref="AutomationPattern"/>)
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("Zoom");
        
        /// <summary>
        /// The cast fails with InvalidCastException if the target does not implement
        /// IZoomInteropProvider.
        /// </summary>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new ZoomPattern(el, (IZoomInteropProvider)target);
        }
        #endregion
    }
}
