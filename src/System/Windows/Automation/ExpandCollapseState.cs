namespace System.Windows.Automation
{
    /// <summary>
    /// State of an expanding element.
    /// </summary>
    public enum ExpandCollapseState
    {
        /// <summary>Collapsed</summary>
        Collapsed,
        /// <summary>Expanded</summary>
        Expanded,
        /// <summary>Partially expanded</summary>
        PartiallyExpanded,
        /// <summary>A leaf node that cannot expand. </summary>
        LeafNode
    }
}
