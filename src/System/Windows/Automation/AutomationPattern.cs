using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Identifies a control pattern.
    /// </summary>
    [Serializable]
    public class AutomationPattern : AutomationIdentifier
    {
        /// <summary>
        /// Register must pass this same 'T'; the other identifier kinds use C, E, P, A and U.
        /// </summary>
        internal AutomationPattern(string programmaticName) : base('T', programmaticName)
        {
        }

        public static AutomationPattern Register(string programmaticName)
        {
            return (AutomationPattern)AutomationIdentifier.Register('T', programmaticName, delegate { return new AutomationPattern(programmaticName); });
        }
    }
}
