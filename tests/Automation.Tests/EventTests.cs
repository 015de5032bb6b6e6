using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.ComInteropProvider;
using System.Windows.Automation.InteropProvider;
using MS.Win32;
using Xunit;

namespace AutomationTests
{
    /// <summary>
    /// Handlers run on another thread, so every check goes through Calls.Wait. The call list is
    /// never cleared, so counts add up within a test, and asking again for the same count shows
    /// that no new call arrived.
    /// </summary>
    public class EventTests
    {
        // The (sender, args) pairs a handler was called with; handlers run on another thread.
        private class Calls
        {
            private readonly List<KeyValuePair<object, AutomationEventArgs>> _calls = new List<KeyValuePair<object, AutomationEventArgs>>();

            public void Add(object sender, AutomationEventArgs e)
            {
                lock (_calls)
                {
                    _calls.Add(new KeyValuePair<object, AutomationEventArgs>(sender, e));
                    // Wakes every waiter, and each one rechecks the count itself.
                    Monitor.PulseAll(_calls);
                }
            }

            // Waits until there are count calls, then a little more for calls that should not come.
            public List<KeyValuePair<object, AutomationEventArgs>> Wait(int count)
            {
                // One deadline covers the whole wait, so repeated wakeups cannot stretch it past
                // five seconds. On timeout fewer calls come back, and the test's count check fails
                // instead of hanging.
                DateTime end = DateTime.Now.AddSeconds(5);
                lock (_calls)
                {
                    while (_calls.Count < count && DateTime.Now < end)
                        Monitor.Wait(_calls, end - DateTime.Now);
                    // This wait runs even when count is already reached. A pulse from an extra
                    // call ends it early, so the stray call is in the snapshot and the caller's
                    // count check sees it.
                    Monitor.Wait(_calls, 200);
                    // Returns a copy, so calls that arrive after the lock is released cannot
                    // change what the test asserts on.
                    return new List<KeyValuePair<object, AutomationEventArgs>>(_calls);
                }
            }

        }

        /// <summary>
        /// Root.Children[0] is One, with child Deep, and Root.Children[1] is Two. On the client
        /// side they are app.Element.FirstChild, its FirstChild, and app.Element.LastChild.
        /// </summary>
        private static TestApp MakeApp()
        {
            TestApp app = new TestApp();
            app.Root.Add("One", new Rect(110, 110, 50, 50)).Add("Deep", new Rect(115, 115, 10, 10));
            app.Root.Add("Two", new Rect(170, 110, 50, 50));
            return app;
        }

