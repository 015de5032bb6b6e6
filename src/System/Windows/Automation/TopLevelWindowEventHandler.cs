namespace System.Windows.Automation
{
	/// <summary>
	/// Defines a signature for a top-level window event changed event handler.
	/// </summary>
	public delegate void TopLevelWindowEventHandler(object sender, TopLevelWindowEventArgs e);
}
