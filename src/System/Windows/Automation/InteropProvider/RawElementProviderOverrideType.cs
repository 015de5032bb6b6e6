using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="RawElementProviderOverrideType"]/*' />
    public enum RawElementProviderOverrideType
    {
        /// <remarks/>
        OverrideProvider,
        /// <remarks/>
        NonClientAreaProvider
    }
}
