namespace System.Windows.Automation
{
    /// <summary>
    /// Indicates how the provider's logical tree has changed.
    /// </summary>
    public enum StructureChangeType
    {
    /// <summary>A child is added.</summary>
        ChildAdded,
    /// <summary>A child is removed.</summary>
        ChildRemoved,
    /// <summary>The provider's entire tree is invalidated.</summary>
        ChildrenInvalidated,
    /// <summary>Multiple children are added.</summary>
        ChildrenBulkAdded,
    /// <summary>Multiple children are removed.</summary>
        ChildrenBulkRemoved,
    /// <summary>The order of children is changed.</summary>
        ChildrenArranged,
    /// <summary>The order of children is changed.</summary>
        ChildrenReordered = ChildrenArranged,
    }
}
