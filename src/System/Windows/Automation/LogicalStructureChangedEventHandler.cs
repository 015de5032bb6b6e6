namespace System.Windows.Automation
{
    /// <summary>
    /// Defines a signature for a logical structure changed event handler.
    /// </summary>
    public delegate void LogicalStructureChangedEventHandler(object sender, LogicalStructureChangedEventArgs e);
}
