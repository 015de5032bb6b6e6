using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Arguments of a focus changed event.
    /// </summary>
    [Serializable]
    public sealed class AutomationFocusChangedEventArgs : AutomationEventArgs
    {
        public AutomationFocusChangedEventArgs() : base(LogicalElement.AutomationFocusChangedEvent)
        {
        }
    }
}
