using System;
using System.Collections;
using System.Globalization;
using System.Threading;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Text;
using System.Windows.Automation;
using MS.Win32;

namespace MS.Internal.Automation
{
    // This class is registers as a callback for windows events.  It is subclassed
    // to implement the behavior that handles the event notification.
    //
    internal class WinEventWrap
    {
        //
        // Constructor, specify the event id to listen to.
        //
        internal WinEventWrap(int[] eventIds)
        {
            // The ids are cloned so later changes to the caller's array do not change which hooks
            // StartListening sets. There is one hook slot per id.
            _eventIds = (int[])eventIds.Clone();
            _range = false;
            _hHooks = new int[_eventIds.Length];
            Init();
        }

        //
        // Constructor, specify a range of events to listen to.
        //
        internal WinEventWrap(int eventMin, int eventMax)
        {
            _eventMin = eventMin;
            _eventMax = eventMax;
            _range = true;
            _hHooks = new int[1]; // 1 Hook for Range
            Init();
        }

        //
        // Call Clear() explicitly on the object to publically release all resources.
        // That leaves us to use just the GC mecahnism for everything else.  The
        // Monitor class is guaranteed to be around in the finalizer thread context.
        // So the Monitor calls will always succeed.  But the monitors for the Queue
        // class will not work any more if they are in the finalizer context.
        //
        ~WinEventWrap()
        {
            Clear();
        }

        #region Protected Methods

        // The only thing this class does is it registers the winevent CallbackChangeFilter
        // as a callback.  The CallbackChangeFilter then calls this method, which is to be
        // overridden by subclasses to have the desired behaviors.

        internal virtual void
            WinEventProc(
            int     eventId,
            IntPtr  hwnd,
            int     idObject,
            int     idChild
            )
        {
        }
        #endregion Protected Methods

        // Release proc and hook, stop listening.
        //
        internal void
            Clear()
        {
            // Stop the hook from listening to events and delete the hooks.
            StopListening();

            // Release all client callbacks.
            lock(this)
                _clientCallbacks.Clear();

            // Free the GCHandle that was pinning the delegate
            if(_gchThis.IsAllocated)
                _gchThis.Free();
       }

        // Add a callback that this WinEventWrap should call whenever the WinEventProc
        // is invoked.
        //
        internal void
            AddCallback(object clientCallback)
        {
            // synchronize
            lock(this)
                _clientCallbacks.Add(clientCallback);
        }


        //
        // Remove a callback that this WinEventWrap should call.  Returns true if the
        // WinEventWrap is no longer handling any events and could be removed.
        //
        internal bool
            RemoveCallback(object clientCallback)
        {
            bool fEmpty = true;

            if( clientCallback != null )
            {
                // synchronize
                lock(this)
                {
                    _clientCallbacks.Remove(clientCallback);

                    // Is the WinEventWrap still handling any callbacks, if so don't return empty.
                    fEmpty = (_clientCallbacks.Count == 0);
                }
            }
            return fEmpty;
        }

        internal void
            StartListening()
        {
            // While _fBusy is set, callbacks that arrive during hook setup are queued instead of
            // run. They stay queued until the next callback drains them.
            _fBusy = true;
            int  i = 0;
            if(_range)
            {
                // Range mode sets a single hook that covers eventMin through eventMax inclusive.
                _hHooks[0] = UnsafeNativeMethods.SetWinEventHook(_eventMin, _eventMax, 0, _winEventProc, 0, 0, _fFlags);
                if(_hHooks[0] == 0)
                {
                    // Failure, release all previous hooks.
                    StopListening();
                    // StopListening has already released any hooks set so far and reset _fBusy to
                    // false, so the object can be started again after this throw.
                    throw new Exception("Unable to set WinEvent hook");
                }
            }
            else foreach(int eventId in _eventIds)
            {
                // Each id gets its own hook with the same id as both min and max. Slot i always
                // matches _eventIds[i].
                _hHooks[i] = UnsafeNativeMethods.SetWinEventHook(eventId, eventId, 0, _winEventProc, 0, 0, _fFlags);
                if(_hHooks[i] == 0)
                {
                    // Failure, release all previous hooks.
                    StopListening();
                    throw new Exception("Unable to set WinEvent hook");
                }
                i++;
            }
            _fBusy = false;
        }

        internal void
            StopListening()
        {
            // Hooks are released with _fBusy set, so events fired in the meantime are queued. The
            // queue is then emptied, which means those pending events are dropped, not delivered.
            _fBusy = true;
            for(int i = 0; i < _hHooks.Length; i++)
            {
                // Zero marks an unused slot. Calling this twice, or after a partial
                // StartListening, therefore unhooks each handle only once.
                if(_hHooks[i] != 0)
                {
                    UnsafeNativeMethods.UnhookWinEvent(_hHooks[i]);
                    _hHooks[i] = 0;
                }
            }

            if(_qEvents != null)
                _qEvents.Clear();
            _fBusy = false;
        }

