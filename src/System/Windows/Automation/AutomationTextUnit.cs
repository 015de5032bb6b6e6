using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Identifies a text unit.
    /// </summary>
    [Serializable]
    public class AutomationTextUnit : AutomationIdentifier
    {
        /// <summary>
        /// Register must pass this same 'U'; the other identifier kinds use C, E, T, P and A.
        /// </summary>
        internal AutomationTextUnit(string programmaticName) : base('U', programmaticName)
        {
        }

        public static AutomationTextUnit Register(string programmaticName)
        {
            return (AutomationTextUnit)AutomationIdentifier.Register('U', programmaticName, delegate { return new AutomationTextUnit(programmaticName); });
        }
    }
}
