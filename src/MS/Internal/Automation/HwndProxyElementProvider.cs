using System;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;
using MS.Win32;

namespace MS.Internal.Automation
{
    /// <summary>
    /// The provider of a bare window: navigation over the window tree, the window rectangle and the
    /// properties that the window itself answers. Reading a window that no longer exists throws
    /// ElementNotAvailableException.
    /// </summary>
    internal class HwndProxyElementProvider : IRawElementProvider
    {
        internal HwndProxyElementProvider(NativeMethods.HWND hwnd)
        {
            _hwnd = hwnd;
        }

        // The window's own or proxy provider when it has one, else a provider of the bare window;
        // null for a handle that is not a window.
        internal static IRawElementProvider Wrap(NativeMethods.HWND hwnd)
        {
            if (!SafeNativeMethods.IsWindow(hwnd))
                return null;

            IRawElementProvider provider = ProxyManager.ProxyOrNativeProviderFromHwnd(hwnd, 0);
            return provider != null ? provider : new HwndProxyElementProvider(hwnd);
        }

        // Made from the handle alone, as the window may be gone.
        internal static int[] MakeRuntimeId(NativeMethods.HWND hwnd)
        {
            // The first number marks a window's id; it is never AppendRuntimeId.
            return new int[] { 42, hwnd.h.ToInt32() };
        }

        internal NativeMethods.HWND WindowHandle
        {
            get { return _hwnd; }
        }

        public IRawElementContextProvider Context
        {
            get
            {
                // The desktop gets a context provider made without a handle; every other window
                // passes its own.
                if (_hwnd == SafeNativeMethods.GetDesktopWindow())
                    return new HwndProxyContextProvider();
                return new HwndProxyContextProvider(_hwnd);
            }
        }

        public bool CompareNativeElement(object nativeElement)
        {
            // Only a boxed HWND can match; a raw IntPtr of the same value does not.
            return nativeElement is NativeMethods.HWND && (NativeMethods.HWND)nativeElement == _hwnd;
        }

        // The window is the base element itself.
        public IRawElementProvider BaseRawElementProvider
        {
            get { return null; }
        }

        public bool GetParent(out IRawElementProvider ret)
        {
            // GA_PARENT gives the desktop for a top-level window and no window for the desktop
            // itself, which yields null.
            return Navigate(SafeNativeMethods.GetAncestor(CheckWindow(), NativeMethods.GA_PARENT), out ret);
        }

        public bool GetNextSibling(out IRawElementProvider ret)
        {
            return Navigate(SafeNativeMethods.GetWindow(CheckWindow(), NativeMethods.GetWindowCmd.GW_HWNDNEXT), out ret);
        }

        public bool GetPreviousSibling(out IRawElementProvider ret)
        {
            return Navigate(SafeNativeMethods.GetWindow(CheckWindow(), NativeMethods.GetWindowCmd.GW_HWNDPREV), out ret);
        }

        public bool GetFirstChild(out IRawElementProvider ret)
        {
            return Navigate(SafeNativeMethods.GetWindow(CheckWindow(), NativeMethods.GetWindowCmd.GW_CHILD), out ret);
        }

        public bool GetLastChild(out IRawElementProvider ret)
        {
            NativeMethods.HWND first = SafeNativeMethods.GetWindow(CheckWindow(), NativeMethods.GetWindowCmd.GW_CHILD);
            // GW_HWNDLAST from the first child reaches the last child; a window with no children
            // skips the call and yields null.
            NativeMethods.HWND last = first == NativeMethods.HWND.NULL ? first : SafeNativeMethods.GetWindow(first, NativeMethods.GetWindowCmd.GW_HWNDLAST);
            return Navigate(last, out ret);
        }

        public Rect BoundingRectangle
        {
            get
            {
                NativeMethods.RECT rc;
                // A failed read gives Rect.Empty; a window already gone throws instead.
                if (!SafeNativeMethods.GetWindowRect(CheckWindow(), out rc))
                    return Rect.Empty;
                // RECT holds edges and Rect a size: left 50, top 50, right 350, bottom 250 gives
                // 300 by 200 at 50, 50.
                return new Rect(rc.left, rc.top, rc.right - rc.left, rc.bottom - rc.top);
            }
        }

        public AutomationProperty[] GetSupportedProperties()
        {
            return new AutomationProperty[] {
                RawElement.NativeWindowHandleProperty, LogicalElement.ClassNameProperty, LogicalElement.NameProperty,
                LogicalElement.ProcessIdProperty, LogicalElement.IsEnabledProperty, LogicalElement.HasKeyboardFocusProperty };
        }

        public object GetPropertyValue(AutomationProperty idProp)
        {
            // Every property, even one not listed, throws once the window is gone.
            CheckWindow();
            if (idProp == RawElement.NativeWindowHandleProperty)
                return _hwnd.h.ToInt32();
            if (idProp == LogicalElement.ClassNameProperty)
            {
                StringBuilder className = new StringBuilder(NativeMethods.MAX_PATH);
                SafeNativeMethods.GetClassName(_hwnd, className, className.Capacity);
                return className.ToString();
            }
            if (idProp == LogicalElement.NameProperty)
            {
                StringBuilder text = new StringBuilder(1024);
                // Text longer than 1023 characters comes back cut short.
                SafeNativeMethods.GetWindowText(_hwnd, text, text.Capacity);
                return text.ToString();
            }
            if (idProp == LogicalElement.ProcessIdProperty)
            {
                int processId;
                SafeNativeMethods.GetWindowThreadProcessId(_hwnd, out processId);
                return processId;
            }
            if (idProp == LogicalElement.IsEnabledProperty)
                return (SafeNativeMethods.GetWindowLong(_hwnd, NativeMethods.GWL_STYLE) & NativeMethods.WS_DISABLED) == 0;
            if (idProp == LogicalElement.HasKeyboardFocusProperty)
                return ProxyManager.GetFocusedWindow() == _hwnd;

            // Anything else is left to the other providers of the element, or is not supported.
            return LogicalElement.UseDefault;
        }

        public int[] GetRuntimeId()
        {
            return MakeRuntimeId(_hwnd);
        }

        public object GetPatternProvider(AutomationPattern iid)
        {
            return null;
        }

        private NativeMethods.HWND CheckWindow()
        {
            if (!SafeNativeMethods.IsWindow(_hwnd))
                throw new ElementNotAvailableException();
            return _hwnd;
        }

        private static bool Navigate(NativeMethods.HWND hwnd, out IRawElementProvider ret)
        {
            // Always returns true; no window is reported as a null ret, not as a failure.
            ret = hwnd == NativeMethods.HWND.NULL ? null : new HwndProxyElementProvider(hwnd);
            return true;
        }

        private NativeMethods.HWND _hwnd;
    }
}
