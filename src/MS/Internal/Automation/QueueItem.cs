using System.Windows.Automation;
using System.Threading;

namespace MS.Internal.Automation
{
    //
    // Queue item that is used to process and send events.
    //
    internal abstract class QueueItem 
    {
        internal abstract void  Process();
    }

    //
    // Wraps another queue item and signals an event once it has been processed.
    //
    internal class SyncQueueItem : QueueItem
    {
        /// <summary>
        /// The event is signaled only after the wrapped item's Process returns, so a waiting thread
        /// knows the work is done. AutoResetEvent releases one waiter and then resets itself.
        /// </summary>
        internal AutoResetEvent     _ev;
        private QueueItem           _qItem;
        internal SyncQueueItem(QueueItem qItem) 
        {
            _ev = new AutoResetEvent(false);
            _qItem = qItem;
        }
        
        internal override void Process() {
            _qItem.Process();
            _ev.Set();
        }
    }

    // 
    // Make a callout to the client thread at the end of the queue.  This is used to create callouts from
    // the server thread to the client thread.
    // 
    internal class CalloutQueueItem : QueueItem
    {
        internal object                 _handler;
        internal RawElementServerWrapper        _rawEl;
        internal AutomationEventArgs    _e;
        internal InvokeHandlers.InvokeProc _p;
            
        internal CalloutQueueItem
            (
            object                  handler, 
            RawElementServerWrapper       rawEl, 
            AutomationEventArgs     e,
            InvokeHandlers.InvokeProc       p
            )
        {
            _handler    = handler;
            _rawEl      = rawEl;
            _e          = e;
            _p          = p;
        }

        internal override void Process() {
            // The element is wrapped when the item is processed, on the thread running the queue,
            // not when the item was queued.
            _p(_handler, LogicalElement.Wrap(_rawEl),_e);
        }
    }
}
