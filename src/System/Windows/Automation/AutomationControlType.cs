using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Identifies a control type.
    /// </summary>
    [Serializable]
    public class AutomationControlType : AutomationIdentifier
    {
        /// <summary>
        /// Register must pass this same 'C'; the other identifier kinds use E, T, P, A and U.
        /// </summary>
        internal AutomationControlType(string programmaticName) : base('C', programmaticName)
        {
        }

        public static AutomationControlType Register(string programmaticName)
        {
            return (AutomationControlType)AutomationIdentifier.Register('C', programmaticName, delegate { return new AutomationControlType(programmaticName); });
        }
    }
}