        [Fact]
        public void AutomationEventReachesTheHandlerWithinItsScope()
        {
            using (TestApp app = MakeApp())
            {
                Calls calls = new Calls();
                AutomationEventHandler handler = calls.Add;
                LogicalElement one = app.Element.FirstChild;
                // The flag turns true with the first handler and back to false when the last one
                // is removed. Each add and remove below checks both sides.
                Assert.False(AutomationInteropProvider.ClientsAreListening);
                Automation.AddAutomationEventHandler(InvokePattern.InvokedEvent, one, ScopeFlags.Element | ScopeFlags.Children, handler);
                Assert.True(AutomationInteropProvider.ClientsAreListening);

                AutomationEventArgs args = new AutomationEventArgs(InvokePattern.InvokedEvent);
                // Deep is a child of One, so this event falls under Element | Children. The sender
                // is the client element for Deep.
                AutomationInteropProvider.RaiseAutomationEvent(InvokePattern.InvokedEvent, app.Root.Children[0].Children[0], args);
                List<KeyValuePair<object, AutomationEventArgs>> seen = calls.Wait(1);
                Assert.Single(seen);
                Assert.Equal(one.FirstChild, seen[0].Key);
                Assert.Same(InvokePattern.InvokedEvent, seen[0].Value.Event);

                // Two is outside the scope
                AutomationInteropProvider.RaiseAutomationEvent(InvokePattern.InvokedEvent, app.Root.Children[1], args);
                // The handler is removed only after the raise on Two, so the single-call check
                // below also shows that the out-of-scope event was dropped.
                Automation.RemoveAutomationEventHandler(InvokePattern.InvokedEvent, one, handler);
                Assert.False(AutomationInteropProvider.ClientsAreListening);
                // After removal, even an event on One itself is not delivered.
                AutomationInteropProvider.RaiseAutomationEvent(InvokePattern.InvokedEvent, app.Root.Children[0], args);
                Assert.Single(calls.Wait(1));

                // On the desktop's root element, and on a bare window around a window with a provider
                Automation.AddAutomationEventHandler(InvokePattern.InvokedEvent, LogicalElement.RootElement, ScopeFlags.Element | ScopeFlags.Descendants, handler);
                Assert.True(AutomationInteropProvider.ClientsAreListening);
                // Deep is two levels below the test window, so Descendants on the desktop root
                // reaches it.
                AutomationInteropProvider.RaiseAutomationEvent(InvokePattern.InvokedEvent, app.Root.Children[0].Children[0], args);
                seen = calls.Wait(2);
                Assert.Equal(2, seen.Count);
                Assert.Equal(one.FirstChild, seen[1].Key);
                Automation.RemoveAutomationEventHandler(InvokePattern.InvokedEvent, LogicalElement.RootElement, handler);
                Assert.False(AutomationInteropProvider.ClientsAreListening);

                // This window has no provider and uses DefWindowProc. The inner app's window is
                // created as its child.
                IntPtr bare = UnsafeNativeMethods.CreateWindowEx(0, "Bare", "Bare", NativeMethods.WS_VISIBLE, 300, 300, 200, 200, IntPtr.Zero, UnsafeNativeMethods.DefWindowProc);
                using (TestApp inner = new TestApp("TestWindow", 310, 310, 100, 100, bare))
                {
                    inner.Root.Add("In", new Rect(320, 320, 10, 10));
                    // The scope is Descendants only, on the element of a window with no provider.
                    // The event from the inner window's child still arrives, so the scope walk
                    // goes through the bare window.
                    Automation.AddAutomationEventHandler(InvokePattern.InvokedEvent, LogicalElement.FromHandle(bare), ScopeFlags.Descendants, handler);
                    AutomationInteropProvider.RaiseAutomationEvent(InvokePattern.InvokedEvent, inner.Root.Children[0], args);
                    seen = calls.Wait(3);
                    Assert.Equal(3, seen.Count);
                    Assert.Equal(inner.Element.FirstChild, seen[2].Key);
                    // Clears every registration left from the earlier adds, after which listening
                    // is false.
                    Automation.RemoveAllEventHandlers();
                    Assert.False(AutomationInteropProvider.ClientsAreListening);
                    AutomationInteropProvider.RaiseAutomationEvent(InvokePattern.InvokedEvent, inner.Root.Children[0], args);
                    Assert.Equal(3, calls.Wait(3).Count);
                }
                // Destroyed only after the inner app's using block ends, because that app's window
                // is its child.
                UnsafeNativeMethods.DestroyWindow(bare);
            }
        }

        [Fact]
        public void PropertyChangedOnlyForTheListedProperties()
        {
            using (TestApp app = MakeApp())
            {
                Calls calls = new Calls();
                AutomationPropertyChangedEventHandler handler = calls.Add;
                // Only NameProperty is listed, so the HelpText change on Two must be dropped and
                // the Name change delivered.
                Automation.AddAutomationPropertyChangedEventHandler(app.Element, ScopeFlags.Descendants, handler, LogicalElement.NameProperty);

                // Raised through the COM interop provider rather than the static one. Both reach
                // the same client handlers.
                AutomationComInteropProvider com = new AutomationComInteropProvider();
                com.RaiseAutomationPropertyChangedEvent(app.Root.Children[1], LogicalElement.HelpTextProperty, "a", "b");
                com.RaiseAutomationPropertyChangedEvent(app.Root.Children[1], LogicalElement.NameProperty, "Two", "2");
                List<KeyValuePair<object, AutomationEventArgs>> seen = calls.Wait(1);
                Assert.Single(seen);
                AutomationPropertyChangedEventArgs e = (AutomationPropertyChangedEventArgs)seen[0].Value;
                Assert.Same(LogicalElement.NameProperty, e.Property);
                Assert.Equal("2", e.NewValue);
                Assert.Equal(app.Element.LastChild, seen[0].Key);

                Automation.RemoveAutomationPropertyChangedEventHandler(app.Element, handler);
                com.RaiseAutomationPropertyChangedEvent(app.Root.Children[1], LogicalElement.NameProperty, "2", "3");
                Assert.Single(calls.Wait(1));
            }
        }

