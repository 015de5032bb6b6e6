using System.Windows.Automation;
using MS.Internal.Automation;

namespace System.Windows.Automation 
{
    /// <summary>
    /// Visual State - like normal, minimized or maximized
    /// </summary>
    public enum WindowVisualState
    {
        /// <summary>Visual State - Normal</summary>   
        Normal,
        /// <summary>Visual State - Maximized</summary>   
        Maximized,
		/// <summary>Visual State - Minimized</summary>   
		Minimized, 
		/// <summary>Visual State - Fullscreen</summary>   
		FullScreen        
    }
}
