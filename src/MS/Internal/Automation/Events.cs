using System;
using System.Collections;
using System.Net.Sockets;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;
using MS.Win32;
using MS.Internal.Automation;
using System.Diagnostics;
using System.Security.Permissions;

/// <summary>
///
/// This file contains all of the automation event-related code.
///
/// </summary>
namespace MS.Internal.Automation
{
    /// <summary>
    /// <para>
    /// ClientSideQueueItem
    /// </para>
    /// </summary>
    internal class ClientSideQueueItem: QueueItem
    {
        /// <summary>
        /// Captures the handler, source element, arguments and invoke procedure so the callback can
        /// run later, when the queue processes this item, rather than at the point the event was
        /// seen.
        /// </summary>
        internal ClientSideQueueItem(Object handler, LogicalElement srcEl, AutomationEventArgs e, InvokeHandlers.InvokeProc p)
        {
            _handler = handler; _srcEl = srcEl; _e = e; _p = p;
        }
        /// <summary>
        /// Whatever the invoke procedure throws goes straight to the code that called Process;
        /// nothing is caught here.
        /// </summary>
        internal override void Process()
        {
            _p(_handler, _srcEl, _e);
        }
        internal Object _handler;
        internal LogicalElement _srcEl;
        internal AutomationEventArgs _e;
        internal InvokeHandlers.InvokeProc _p;
    }

    /// <summary>
    ///
    /// ClientEventManager uses this.  It enables a particular WinEventWrap to
    /// start or stop firing events, but it is QueueItem that is owned by
    /// ClientEventManager.
    ///
    /// </summary>
    internal class WinEventQueueItem: MS.Internal.Automation.QueueItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        internal WinEventQueueItem(WinEventWrap winEventWrap, int state)
        {
            // state should be StartListening or StopListening. Process treats every other value as
            // a request to stop.
            _winEventWrap = winEventWrap;
            _state = state;
        }

        /// <summary>
        /// Starts or stops listening depending on the state.
        /// </summary>
        internal override void Process()
        {
            // Any state other than StartListening, including zero or an unknown value, takes the
            // stop branch.
            if (_state == StartListening)
            {
                _winEventWrap.StartListening();
            }
            else
            {
                _winEventWrap.StopListening();
            }
        }

        /// <summary>
        /// These two values are the only states Process tells apart.
        /// </summary>
        internal const int StartListening = 0x0001;
        internal const int StopListening = 0x0002;

