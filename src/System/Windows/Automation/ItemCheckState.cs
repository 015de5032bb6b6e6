namespace System.Windows.Automation
{
    /// <summary>
    /// State of a checkable item.
    /// </summary>
    public enum ItemCheckState  
    {
        /// <summary>Item is not checked.</summary>
        Unchecked,
        /// <summary>Item is checked.</summary>
        Checked,
        /// <summary>Item is indeterminate.</summary>
        Indeterminate,
    }
}
