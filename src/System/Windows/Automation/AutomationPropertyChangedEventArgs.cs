using System;


namespace System.Windows.Automation
{
    /// <summary>
    /// This is the data that passed to the delegate when 
    /// AutomationPropertyChangedEvent was raised.
    /// </summary>
    [Serializable]
    public sealed class AutomationPropertyChangedEventArgs : AutomationEventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructs a new AutomationPropertyChangedEventArgs.
        /// </summary>
        /// <param name="property">The id of the Property that has changed.</param>
        /// <param name="oldValue">Value valid for property prior to the change.</param>
        /// <param name="newValue">Value valid for property after the change.</param>
        public AutomationPropertyChangedEventArgs(AutomationProperty property, object oldValue, object newValue) : base(LogicalElement.AutomationPropertyChangedEvent)
        {
                // The base call fixes Event to AutomationPropertyChangedEvent whatever the
                // property is. The values are neither copied nor checked against the property, and
                // null is allowed. Because the class is [Serializable], the args can be serialized
                // only if both values are serializable.
                _oldValue = oldValue;
                _newValue = newValue;
                _property = property;
        }

        #endregion

        #region Accessors

        /// <summary>
        /// The AutomationProperty identifier for the Property that changed and generated this event.
        /// </summary>
        public AutomationProperty Property
        {
            get
            {
                return _property;
            }
        }

        /// <summary>
        /// The value of the property prior to the change generating this event.
        /// </summary>
        public object OldValue
        {
            get
            {
                return _oldValue;
            }
        }

        /// <summary>
        /// The value of the property post the change generating this event.
        /// </summary>
        public object NewValue
        {
            get
            {
                return _newValue;
            }
        }
        #endregion

        #region Implementation

        private AutomationProperty _property;
        private object _oldValue;
        private object _newValue;

        #endregion
    }
}
