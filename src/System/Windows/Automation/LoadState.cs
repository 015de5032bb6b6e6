namespace System.Windows.Automation
{
    /// <summary>
    /// State of a loading item, for example a web page with loading states 
    /// corresponding to a "busy, in progress" cursor.
    /// </summary>
    public enum LoadState
    {
        /// <summary>Loading plan or document.</summary>
        LoadBeginning,
        /// <summary>Loading document data.</summary>
        Loading,
        /// <summary>Content loaded.</summary>
        LoadCompleted,
        /// <summary>Ready for user interaction.</summary>
        ReadyForUserInput,
    }
}
