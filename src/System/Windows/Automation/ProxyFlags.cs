using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Flags for a proxy object.
    /// </summary>
    [FlagsAttribute]
    public enum ProxyFlags
    {
        //
        //  Allow matching the window class name by substring.
        //
        AllowSubstringMatch = 0x01,                     
        
        //
        //  Do not match on the base class name.
        //
        DisallowBaseClassNameMatch = 0x02               
    }
}
