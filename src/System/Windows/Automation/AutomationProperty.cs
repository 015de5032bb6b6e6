using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Identifies a property.
    /// </summary>
    [Serializable]
    public class AutomationProperty : AutomationIdentifier
    {
        /// <summary>
        /// Register must pass this same 'P'; the other identifier kinds use C, E, T, A and U.
        /// </summary>
        internal AutomationProperty(string programmaticName) : base('P', programmaticName)
        {
        }

        public static AutomationProperty Register(string programmaticName)
        {
            return (AutomationProperty)AutomationIdentifier.Register('P', programmaticName, delegate { return new AutomationProperty(programmaticName); });
        }
    }
}
