using System;
using System.ComponentModel;
using System.Diagnostics;  // Conditional
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Automation;
using System.Windows.Input;
using MS.Internal.Automation;
using MS.Win32;
using Microsoft.Win32.SafeHandles;

namespace System.Windows.Automation
{
    public sealed class Input
    {
        // MOUSEEVENTF_ABSOLUTE and MOUSEEVENTF_VIRTUALDESK
        private const int MouseEventAbsolute = 0x8000;
        private const int MouseEventVirtualDesk = 0x4000;

        // hide the constructor since the user have no need to 
        // instantiate it
        private Input()
        {
        }

        /// <summary>
        /// Send mouse input aka mouse_event to OS
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="data"></param>
        /// <param name="flags"></param>
        /// <exception cref="Win32Exception">Thrown if there API call failed.</exception>
        public static void SendMouseInput(double x, double y, int data, SendMouseInputFlags flags)
        {
            AutomationPermission.Demand(AutomationPermissionFlag.Input);
            int flagsMask = (int)flags;

            // absolute coordinates are mapped onto the whole virtual desktop
            if( (flagsMask & MouseEventAbsolute) != 0)
            {
                int width =  SafeNativeMethods.GetSystemMetrics(NativeMethods.SM_CXVIRTUALSCREEN);
                int height =  SafeNativeMethods.GetSystemMetrics(NativeMethods.SM_CYVIRTUALSCREEN);
                int left = SafeNativeMethods.GetSystemMetrics(NativeMethods.SM_XVIRTUALSCREEN);
                int top = SafeNativeMethods.GetSystemMetrics(NativeMethods.SM_YVIRTUALSCREEN);

                // scale into the 0..65535 range and aim at the middle of the pixel
                x = ((x-left) * 65536d /  width)  + 65536 / (width * 2);
                y = ((y-top) * 65536d /  height)  + 65536 / (height * 2);

                // coordinates are relative to the virtual desktop
                flagsMask |= MouseEventVirtualDesk;
            }

            UnsafeNativeMethods.INPUT input = new UnsafeNativeMethods.INPUT();
            input.type = NativeMethods.InputMouse;
            input.union.mouseInput.dx = unchecked((int) x);
            input.union.mouseInput.dy = unchecked((int) y);
            input.union.mouseInput.mouseData = data;
            input.union.mouseInput.dwFlags = flagsMask;
            input.union.mouseInput.time = 0;    //use system
            input.union.mouseInput.dwExtraInfo = new IntPtr(0); //no extra
                        
            // return 0 == fail
            if( UnsafeNativeMethods.SendInput(1, ref input, 
                    Marshal.SizeOf(input)) == 0)
            {
			    throw new Win32Exception();
            }
        }

        /// <summary>
        /// Send keyboard input aka keybd_event to the OS
        /// </summary>
        /// <param name="key"></param>
        /// <param name="press"></param>
        /// <exception cref="Win32Exception">Thrown if there API call failed.</exception>
        public static void SendKeyboardInput(System.Windows.Input.Key key, bool press)
        {
            AutomationPermission.Demand(AutomationPermissionFlag.Input);

            UnsafeNativeMethods.INPUT input = new UnsafeNativeMethods.INPUT();
            input.type = NativeMethods.InputKeyboard;

            input.union.keyboardInput.wVk = 
                unchecked((short) KeyInterop.VirtualKeyFromKey(key));

                // map from VK code to Scan code
            input.union.keyboardInput.wScan = unchecked( 
                // scan code is short while function return int
                (short)UnsafeNativeMethods.MapVirtualKey(
                    input.union.keyboardInput.wVk,
                    NativeMethods.VK_MAP_VK_TO_VSC));			

            // calculation for flags 
            int flags = 0;

            // doesn't have a scancode too given the map fail
			if(input.union.keyboardInput.wScan > 0)
			{
				flags |= (int)NativeMethods.KEYEVENTF_SCANCODE;
			}
            
            // check to see if they don't want to press the key
            // which OR in the key up state
            if(!press)
            {
                flags |= (int)NativeMethods.KEYEVENTF_KEYUP;
            }

            // assign flags back since it doesn't have pointer semantic
            input.union.keyboardInput.dwFlags = flags;

            // extended key require an extra flag too
			if(IsExtendedKey(key))
            {
                input.union.keyboardInput.dwFlags |= 
                    (int)NativeMethods.KEYEVENTF_EXTENDEDKEY;
            }
            
            input.union.keyboardInput.time = 0;    //use system
            input.union.keyboardInput.dwExtraInfo = new IntPtr(0); //no extra

            // return 0 == fail
            if( UnsafeNativeMethods.SendInput(1, ref input, 
                    Marshal.SizeOf(input)) == 0)
                {
                throw new Win32Exception();
                }
        }

