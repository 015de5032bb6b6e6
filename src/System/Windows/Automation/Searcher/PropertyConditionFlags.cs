using System;

namespace System.Windows.Automation.Searcher
{
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="PropertyConditionFlags"]/*' />
	[FlagsAttribute]
    public enum PropertyConditionFlags
	{
        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="PropertyConditionFlags.IgnoreCase"]/*' />
		IgnoreCase = 0x0001
	}
}