        [Fact]
        public void FocusChangedReachesTheHandlerFromAnyWindow()
        {
            using (TestApp app = MakeApp())
            {
                Calls calls = new Calls();
                AutomationFocusChangedEventHandler handler = calls.Add;
                // The handler has no element and no scope, so focus changes reach it from any
                // window.
                Automation.AddAutomationFocusChangedEventHandler(handler);

                AutomationInteropProvider.RaiseAutomationFocusChangedEvent(app.Root.Children[1], new AutomationFocusChangedEventArgs());
                List<KeyValuePair<object, AutomationEventArgs>> seen = calls.Wait(1);
                Assert.Single(seen);
                Assert.IsType<AutomationFocusChangedEventArgs>(seen[0].Value);
                Assert.Equal(app.Element.LastChild, seen[0].Key);

                Automation.RemoveAutomationFocusChangedEventHandler(handler);
                AutomationInteropProvider.RaiseAutomationFocusChangedEvent(app.Root.Children[1], new AutomationFocusChangedEventArgs());
                Assert.Single(calls.Wait(1));
            }
        }

        [Fact]
        public void LogicalStructureChangedReachesTheHandler()
        {
            using (TestApp app = MakeApp())
            {
                Calls calls = new Calls();
                LogicalStructureChangedEventHandler handler = calls.Add;
                // Element scope only. The raise on the root is delivered; the raise on One, a
                // child, is not.
                Automation.AddLogicalStructureChangedEventHandler(app.Element, ScopeFlags.Element, handler);

                int[] id = app.Element.GetRuntimeId();
                AutomationInteropProvider.RaiseLogicalStructureChangedEvent(app.Root, new LogicalStructureChangedEventArgs(StructureChangeType.ChildAdded, id));
                AutomationInteropProvider.RaiseLogicalStructureChangedEvent(app.Root.Children[0], new LogicalStructureChangedEventArgs(StructureChangeType.ChildAdded, id));
                List<KeyValuePair<object, AutomationEventArgs>> seen = calls.Wait(1);
                Assert.Single(seen);
                Assert.Equal(StructureChangeType.ChildAdded, ((LogicalStructureChangedEventArgs)seen[0].Value).StructureChangeType);
                Assert.Equal(app.Element, seen[0].Key);

                Automation.RemoveAllEventHandlers();
                AutomationInteropProvider.RaiseLogicalStructureChangedEvent(app.Root, new LogicalStructureChangedEventArgs(StructureChangeType.ChildAdded, id));
                Assert.Single(calls.Wait(1));
                Assert.False(AutomationInteropProvider.ClientsAreListening);
            }
        }

        [Fact]
        public void TopLevelWindowsOpenedAndClosed()
        {
            Calls calls = new Calls();
            TopLevelWindowEventHandler handler = calls.Add;
            // Registered before the app exists, so both the opening and the closing of its window
            // are seen.
            Automation.AddTopLevelWindowEventHandler(handler);
            int[] id;
            using (TestApp app = MakeApp())
            {
                // Captured while the window is alive; the closed event still carries this id.
                id = app.Element.GetRuntimeId();
            }
            List<KeyValuePair<object, AutomationEventArgs>> seen = calls.Wait(2);
            Assert.Equal(2, seen.Count);
            TopLevelWindowEventArgs opened = (TopLevelWindowEventArgs)seen[0].Value;
            TopLevelWindowEventArgs closed = (TopLevelWindowEventArgs)seen[1].Value;
            Assert.Equal(WindowChangeType.WindowOpened, opened.WindowChangeType);
            Assert.Equal(id, opened.GetRuntimeId());
            Assert.Equal(WindowChangeType.WindowClosed, closed.WindowChangeType);
            Assert.Equal(id, closed.GetRuntimeId());
            // The closed event has no sender element because the window is gone.
            Assert.Null(seen[1].Key);

            Automation.RemoveTopLevelWindowEventHandler(handler);
            // Opening and closing another window after removal must leave the count at two.
            new TestApp().Dispose();
            Assert.Equal(2, calls.Wait(2).Count);
        }
    }
}