        /// <summary>
        /// Send keyboard input aka keybd_event to the OS as Unicode character
        /// </summary>
        /// <param name="key"></param>
        /// <param name="press"></param>
        /// <exception cref="Win32Exception">Thrown if there API call failed.</exception>
        public static void SendUnicodeKeyboardInput(char key, bool press)
        {
            AutomationPermission.Demand(AutomationPermissionFlag.Input);

            UnsafeNativeMethods.INPUT input = new UnsafeNativeMethods.INPUT();
            input.type = NativeMethods.InputKeyboard;

            input.union.keyboardInput.wVk = 0;

            // Don't use the scancode provided by OS;
            input.union.keyboardInput.wScan = (short)key;

            // calculation for flags 
            input.union.keyboardInput.dwFlags = 
                (int)NativeMethods.KEYEVENTF_UNICODE | 
                (press ? 0 : (int)NativeMethods.KEYEVENTF_KEYUP);
            
            input.union.keyboardInput.time = 0;    //use system
            input.union.keyboardInput.dwExtraInfo = new IntPtr(0); //no extra

            // return 0 == fail
            if( UnsafeNativeMethods.SendInput(1, ref input, 
                    Marshal.SizeOf(input)) == 0)
            {
			    throw new Win32Exception();
            }
        }

        /// <summary>
        /// Send a string to be typed to the OS as unicode keyboard 
        /// input
        /// </summary>
        /// <param name="data">String that be typed</param>
        /// <remarks>Send a string without sleep between strings</remarks>
        /// <exception cref="Win32Exception">Thrown if there API call failed.</exception>
        public static void SendUnicodeString(string data)
        {
            // sleeping is consider optional
            // to support every win32 app, we want
            // to send the string without sleeping
            // otherwise shell app won't support it
            InternalSendUnicodeString(data, -1, 0);
        }

        /// <summary>
        /// Send a string to be typed to the OS as unicode keyboard 
        /// input, sleeping between if needed.
        /// </summary>
        /// <param name="data">String to be typed</param>
        /// <param name="sleepFrequency">string length between sleep</param>
        /// <param name="sleepLength">length to sleep in ms</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if either of the parameters are out of range.</exception>
        /// <exception cref="Win32Exception">Thrown if there API call failed.</exception>
        public static void SendUnicodeString(string data, 
            int sleepFrequency, int sleepLength)
        {
            if(sleepFrequency < 1)
            {
                throw new ArgumentOutOfRangeException("sleepFrequency");
            }

            if(sleepLength < 0)
            {
                throw new ArgumentOutOfRangeException("sleepLength");
            }

            InternalSendUnicodeString(data, sleepFrequency, sleepLength);
        }

        /// <summary>
        /// Check to see if a particular key is pressed down in the context 
        /// of the current thread
        /// </summary>
        /// <param name="key"></param>
        /// <returns>true if the key is pressed right now false otherwise</returns>
        public static bool GetAsyncKeyState(System.Windows.Input.Key key)
        {
            int virtualKey = KeyInterop.VirtualKeyFromKey(key);
            
            int toggle = UnsafeNativeMethods.GetAsyncKeyState(virtualKey);

            // key is pressed only if the value is negative; zero is a key that is up and was not
            // pressed since the last query
            return toggle<0;
        }

        /// <summary>
        /// Move mouse cursor (usually a stylus on CE) to the clickable
        /// point of the point by sending down a mouse down, move and up
        /// event
        /// </summary>
        /// <remarks>
        /// This is provided to make Stylus (on CE) clicks easier. This 
        /// is a more natural sequence that they go through.
        /// Which also explains why there aren't MoveToAndRightClick</remarks>
        /// <param name="el"></param>
        /// <exception cref="Win32Exception">Thrown if there API call failed.</exception>
        /// <exception cref="InvalidOperationException">Thrown if this LogicalElement can't be clicked.</exception>
        public static void MoveTo(LogicalElement el)
        {
            MoveTo(el.GetClickablePoint());
        }

        /// <summary>
        /// Move mouse cursor to the Point specified
        /// </summary>
        /// <param name="pt">Point in screen real coordinate that the cursor 
        ///  will move to</param>
        /// <exception cref="Win32Exception">Thrown if there API call failed.</exception>
        public static void MoveTo(Point pt)
        {
            SendMouseInput(pt.X, pt.Y, 0, SendMouseInputFlags.Absolute | 
                SendMouseInputFlags.Move);
        }

        /// <summary>
        /// Move mouse cursor (usually a stylus on CE) to the clickable
        /// point of the point by sending down a mouse down and up
        /// event
        /// </summary>
        /// <remarks>
        /// This is provided to make Stylus (on CE) clicks easier. This 
        /// is a more natural sequence that they go through.
        /// Which also explains why there aren't MoveToAndRightClick</remarks>
        /// <exception cref="Win32Exception">Thrown if there API call failed.</exception>
        /// <exception cref="InvalidOperationException">Thrown if this LogicalElement can't be clicked.</exception>
        public static void MoveToAndClick(LogicalElement el)
        {
            MoveToAndClick(el.GetClickablePoint());
        }

