/*
 * Calls client event handlers through one shared delegate signature, InvokeProc. Each wrapper
 * method casts the untyped handler and event args to the handler type for one kind of event, calls
 * it, and discards any exception. CalloutQueueItem keeps one of these delegates and calls it with
 * the wrapped element when it is processed.
 */
using System;
using System.Security;
using System.Windows.Automation;

namespace MS.Internal.Automation
{
    // Class used to invoke client handlers
    //
    internal sealed class InvokeHandlers {

        internal delegate void InvokeProc(object handler, LogicalElement srcEl, AutomationEventArgs e);
        /// <summary>
        /// These static delegates are created once, when the type is initialized, and are shared by
        /// every caller.
        /// </summary>
        internal static InvokeProc InvokePropertyChanged = new InvokeProc(PropertyChanged);
        internal static InvokeProc InvokeLogicalStructureChanged = new InvokeProc(LogicalStructureChanged);
        internal static InvokeProc InvokeAutomationEvent = new InvokeProc(AutomationEvent);
        internal static InvokeProc InvokeAutomationFocusChangedEvent = new InvokeProc(AutomationFocusChangedEvent);
        internal static InvokeProc InvokeTopLevelWindowEvent = new InvokeProc(TopLevelWindowEvent);

        /// <summary>
        /// Both casts happen inside the try, so a mismatched handler or args type is swallowed just
        /// like an exception thrown by the handler itself. In either case the caller sees no error.
        /// </summary>
        public static void PropertyChanged(object handler, LogicalElement srcEl, AutomationEventArgs e) {
            try {
                ((AutomationPropertyChangedEventHandler)handler )(srcEl, (AutomationPropertyChangedEventArgs)e );
            }
            catch (Exception) {   // don't crash provider
            }
        }
        
        public static void LogicalStructureChanged(Object handler, LogicalElement srcEl, AutomationEventArgs e) {
            try {
                ((LogicalStructureChangedEventHandler)handler)(srcEl, (LogicalStructureChangedEventArgs)e);
            }
            catch (Exception) {   // don't crash provider
            }
        }

        /// <summary>
        /// e is passed without a cast, because AutomationEventHandler takes the base
        /// AutomationEventArgs.
        /// </summary>
        public static void AutomationEvent(Object handler, LogicalElement srcEl, AutomationEventArgs e) {
            try {
                ((AutomationEventHandler)handler)(srcEl, e);
            }
            catch (Exception) {   // don't crash provider
            }
        }
        
        public static void AutomationFocusChangedEvent(Object handler, LogicalElement srcEl, AutomationEventArgs e) {
            try {
                ((AutomationFocusChangedEventHandler)handler)(srcEl, (AutomationFocusChangedEventArgs)e);
            }
            catch (Exception) {   // don't crash provider
            }
        }
        
        public static void TopLevelWindowEvent(Object handler, LogicalElement srcEl, AutomationEventArgs e) {
            try {
                ((TopLevelWindowEventHandler)handler)(srcEl, (TopLevelWindowEventArgs)e);
            }
            catch (Exception) {   // don't crash provider
            }
        }
    }

}