        private WinEventWrap _winEventWrap;
        private int _state;        // state of the WinEventWrap object
    }

    /// <summary>
    /// <para>
    /// ServerEventManager - This class is responsible for managing a set of listeners
    ///   which registers interests on automation events. Whenever there is an
    ///   automation event fired on the UIA element, this class will broadcast
    ///   the event only to the listeners who are interested in receiving it.
    /// </para>
    /// </summary>
    internal class ServerEventManager
    {
        /// <summary>
        /// <para>
        /// RaiseEvent
        /// </para>
        /// <para>
        /// This method is to broadcast the event when receiving a event request
        ///   from the UIA element. The event will be checked before it is broadcasted
        ///   to listeners. The listener needs to specifically registered on
        ///   both eventType and instance of the element before it receives the event.
        /// </para>
        /// <para>
        /// Exceptions: SocketException
        ///   This method catches SocketException and cleans the listener if
        ///   its socket was disconnected.
        /// </para>
        /// </summary>
        internal static void RaiseEvent(AutomationEvent eventId, IRawElementProviderSimple rawEl, AutomationEventArgs e, InvokeHandlers.InvokeProc p)
        {
            // The null check runs before the lock is taken, so a missing provider fails without
            // touching the listener table.
            Misc.ValidateArgumentNonNull(rawEl, "IRawElementProviderSimple");

            // Makes the remote-call permission assert happen at most once per RaiseEvent call. It
            // happens only when some listener actually reaches its callback.
            bool sentAssert = false;

            // The whole broadcast, including every client callback, runs under the class lock.
            // AddListener and RemoveListener calls on other threads wait until delivery finishes.
            lock (_classLock)
            {
                // Retrieving the list of listeners.
                ArrayList listeners = GetListeners(eventId);

                // If there is any listeners for that specific eventId
                if (listeners != null)
                {
                    // Created only on the first failure. When every callback succeeds it stays
                    // null and the cleanup pass below is skipped.
                    ArrayList listenersToRemove = null;

                    // Retrieving server-side of the IUia instance
                    RawElementServerWrapper rawElWrapper = RawElementServerWrapper.Wrap(rawEl);

                    // For each listener
                    foreach (EventListenerServerSide listener in listeners)
                    {
                        // If the listener is associated with the element
                        bool isListeningForNode = listener.ListeningForElement(rawElWrapper);
                        // If AutomationPropertyChangedEvent, check if property is registered
                        if (isListeningForNode && e is AutomationPropertyChangedEventArgs)
                        {
                            // For a property-change event, matching the element is not enough: the
                            // listener must also be registered for the changed property, or it is
                            // skipped.
                            isListeningForNode = listener.EventListener.ListeningForProperty(((AutomationPropertyChangedEventArgs)e).Property);
                        }
                        if (isListeningForNode)
                        {
                            // Retrieving the client-side of the IUia instance
                            RawElementServerWrapper clientSideRawEl = rawElWrapper.LogicalFromRawElement;
                            // A callback is made only when the element has a logical counterpart.
                            // Otherwise the listener is silently passed over for this event.
                            if (clientSideRawEl != null)
                            {
                                try
                                {
                                    // Invoking the client-side callback to
                                    // handle the event
                                    if (!sentAssert)
                                    {
                                        // Asserting here rather than before the loop keeps the
                                        // assert out of calls where no listener matches.
                                        Misc.GetServerRemoteCallPermission().Assert();
                                        sentAssert = true;
                                    }
                                    listener.InternalCallback.OnEvent(clientSideRawEl, e, p);
                                }
                                catch (SocketException)
                                {
                                    // Sized to the full list so it never has to grow, even if
                                    // every listener fails.
                                    if (listenersToRemove == null)
                                    {
                                        listenersToRemove = new ArrayList(listeners.Count);
                                    }

                                    // Failed listeners are only collected here and removed after
                                    // the loop. Removing them from listeners while the foreach is
                                    // running would invalidate the enumerator.
                                    listenersToRemove.Add(listener);
                                }
                            }
                        }
                    }

                    // Remove the listeners with broken sockets
                    if (listenersToRemove != null)
                    {
                        foreach (EventListenerServerSide listener in listenersToRemove)
                        {
                            listeners.Remove(listener);
                        }

                        // all listeners gone?  remove entire registration
                        if ( listeners.Count == 0 )
                        {
                            // Dropping the empty entry, and then the whole table once it is empty,
                            // keeps ClientsAreListening true exactly while some listener is still
                            // registered.
                            _listeners.Remove(eventId);

                            if ( _listeners.Count == 0 )
                            {
                                _listeners = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// <para>
        /// AddListener - This method add a listener to our collection of listeners
        /// </para>
        /// </summary>
        /// <param name="el">IRawElementProviderSimple</param>
        /// <param name="listenerInfo">EventListener holds the info about the event and
        /// node that we just add to our collection</param>
        /// <param name="eventCallback">The client side callback that we just added to our collection</param>
        internal static void AddListener(RawElementServerWrapper el, EventListener listenerInfo,
            EventListenerClientSide eventCallback)
        {
            ArrayList listeners;

            lock (_classLock)
            {
                if (_listeners == null)
                {
                    // The table is created lazily on the first registration, with capacity 32 and
                    // a load factor of 0.1.
                    _listeners = new Hashtable(32, 0.1f);
                }

                // GetListeners returns null both for a missing entry and for an entry whose list
                // is empty. In either case the else branch stores a fresh list under this event.
                listeners = GetListeners(listenerInfo.EventId);
                if (listeners != null)
                {
                    // If the exactly same listener is already in the queue,
                    // it doesn't need to be added again. This is possible
                    // simply because both UIA and non UIA components could
                    // add listener to RawElementProviderSimple with the
                    // exactly same information.
                    foreach (EventListenerServerSide nextCallback in listeners)
                    {
                        // Duplicates are detected by comparing the client callback reference only.
                        // A second registration with the same callback is ignored even if its
                        // element or listener info differ, and the first registration's data is
                        // kept.
                        if (nextCallback.InternalCallback == eventCallback)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    listeners = new ArrayList();
                    _listeners[listenerInfo.EventId] = listeners;
                }

                listeners.Add(new EventListenerServerSide(el, eventCallback, listenerInfo));
            }
        }

        /// <summary>
        /// <para>
        /// RemoveListener - This method removes a listener out of our collection of listeners
        /// </para>
        /// </summary>
        /// <param name="el">IRawElementProviderSimple</param>
        /// <param name="eventId">event id</param>
        /// <param name="callback">the specific listener to remove</param>
        internal static void RemoveListener(AutomationEvent eventId, RawElementServerWrapper el, object callback)
        {
            ArrayList listeners;
            lock (_classLock)
            {
                listeners = GetListeners(eventId);
                if (listeners != null)
                {
                    //
                    // Iterate backwards (to preserve item indexes)
                    // over the list of all listeners interested in this event,
                    // removing all callbacks that match.  (We can only be sure
                    // of removing one callback per invocation, and clients can
                    // register the same callback several times for the same
                    // event, hence this loop.)
                    //
                    for ( int i=listeners.Count-1; i>=0; i-- )
                    {
                        EventListenerServerSide listener = (EventListenerServerSide) listeners[i];

                        // Matching here goes through IsSameListener on event, element and
                        // callback, whereas AddListener compares only the callback.
                        if (listener.IsSameListener(eventId, el, callback))
                        {
                            listeners.RemoveAt(i);
                        }
                    }

                    // Removing the last listener drops the event's entry. Removing the last entry
                    // sets the table to null so ClientsAreListening reports false.
                    if (listeners.Count == 0)
                    {
                        _listeners.Remove(eventId);

                        if (_listeners.Count == 0)
                        {
                            _listeners = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// <para>
        /// ClientsAreListening - Determines if there is any client callback registered
        ///   for events
        /// </para>
        /// <para>
        /// <see cref="ClientsAreListening"/> is defined as read-only.
        /// </para>
        /// </summary>
        internal static bool ClientsAreListening
        {
            get
            {
                lock (_classLock)
                {
                    // Empty lists and an empty table are always removed, so a non-null table means
                    // at least one listener is registered.
                    return (_listeners != null);
                }
            }
        }

        /// <summary>
        /// <para>
        /// GetListeners - This method returns the listeners corresponding to the input
        ///   event.
        /// </para>
        /// </summary>
        private static ArrayList GetListeners(AutomationEvent eventId)
        {
            // Every caller holds _classLock. Returns null when the table is absent, the event has
            // no entry, or its list is empty, so callers can treat all three cases alike.
            object item = null;
            ArrayList listeners = null;

            if (_listeners != null)
            {
                item = _listeners[eventId];

                if (item != null)
                {
                    listeners = (ArrayList) item;

                    if (listeners.Count == 0)
                    {
                        item = null;
                    }
                }
            }

            return (item != null) ? listeners : null;
        }

        // Class lock
        private static object _classLock = new object();

        // Attributes
        private static Hashtable _listeners;
    }

    /// <summary>
    /// <para>
    /// TopWindowTracker
    /// </para>
    /// <para>
    /// An instance of this class listens for top-level window (un)open events
    /// by hooking to ObjectCreate and ObjectDestroy events in the client
    /// process.  It broadcasts top-level window open and close events to
    /// registered client callbacks.
    /// </para>
    /// </summary>
    internal class TopWindowTracker : WinEventWrap
    {
        /// <summary>
        /// Hooks the WinEvent range from EventObjectCreate to EventObjectDestroy and registers the
        /// first client callback.
        /// </summary>
        internal TopWindowTracker(object clientCallback) :
                        base(
                                NativeMethods.EventObjectCreate,
                                NativeMethods.EventObjectDestroy ) // hook range
        {
            AddCallback(clientCallback);
        }

        /// <summary>
        /// Called for every WinEvent in the hooked range. Only window-level create and destroy
        /// notifications with a non-zero hwnd can lead to callbacks.
        /// </summary>
        internal override void WinEventProc(int eventId, IntPtr hwnd,
                                   int idObject, int idChild)
        {
            if (hwnd == IntPtr.Zero)
                return;     // for now, not send system-wide event notification

            if (idObject != NativeMethods.ObjectWindow)
            {
                // for now, only send the first event fired when a window is shown
                return;
            }

            NativeMethods.HWND nativeHwnd = NativeMethods.HWND.Cast(hwnd);

            // Side-step a possible race condition by explicitly checking
            // if the window exists before creating a wrapper (which will
            // automatically try to get info about the hwnd).
            if (eventId == NativeMethods.EventObjectCreate &&
                ! SafeNativeMethods.IsWindow(nativeHwnd))
            {
                return;     // only about failing to intercept promptly
            }

            // Now we surely have an hwnd to deliver a WindowOpenedEvent with.

            NativeMethods.HWND parentHwnd = SafeNativeMethods.GetAncestor(
                                                        nativeHwnd,
                                                        NativeMethods.GA_PARENT);

            LogicalElement le;
            TopLevelWindowEventArgs args;

            // A created window counts as top-level only when its parent is the desktop window.
            // Only in that case is a LogicalElement built to read its runtime id.
            if (eventId == NativeMethods.EventObjectCreate &&
                parentHwnd == SafeNativeMethods.GetDesktopWindow())
            {
                le =  LogicalElement.FromHandle(hwnd);
                args = new TopLevelWindowEventArgs(WindowChangeType.WindowOpened, le.GetRuntimeId());
            }
            else
            {
                // For a destroyed window, a zero parent also counts as top-level. No element is
                // built; the runtime id is derived from the hwnd instead of from a LogicalElement.
                if (eventId == NativeMethods.EventObjectDestroy &&
                    (parentHwnd == SafeNativeMethods.GetDesktopWindow() ||
                        parentHwnd.h == IntPtr.Zero)
                    )
                {
                    le = null;
                    args = new TopLevelWindowEventArgs(WindowChangeType.WindowClosed,
                                                       HwndProxyElementProvider.MakeRuntimeId(nativeHwnd));
                }
                else
                {
                    // ignore all the other windows
                    return;
                }
            }

            // Callbacks are enumerated under the instance lock. Each callback gets its own queue
            // item and runs later from the client callback queue, not inside this method.
            lock (this)
            {
                foreach (object cb in _clientCallbacks)
                {
                    // do not extend code access accross cross threads
                    ClientEventManager.CBQ.PostWorkItem(new ClientSideQueueItem(cb,
                            le,
                            args,
                            InvokeHandlers.InvokeTopLevelWindowEvent));
                }
            }
        }
    }
}
