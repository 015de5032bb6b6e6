using System;
using System.Windows.Automation;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
	//
	// Provider interface for a UI component that supports zoom.
	// This interface is used as a private interface between UI Automation
	// providers and core UI Automation, and is not for public use.
	//
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider"]/*' />
	[
    ComVisible(true),
    Guid("3eb8e8f4-d884-4fbd-993e-b34f9d485318"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
    public interface IZoomInteropProvider
	{
	    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider.SetZoomPercent"]/*' />
	    bool SetZoomPercent(float percent);

	    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider.CurrentPercent"]/*' />
	    float CurrentPercent { get; }

	    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider.MinimumPercent"]/*' />
	    float MinimumPercent { get; }

	    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider.MaximumPercent"]/*' />
	    float MaximumPercent { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider.GetLimitedSupportedPercents"]/*' />
	    float[] GetLimitedSupportedPercents();
	}
}
