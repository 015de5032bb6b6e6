namespace System.Windows.Automation
{
	/// <summary>
	/// Defines a signature for an event handler that can be triggered when a control's property changes.
	/// </summary>
	public delegate void AutomationPropertyChangedEventHandler( object sender, AutomationPropertyChangedEventArgs e );
}
