namespace System.Windows.Automation
{
    /// <summary>
    /// Arrangements available for the child windows of a MDI application window.
    /// </summary>
    public enum ChildArrangement
    {
        /// <summary>Overlaps the child windows.</summary>
        Cascaded,
        /// <summary>Tiles the child windows horizontally.</summary>
        HorizontallyTiled,
        /// <summary>Tiles the child windows vertically.</summary>
        VerticallyTiled
    }
}
