namespace System.Windows.Automation
{
	/// <summary>
	/// Defines a signature for an automation event handler.
	/// </summary>
	public delegate void AutomationEventHandler(object sender, AutomationEventArgs e);
}
