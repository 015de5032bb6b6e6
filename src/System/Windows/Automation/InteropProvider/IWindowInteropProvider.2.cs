using System;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
    //
    // Provider interface for a control that supports Window state operations.
    // This interface is used as a private interface between UI Automation
    // providers and core UI Automation, and is not for public use.
    //
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider"]/*' />
    [
    ComVisible(true),
    Guid("987df77b-db06-4d77-8f8a-86a9c3bb90b9"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
    public interface IWindowInteropProvider
	{
		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.SetVisualState"]/*' />
		bool SetVisualState(WindowVisualState state);

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Close"]/*' />
		void Close();

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.WaitForInputIdle"]/*' />
		bool WaitForInputIdle(int milliseconds);
        
		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Maximizable"]/*' />
		bool Maximizable { get; }

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Minimizable"]/*' />
		bool Minimizable { get; }

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Moveable"]/*' />
		bool Moveable { get; }

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Resizable"]/*' />
		bool Resizable { get; }

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.IsModal"]/*' />
		bool IsModal { get; }

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.VisualState"]/*' />
		WindowVisualState VisualState { get; }

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.InteractionState"]/*' />
		WindowInteractionState InteractionState { get; }

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.IsTopMost"]/*' />
		bool IsTopMost { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.MoveTo(double, double)"]/*' />
        bool MoveTo(double x, double y);

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Resize(double, double)"]/*' />
        bool Resize(double width, double height);
	}
}
