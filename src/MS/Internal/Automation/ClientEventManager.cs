using System;
using System.Collections;
using System.Threading;
using System.Windows.Automation;

namespace MS.Internal.Automation
{
    /// <summary>
    /// Keeps the client's event handlers: registers each with the element's contexts, and runs
    /// every client callback on the callback queue's own thread, in order.
    /// </summary>
    internal static class ClientEventManager
    {
        // The queue on which client callbacks run.
        internal static readonly CallbackQueue CBQ = new CallbackQueue();

        // A null element stands for the desktop: the listener goes to the root context, which
        // hands it on to every context embedded below it.
        internal static void AddListener(LogicalElement element, Delegate handler, EventListener listener)
        {
            AutomationPermission.Demand(AutomationPermissionFlag.Read);
            RawElementServerWrapper el = element == null ? System.Windows.Automation.Automation.RootContext.RootElementProvider : element.RawElementServerSide;
            EventListenerClientSide callback = new EventListenerClientSide(el, handler, listener, element == null);
            lock (_listeners)
                _listeners.Add(callback);

            Misc.GetClientRemoteCallPermission(el, AutomationPermissionFlag.Read).Assert();
            if (callback.OnDesktop)
                System.Windows.Automation.Automation.RootContext.EventAdded(el, listener, callback);
            else
                el.EventAdded(listener, callback);
        }

        // Removes the handler's listeners for the event on the element (null: the desktop).
        internal static void RemoveListener(AutomationEvent eventId, LogicalElement element, Delegate handler)
        {
            ArrayList matches = new ArrayList();
            lock (_listeners)
            {
                foreach (EventListenerClientSide callback in _listeners)
                {
                    if (callback.EventListener.EventId == eventId && callback.Handler.Equals(handler) &&
                        (element == null ? callback.OnDesktop : !callback.OnDesktop && Misc.Compare(callback.Element, element.RawElementServerSide)))
                        matches.Add(callback);
                }
                foreach (EventListenerClientSide callback in matches)
                    _listeners.Remove(callback);
            }
            foreach (EventListenerClientSide callback in matches)
                Remove(callback);
        }

        internal static void AddTopLevelWindowListener(TopLevelWindowEventHandler handler)
        {
            AutomationPermission.Demand(AutomationPermissionFlag.Read);
            lock (_listeners)
            {
                if (_topWindowTracker != null)
                {
                    _topWindowTracker.AddCallback(handler);
                    return;
                }
                _topWindowTracker = new TopWindowTracker(handler);
                PostAndWait(new WinEventQueueItem(_topWindowTracker, WinEventQueueItem.StartListening));
            }
        }

        internal static void RemoveTopLevelWindowListener(TopLevelWindowEventHandler handler)
        {
            lock (_listeners)
            {
                if (_topWindowTracker != null && _topWindowTracker.RemoveCallback(handler))
                {
                    PostAndWait(new WinEventQueueItem(_topWindowTracker, WinEventQueueItem.StopListening));
                    _topWindowTracker = null;
                }
            }
        }

        internal static void RemoveAll()
        {
            ArrayList all;
            lock (_listeners)
            {
                all = new ArrayList(_listeners);
                _listeners.Clear();
                if (_topWindowTracker != null)
                {
                    PostAndWait(new WinEventQueueItem(_topWindowTracker, WinEventQueueItem.StopListening));
                    _topWindowTracker = null;
                }
            }
            foreach (EventListenerClientSide callback in all)
                Remove(callback);
        }

        private static void Remove(EventListenerClientSide callback)
        {
            EventListener listener = callback.EventListener;
            Misc.GetClientRemoteCallPermission(callback.Element, AutomationPermissionFlag.Read).Assert();
            if (callback.OnDesktop)
                System.Windows.Automation.Automation.RootContext.EventRemoved(callback.Element, listener.EventId, callback, listener.Properties);
            else
                callback.Element.EventRemoved(listener.EventId, callback, listener.Properties);
        }

        // The WinEvent hooks are set and released on the queue's thread.
        private static void PostAndWait(QueueItem item)
        {
            SyncQueueItem sync = new SyncQueueItem(item);
            CBQ.PostWorkItem(sync);
            sync._ev.WaitOne();
        }

        private static readonly ArrayList _listeners = new ArrayList();
        private static TopWindowTracker _topWindowTracker;
    }

    /// <summary>
    /// A queue of work items that a background thread of its own processes in order.
    /// </summary>
    internal class CallbackQueue
    {
        internal void PostWorkItem(QueueItem item)
        {
            lock (_queue)
            {
                _queue.Enqueue(item);
                if (_thread == null)
                {
                    _thread = new Thread(new ThreadStart(Run));
                    _thread.IsBackground = true;
                    _thread.Start();
                }
                Monitor.Pulse(_queue);
            }
        }

        private void Run()
        {
            while (true)
            {
                QueueItem item;
                lock (_queue)
                {
                    while (_queue.Count == 0)
                        Monitor.Wait(_queue);
                    item = (QueueItem)_queue.Dequeue();
                }
                // one failing item does not stop the queue
                try
                {
                    item.Process();
                }
                catch (Exception)
                {
                }
            }
        }

        private readonly Queue _queue = new Queue();
        private Thread _thread;
    }

    /// <summary>
    /// The client's side of one event handler: the server calls it back, and it puts the call to
    /// the handler on the callback queue.
    /// </summary>
    internal class EventListenerClientSide : MarshalByRefObject
    {
        internal EventListenerClientSide(RawElementServerWrapper el, Delegate handler, EventListener listener, bool onDesktop)
        {
            _el = el;
            _handler = handler;
            _listener = listener;
            _onDesktop = onDesktop;
        }

        internal void OnEvent(RawElementServerWrapper el, AutomationEventArgs e, InvokeHandlers.InvokeProc p)
        {
            ClientEventManager.CBQ.PostWorkItem(new CalloutQueueItem(_handler, el, e, p));
        }

        internal RawElementServerWrapper Element { get { return _el; } }
        internal Delegate Handler { get { return _handler; } }
        internal EventListener EventListener { get { return _listener; } }
        internal bool OnDesktop { get { return _onDesktop; } }

        private RawElementServerWrapper _el;
        private Delegate _handler;
        private EventListener _listener;
        private bool _onDesktop;
    }
}
