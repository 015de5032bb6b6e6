// Stand-in for the window manager's and kernel's query calls, answered from the in-process
// desktop of Desktop.cs.
using System;
using System.Diagnostics;
using System.Text;

namespace MS.Win32
{
    public static class SafeNativeMethods
    {
        public static int GetCurrentProcessId()
        {
            return Process.GetCurrentProcess().Id;
        }

        // The pseudo handle of the current process, as the kernel gives it.
        public static IntPtr GetCurrentProcess()
        {
            return new IntPtr(-1);
        }

        public static NativeMethods.HWND GetDesktopWindow()
        {
            return NativeMethods.HWND.Cast(Desktop.Root.Handle);
        }

        public static NativeMethods.HWND GetAncestor(NativeMethods.HWND hwnd, NativeMethods.GetAncestorFlags flags)
        {
            return GetAncestor(hwnd, (int)flags);
        }

        public static NativeMethods.HWND GetAncestor(NativeMethods.HWND hwnd, int flags)
        {
            // The library asks only for GA_PARENT.
            Window w = Desktop.Find(hwnd);
            return (w == null || w.Parent == null) ? NativeMethods.HWND.NULL : NativeMethods.HWND.Cast(w.Parent.Handle);
        }

        public static NativeMethods.HWND GetWindow(NativeMethods.HWND hwnd, NativeMethods.GetWindowCmd cmd)
        {
            Window w = Desktop.Find(hwnd);
            if (w == null)
                return NativeMethods.HWND.NULL;
            lock (Desktop.Lock)
            {
                Window found = null;
                if (cmd == NativeMethods.GetWindowCmd.GW_CHILD)
                {
                    found = w.Children.Count > 0 ? w.Children[0] : null;
                }
                else if (w.Parent != null)
                {
                    System.Collections.Generic.List<Window> siblings = w.Parent.Children;
                    int i = siblings.IndexOf(w);
                    // Any other command leaves the window itself in this stub; Windows gives the
                    // first sibling for GW_HWNDFIRST.
                    switch (cmd)
                    {
                        case NativeMethods.GetWindowCmd.GW_HWNDLAST: i = siblings.Count - 1; break;
                        case NativeMethods.GetWindowCmd.GW_HWNDNEXT: i++; break;
                        case NativeMethods.GetWindowCmd.GW_HWNDPREV: i--; break;
                    }
                    found = (i >= 0 && i < siblings.Count) ? siblings[i] : null;
                }
                return found == null ? NativeMethods.HWND.NULL : NativeMethods.HWND.Cast(found.Handle);
            }
        }

        public static bool IsWindow(NativeMethods.HWND hwnd)
        {
            return Desktop.Find(hwnd) != null;
        }

        // True only when the window and all its ancestors are visible.
        public static bool IsWindowVisible(NativeMethods.HWND hwnd)
        {
            Window w = Desktop.Find(hwnd);
            return w != null && Desktop.IsVisible(w);
        }

        public static int GetWindowLong(NativeMethods.HWND hwnd, int index)
        {
            Window w = Desktop.Find(hwnd);
            // Any index but GWL_STYLE gives 0 in this stub; Windows also answers other indexes,
            // such as GWL_EXSTYLE.
            return (w != null && index == NativeMethods.GWL_STYLE) ? w.Style : 0;
        }

        public static bool GetWindowRect(NativeMethods.HWND hwnd, out NativeMethods.RECT rect)
        {
            Window w = Desktop.Find(hwnd);
            rect = w != null ? w.Rect : new NativeMethods.RECT();
            return w != null;
        }

        // Every window belongs to this process, on one thread.
        public static int GetWindowThreadProcessId(NativeMethods.HWND hwnd, out int processId)
        {
            bool exists = IsWindow(hwnd);
            processId = exists ? GetCurrentProcessId() : 0;
            // The thread id is always 1 in this stub; Windows gives the id of the thread that
            // created the window.
            return exists ? 1 : 0;
        }

        public static int GetClassName(NativeMethods.HWND hwnd, StringBuilder className, int maxCount)
        {
            Window w = Desktop.Find(hwnd);
            return Copy(w == null ? null : w.ClassName, className, maxCount);
        }

        public static int GetWindowText(NativeMethods.HWND hwnd, StringBuilder text, int maxCount)
        {
            Window w = Desktop.Find(hwnd);
            return Copy(w == null ? null : w.Text, text, maxCount);
        }

        public static int GetSystemMetrics(int index)
        {
            switch (index)
            {
                case NativeMethods.SM_XVIRTUALSCREEN: return Desktop.Root.Rect.left;
                case NativeMethods.SM_YVIRTUALSCREEN: return Desktop.Root.Rect.top;
                case NativeMethods.SM_CXVIRTUALSCREEN: return Desktop.Root.Rect.right - Desktop.Root.Rect.left;
                case NativeMethods.SM_CYVIRTUALSCREEN: return Desktop.Root.Rect.bottom - Desktop.Root.Rect.top;
                default: return 0;   // SM_SWAPBUTTON: the buttons are not swapped
            }
        }

        public static NativeMethods.HWND GetFocus()
        {
            lock (Desktop.Lock)
                return NativeMethods.HWND.Cast(Desktop.Focus);
        }

        private static int Copy(string s, StringBuilder buffer, int maxCount)
        {
            if (s == null || maxCount <= 0)
                return 0;
            if (s.Length > maxCount - 1)
                s = s.Substring(0, maxCount - 1);
            buffer.Length = 0;
            buffer.Append(s);
            return s.Length;
        }
    }
}
