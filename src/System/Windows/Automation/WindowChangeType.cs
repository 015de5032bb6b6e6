namespace System.Windows.Automation
{
    /// <summary>
    /// Indicates the change of the status of the window,Opened or Closed
    /// </summary>
    public enum WindowChangeType
    {
    	/// <summary> window closed </summary>
        WindowClosed = 0x2,
        /// <summary> window open </summary>
        WindowOpened = 0x1
    }
}
