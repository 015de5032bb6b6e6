// Stand-in for the window manager's types and constants. These machines have no Windows: the
// library's calls into the window manager and kernel run on the in-process desktop of Desktop.cs.
using System;

namespace MS.Win32
{
    public static class NativeMethods
    {
        public struct HWND
        {
            public IntPtr h;

            public static readonly HWND NULL = new HWND();

            public static HWND Cast(IntPtr h)
            {
                HWND hwnd = new HWND();
                hwnd.h = h;
                return hwnd;
            }

            public static explicit operator IntPtr(HWND hwnd)
            {
                return hwnd.h;
            }

            public static bool operator ==(HWND a, HWND b)
            {
                return a.h == b.h;
            }

            public static bool operator !=(HWND a, HWND b)
            {
                return a.h != b.h;
            }

            public override bool Equals(object obj)
            {
                return obj is HWND && ((HWND)obj).h == h;
            }

            public override int GetHashCode()
            {
                return h.GetHashCode();
            }
        }

        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        public enum GetWindowCmd
        {
            GW_HWNDLAST = 1,
            GW_HWNDNEXT = 2,
            GW_HWNDPREV = 3,
            GW_CHILD = 5,
        }

        public enum GetAncestorFlags
        {
            GetParent = 1,
        }

        public const int GA_PARENT = 1;

        public const int S_OK = 0;
        public const int MAX_PATH = 260;
        public const int GWL_STYLE = -16;

        public const int WS_CHILD = 0x40000000;
        public const int WS_VISIBLE = 0x10000000;
        public const int WS_DISABLED = 0x08000000;

        public const int ObjectWindow = 0;
        public const int EVENT_OBJECT_CREATE = 0x8000;
        public const int EVENT_OBJECT_DESTROY = 0x8001;
        public const int EVENT_OBJECT_SHOW = 0x8002;
        public const int EVENT_OBJECT_HIDE = 0x8003;
        public const int EventObjectCreate = EVENT_OBJECT_CREATE;
        public const int EventObjectDestroy = EVENT_OBJECT_DESTROY;

        public const int SM_SWAPBUTTON = 23;
        public const int SM_XVIRTUALSCREEN = 76;
        public const int SM_YVIRTUALSCREEN = 77;
        public const int SM_CXVIRTUALSCREEN = 78;
        public const int SM_CYVIRTUALSCREEN = 79;

        public const int InputMouse = 0;
        public const int InputKeyboard = 1;

        public const int KEYEVENTF_EXTENDEDKEY = 0x0001;
        public const int KEYEVENTF_KEYUP = 0x0002;
        public const int KEYEVENTF_UNICODE = 0x0004;
        public const int KEYEVENTF_SCANCODE = 0x0008;

        public const int VK_MAP_VK_TO_VSC = 0;

        // Messages a window procedure gets from this stand-in.
        public const int WM_GETOBJECT = 0x003D;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
        public const int WM_CHAR = 0x0102;
        public const int WM_MOUSEMOVE = 0x0200;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        public const int WM_RBUTTONDOWN = 0x0204;
        public const int WM_RBUTTONUP = 0x0205;

        public const int HTCLIENT = 1;

        public const int SW_HIDE = 0;
        public const int SW_SHOW = 5;

        public static bool Failed(int hr)
        {
            return hr < 0;
        }
    }
}
