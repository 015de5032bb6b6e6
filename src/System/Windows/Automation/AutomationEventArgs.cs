using System;


namespace System.Windows.Automation
{
    /// <summary>
    /// Class used by all AutomationEvents.
    /// </summary>
    [Serializable]
    public class AutomationEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Constructs a new AutomationEventArgs.
        /// </summary>
        /// <param name="eventId">The id identifying the AutomationEvent this class carries data for.</param>
        public AutomationEventArgs(AutomationEvent eventId)
        {
            // The id is stored as given without a null check. There is no setter, so Event never
            // changes after construction.
            _event = eventId;
        }

        #endregion

        #region Accessors


        /// <summary>
        /// The AutomationEvent that the subclass references in its constructor.
        /// </summary>
        public AutomationEvent Event
        {
            get
            {
                return _event;
            }
        }
        #endregion

        #region Implementation

        private AutomationEvent _event;

        #endregion
    }
}
