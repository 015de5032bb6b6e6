namespace System.Windows.Automation
{
    /// <summary>
    /// The amount to scroll via keyboard or mouse wheel.  
    /// 
    ///  Provider should take care to scroll by integers so that the scroll
    ///  amount roughly matches what the display actually does. For instance,
    ///  suppose we're rendering with 100% zoom under 1024x768.  A
    ///  proportional vertical scroll of 1% would render content at
    ///  7.68 pixels, not an integer.  Instead provider should scroll either 7 or 8 pixels.
    /// </summary>
    public enum ScrollAmount
    {
        /// <summary>Scroll by one large step. </summary>
        BackByLargeAmount,
        /// <summary>Scroll by one small step. </summary>
        BackBySmallAmount,
        /// <summary>Do not scroll.  </summary>
        NoAmount,
        /// <summary>Scroll by one large step forward. </summary>
        ForwardByLargeAmount,
        /// <summary>Scroll by one small step forward. </summary>
        ForwardBySmallAmount,
    }
}
