using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;


namespace MS.Internal.Automation
{
    /// <summary>
    /// Wraps an opaque UI Automation cross-process interface (IRawElementContextProvider),
    /// so that it may cross client/server boundaries
    /// </summary>
    /// <remarks>This class is used at the client, to wrap the pointer provided by the server</remarks>
    internal class ContextServerWrapper : MarshalByRefObject, IRawElementContextProvider
    {
        #region Statics

        /// <summary>
        /// Null stays null. A context that is already a wrapper is returned as it is, so wrapping
        /// twice never nests one wrapper inside another.
        /// </summary>
        internal static ContextServerWrapper Wrap(IRawElementContextProvider ctx)
        {
            if (ctx == null)
                return null;

            if (ctx is ContextServerWrapper)
                return (ContextServerWrapper)ctx;

            return new ContextServerWrapper(ctx);
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Returns the element provider at the root of the tree that this context applies to
        /// </summary>
        public RawElementServerWrapper RootElementProvider
        {
            // Each read asks the wrapped context again and wraps the result, so it can throw
            // whenever the wrapped context throws.
            get { return RawElementServerWrapper.Wrap(_ctx.RootElementProvider); }
        }

        /// <summary>
        /// Returns the element provider at the root of the tree that this context applies to
        /// </summary>
        IRawElementProvider IRawElementContextProvider.RootElementProvider
        {
            // The untyped interface version always throws, so callers have to use the typed
            // accessor above.
            get { throw new InvalidOperationException(SR.Get(SRID.InvalidOperation_ContextProvider)); }
        }
        #endregion

        #region Ops

        /// <summary>
        /// Every IRawElementContextProvider member of this wrapper throws. It only exposes the
        /// typed root and EventAdded/EventRemoved, and those call _ctx directly.
        /// </summary>
        IRawElementProvider IRawElementContextProvider.ElementProviderFromNative(object nativeElement)
        {
            throw new InvalidOperationException(SR.Get(SRID.InvalidOperation_ContextProvider));
        }

        bool IRawElementContextProvider.AdviseEventAdded(AutomationEvent eventId, AutomationProperty[] properties)
        {
            throw new InvalidOperationException(SR.Get(SRID.InvalidOperation_ContextProvider));

        }

        void IRawElementContextProvider.AdviseEventRemoved(AutomationEvent eventId, AutomationProperty[] properties)
        {
            throw new InvalidOperationException(SR.Get(SRID.InvalidOperation_ContextProvider));
        }

        IRawElementProvider IRawElementContextProvider.ElementProviderFromPoint(double x, double y, out bool done)
        {
            throw new InvalidOperationException(SR.Get(SRID.InvalidOperation_ContextProvider));
        }

        IRawElementContextProvider[] IRawElementContextProvider.GetEmbeddedContexts(IRawElementProvider rawElStartingPoint)
        {
            throw new InvalidOperationException(SR.Get(SRID.InvalidOperation_ContextProvider));
        }

        IRawElementProvider IRawElementContextProvider.GetFocus(out bool done)
        {
            throw new InvalidOperationException(SR.Get(SRID.InvalidOperation_ContextProvider));
        }

        bool IRawElementContextProvider.SetFocus(IRawElementProvider el)
        {
            throw new InvalidOperationException(SR.Get(SRID.InvalidOperation_ContextProvider));
        }
        #endregion

        #region Events

        /// <summary>
        /// The listener is registered in this space first, then advised in the server, then pushed
        /// into each embedded context recursively. Returns true if this context or any child that
        /// was reached reported the event as advised.
        /// </summary>
        public bool EventAdded(
            RawElementServerWrapper el,
            EventListener eventListener,
            EventListenerClientSide eventCallback)
        {
            // First wire up the event in this space.
            ServerEventManager.AddListener(el, eventListener, eventCallback);

            // Now do it in the server's space.
            bool ctxIndicatesAdvised = _ctx.AdviseEventAdded(
                eventListener.EventId,
                eventListener.Properties);


            // Propagate the report to child contexts
            IRawElementContextProvider[] embedded = _ctx.GetEmbeddedContexts(el.RawImpl);
            if (embedded != null)
            {
                foreach (IRawElementContextProvider eraw in embedded)
                {
                    // An embedded entry that is already a wrapper is reused, and null entries are
                    // skipped.
                    ContextServerWrapper e = ContextServerWrapper.Wrap(eraw);
                    if (e != null)
                    {
                        RawElementServerWrapper child = null;
                        // Context may throw a COMException if it points at a removed window.
                        // We will just ignore the situation here and let the listener
                        // not be active, the listener, if needed, may do event add again later,
                        // such as when the window is reopened.
                        try
                        {
                            child = e.RootElementProvider;
                        }
                        catch (Exception)
                        {
                            // A failing root lookup skips only that child; the remaining siblings
                            // are still advised.
                            continue;
                        }
                        if (child != null)
                        {
                            bool childIndicatesAdvised = e.EventAdded(child, eventListener, eventCallback);
                            // The results are ORed: once true, the value stays true. The child
                            // call above still runs either way, so every child is advised. For
                            // example, a parent false and children false, true, false give true.
                            if (!ctxIndicatesAdvised)
                            {
                                ctxIndicatesAdvised = childIndicatesAdvised;
                            }
                        }
                    }
                }
            }

            return ctxIndicatesAdvised;
        }
        /// <summary>
        /// This runs in the reverse order of EventAdded: the server first, then the embedded
        /// contexts, and the local listener last. Nothing reports whether the removal took effect.
        /// </summary>
        public void EventRemoved(
            RawElementServerWrapper el,
            AutomationEvent eventId,
            EventListenerClientSide eventCallback,
            AutomationProperty[] properties)
        {

            // First unwire the event in the server.
            _ctx.AdviseEventRemoved(eventId, properties);

            // Propagate the report to child contexts
            IRawElementContextProvider[] embedded = _ctx.GetEmbeddedContexts(el.RawImpl);
            if (embedded != null)
            {
                foreach (IRawElementContextProvider eraw in embedded)
                {
                    ContextServerWrapper e = ContextServerWrapper.Wrap(eraw);
                    if (e != null)
                    {
                        RawElementServerWrapper child = null;
                        // Context may throw a COMException if it points at a removed window.
                        // We will just ignore it
                        try
                        {
                            child = e.RootElementProvider;
                        }
                        catch (Exception)
                        {
                            // As in EventAdded, only this child is skipped, so its nested contexts
                            // keep whatever listener they had.
                            continue;
                        }
                        if (child != null)
                        {
                            e.EventRemoved(child, eventId, eventCallback, properties);
                        }
                    }
                }
            }

            // Now unwire it in this space.
            ServerEventManager.RemoveListener(eventId, el, eventCallback);
        }
        #endregion

        #region Implementation

        /// <summary>
        /// an opaque pointer provided by the provider that has to do with how the provider 
        /// interracts with its host window
        /// </summary>
        IRawElementContextProvider _ctx;

        /// <summary>
        /// The constructor is private; Wrap is the only way in, and it handles null and
        /// already-wrapped contexts.
        /// </summary>
        private ContextServerWrapper(IRawElementContextProvider ctx)
        {
            _ctx = ctx;
        }
        #endregion
   }
}
