using System;


namespace System.Windows.Automation
{
    /// <summary>
    /// Arguments for WindowClosedEvent
    /// </summary>
    [Serializable]
    public sealed class WindowClosedEventArgs : AutomationEventArgs
    {
        /// <summary>
        /// Construct an EventArgs object for use in the WindowClosed event
        /// </summary>
        /// <param name="runtimeId">The runtimeId of the window that is closing.</param>
        public WindowClosedEventArgs(int[] runtimeId) : base(WindowPattern.WindowClosedEvent)
        {
            // This event id comes from WindowPattern, unlike the others here. The array is cloned,
            // and a null id throws.
            _runtimeId = (int[])runtimeId.Clone();
        }

        /// <summary>
        /// Get RuntimeId for the closed window.
        /// </summary>
        /// <returns> An int[] that uniquely identifies this element instance from all other element instances.</returns>
        public int[] GetRuntimeId()
        {
            // A new copy is returned on every call, so callers can't change the stored id.
            return (int[])_runtimeId.Clone();
        }

        private int[] _runtimeId;
    }
}
