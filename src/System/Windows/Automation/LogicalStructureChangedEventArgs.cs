using System;


namespace System.Windows.Automation
{

    /// <summary>
    /// Arguments for LogicalStructureChangedEvent
    /// </summary>
    [Serializable]
    public sealed class LogicalStructureChangedEventArgs : AutomationEventArgs
    {
        #region Constructors
        /// <summary>
        /// Constructs a new LogicalStructureChangedEventArgs.
        /// </summary>
        public LogicalStructureChangedEventArgs(StructureChangeType structureChangeType, int[] runtimeId) : base(LogicalElement.LogicalStructureChangedEvent)
        {
            _structureChangeType = structureChangeType;
            // The array is cloned so that later changes to the caller's array don't reach these
            // args. A null runtimeId throws here. Since the elements are ints, a shallow clone is
            // a full copy.
            _runtimeID = (int[])runtimeId.Clone();
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Get the change type.
        /// </summary>
        public StructureChangeType StructureChangeType
        {
            get
            {
                return _structureChangeType;
            }
        }

        /// <summary>
        /// Get the runtime id of the top level window that has been opened or closed. Or get the runtime id of the parent
        /// element to which child element(s) have been added or removed.
        /// </summary>
        /// <returns> An int[] that uniquely identifies this element instance from all other element instances.</returns>
        public int[] GetRuntimeId()
        {
            // Each call returns a new copy, so callers can't change the stored id. Two calls give
            // different arrays with equal contents, so compare them by contents, not by reference.
            return (int[])_runtimeID.Clone();
        }
        #endregion

        #region Implementation

        private StructureChangeType _structureChangeType;
        private int[] _runtimeID;

        #endregion
    }
}
