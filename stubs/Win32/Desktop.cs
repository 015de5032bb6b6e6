// Stand-in for the window manager: one in-process desktop with its window table, WinEvent hooks,
// focus, cursor and key state. SafeNativeMethods and UnsafeNativeMethods answer from it.
using System;
using System.Collections.Generic;

namespace MS.Win32
{
    /// <summary>The window procedure of a window made with UnsafeNativeMethods.CreateWindowEx.</summary>
    public delegate IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

    internal sealed class Window
    {
        internal IntPtr Handle;
        internal Window Parent;
        internal readonly List<Window> Children = new List<Window>();   // z-order, topmost first
        internal NativeMethods.RECT Rect;                                // screen coordinates
        internal string ClassName;
        internal string Text;
        internal int Style;
        internal WndProc Proc;
    }

    internal static class Desktop
    {
        /// <summary>
        /// The screen is fixed at 1024 by 768 here, whereas Win32 reports the real display's size.
        /// </summary>
        internal const int Left = 0, Top = 0, Width = 1024, Height = 768;

        internal static readonly object Lock = new object();
        private static readonly Dictionary<IntPtr, Window> _windows = new Dictionary<IntPtr, Window>();
        private static int _lastHandle;
        internal static readonly Window Root = NewWindow(null, "#32769", "", NativeMethods.WS_VISIBLE, Left, Top, Width, Height, null);

        internal static IntPtr Focus;
        internal static int CursorX, CursorY;
        internal static readonly short[] KeyState = new short[256];

        private static readonly Dictionary<int, Hook> _hooks = new Dictionary<int, Hook>();
        private static int _lastHook;

        private sealed class Hook
        {
            internal int Min, Max;
            internal UnsafeNativeMethods.WinEventProcDef Proc;
        }

        // Handles are small, even and never reused; file mapping and process handles share the
        // counter (see Kernel.cs).
        internal static IntPtr NextHandle()
        {
            lock (Lock)
            {
                _lastHandle += 2;
                return new IntPtr(_lastHandle);
            }
        }

        internal static Window NewWindow(Window parent, string className, string text, int style, int x, int y, int width, int height, WndProc proc)
        {
            Window w = new Window();
            w.Handle = NextHandle();
            w.Parent = parent;
            w.ClassName = className ?? "";
            w.Text = text ?? "";
            w.Style = style;
            w.Rect.left = x;
            w.Rect.top = y;
            w.Rect.right = x + width;
            w.Rect.bottom = y + height;
            w.Proc = proc;
            lock (Lock)
            {
                _windows[w.Handle] = w;
                if (parent != null)
                    parent.Children.Insert(0, w);
            }
            return w;
        }

        internal static Window Find(IntPtr h)
        {
            lock (Lock)
            {
                Window w;
                return _windows.TryGetValue(h, out w) ? w : null;
            }
        }

        internal static Window Find(NativeMethods.HWND hwnd)
        {
            return Find(hwnd.h);
        }

        // Removes a window and its subtree from the table; returns the handles removed, deepest first.
        internal static List<IntPtr> Remove(Window w)
        {
            List<IntPtr> removed = new List<IntPtr>();
            lock (Lock)
            {
                RemoveTree(w, removed);
                if (w.Parent != null)
                    w.Parent.Children.Remove(w);
            }
            return removed;
        }

        private static void RemoveTree(Window w, List<IntPtr> removed)
        {
            foreach (Window child in w.Children.ToArray())
                RemoveTree(child, removed);
            _windows.Remove(w.Handle);
            if (Focus == w.Handle)
                Focus = IntPtr.Zero;
            removed.Add(w.Handle);
        }

        internal static bool IsVisible(Window w)
        {
            lock (Lock)
            {
                for (; w != null; w = w.Parent)
                {
                    if ((w.Style & NativeMethods.WS_VISIBLE) == 0 || !_windows.ContainsKey(w.Handle))
                        return false;
                }
                return true;
            }
        }

        // The deepest visible window that holds the screen point.
        internal static Window FromPoint(int x, int y)
        {
            lock (Lock)
            {
                Window hit = Root;
                bool deeper = true;
                while (deeper)
                {
                    deeper = false;
                    foreach (Window child in hit.Children)
                    {
                        if ((child.Style & NativeMethods.WS_VISIBLE) != 0 &&
                            x >= child.Rect.left && x < child.Rect.right && y >= child.Rect.top && y < child.Rect.bottom)
                        {
                            hit = child;
                            deeper = true;
                            break;
                        }
                    }
                }
                return hit;
            }
        }

        // Calls the window's procedure (DefWindowProc when it has none), outside the lock.
        internal static IntPtr Send(Window w, int msg, IntPtr wParam, IntPtr lParam)
        {
            // The procedure runs on the calling thread, unlike Win32's SendMessage, which runs it
            // on the thread that owns the window.
            if (w == null)
                return IntPtr.Zero;
            WndProc proc = w.Proc;
            return proc != null ? proc(w.Handle, msg, wParam, lParam) : UnsafeNativeMethods.DefWindowProc(w.Handle, msg, wParam, lParam);
        }

        internal static int AddHook(int min, int max, UnsafeNativeMethods.WinEventProcDef proc)
        {
            lock (Lock)
            {
                Hook hook = new Hook();
                hook.Min = min;
                hook.Max = max;
                hook.Proc = proc;
                _hooks[++_lastHook] = hook;
                return _lastHook;
            }
        }

        internal static bool RemoveHook(int id)
        {
            lock (Lock)
                return _hooks.Remove(id);
        }

        // Calls every hook whose range holds the event, synchronously, on the calling thread.
        internal static void FireWinEvent(int eventId, IntPtr hwnd)
        {
            List<KeyValuePair<int, Hook>> hooks;
            lock (Lock)
                hooks = new List<KeyValuePair<int, Hook>>(_hooks);
            foreach (KeyValuePair<int, Hook> pair in hooks)
            {
                // The object is always the window's and the thread id always 0 here, whereas Win32
                // passes those of the event's source.
                if (eventId >= pair.Value.Min && eventId <= pair.Value.Max)
                    pair.Value.Proc(pair.Key, eventId, hwnd, NativeMethods.ObjectWindow, 0, 0, Environment.TickCount);
            }
        }
    }
}