        // Private Methods

        //
        // CallbackChangeFilter. Winevent hook callback. Wrapper functtion is needed since win events
        // can occur when we are in the middle of subscribing or unsubscribing from the same event.
        // Calling back into client code can cause a nested win event which is not desirable since
        // other clients may working assuming that the event has been completed.
        //
        private void
            WinEventReentrancyFilter
            (
                int         winEventHook,
                int         eventId,
                IntPtr      hwnd,
                int         idObject,
                int         idChild,
                int         eventThread,
                int         eventTime
              )
        {
            // Events that arrive during a hook change or during another callback are queued. This
            // way WinEventProc is never entered twice at once through this filter.
            if(_fBusy)
            {
                _qEvents.Enqueue(new WinEvent(eventId, hwnd, idObject, idChild));
                return;
            }

            _fBusy = true;
            // Exceptions from subclasses are swallowed so that _fBusy is always reset. If it
            // stayed true, every later event would only be queued.
            try
            {
                 WinEventProc(eventId, hwnd, idObject, idChild);
            }
            catch(Exception)
            {
                // Do Nothing
            }
 
            // Drain event queue
            //
            while(_qEvents.Count > 0)
            {
                // Events queued during the call above, including ones raised by the handlers
                // themselves, are delivered here in arrival order before the filter goes idle.
                WinEvent winEvent = (WinEvent)_qEvents.Dequeue();
                try
                {
                    WinEventProc(winEvent._eventId, winEvent._hwnd, winEvent._idObject, winEvent._idChild);
                }
                catch(Exception)
                {
                    // Do Nothing
                }
            }

            _fBusy = false;
        }


        // An object that is put into _qEvents which stores events that were handled when
        // we were in the middle of registering or unregistering.
        //
        private class WinEvent
        {
            public int  _eventId;
            public IntPtr   _hwnd;
            public int  _idObject;
            public int  _idChild;

            internal WinEvent(int eventId, IntPtr hwnd, int idObject, int idChild)
            {
                 _eventId = eventId;
                 _hwnd    = hwnd;
                 _idObject= idObject;
                 _idChild = idChild;
            }

        };

        // Initialize delegate, list of callbacks and flags.
        //
        private void
            Init()
        {
            // set the callback filter method
            _winEventProc = new UnsafeNativeMethods.WinEventProcDef(WinEventReentrancyFilter);

            // Keep the callback delegate alive until it's destroyed.
            _gchThis = GCHandle.Alloc(_winEventProc);

            // Allocate structures used to queue and dequeue win events.
            _clientCallbacks    = new ArrayList(2);
            // Initial capacity is 16, and the queue doubles when full.
            _qEvents = new Queue(16,2.0f);

            // By default listen to events out of context.
            _fFlags = 0; // WINEVENT_OUTOFCONTEXT;
        }

        #region Private Fields

        // Queue to temporary store events that occur within reentrant WinEventTracker
        // behaviors (when we are adding or removing callbacks).
        private Queue _qEvents;
        // Array of event ids that this class listens.  Only has valid entries if
        // the constructor specifying an array of Event IDs was used.
        private int[]  _eventIds;
        // If we are listening for a range of event ids (as opposed to specific id's)
        // then contain the range of events to listen to.
        private int _eventMin;
        private int _eventMax;
        /// <summary>
        /// _range selects between the single range hook and the per-id hooks in _eventIds. Only the
        /// fields for the chosen mode are set.
        /// </summary>
        private bool _range;

        // One hook for each event id we are listening to.
        private int[]   _hHooks;

        // Flag to indicate wether we are handling winevents or not.
        private bool    _fBusy;
        // Keeps the flags that are passed to SetWinEventHook.
        private int     _fFlags;

        // A GCHandle that keeps the callbackdelegate alive.
        private GCHandle    _gchThis;

        // The filtering method that is registered as the win event callback.
        private UnsafeNativeMethods.WinEventProcDef _winEventProc;
        
        // Subclasses store a list of delegate callbacks in this list.
        protected ArrayList _clientCallbacks;

        #endregion Private Fields

    }   // class WinEventWrap


    /// <summary>
    /// Wrapper class for handling WinEvent callback
    /// </summary>
    internal class WindowHideOrCloseTracker : WinEventWrap
    {
        /// <summary>
        /// Destroy and hide get two separate hooks. The handler passed in becomes the first
        /// callback.
        /// </summary>
        internal WindowHideOrCloseTracker(WindowHideOrCloseHandler newUIHandler) : base(new int[]{NativeMethods.EVENT_OBJECT_DESTROY, NativeMethods.EVENT_OBJECT_HIDE})
        {
            AddCallback(newUIHandler);
        }

