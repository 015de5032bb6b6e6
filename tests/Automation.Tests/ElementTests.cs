using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.ComInteropProvider;
using System.Windows.Automation.InteropProvider;
using MS.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutomationTests
{
    /// <summary>
    /// Tests run one at a time, as the assembly attribute sets, because the desktop, its focus and
    /// the handle table are process-wide statics that every TestApp shares.
    /// </summary>
    public class ElementTests
    {
        // A window whose root has the children One, Two (not exposed as logical, with child
        // Inner) and Three, side by side.
        private static TestApp MakeApp()
        {
            TestApp app = new TestApp();
            app.Root.Add("One", new Rect(110, 110, 50, 50));
            TestElement two = app.Root.Add("Two", new Rect(170, 110, 50, 50));
            two.Properties[RawElement.ExposeAsLogicalElementProperty] = false;
            two.Add("Inner", new Rect(175, 115, 20, 20));
            // Bounds: One spans x 110..160, Two 170..220, Three 230..280, all at y 110..160; Inner
            // spans x 175..195, y 115..135.
            app.Root.Add("Three", new Rect(230, 110, 50, 50));
            return app;
        }

        private static string Name(LogicalElement el)
        {
            return (string)el.GetPropertyValue(LogicalElement.NameProperty);
        }

        [Fact]
        public void FromHandleGivesTheWindowsProvider()
        {
            using (TestApp app = MakeApp())
            {
                LogicalElement el = LogicalElement.FromHandle(app.Hwnd);
                Assert.Equal("Root", Name(el));
                Assert.Equal("TestWindow", el.GetPropertyValue(LogicalElement.ClassNameProperty));
                Assert.Throws<ArgumentException>(() => LogicalElement.FromHandle(IntPtr.Zero));
            }
        }

        [Fact]
        public void FromHandleReadsNoObjectButAnElementReference()
        {
            // The window answers with a real answer's header over another serialized object.
            WndProc proc = delegate (IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
            {
                // Only the root object request is forged; every other message, hit testing
                // included, gets the default answer.
                if (msg != NativeMethods.WM_GETOBJECT || lParam.ToInt32() != AutomationComInteropProvider.RootObjectId)
                    return UnsafeNativeMethods.DefWindowProc(hwnd, msg, wParam, lParam);
                // This test treats the answer as a mapping handle shifted right one bit, so
                // shifting left gives the handle back; the forged answer is encoded the same way
                // at the end.
                IntPtr real = new IntPtr(AutomationInteropProvider.ReturnRawElementProvider(hwnd, wParam, lParam, new TestElement(hwnd, null, "Real", Rect.Empty)).ToInt32() << 1);
                // A 12-byte header of three ints; the first two are copied from the real answer,
                // and the third is replaced by the forged data's length.
                int[] header = new int[3];
                IntPtr view = UnsafeNativeMethods.MapViewOfFileEx(real, UnsafeNativeMethods.FILE_MAP_READ, 0, 0, (IntPtr)12, IntPtr.Zero);
                Marshal.Copy(view, header, 0, 2);
                UnsafeNativeMethods.UnmapViewOfFile(view);
                UnsafeNativeMethods.CloseHandle(real);

                MemoryStream data = new MemoryStream();
                new BinaryFormatter().Serialize(data, new Payload());
                header[2] = (int)data.Length;
                // The mapping holds the header followed by the serialized Payload: 12 plus its
                // length in bytes.
                IntPtr mapping = UnsafeNativeMethods.CreateFileMapping(UnsafeNativeMethods.INVALID_HANDLE_VALUE, IntPtr.Zero, UnsafeNativeMethods.PAGE_READWRITE, 0, (uint)(12 + data.Length), null);
                view = UnsafeNativeMethods.MapViewOfFileEx(mapping, UnsafeNativeMethods.FILE_MAP_WRITE, 0, 0, (IntPtr)(12 + data.Length), IntPtr.Zero);
                Marshal.Copy(header, 0, view, 3);
                Marshal.Copy(data.ToArray(), 0, view + 12, (int)data.Length);
                UnsafeNativeMethods.UnmapViewOfFile(view);
                return new IntPtr(mapping.ToInt32() >> 1);
            };
            IntPtr window = UnsafeNativeMethods.CreateWindowEx(0, "Forged", "forged", NativeMethods.WS_VISIBLE, 600, 100, 50, 50, IntPtr.Zero, proc);
            try
            {
                // Reading must fail before any object is built: OnDeserialized would set Read if a
                // Payload were made.
                Assert.Throws<SerializationException>(() => LogicalElement.FromHandle(window));
                Assert.False(Payload.Read);
            }
            finally
            {
                UnsafeNativeMethods.DestroyWindow(window);
            }
        }

        [Serializable]
        private class Payload
        {
            /// <summary>
            /// Static and never reset, so it records whether any Payload was deserialized in this
            /// process.
            /// </summary>
            public static bool Read;

            [OnDeserialized]
            private void OnRead(StreamingContext context)
            {
                Read = true;
            }
        }

        [Fact]
        public void RootElementHasTheWindowAmongItsChildren()
        {
            using (TestApp app = MakeApp())
            {
                LogicalElement root = LogicalElement.RootElement;
                Assert.Null(root.Parent);
                bool found = false;
                for (LogicalElement child = root.FirstChild; child != null; child = child.NextSibling)
                    found |= child == app.Element;
                Assert.True(found);
                Assert.Equal(root, app.Element.Parent);
            }
        }

        [Fact]
        public void FromPointFindsTheDeepestLogicalElement()
        {
            using (TestApp app = MakeApp())
            {
                Assert.Equal("One", Name(LogicalElement.FromPoint(new Point(120, 120))));
                // (180, 120) lies inside Inner. (215, 150) lies inside Two but below Inner.
                Assert.Equal("Inner", Name(LogicalElement.FromPoint(new Point(180, 120))));
                // Two is not logical, so the search climbs to the root
                Assert.Equal("Root", Name(LogicalElement.FromPoint(new Point(215, 150))));
                Assert.Equal("Root", Name(LogicalElement.FromPoint(new Point(300, 300))));
            }
        }

        [Fact]
        public void SetFocusMovesTheFocusedElement()
        {
            using (TestApp app = MakeApp())
            {
                LogicalElement three = app.Element.LastChild;
                Assert.True(three.SetFocus());
                // The focus lands both in the TestApp's element tree, as its third child, and on
                // the desktop, as the app's window.
                Assert.Same(app.Root.Children[2], app.Root.Focused);
                Assert.Equal(three, LogicalElement.FocusedElement);
                Assert.Equal(app.Hwnd, SafeNativeMethods.GetFocus().h);
            }
        }

        [Fact]
        public void LogicalWalkSkipsElementsNotExposedAsLogical()
        {
            using (TestApp app = MakeApp())
            {
                LogicalElement one = app.Element.FirstChild;
                Assert.Equal("One", Name(one));
                // Two is skipped but its child Inner is not, so Inner takes Two's place among the
                // window's logical children, and its logical parent is the window.
                Assert.Equal("Inner", Name(one.NextSibling));
                Assert.Equal("Three", Name(one.NextSibling.NextSibling));
                Assert.Null(one.NextSibling.NextSibling.NextSibling);
                Assert.Equal("Three", Name(app.Element.LastChild));
                Assert.Equal("Inner", Name(app.Element.LastChild.PreviousSibling));
                Assert.Equal(app.Element, one.NextSibling.Parent);
            }
        }

        [Fact]
        public void RawWalkShowsEveryElementAndSwitchesToLogical()
        {
            using (TestApp app = MakeApp())
            {
                RawElement raw = app.Element.RawElement;
                RawElement two = raw.FirstChild.NextSibling;
                Assert.Equal("Two", two.GetPropertyValue(LogicalElement.NameProperty));
                Assert.Equal("Inner", two.FirstChild.GetPropertyValue(LogicalElement.NameProperty));
                Assert.Equal("Three", raw.LastChild.GetPropertyValue(LogicalElement.NameProperty));
                Assert.Equal(raw, two.Parent);
                Assert.Equal(app.Element, raw.LogicalElement);
                Assert.Equal("Inner", Name(two.FirstChild.LogicalElement));
            }
        }

        [Fact]
        public void PropertiesComeFromTheProviderTheWindowOrNotSupported()
        {
            using (TestApp app = MakeApp())
            {
                LogicalElement one = app.Element.FirstChild;
                app.Root.Children[0].Properties[LogicalElement.HelpTextProperty] = "help";
                Assert.Equal("help", one.GetPropertyValue(LogicalElement.HelpTextProperty));
                Assert.Same(LogicalElement.NotSupported, one.GetPropertyValue(LogicalElement.AccessKeyProperty));
                // The handle property holds an int, so the window handle is cast before the
                // comparison.
                Assert.Equal((int)app.Hwnd, app.Element.GetPropertyValue(RawElement.NativeWindowHandleProperty));
                Assert.Equal(new Rect(110, 110, 50, 50), one.BoundingRectangle);
                Assert.Contains(LogicalElement.HelpTextProperty, one.GetSupportedProperties());

                int[] windowId = app.Element.GetRuntimeId();
                // A child's runtime id is the window's first two parts followed by the
                // TestElement's own Id.
                Assert.Equal(new int[] { windowId[0], windowId[1], app.Root.Children[0].Id }, one.GetRuntimeId());
            }
        }

        [Fact]
        public void ElementsCompareByRuntimeId()
        {
            using (TestApp app = MakeApp())
            {
                LogicalElement one = app.Element.FirstChild;
                LogicalElement again = LogicalElement.FromPoint(new Point(120, 120));
                // FromPoint builds a new wrapper, yet it equals the first one, because elements
                // compare by runtime id.
                Assert.NotSame(one, again);
                Assert.True(one == again);
                Assert.True(one.Equals(again));
                Assert.Equal(one.GetHashCode(), again.GetHashCode());
                Assert.True(Automation.Compare(one, again));
                Assert.False(Automation.Compare(one, app.Element));
                Assert.False(Automation.Compare(one, null));
                Assert.True(one != app.Element);
            }
        }

        [Fact]
        public void PatternsComeFromTheProvider()
        {
            using (TestApp app = MakeApp())
            {
                app.Root.Children[0].Patterns[InvokePattern.Pattern] = new Invokable();
                LogicalElement one = app.Element.FirstChild;
                Assert.IsType<InvokePattern>(one.GetPattern(InvokePattern.Pattern));
                Assert.Equal(new AutomationPattern[] { InvokePattern.Pattern }, one.GetSupportedPatterns());
                Assert.Null(one.GetPattern(ValuePattern.Pattern));
            }
        }

        [Fact]
        public void ClickablePointIsTheCentreOrThePointTheProviderGives()
        {
            using (TestApp app = MakeApp())
            {
                // With no point from the provider the centre is used: 110 + 50 / 2 = 135 on both
                // axes.
                Assert.Equal(new Point(135, 135), app.Element.FirstChild.GetClickablePoint());
                app.Root.Children[2].Properties[LogicalElement.ClickablePointProperty] = new Point(240, 150);
                Assert.Equal(new Point(240, 150), app.Element.LastChild.GetClickablePoint());

                // a point that hits another element is not used, and an empty element has none
                app.Root.Children[2].Properties[LogicalElement.ClickablePointProperty] = new Point(120, 120);
                // (120, 120) lies in One, so Three's centre is used instead: 230 + 25 = 255 and
                // 110 + 25 = 135.
                Assert.Equal(new Point(255, 135), app.Element.LastChild.GetClickablePoint());
                // An empty rectangle with no given point leaves no clickable point at all.
                app.Root.Children[2].Rect = Rect.Empty;
                Point pt;
                app.Root.Children[2].Properties.Remove(LogicalElement.ClickablePointProperty);
                Assert.False(app.Element.LastChild.TryGetClickablePoint(out pt));
                Assert.Throws<NoClickablePointException>(() => app.Element.LastChild.GetClickablePoint());
            }
        }

        [Fact]
        public void PersistentIdFindsTheSameElement()
        {
            using (TestApp app = MakeApp())
            {
                LogicalElement three = app.Element.LastChild;
                string id = three.GetPersistentId();
                Assert.Equal(three, LogicalElement.FromPersistentId(LogicalElement.RootElement, id));
                Assert.Throws<ArgumentException>(() => LogicalElement.FromPersistentId(LogicalElement.RootElement, "not an id"));
            }
        }

        [Fact]
        public void RegisteredProxyAnswersForItsWindowClass()
        {
            TestElement proxy = null;
            // The proxy is registered by class name; the window below is created with no window
            // procedure, so only the proxy can answer for it.
            Automation.RegisterProxyDescriptions(new ProxyDescription[] {
                new ProxyDescription(delegate (IntPtr hwnd, int idChild) {
                    proxy = new TestElement(hwnd, null, "Proxy", new Rect(500, 100, 100, 100));
                    return proxy;
                }, "ProxiedClass") });
            IntPtr window = UnsafeNativeMethods.CreateWindowEx(0, "ProxiedClass", "plain", NativeMethods.WS_VISIBLE, 500, 100, 100, 100, IntPtr.Zero, null);
            try
            {
                Assert.Equal("Proxy", Name(LogicalElement.FromHandle(window)));
                Assert.NotNull(proxy);
            }
            finally
            {
                UnsafeNativeMethods.DestroyWindow(window);
            }
        }

        [Fact]
        public void ComInteropProviderHandsOutConstantsAndLocalElements()
        {
            using (TestApp app = MakeApp())
            {
                AutomationComInteropProvider com = new AutomationComInteropProvider();
                AutomationConstants consts = new AutomationConstants();
                com.InitializeConstants(ref consts);
                Assert.Same(LogicalElement.NameProperty, consts.NameProperty);
                Assert.Same(InvokePattern.Pattern, consts.InvokePattern);

                // Both a TestElement and the provider obtained from the window's handle turn back
                // into the matching LogicalElement.
                Assert.Equal(app.Element.FirstChild, com.LogicalElementFromLocalProvider(app.Root.Children[0]));
                Assert.Equal(app.Element, com.LogicalElementFromLocalProvider(com.BaseRawElementProviderFromHandle(app.Hwnd)));
            }
        }

        /// <summary>
        /// Does nothing; it exists only so that the Invoke pattern is supported.
        /// </summary>
        private class Invokable : IInvokeInteropProvider
        {
            public void Invoke()
            {
            }
        }
    }
}
