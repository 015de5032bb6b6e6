using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Arguments for TreeLoadEvent
    /// </summary>
    [Serializable]
    public sealed class TreeLoadEventArgs : AutomationEventArgs
    {
        #region Constructors
        /// <summary>
        /// Constructs a new TreeLoadEventArgs.
        /// </summary>
        /// <param name="treeState">Loading start or Loading End?</param>
        /// <param name="bytesReceived">No of received bytes.</param>
        /// <param name="bytesExpected">No of expected bytes.</param>
        public TreeLoadEventArgs(LoadState treeState, long bytesReceived, long bytesExpected) : base(LogicalElement.TreeLoadEvent)
        {
            // The counts are stored as given. Nothing checks that they are non-negative or that
            // received does not exceed expected. A long holds counts above 2 GB, for example
            // 3,000,000,000.
            _treeState = treeState;
            _bytesReceived = bytesReceived;
            _bytesExpected = bytesExpected;
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Get the load State
        /// </summary>
        public LoadState LoadState
        {
            get
            {
                return _treeState;
            }
        }

        /// <summary>
        /// Get the number of bytes received
        /// </summary>
        public long BytesReceived
        {
            get
            {
                return _bytesReceived;
            }
        }

        /// <summary>
        /// Get the number of bytes expected
        /// </summary>
        public long BytesExpected
        {
            get
            {
                return _bytesExpected;
            }
        }
        #endregion

        #region Implementation

        private LoadState _treeState;
        private long _bytesReceived;
        private long _bytesExpected;

        #endregion
    }
}