        /// <summary>
        /// Move mouse cursor to the Point specified and click
        /// </summary>
        /// <param name="pt">Point in screen real coordinate that the cursor 
        ///  will move to and click</param>
        /// <exception cref="Win32Exception">Thrown if there API call failed.</exception>
        public static void MoveToAndClick(Point pt)
        {
            // Move to the specified point
            SendMouseInput(pt.X, pt.Y, 0, SendMouseInputFlags.Absolute | 
                SendMouseInputFlags.Move);

            // See if the mouse buttons are switched
            if(SafeNativeMethods.GetSystemMetrics(
                    NativeMethods.SM_SWAPBUTTON) == 0)
            {
                // Left click at the specified point
                SendMouseInput(pt.X, pt.Y, 0, SendMouseInputFlags.Absolute | 
                    SendMouseInputFlags.LeftDown);
                SendMouseInput(pt.X, pt.Y, 0, SendMouseInputFlags.Absolute | 
                    SendMouseInputFlags.LeftUp);
            }
            else
            {
                // Right click at the specified point
                SendMouseInput(pt.X, pt.Y, 0, SendMouseInputFlags.Absolute | 
                    SendMouseInputFlags.RightDown);
                SendMouseInput(pt.X, pt.Y, 0, SendMouseInputFlags.Absolute | 
                    SendMouseInputFlags.RightUp);
            }
        }

        // This allows the caller to specify a VK instead of a System.Windows.Input.Key, which is
        // useful in cases like VK_ALTGR, if Key isn't defined in System.Windows.Input.Key.
        internal static void SendKeyboardInputVK(byte vk, bool press)
        {
            UnsafeNativeMethods.INPUT input = new UnsafeNativeMethods.INPUT();
            input.type = NativeMethods.InputKeyboard;

            input.union.keyboardInput.wVk = vk;
            input.union.keyboardInput.wScan = 0;
            input.union.keyboardInput.dwFlags = press ? 0 : NativeMethods.KEYEVENTF_KEYUP;
            input.union.keyboardInput.time = 0;
            input.union.keyboardInput.dwExtraInfo = new IntPtr(0);

            // return 0 == fail
            if( UnsafeNativeMethods.SendInput(1, ref input,
                       Marshal.SizeOf(input)) == 0)
            {
                throw new Win32Exception();
            }
        }

        // I cannot find a Win32 API to determine if a virtual key 
        // code needs an extra flags to make a key stroke complete.
        //
        // Following are a list of keys that
        // needs KEYEVENTF_EXTENDEDKEY as the 
        // dwFlags for SendInput and 
        // requires the original flag 
        // (KEYEVENTF_KEYDOWN or KEYEVENTF_KEYUP)
        // RMENU, RCONTROL, NUMLOCK, INSERT,
        // DELETE, HOME, END, PRIOR (PAGE UP),
        // NEXT (PAGE DOWN), DIRECTIONAL ARROWS,
        // APPS, RWIN, LWIN
        internal static bool IsExtendedKey(System.Windows.Input.Key key)
        {
            return (key == System.Windows.Input.Key.RightAlt     ||
                    key == System.Windows.Input.Key.RightCtrl    ||
                    key == System.Windows.Input.Key.NumLock      ||
                    key == System.Windows.Input.Key.Insert       ||
                    key == System.Windows.Input.Key.Delete       ||
                    key == System.Windows.Input.Key.Home         ||
                    key == System.Windows.Input.Key.End          ||
                    key == System.Windows.Input.Key.PageUp       ||
                    key == System.Windows.Input.Key.PageDown     ||
                    key == System.Windows.Input.Key.Up           ||
                    key == System.Windows.Input.Key.Down         ||
                    key == System.Windows.Input.Key.Left         ||
                    key == System.Windows.Input.Key.Right        ||
                    key == System.Windows.Input.Key.Apps         ||
                    key == System.Windows.Input.Key.RWin         ||
                    key == System.Windows.Input.Key.LWin);
        }

        private static void InternalSendUnicodeString 
            (string data, int sleepFrequency, int sleepLength)
        { 
            char[] dataArray = data.ToCharArray();
            int sleepIndex = -1;

            foreach (char key in dataArray)
            {
                if ((++sleepIndex)==sleepFrequency) 
                { 
                    sleepIndex = 0;
                    System.Threading.Thread.Sleep(sleepLength); 
                }
                                
                Input.SendUnicodeKeyboardInput(key, true); 
                Input.SendUnicodeKeyboardInput(key, false); 
            }
        }

        public const /* XButton1/2 are values to mouseData as function input
                        they are not to be confused with VK_XBUTTON1/2.
                     */
                     int XButton1 = 0x00000001, XButton2 = 0x00000002;
    }
}