        internal override void 
            WinEventProc(
            int     eventId,
            IntPtr  hwnd,
            int     idObject,
            int     idChild
            )
        {
            // Events without a window handle are ignored.
            if(hwnd == IntPtr.Zero)
                return;

            // The SafeNativeMethods.IsWindow check must be done before we call RawElement.FromHandle, 
            // since it might switch Win32 threads.
            NativeMethods.HWND hwndTemp = NativeMethods.HWND.Cast(hwnd);
            // Only hide events are checked with IsWindow. A destroy event can arrive after the
            // window is gone, so that path never queries the window.
            if (eventId==NativeMethods.EVENT_OBJECT_HIDE && !SafeNativeMethods.IsWindow(hwndTemp))
                return;

            int[]       runtimeId;

            RawElement      rawEl;
            if(eventId==NativeMethods.EVENT_OBJECT_DESTROY)
            {
                // For destroy, the runtime id is built from the handle alone and handlers receive
                // a null element, so handlers must accept null.
                runtimeId = HwndProxyElementProvider.MakeRuntimeId(hwndTemp);
                rawEl = null;
            }
            else
            {
                rawEl = RawElement.FromHandle(hwnd);
                runtimeId = rawEl.GetRuntimeId();
            }

            WindowHideOrCloseHandler[]  handlerCopy;
            int             i;
    
            // Get a copy of the list so that we can release the lock around the callbacks.
            lock (this)
            {
                // Handlers run outside the lock on a snapshot, so a handler can add or remove
                // callbacks without deadlock or altering the list mid-loop. Every callback must be
                // a WindowHideOrCloseHandler; anything else throws on the cast, and the filter
                // swallows it.
                handlerCopy = new WindowHideOrCloseHandler[_clientCallbacks.Count];
                for(i = 0; i < _clientCallbacks.Count; i++)
                    handlerCopy[i] = (WindowHideOrCloseHandler)_clientCallbacks[i];
            }
            foreach (WindowHideOrCloseHandler handler in handlerCopy)
                handler(hwnd, rawEl, runtimeId);
        }
    }

    /// <summary>
    /// Wrapper class for handling WinEvent callback
    /// </summary>
    internal class WindowShowOrOpenTracker : WinEventWrap
    {
        /// <summary>
        /// Three separate hooks are set, one per id in this array.
        /// </summary>
        internal WindowShowOrOpenTracker(WindowShowOrOpenHandler newUIHandler) : base( new int[]{0x6FFFFFFF, NativeMethods.EVENT_OBJECT_CREATE, NativeMethods.EVENT_OBJECT_SHOW})
        {
            AddCallback(newUIHandler);
        }

        internal override void
            WinEventProc(
            int     eventId,
            IntPtr  hwnd,
            int     idObject,
            int     idChild
            )
        {
            if(hwnd == IntPtr.Zero)
                return;

            NativeMethods.HWND hwndTemp = NativeMethods.HWND.Cast(hwnd);

            // Check that the window really exists.
            if(!SafeNativeMethods.IsWindow(hwndTemp))
                return;

            // Check that the window is visible.
            if(!SafeNativeMethods.IsWindowVisible(hwndTemp))
                return;

            // Get the classname- don't raise a new element event for a WCP element.
            StringBuilder className;
            // The class name is checked only for create events. Show events for such windows still
            // reach the handlers.
            if(eventId==NativeMethods.EVENT_OBJECT_CREATE)
            {
                className = new StringBuilder(NativeMethods.MAX_PATH);
                SafeNativeMethods.GetClassName(hwndTemp, className, className.Capacity);
                // This is a case-insensitive match on the first _wcpClassName.Length characters.
                // Any class name starting with "HwndWrapper [" in any case is skipped, while a
                // shorter name such as "HwndWrapper" does not match.
                if(String.Compare(className.ToString(), 0, _wcpClassName, 0, _wcpClassName.Length, true, CultureInfo.InvariantCulture)==0)
                    return;
            }

            WindowShowOrOpenHandler[]   handlerCopy;
            int             i;
    
            // Get a copy of the list so that we can release the lock around the callbacks.
            lock (this)
            {
                // As in WindowHideOrCloseTracker, the snapshot is taken under the lock, and every
                // callback must be a WindowShowOrOpenHandler.
                handlerCopy = new WindowShowOrOpenHandler[_clientCallbacks.Count];
                for(i = 0; i < _clientCallbacks.Count; i++)
                    handlerCopy[i] = (WindowShowOrOpenHandler)_clientCallbacks[i];
            }

            // One element is built after the snapshot and is shared by all handlers.
            RawElement      rawEl = RawElement.FromHandle(hwnd);
            foreach (WindowShowOrOpenHandler handler in handlerCopy)
                handler(hwnd, rawEl);
        }
        static private readonly string _wcpClassName = "HwndWrapper [";
    }
}
