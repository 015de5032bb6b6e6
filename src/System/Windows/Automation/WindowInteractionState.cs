namespace System.Windows.Automation
{
    /// <summary>
    /// What state a window is in, in terms of sending user input to it.
    /// </summary>
    public enum WindowInteractionState
    {
        /// <summary>
        /// Window is responsive and currently running but not ready for user interaction.
        /// </summary>
        Running,
        /// <summary>
        /// Window is currently closing and will no longer be interactive.
        /// </summary>
        Closing,
        /// <summary>
        /// Window can receive UI events.
        /// </summary>
        ReadyForUserInteraction,
        /// <summary>
        /// Window cannot receive UI events because there is a modal window active.
        /// </summary>
        BlockedByModalWindow,
        /// <summary>
        /// Window is not responsive.
        /// </summary>
        NotResponding
    }
 }
