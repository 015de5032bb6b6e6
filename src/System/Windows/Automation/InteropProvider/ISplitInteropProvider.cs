using System;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation;
using System.Runtime.InteropServices;
using System.Windows;

namespace System.Windows.Automation.InteropProvider
{
	//
	// Provider interface for a UI component that supports split.
	// This interface is used as a private interface between UI Automation
	// providers and core UI Automation, and is not for public use.
	//
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISplitInteropProvider"]/*' />
    [
    ComVisible(true),
    Guid("2a06065a-2fe3-4f93-a7bc-8459699e8c69"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
    public interface ISplitInteropProvider
	{
		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISplitInteropProvider.SplitWindow"]/*' />
		bool SplitWindow(SplitStyles splitStyle);

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISplitInteropProvider.CanSplitHorizontally"]/*' />
		bool CanSplitHorizontally { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISplitInteropProvider.CanSplitVertically"]/*' />
		bool CanSplitVertically { get; }
	}
}
