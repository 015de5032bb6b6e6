/*
 * Declares the internal context that a raw element provider reports through its Context property.
 * A context yields a root provider and maps native elements, points and focus to providers. It
 * also lists nested contexts and is told when event listeners are added or removed.
 */
namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Native implements this sometimes, external always implements it
    /// </summary>
    internal interface IRawElementContextProvider
    {
        IRawElementProvider RootElementProvider { get; }
        IRawElementProvider ElementProviderFromNative (object nativeElement);
        bool AdviseEventAdded(AutomationEvent eventId, AutomationProperty[] properties);
        void AdviseEventRemoved(AutomationEvent eventId, AutomationProperty[] properties);
        IRawElementProvider ElementProviderFromPoint(double x, double y, out bool done);
        IRawElementContextProvider[] GetEmbeddedContexts(IRawElementProvider rawElStartingPoint);
        IRawElementProvider GetFocus(out bool done);
        bool SetFocus(IRawElementProvider el);
    }
}
