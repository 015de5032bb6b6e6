using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Identifies a event.
    /// </summary>
    [Serializable]
    public class AutomationEvent : AutomationIdentifier
    {
        /// <summary>
        /// Register must pass this same 'E'; the other identifier kinds use C, T, P, A and U.
        /// </summary>
        internal AutomationEvent(string programmaticName) : base('E', programmaticName)
        {
        }

        public static AutomationEvent Register(string programmaticName)
        {
            return (AutomationEvent)AutomationIdentifier.Register('E', programmaticName, delegate { return new AutomationEvent(programmaticName); });
        }
    }
}
