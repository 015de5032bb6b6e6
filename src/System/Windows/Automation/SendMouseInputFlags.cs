using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Flags of Input.SendMouseInput; the values are the window manager's mouse event flags.
    /// </summary>
    [Flags]
    public enum SendMouseInputFlags
    {
        Move = 0x0001,
        LeftDown = 0x0002,
        LeftUp = 0x0004,
        RightDown = 0x0008,
        RightUp = 0x0010,
        Absolute = 0x8000,
    }
}
