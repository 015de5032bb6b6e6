using System;
using System.Windows.Automation;
using System.Windows.Automation.ComInteropProvider;
using MS.Internal.Automation;
using MS.Win32;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// The automated application's side: hands its providers out to clients and raises events.
    /// </summary>
    public static class AutomationInteropProvider
    {
        /// <summary>
        /// The provider of the bare window, to return as a fragment root's HostRawElementProvider.
        /// </summary>
        public static IRawElementProviderSimple BaseRawElementProviderFromHandle(IntPtr hwnd)
        {
            return LockBox.Wrap(new HwndProxyElementProvider(NativeMethods.HWND.Cast(hwnd)));
        }

        /// <summary>
        /// The answer of a window procedure to WM_GETOBJECT: the packaged provider when the
        /// request is for the automation root object, else 0.
        /// </summary>
        public static IntPtr ReturnRawElementProvider(IntPtr hwnd, IntPtr wParam, IntPtr lParam, IRawElementProviderSimple el)
        {
            if (lParam.ToInt32() != AutomationComInteropProvider.RootObjectId)
                return IntPtr.Zero;

            Misc.GetServerPackageObjectPermission().Assert();
            return CrossProcessUtility.PackageObjectToIntPtr(RawElementServerWrapper.Wrap(el), ProxyManager.Signature, RawElementServerWrapper.Version);
        }

        public static LogicalElement LogicalElementFromLocalProvider(IRawElementProviderSimple localImpl)
        {
            return LogicalElement.Wrap(RawElementServerWrapper.Wrap(localImpl));
        }

        /// <summary>
        /// Whether any client has an event handler added.
        /// </summary>
        public static bool ClientsAreListening
        {
            get { return ServerEventManager.ClientsAreListening; }
        }

        public static void RaiseAutomationEvent(AutomationEvent eventId, IRawElementProviderSimple element, AutomationEventArgs e)
        {
            ServerEventManager.RaiseEvent(eventId, element, e, InvokeHandlers.InvokeAutomationEvent);
        }

        public static void RaiseAutomationPropertyChangedEvent(IRawElementProviderSimple element, AutomationPropertyChangedEventArgs e)
        {
            ServerEventManager.RaiseEvent(LogicalElement.AutomationPropertyChangedEvent, element, e, InvokeHandlers.InvokePropertyChanged);
        }

        public static void RaiseLogicalStructureChangedEvent(IRawElementProviderSimple element, LogicalStructureChangedEventArgs e)
        {
            ServerEventManager.RaiseEvent(LogicalElement.LogicalStructureChangedEvent, element, e, InvokeHandlers.InvokeLogicalStructureChanged);
        }

        public static void RaiseAutomationFocusChangedEvent(IRawElementProviderSimple element, AutomationFocusChangedEventArgs e)
        {
            ServerEventManager.RaiseEvent(LogicalElement.AutomationFocusChangedEvent, element, e, InvokeHandlers.InvokeAutomationFocusChangedEvent);
        }
    }
}
