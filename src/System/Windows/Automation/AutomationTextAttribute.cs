using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Identifies a text attribute.
    /// </summary>
    [Serializable]
    public class AutomationTextAttribute : AutomationIdentifier
    {
        /// <summary>
        /// Register must pass this same 'A'; the other identifier kinds use C, E, T, P and U.
        /// </summary>
        internal AutomationTextAttribute(string programmaticName) : base('A', programmaticName)
        {
        }

        public static AutomationTextAttribute Register(string programmaticName)
        {
            return (AutomationTextAttribute)AutomationIdentifier.Register('A', programmaticName, delegate { return new AutomationTextAttribute(programmaticName); });
        }
    }
}
