// Stand-in for the window manager's and kernel's calls that act: messages, WinEvent hooks, input,
// file mappings and handles, and the automated application's window calls. They act on the
// in-process desktop of Desktop.cs and on real unmanaged memory.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MS.Win32
{
    public static class UnsafeNativeMethods
    {
        public delegate void WinEventProcDef(int winEventHook, int eventId, IntPtr hwnd, int idObject, int idChild, int eventThread, int eventTime);

        public static readonly IntPtr HTTRANSPARENT = new IntPtr(-1);
        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        public const int PAGE_READWRITE = 0x04;
        public const int FILE_MAP_WRITE = 0x0002;
        public const int FILE_MAP_READ = 0x0004;
        public const int PROCESS_DUP_HANDLE = 0x0040;
        public const int DUPLICATE_CLOSE_SOURCE = 0x0001;
        public const int DUPLICATE_SAME_ACCESS = 0x0002;

        #region Windows (the automated application's side)

        public static IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style,
                                            int x, int y, int width, int height, IntPtr hwndParent, WndProc wndProc)
        {
            Window parent = hwndParent == IntPtr.Zero ? Desktop.Root : Desktop.Find(hwndParent);
            if (parent == null)
                return IntPtr.Zero;
            if (parent != Desktop.Root)
            {
                // a child's position is given in its parent's client coordinates
                x += parent.Rect.left;
                y += parent.Rect.top;
            }
            Window w = Desktop.NewWindow(parent, className, windowName, style, x, y, width, height, wndProc);
            Desktop.FireWinEvent(NativeMethods.EVENT_OBJECT_CREATE, w.Handle);
            if ((style & NativeMethods.WS_VISIBLE) != 0)
                Desktop.FireWinEvent(NativeMethods.EVENT_OBJECT_SHOW, w.Handle);
            return w.Handle;
        }

        // Shows (SW_HIDE hides) the window; returns whether it was visible before.
        public static bool ShowWindow(IntPtr hwnd, int cmdShow)
        {
            Window w = Desktop.Find(hwnd);
            if (w == null)
                return false;
            bool wasVisible, show = cmdShow != NativeMethods.SW_HIDE;
            lock (Desktop.Lock)
            {
                wasVisible = (w.Style & NativeMethods.WS_VISIBLE) != 0;
                w.Style = show ? (w.Style | NativeMethods.WS_VISIBLE) : (w.Style & ~NativeMethods.WS_VISIBLE);
            }
            if (wasVisible != show)
                Desktop.FireWinEvent(show ? NativeMethods.EVENT_OBJECT_SHOW : NativeMethods.EVENT_OBJECT_HIDE, hwnd);
            return wasVisible;
        }

        // Destroys the window and its children; DESTROY is fired once each handle is invalid.
        public static bool DestroyWindow(IntPtr hwnd)
        {
            Window w = Desktop.Find(hwnd);
            if (w == null || w == Desktop.Root)
                return false;
            foreach (IntPtr h in Desktop.Remove(w))
                Desktop.FireWinEvent(NativeMethods.EVENT_OBJECT_DESTROY, h);
            return true;
        }

        public static IntPtr DefWindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Window w = Desktop.Find(hwnd);
            // Only WM_NCHITTEST is answered in this stub, with HTCLIENT or 0; Windows handles most
            // messages and also hit-tests the window frame.
            if (w != null && msg == NativeMethods.WM_NCHITTEST)
            {
                int lp = lParam.ToInt32();
                int x = (short)(lp & 0xFFFF), y = (short)(lp >> 16);
                bool inside = x >= w.Rect.left && x < w.Rect.right && y >= w.Rect.top && y < w.Rect.bottom;
                return new IntPtr(inside ? NativeMethods.HTCLIENT : 0);
            }
            return IntPtr.Zero;
        }

        public static IntPtr SendMessage(NativeMethods.HWND hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return Desktop.Send(Desktop.Find(hwnd), msg, wParam, lParam);
        }

        // Gives the keyboard focus to the window; returns the window that had it.
        public static NativeMethods.HWND SetFocus(NativeMethods.HWND hwnd)
        {
            lock (Desktop.Lock)
            {
                NativeMethods.HWND previous = NativeMethods.HWND.Cast(Desktop.Focus);
                if (hwnd.h == IntPtr.Zero || Desktop.Find(hwnd) != null)
                    Desktop.Focus = hwnd.h;
                return previous;
            }
        }

        #endregion

        #region WinEvent hooks

        public static int SetWinEventHook(int eventMin, int eventMax, int hmodWinEventProc, WinEventProcDef winEventProc,
                                          int idProcess, int idThread, int flags)
        {
            // The module, process, thread and flags are ignored in this stub, so every hook gets
            // the events of all windows; Windows filters by process and thread.
            return Desktop.AddHook(eventMin, eventMax, winEventProc);
        }

        public static bool UnhookWinEvent(int winEventHook)
        {
            return Desktop.RemoveHook(winEventHook);
        }

        #endregion

        #region Input

        [StructLayout(LayoutKind.Sequential)]
        public struct MOUSEINPUT
        {
            public int dx;
            public int dy;
            public int mouseData;
            public int dwFlags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct KEYBDINPUT
        {
            public short wVk;
            public short wScan;
            public int dwFlags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        [StructLayout(LayoutKind.Explicit)]
        public struct INPUTUNION
        {
            [FieldOffset(0)] public MOUSEINPUT mouseInput;
            [FieldOffset(0)] public KEYBDINPUT keyboardInput;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct INPUT
        {
            public int type;
            public INPUTUNION union;
        }

        private const int MOUSEEVENTF_ABSOLUTE = 0x8000;

        // Turns the input into the message that the window under the point (mouse) or the focus
        // window (keys) gets; returns the number of inputs handled.
        public static int SendInput(int nInputs, ref INPUT input, int cbSize)
        {
            // Only one input per call is taken in this stub; Windows takes an array and handles
            // each input in turn.
            if (nInputs != 1 || cbSize != Marshal.SizeOf(typeof(INPUT)))
                return 0;
            if (input.type == NativeMethods.InputMouse)
                SendMouse(input.union.mouseInput);
            else if (input.type == NativeMethods.InputKeyboard)
                SendKey(input.union.keyboardInput);
            else
                return 0;
            return 1;
        }

        private static void SendMouse(MOUSEINPUT mi)
        {
            int x, y;
            lock (Desktop.Lock)
            {
                if ((mi.dwFlags & MOUSEEVENTF_ABSOLUTE) != 0)
                {
                    // 0..65535 spans the virtual screen
                    NativeMethods.RECT screen = Desktop.Root.Rect;
                    Desktop.CursorX = screen.left + (int)((long)mi.dx * (screen.right - screen.left) / 65536);
                    Desktop.CursorY = screen.top + (int)((long)mi.dy * (screen.bottom - screen.top) / 65536);
                }
                else
                {
                    Desktop.CursorX += mi.dx;
                    Desktop.CursorY += mi.dy;
                }
                x = Desktop.CursorX;
                y = Desktop.CursorY;
            }
            Window w = Desktop.FromPoint(x, y);
            IntPtr lParam = new IntPtr(((y - w.Rect.top) << 16) | ((x - w.Rect.left) & 0xFFFF));
            int[,] buttons = {
                { 0x0001, NativeMethods.WM_MOUSEMOVE }, { 0x0002, NativeMethods.WM_LBUTTONDOWN }, { 0x0004, NativeMethods.WM_LBUTTONUP },
                { 0x0008, NativeMethods.WM_RBUTTONDOWN }, { 0x0010, NativeMethods.WM_RBUTTONUP } };
            for (int i = 0; i < buttons.GetLength(0); i++)
            {
                if ((mi.dwFlags & buttons[i, 0]) != 0)
                    Desktop.Send(w, buttons[i, 1], IntPtr.Zero, lParam);
            }
        }

        private static void SendKey(KEYBDINPUT ki)
        {
            bool up = (ki.dwFlags & NativeMethods.KEYEVENTF_KEYUP) != 0;
            Window focus;
            lock (Desktop.Lock)
            {
                focus = Desktop.Find(Desktop.Focus);
                if ((ki.dwFlags & NativeMethods.KEYEVENTF_UNICODE) == 0)
                {
                    int vk = ki.wVk & 0xFF;
                    // high bit: down now; low bit: went down since the last read
                    Desktop.KeyState[vk] = up ? (short)(Desktop.KeyState[vk] & 1) : unchecked((short)0x8001);
                }
            }
            if ((ki.dwFlags & NativeMethods.KEYEVENTF_UNICODE) != 0)
            {
                if (!up)
                    Desktop.Send(focus, NativeMethods.WM_CHAR, new IntPtr((ushort)ki.wScan), new IntPtr(1));
                return;
            }
            int lParam = 1 | ((ki.wScan & 0xFF) << 16);
            if ((ki.dwFlags & NativeMethods.KEYEVENTF_EXTENDEDKEY) != 0)
                lParam |= 1 << 24;
            if (up)
                lParam |= (1 << 30) | (1 << 31);
            Desktop.Send(focus, up ? NativeMethods.WM_KEYUP : NativeMethods.WM_KEYDOWN, new IntPtr(ki.wVk & 0xFF), new IntPtr(lParam));
        }

        public static short GetAsyncKeyState(int vKey)
        {
            lock (Desktop.Lock)
            {
                short state = Desktop.KeyState[vKey & 0xFF];
                Desktop.KeyState[vKey & 0xFF] = (short)(state & unchecked((short)0x8000));
                return state;
            }
        }

        // Scan codes of the keys of a standard keyboard, by virtual key; 0 where none is known.
        public static int MapVirtualKey(int code, int mapType)
        {
            if (mapType != NativeMethods.VK_MAP_VK_TO_VSC)
                return 0;
            const string letters = "\x1E\x30\x2E\x20\x12\x21\x22\x23\x17\x24\x25\x26\x32\x31\x18\x19\x10\x13\x1F\x14\x16\x2F\x11\x2D\x15\x2C";
            if (code >= 'A' && code <= 'Z')
                return letters[code - 'A'];
            if (code >= '1' && code <= '9')
                return 0x02 + code - '1';
            if (code >= 0x70 && code <= 0x79)   // F1..F10
                return 0x3B + code - 0x70;
            switch (code)
            {
                case '0': return 0x0B;
                case 0x08: return 0x0E;   // Back
                case 0x09: return 0x0F;   // Tab
                case 0x0D: return 0x1C;   // Return
                case 0x10: case 0xA0: return 0x2A;   // Shift
                case 0xA1: return 0x36;   // right Shift
                case 0x11: case 0xA2: case 0xA3: return 0x1D;   // Ctrl
                case 0x12: case 0xA4: case 0xA5: return 0x38;   // Alt
                case 0x1B: return 0x01;   // Escape
                case 0x20: return 0x39;   // Space
                case 0x21: return 0x49;   // PageUp
                case 0x22: return 0x51;   // PageDown
                case 0x23: return 0x4F;   // End
                case 0x24: return 0x47;   // Home
                case 0x25: return 0x4B;   // Left
                case 0x26: return 0x48;   // Up
                case 0x27: return 0x4D;   // Right
                case 0x28: return 0x50;   // Down
                case 0x2D: return 0x52;   // Insert
                case 0x2E: return 0x53;   // Delete
                default: return 0;
            }
        }

        #endregion

        #region File mappings and handles

        private sealed class Mapping
        {
            internal IntPtr Memory;
            internal int Handles;
            internal int Views;
        }

        private static readonly object _process = new object();
        private static readonly Dictionary<IntPtr, object> _handles = new Dictionary<IntPtr, object>();

        public static IntPtr CreateFileMapping(IntPtr hFile, IntPtr attributes, int protect, int maximumSizeHigh, uint maximumSizeLow, string name)
        {
            if (hFile != INVALID_HANDLE_VALUE || protect != PAGE_READWRITE || maximumSizeHigh != 0 || maximumSizeLow == 0)
                return IntPtr.Zero;
            Mapping m = new Mapping();
            m.Memory = Marshal.AllocHGlobal((int)maximumSizeLow);
            return AddHandle(m);
        }

        // Views of a mapping share its memory.
        public static IntPtr MapViewOfFileEx(IntPtr hMapping, int desiredAccess, int offsetHigh, int offsetLow, IntPtr numberOfBytes, IntPtr baseAddress)
        {
            lock (_handles)
            {
                object o;
                Mapping m = _handles.TryGetValue(hMapping, out o) ? o as Mapping : null;
                if (m == null || offsetHigh != 0 || offsetLow != 0)
                    return IntPtr.Zero;
                // Access, size and base address are ignored in this stub, and every view gives the
                // same address; Windows maps each view at its own address.
                m.Views++;
                return m.Memory;
            }
        }

        public static bool UnmapViewOfFile(IntPtr view)
        {
            lock (_handles)
            {
                foreach (object o in _handles.Values)
                {
                    Mapping m = o as Mapping;
                    if (m != null && m.Memory == view && m.Views > 0)
                    {
                        m.Views--;
                        return true;
                    }
                }
                return false;
            }
        }

        public static bool CloseHandle(IntPtr handle)
        {
            lock (_handles)
            {
                object o;
                if (!_handles.TryGetValue(handle, out o))
                    return false;
                _handles.Remove(handle);
                Mapping m = o as Mapping;
                // The memory is freed with the last handle even while views remain; Windows keeps
                // a mapping alive until its last view is unmapped.
                if (m != null && --m.Handles == 0)
                    Marshal.FreeHGlobal(m.Memory);
                return true;
            }
        }

        // Every window belongs to this process, so only this process can be opened.
        public static IntPtr OpenProcess(int desiredAccess, bool inheritHandle, int processId)
        {
            return processId == SafeNativeMethods.GetCurrentProcessId() ? AddHandle(_process) : IntPtr.Zero;
        }

        public static bool DuplicateHandle(IntPtr sourceProcess, IntPtr sourceHandle, IntPtr targetProcess,
                                           out IntPtr targetHandle, int desiredAccess, bool inheritHandle, int options)
        {
            targetHandle = IntPtr.Zero;
            object o;
            lock (_handles)
            {
                if (!IsProcess(sourceProcess) || !IsProcess(targetProcess) || !_handles.TryGetValue(sourceHandle, out o))
                    return false;
            }
            targetHandle = AddHandle(o);
            if ((options & DUPLICATE_CLOSE_SOURCE) != 0)
                CloseHandle(sourceHandle);
            return true;
        }

        private static bool IsProcess(IntPtr handle)
        {
            object o;
            return handle == SafeNativeMethods.GetCurrentProcess() || (_handles.TryGetValue(handle, out o) && o == _process);
        }

        private static IntPtr AddHandle(object o)
        {
            IntPtr handle = Desktop.NextHandle();
            lock (_handles)
            {
                _handles[handle] = o;
                Mapping m = o as Mapping;
                if (m != null)
                    m.Handles++;
            }
            return handle;
        }

        #endregion
    }
}
