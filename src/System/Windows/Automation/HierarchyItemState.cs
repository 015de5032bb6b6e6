namespace System.Windows.Automation
{
    /// <summary>HierarchyItemState - State of an item with children (nodes)</summary>
    public enum HierarchyItemState 
    {
        /// <summary>Collapsed</summary>
        Collapsed,
        /// <summary>Expanded</summary>
        Expanded,
        /// <summary>Partially expanded</summary>
        PartiallyExpanded,
        /// <summary>Leaf node</summary>
        Leaf
    }
}
