/*
 * Declares the IUnknown-based COM interface, with a fixed GUID, through which COM code reaches
 * managed automation. Through it, COM code maps window handles and local providers to elements,
 * raises property, automation and structure events, and fills AutomationConstants.
 */
using System;
using MS.Internal.Automation;
using System.Windows.Automation;
using System.Runtime.InteropServices;
using System.Collections;
using System.Windows.Automation.InteropProvider;

namespace System.Windows.Automation.ComInteropProvider
{
    /// <summary>
    /// Provides a set of helper methods to be accessible to all COM target classes.
    /// </summary>
    [Guid("c6525261-d7e0-4d10-b3d6-697323341830")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAutomationComInteropProvider
    {
        /// <summary>
        /// In an IUnknown-based COM interface, declaration order fixes vtable slots, so existing
        /// members must keep their order and new ones belong at the end.
        /// </summary>
        IRawElementProviderSimple BaseRawElementProviderFromHandle(IntPtr hwnd);
        IntPtr ReturnRawElementProvider(IntPtr hwnd, IntPtr wParam, IntPtr lParam, IRawElementProviderSimple el);
        LogicalElement LogicalElementFromLocalProvider(IRawElementProviderSimple localImpl);
        bool ClientsAreListening();
        void RaiseAutomationPropertyChangedEvent(IRawElementProviderSimple element, AutomationProperty property, object oldValue, object newValue);
        void RaiseAutomationEvent(AutomationEvent eventId, IRawElementProviderSimple element, AutomationEventArgs e);
        void RaiseLogicalStructureChangedEvent(IRawElementProviderSimple element, LogicalStructureChangedEventArgs e);

        /// <summary>
        /// The ref parameter means any values the implementation assigns land in the caller's own
        /// struct.
        /// </summary>
        void InitializeConstants(ref AutomationConstants consts);

        IEnumerable ArrayToIEnumerable(object[] array);
    }
}
