using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="NavigateDirection"]/*' />
    public enum NavigateDirection
    {
        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="NavigateDirection.Parent"]/*' />
        Parent = 0,

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="NavigateDirection.NextSibling"]/*' />
        NextSibling,

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="NavigateDirection.PreviousSibling"]/*' />
        PreviousSibling,

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="NavigateDirection.FirstChild"]/*' />
        FirstChild,

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="NavigateDirection.LastChild"]/*' />
        LastChild
    }
}
