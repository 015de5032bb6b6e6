using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// AutomationPermissionFlag - Describes the permissions being exercised.
    /// </summary>
    [Flags]
    public enum AutomationPermissionFlag
    {
        /// <summary> No permissions. </summary>
        NoFlags = 0,

        /// <summary> Read permission. </summary>
        Read = 0x1,
        
        /// <summary> Write permission. </summary>
        Write = 0x2,
        
        /// <summary> Input permission. </summary>
        Input = 0x4,
        
        /// <summary> All permissions. </summary>
        AllFlags = Read | Write | Input
    }
}
