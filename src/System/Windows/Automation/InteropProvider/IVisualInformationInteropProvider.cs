using System;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
	//
	// This interface is used for objects that can provide their own visualization in XML
	// This interface is used as a private interface between UI Automation
	// providers and core UI Automation, and is not for public use.
	//
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IVisualInformationInteropProvider"]/*' />
    [
    ComVisible(true),
    Guid("f590307b-2f1e-4855-98da-0ee2511f417c"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
    public interface IVisualInformationInteropProvider
	{
		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IVisualInformationInteropProvider.Information"]/*' />
		string Information { get; }
	}
}
