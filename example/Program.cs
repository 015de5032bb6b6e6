// The library's example: an application window with a small provider, then a client that finds,
// reads and drives its elements through the public API. The window lives on the in-process
// desktop of the Win32 stand-in (stubs/Win32).
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.ComInteropProvider;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation.Searcher;
using MS.Win32;

namespace Example
{
    // A fragment element: the root of the window when it has no parent.
    class Element : IRawElementProviderFragmentRoot
    {
        public readonly IntPtr Hwnd;
        public readonly Element Parent;
        public readonly List<Element> Children = new List<Element>();
        public readonly string Name;
        public readonly Rect Rect;
        public readonly int Id;
        public object Pattern;

        public Element(IntPtr hwnd, Element parent, string name, Rect rect, int id, object pattern)
        {
            Hwnd = hwnd; Parent = parent; Name = name; Rect = rect; Id = id; Pattern = pattern;
            if (parent != null)
                parent.Children.Add(this);
        }

        public object GetPatternProvider(AutomationPattern iid)
        {
            // Hands out Pattern only for the pattern it implements, invoke for a Button and value
            // for a TextBox; any other pattern, or no Pattern, gives null.
            return Pattern != null && (iid == InvokePattern.Pattern ? Pattern is IInvokeInteropProvider : iid == ValuePattern.Pattern && Pattern is IValueInteropProvider) ? Pattern : null;
        }

        public object GetPropertyValue(AutomationProperty idProp)
        {
            // Only the children answer ClassName, as "ExampleItem"; the root gives null for it and
            // for every property but Name.
            return idProp == LogicalElement.NameProperty ? Name : idProp == LogicalElement.ClassNameProperty && Parent != null ? "ExampleItem" : null;
        }

        public IRawElementProviderSimple HostRawElementProvider
        {
            // Only the root is hosted by the window; the children are reached through it.
            get { return Parent == null ? AutomationInteropProvider.BaseRawElementProviderFromHandle(Hwnd) : null; }
        }

        public AutomationProperty[] GetAdditionalSupportedProperties() { return new[] { LogicalElement.NameProperty }; }

        public IRawElementProviderSimple Navigate(NavigateDirection direction)
        {
            // The root gets a list holding just itself, so it reports no siblings; with Parent
            // null it also reports no parent.
            List<Element> siblings = Parent == null ? new List<Element> { this } : Parent.Children;
            int i = siblings.IndexOf(this);
            switch (direction)
            {
                case NavigateDirection.Parent: return Parent;
                case NavigateDirection.FirstChild: return Children.Count > 0 ? Children[0] : null;
                case NavigateDirection.LastChild: return Children.Count > 0 ? Children[Children.Count - 1] : null;
                case NavigateDirection.NextSibling: return i + 1 < siblings.Count ? siblings[i + 1] : null;
                case NavigateDirection.PreviousSibling: return i > 0 ? siblings[i - 1] : null;
                default: return null;
            }
        }

        /// <summary>
        /// Each child appends its Id, so two children with one Id would get the same runtime id;
        /// here they are 1 and 2.
        /// </summary>
        public int[] GetRuntimeId() { return Parent == null ? null : new[] { AutomationComInteropProvider.AppendRuntimeId, Id }; }
        public Rect BoundingRectangle { get { return Rect; } }
        public IRawElementProviderSimple[] GetEmbeddedFragmentRoots() { return null; }
        public bool SetFocus() { return false; }
        /// <summary>
        /// A child takes its parent as the fragment root, which holds only while the tree is one
        /// level deep.
        /// </summary>
        public IRawElementProviderFragmentRoot FragmentRoot { get { return Parent == null ? this : Parent; } }
        public IRawElementProviderSimple ElementProviderFromPoint(double x, double y) { return this; }
        public IRawElementProviderSimple GetFocus() { return this; }
    }

    class Button : IInvokeInteropProvider
    {
        public Element Element;
        public void Invoke()
        {
            Console.WriteLine("  (the application's button was pressed)");
            // This is the event the handler in Main waits for; its source is the Element set when
            // the button was built.
            AutomationInteropProvider.RaiseAutomationEvent(InvokePattern.InvokedEvent, Element, new AutomationEventArgs(InvokePattern.InvokedEvent));
        }
    }

