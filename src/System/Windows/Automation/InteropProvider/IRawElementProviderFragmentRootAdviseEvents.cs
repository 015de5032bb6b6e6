namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Use this interface when the IRawElementProviderFragmentRoot has to anticipate events events at the root level 
    /// that are based on events fired in another context.
    /// </summary>
    public interface IRawElementProviderFragmentRootAdviseEvents : IRawElementProviderSimple
    {
        //
		// ***********
		// Called when a client starts listening for an event.
		// ***********
		bool AdviseEventAdded(AutomationEvent eventId, AutomationProperty[] properties);

		//
		// ***********
		// Called when a client stops listening for an event.
		// ***********
		void AdviseEventRemoved(AutomationEvent eventId, AutomationProperty[] properties);  
    }
}
