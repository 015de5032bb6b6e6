using System;


namespace System.Windows.Automation
{
    /// <summary>
    /// Arguments for TopLevelWindowEvent
    /// </summary>
    [Serializable]
    public sealed class TopLevelWindowEventArgs : AutomationEventArgs
    {
        #region Constructors
        /// <summary>
        /// Constructs a new TopLevelWindowEventArgs.
        /// </summary>
        /// <param name="topLevelWindowChangeType"> The type of window change that has occured.</param>
        /// <param name="runtimeID"> The runtime id of the window that was changed.</param>
        public TopLevelWindowEventArgs(WindowChangeType topLevelWindowChangeType, int[] runtimeID) : base(LogicalElement.TopLevelWindowEvent)
        {
            _windowChangeType = topLevelWindowChangeType;
            // The caller's array is cloned so later changes to it don't reach these args. A null
            // runtimeID throws here.
            _runtimeID = (int[])runtimeID.Clone();
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Get the change type.
        /// </summary>
        public WindowChangeType WindowChangeType
        {
            get
            {
                return _windowChangeType;
            }
        }

        /// <summary>
        /// Get the runtime id of the top level window that has been opened or closed.
        /// </summary>
        /// <returns> An int[] that uniquely identifies this element instance from all other element instances.</returns>
        public int[] GetRuntimeId()
        {
            // A new copy is returned on every call, so compare results by contents, not by
            // reference, and edits to the result have no effect on the args.
            return (int[])_runtimeID.Clone();
        }
        #endregion

        #region Implementation

        private WindowChangeType _windowChangeType;
        private int[] _runtimeID;

        #endregion
    }
}
