namespace System.Windows.Automation
{
	/// <summary>
	/// Defines a signature for an event handler that can be triggered when the UI automation element that has keyboard focus changes.
	/// </summary>
	public delegate void AutomationFocusChangedEventHandler(object sender, AutomationFocusChangedEventArgs e);
}
