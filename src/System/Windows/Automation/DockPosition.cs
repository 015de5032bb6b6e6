namespace System.Windows.Automation
{
    /// <summary>
    /// Position of a window within its parent's dock.
    /// </summary>
    public enum DockPosition
    {
        /// <summary>Docked to the top portion of the parent's content area.</summary>
        Top,
        /// <summary>Docked to the left of the parent's content area.</summary>
        Left,
        /// <summary>Docked to the bottom of the parent's content area.</summary>
        Bottom,
        /// <summary>Docked to the right of the parent's content area.</summary>
        Right,
        /// <summary>Filling the content area of the parent not taken by other child windows.</summary>
        Fill,
        /// <summary>Not docked.</summary>
        None
    }
}
