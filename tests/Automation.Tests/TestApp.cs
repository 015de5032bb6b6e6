using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.ComInteropProvider;
using System.Windows.Automation.InteropProvider;
using MS.Win32;

namespace AutomationTests
{
    /// <summary>
    /// The automated application of the tests: a top-level window made with the stand-in whose
    /// procedure answers WM_GETOBJECT with a fragment root of TestElements.
    /// </summary>
    public sealed class TestApp : IDisposable
    {
        public readonly IntPtr Hwnd;
        public readonly TestElement Root;
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// The delegate is held in a field for the window's whole life, so the procedure handed to
        /// CreateWindowEx stays reachable.
        /// </summary>
        private readonly WndProc _proc;

        public TestApp(string className = "TestWindow", int x = 100, int y = 100, int width = 400, int height = 300, IntPtr parent = default(IntPtr))
        {
            _proc = WindowProc;
            Hwnd = UnsafeNativeMethods.CreateWindowEx(0, className, "Test window", NativeMethods.WS_VISIBLE, x, y, width, height, parent, _proc);
            // Root is set only after CreateWindowEx returns, so messages sent while the window is
            // being created see a null Root.
            Root = new TestElement(Hwnd, null, "Root", new Rect(x, y, width, height));
        }

        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            // The null check lets a WM_GETOBJECT that arrives during creation fall through to
            // DefWindowProc.
            if (msg == NativeMethods.WM_GETOBJECT && Root != null)
                return AutomationInteropProvider.ReturnRawElementProvider(hwnd, wParam, lParam, Root);
            // Every other message except WM_NCHITTEST is logged as hex message, wParam and lParam,
            // with lParam cut to 32 bits; message 0x10 with zero parameters logs "10 0 0".
            if (msg != NativeMethods.WM_NCHITTEST)
                Messages.Add(msg.ToString("X") + " " + wParam.ToInt64().ToString("X") + " " + lParam.ToInt32().ToString("X"));
            return UnsafeNativeMethods.DefWindowProc(hwnd, msg, wParam, lParam);
        }

        public LogicalElement Element
        {
            // A new element is fetched from the handle on every read.
            get { return LogicalElement.FromHandle(Hwnd); }
        }

        public void Dispose()
        {
            // There is no finalizer, so the window lives until Dispose is called.
            UnsafeNativeMethods.DestroyWindow(Hwnd);
        }
    }

    /// <summary>
    /// A provider element: a fragment (the root of its window when it has no parent) with a name,
    /// a rectangle, properties and pattern providers set by the test.
    /// </summary>
    public class TestElement : IRawElementProviderFragmentRoot
    {
        private static int _lastId;
        public readonly IntPtr Hwnd;
        public readonly TestElement Parent;
        public readonly List<TestElement> Children = new List<TestElement>();
        public readonly Dictionary<AutomationProperty, object> Properties = new Dictionary<AutomationProperty, object>();
        public readonly Dictionary<AutomationPattern, object> Patterns = new Dictionary<AutomationPattern, object>();
        /// <summary>
        /// _lastId is static and shared by every TestApp, so Ids keep increasing across all
        /// elements made in the process and never repeat.
        /// </summary>
        public readonly int Id = ++_lastId;
        public Rect Rect;
        public TestElement Focused;

        public TestElement(IntPtr hwnd, TestElement parent, string name, Rect rect)
        {
            Hwnd = hwnd;
            Parent = parent;
            Rect = rect;
            Properties[LogicalElement.NameProperty] = name;
            // The order of Add calls becomes the sibling order used by Navigate and hit testing.
            if (parent != null)
                parent.Children.Add(this);
        }

        public TestElement Add(string name, Rect rect)
        {
            // Children share their parent's window handle.
            return new TestElement(Hwnd, this, name, rect);
        }

        public TestElement RootElement
        {
            get { return Parent == null ? this : Parent.RootElement; }
        }

        public object GetPatternProvider(AutomationPattern iid)
        {
            object pattern;
            return Patterns.TryGetValue(iid, out pattern) ? pattern : null;
        }

        public object GetPropertyValue(AutomationProperty idProp)
        {
            object value;
            return Properties.TryGetValue(idProp, out value) ? value : null;
        }

        public IRawElementProviderSimple HostRawElementProvider
        {
            // Only the root reports the window's host provider; children return null.
            get { return Parent == null ? AutomationInteropProvider.BaseRawElementProviderFromHandle(Hwnd) : null; }
        }

        public AutomationProperty[] GetAdditionalSupportedProperties()
        {
            // Every property set on the element is listed, Name included.
            return new List<AutomationProperty>(Properties.Keys).ToArray();
        }

        public IRawElementProviderSimple Navigate(NavigateDirection direction)
        {
            List<TestElement> siblings = Parent == null ? null : Parent.Children;
            // The root has no siblings, so i stays -1 and both sibling directions return null.
            int i = siblings == null ? -1 : siblings.IndexOf(this);
            switch (direction)
            {
                case NavigateDirection.Parent: return Parent;
                case NavigateDirection.FirstChild: return Children.Count > 0 ? Children[0] : null;
                case NavigateDirection.LastChild: return Children.Count > 0 ? Children[Children.Count - 1] : null;
                case NavigateDirection.NextSibling: return siblings != null && i + 1 < siblings.Count ? siblings[i + 1] : null;
                case NavigateDirection.PreviousSibling: return siblings != null && i > 0 ? siblings[i - 1] : null;
                default: return null;
            }
        }

        public int[] GetRuntimeId()
        {
            // The root returns null and takes its identity from the host window; each child gives
            // AppendRuntimeId followed by its unique Id.
            return Parent == null ? null : new int[] { AutomationComInteropProvider.AppendRuntimeId, Id };
        }

        public Rect BoundingRectangle
        {
            get { return Rect; }
        }

        public IRawElementProviderSimple[] GetEmbeddedFragmentRoots()
        {
            return null;
        }

        public bool SetFocus()
        {
            // Focus is stored on the root, so GetFocus on the root returns the element focused
            // last.
            RootElement.Focused = this;
            return true;
        }

        public IRawElementProviderFragmentRoot FragmentRoot
        {
            get { return RootElement; }
        }

        public IRawElementProviderSimple ElementProviderFromPoint(double x, double y)
        {
            // The first child whose rectangle holds the point wins, searched recursively, so
            // overlapping later siblings are never reached; a point in no child returns this
            // element.
            foreach (TestElement child in Children)
            {
                if (child.Rect.Contains(x, y))
                    return child.ElementProviderFromPoint(x, y);
            }
            return this;
        }

        public IRawElementProviderSimple GetFocus()
        {
            // With nothing focused, the element reports itself.
            return Focused ?? this;
        }
    }
}
