namespace System.Windows.Automation.InteropProvider
{
    /// <summary>Same as IRawElementProviderSimple, but allows the framework to specify if the intended provider
    /// is the "host side" provider or the base raw element provider.</summary>
    public interface IRawElementProviderOverrideType : IRawElementProviderSimple
    {
        /// <summary>Which provider (of the two for the same node) is intended.<see cref="RawElementProviderOverrideType"/></summary>
        RawElementProviderOverrideType OverrideType
        {
            // Tells the framework whether this provider is the host-side provider or the base raw
            // element provider for the same node.
            get;
        }
    }
}
