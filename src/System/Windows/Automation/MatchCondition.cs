using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Condition tested against during the generation of a control pattern.
    /// </summary>
    [Serializable]
    public struct MatchCondition
    {
        #region Constructors

        /// <summary>
        /// Constructs a new MatchCondition based on value-based equlity.
        /// </summary>
        /// <param name="property">The AutomationPatternId param of GetPattern.</param>
        /// <param name="val">A value which is valid for property.</param>
        public MatchCondition(AutomationProperty property, object val)
        {
            // Nothing checks that val is valid for property or that either is non-null; both are
            // stored as given.
            _property = property;
            _val = val;
        }

        #endregion

        #region Accessors
        /// <summary>
        /// The AutomationPropertyId that identifies the Property this condition targets.
        /// </summary>
        public AutomationProperty Property
        {
            get
            {
                return _property;
            }

            // This is a struct, so setting Property or Value on a copy, such as one read from an
            // array or another property, leaves the original unchanged.
            set
            {
                _property = value;
            }
        }

        /// <summary>
        /// An instance of the value this condition is tested against.
        /// </summary>
        public object Value
        {
            get
            {
                return _val;
            }

            set
            {
                _val = value;
            }
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Instance of the value for this condition.
        /// </summary>
        private object _val;

        /// <summary>
        /// Identifier for the AutomationProperty this condition is testing for.
        /// </summary>
        private AutomationProperty _property;
        #endregion
    }
}
