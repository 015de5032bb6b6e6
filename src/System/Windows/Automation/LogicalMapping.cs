namespace System.Windows.Automation
{
    /// <summary>
    /// How a node should be mapped to LogicalElements.
    /// </summary>
    internal enum LogicalMapping
    {
        /// <summary>
        /// This element and its children are both to be included.
        /// </summary>
        Expose,
        
        /// <summary>
        /// This element will be excluded, but the children will be included.
        /// </summary>
        HideSelf,

        /// <summary>
        /// This element will be included, but the children excluded.
        /// </summary>
        HideChildren,
        
        /// <summary>
        /// Both this element and its children will be excluded.
        /// </summary>
        HideSelfAndChildren,

        /// <summary>
        /// This element will be included, but will be placed in logical structure before the children.
        /// </summary>
        PlaceBeforeChildren
    }
}
