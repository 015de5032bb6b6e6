using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Result of ITextPointerInteropProvider.Compare, as an int.
    /// </summary>
    public enum TextPointerComparison
    {
        LeftIsBeforeRight = -1,
        EqualTo = 0,
        LeftIsAfterRight = 1,
    }
}