    class TextBox : IValueInteropProvider
    {
        private string _value = "";
        public bool SetValue(object val) { _value = val.ToString(); return true; }
        public object ValueAsObject { get { return _value; } }
        public string ValueAsString { get { return _value; } }
        public bool IsReadOnly { get { return false; } }
    }

    static class Program
    {
        static int Main()
        {
            // The application's part: a window whose procedure hands out its provider.
            Element root = null;
            // root is captured by reference, so WM_GETOBJECT goes to DefWindowProc until it is
            // assigned.
            WndProc proc = (hwnd, msg, wParam, lParam) =>
                msg == NativeMethods.WM_GETOBJECT && root != null
                    ? AutomationInteropProvider.ReturnRawElementProvider(hwnd, wParam, lParam, root)
                    : UnsafeNativeMethods.DefWindowProc(hwnd, msg, wParam, lParam);
            IntPtr window = UnsafeNativeMethods.CreateWindowEx(0, "ExampleWindow", "Example", NativeMethods.WS_VISIBLE, 50, 50, 300, 200, IntPtr.Zero, proc);
            Element app = new Element(window, null, "Example", new Rect(50, 50, 300, 200), 0, null);
            Button button = new Button();
            button.Element = new Element(window, app, "OK", new Rect(60, 60, 80, 30), 1, button);
            new Element(window, app, "Text", new Rect(60, 100, 200, 30), 2, new TextBox());
            // Assigned only once both children are attached, so no client sees a partial tree.
            root = app;

            // The caller's part, through the public API only.
            LogicalElement found = null;
            // Walks the desktop's top-level children and keeps the last one named "Example".
            for (LogicalElement child = LogicalElement.RootElement.FirstChild; child != null; child = child.NextSibling)
            {
                if ((string)child.GetPropertyValue(LogicalElement.NameProperty) == "Example")
                    found = child;
            }
            Console.WriteLine("Found among the desktop's children: " + (found != null));

            LogicalElement element = LogicalElement.FromHandle(window);
            Console.WriteLine("From the window handle: " + element.GetPropertyValue(LogicalElement.NameProperty) + ", same element: " + (element == found));
            for (LogicalElement child = element.FirstChild; child != null; child = child.NextSibling)
                Console.WriteLine("  child: Name=" + child.GetPropertyValue(LogicalElement.NameProperty) + " ClassName=" + child.GetPropertyValue(LogicalElement.ClassNameProperty));

            LogicalElementSearcher searcher = new LogicalElementSearcher();
            searcher.Root = element;
            // Only the OK element carries an invoke provider, so it is the match FindFirst
            // returns.
            searcher.Condition = new PatternPresentCondition(InvokePattern.Pattern);
            LogicalElement ok = searcher.FindFirst();
            Console.WriteLine("Found by condition: " + ok.GetPropertyValue(LogicalElement.NameProperty));

            ManualResetEvent invoked = new ManualResetEvent(false);
            AutomationEventHandler handler = (sender, e) =>
            {
                Console.WriteLine("Event: " + e.Event + " from " + ((LogicalElement)sender).GetPropertyValue(LogicalElement.NameProperty));
                invoked.Set();
            };
            // Registered before Invoke so the event cannot be missed; Descendants takes in the
            // button under the window's element.
            Automation.AddAutomationEventHandler(InvokePattern.InvokedEvent, element, ScopeFlags.Element | ScopeFlags.Descendants, handler);
            ((InvokePattern)ok.GetPattern(InvokePattern.Pattern)).Invoke();
            // Waits at most five seconds; the exit code is 0 only if the event arrived.
            bool seen = invoked.WaitOne(5000);
            Automation.RemoveAutomationEventHandler(InvokePattern.InvokedEvent, element, handler);

            // LastChild is the text box, as children keep the order they were built in.
            ValuePattern value = (ValuePattern)element.LastChild.GetPattern(ValuePattern.Pattern);
            value.SetValue("hello");
            Console.WriteLine("Value set: " + value.ValueAsString);

            Console.WriteLine("Persistent id of the text box: " + element.LastChild.GetPersistentId());

            UnsafeNativeMethods.DestroyWindow(window);
            return seen ? 0 : 1;
        }
    }
}
