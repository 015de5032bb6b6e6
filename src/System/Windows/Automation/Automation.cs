using System;
using System.Windows;
using System.Windows.Automation.InteropProvider;
using MS.Internal.Automation;

namespace System.Windows.Automation
{
    /// <summary>
    /// Entry points of the client: the desktop's context, finding elements from a point or the
    /// focus, comparing elements, registering client-side proxies and adding event handlers.
    /// </summary>
    public static class Automation
    {
        #region Elements

        // The context rooted at the desktop window.
        internal static ContextServerWrapper RootContext
        {
            get { return ContextServerWrapper.Wrap(new HwndProxyContextProvider()); }
        }

        internal static RawElementServerWrapper RawElementServerSideFromPoint(Point pt)
        {
            return Drill(pt.X, pt.Y, true);
        }

        internal static RawElementServerWrapper FocusedRawElementServerSide
        {
            get { return Drill(0, 0, false); }
        }

        /// <summary>
        /// Whether two elements are the same element, by runtime id; two nulls are the same.
        /// </summary>
        public static bool Compare(LogicalElement el1, LogicalElement el2)
        {
            if ((object)el1 == null || (object)el2 == null)
                return (object)el1 == (object)el2;
            return Misc.Compare(el1, el2);
        }

        /// <summary>
        /// Registers client-side proxies: windows of a described class get the provider its
        /// callback makes. A description with no class name gives the non-client area proxy of
        /// every window.
        /// </summary>
        public static void RegisterProxyDescriptions(ProxyDescription[] proxyDescriptions)
        {
            AutomationPermission.Demand(AutomationPermissionFlag.Read);
            ProxyManager.RegisterProxies(proxyDescriptions);
        }

        // Starts at the desktop and goes down through the contexts until the element is found.
        private static RawElementServerWrapper Drill(double x, double y, bool doFromPoint)
        {
            RawElementServerWrapper el = RootContext.RootElementProvider;
            bool done = false;
            while (!done)
            {
                el = el.DrillForPointOrFocus(x, y, doFromPoint, out done);
            }
            return el;
        }

        #endregion

        #region Events

        public static void AddAutomationEventHandler(AutomationEvent eventId, LogicalElement element, ScopeFlags scope, AutomationEventHandler eventHandler)
        {
            ClientEventManager.AddListener(element, eventHandler, new EventListener(eventId, scope));
        }

        public static void RemoveAutomationEventHandler(AutomationEvent eventId, LogicalElement element, AutomationEventHandler eventHandler)
        {
            ClientEventManager.RemoveListener(eventId, element, eventHandler);
        }

        public static void AddAutomationPropertyChangedEventHandler(LogicalElement element, ScopeFlags scope, AutomationPropertyChangedEventHandler eventHandler, params AutomationProperty[] properties)
        {
            ClientEventManager.AddListener(element, eventHandler, new EventListener(LogicalElement.AutomationPropertyChangedEvent, scope, properties));
        }

        public static void RemoveAutomationPropertyChangedEventHandler(LogicalElement element, AutomationPropertyChangedEventHandler eventHandler)
        {
            ClientEventManager.RemoveListener(LogicalElement.AutomationPropertyChangedEvent, element, eventHandler);
        }

        public static void AddLogicalStructureChangedEventHandler(LogicalElement element, ScopeFlags scope, LogicalStructureChangedEventHandler eventHandler)
        {
            ClientEventManager.AddListener(element, eventHandler, new EventListener(LogicalElement.LogicalStructureChangedEvent, scope));
        }

        public static void RemoveLogicalStructureChangedEventHandler(LogicalElement element, LogicalStructureChangedEventHandler eventHandler)
        {
            ClientEventManager.RemoveListener(LogicalElement.LogicalStructureChangedEvent, element, eventHandler);
        }

        // Focus changes anywhere on the desktop.
        public static void AddAutomationFocusChangedEventHandler(AutomationFocusChangedEventHandler eventHandler)
        {
            ClientEventManager.AddListener(null, eventHandler, new EventListener(LogicalElement.AutomationFocusChangedEvent, ScopeFlags.AllElements));
        }

        public static void RemoveAutomationFocusChangedEventHandler(AutomationFocusChangedEventHandler eventHandler)
        {
            ClientEventManager.RemoveListener(LogicalElement.AutomationFocusChangedEvent, null, eventHandler);
        }

        // Top-level windows opened and closed on the desktop.
        public static void AddTopLevelWindowEventHandler(TopLevelWindowEventHandler eventHandler)
        {
            ClientEventManager.AddTopLevelWindowListener(eventHandler);
        }

        public static void RemoveTopLevelWindowEventHandler(TopLevelWindowEventHandler eventHandler)
        {
            ClientEventManager.RemoveTopLevelWindowListener(eventHandler);
        }

        public static void RemoveAllEventHandlers()
        {
            ClientEventManager.RemoveAll();
        }

        #endregion
    }
}
