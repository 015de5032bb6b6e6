/*
 * Adapts a fragment root provider to IRawElementContextProvider so a provider-side fragment tree
 * can act as a context. Elements handed out are wrapped with RawElementProviderWrapper, and
 * incoming elements are unwrapped back to their raw provider. Input that is not such a wrapper
 * over a fragment is answered with null or false. Event advice is forwarded only when the root
 * also implements the advise-events interface.
 */
namespace MS.Internal.Automation
{
    using System.Windows.Automation;
    using System.Windows.Automation.InteropProvider;

    internal class RawElementContextWrapper : IRawElementContextProvider
    {
        /// <summary>
        /// The wrapped root is non-null, since the constructor is private and Wrap returns null
        /// instead of building a wrapper around null.
        /// </summary>
        private IRawElementProviderFragmentRoot _el;

        private RawElementContextWrapper(IRawElementProviderFragmentRoot el)
        {
            _el = el;
        }

        IRawElementProvider IRawElementContextProvider.RootElementProvider
        {
            get
            {
                return RawElementProviderWrapper.Wrap(_el);
            }
        }

        IRawElementProvider IRawElementContextProvider.ElementProviderFromNative(object nativeElement)
        {
            // Native elements are not resolved here; null is returned for every input.
            return null;
        }

        bool IRawElementContextProvider.AdviseEventAdded(AutomationEvent eventId,
                                                         AutomationProperty [] properties)
        {
            // Returns false when the root lacks the advise-events interface; && keeps the cast
            // from running in that case.
            return ((_el is IRawElementProviderFragmentRootAdviseEvents) &&
                    ((IRawElementProviderFragmentRootAdviseEvents) _el).AdviseEventAdded(eventId, properties));
        }

        void IRawElementContextProvider.AdviseEventRemoved(AutomationEvent eventId,
                                                           AutomationProperty [] properties)
        {
            if (_el is IRawElementProviderFragmentRootAdviseEvents)
            {
                ((IRawElementProviderFragmentRootAdviseEvents) _el).AdviseEventRemoved(eventId, properties);
            }
        }

        IRawElementProvider IRawElementContextProvider.ElementProviderFromPoint(double x, double y, out bool done)
        {
            // done is set to false on every call, and the provider found at the point is wrapped,
            // giving null if the root returned null.
            done = false;
            IRawElementProviderSimple prov = _el.ElementProviderFromPoint(x, y);
            return RawElementProviderWrapper.Wrap(prov);
        }

        IRawElementContextProvider [] IRawElementContextProvider.GetEmbeddedContexts(
            IRawElementProvider rawElStartingPoint)
        {
            if (!(rawElStartingPoint is RawElementProviderWrapper))
            {
                return null;
            }

            IRawElementProviderSimple el = ((RawElementProviderWrapper) rawElStartingPoint).RawProvider;
            if (!(el is IRawElementProviderFragment))
            {
                return null;
            }

            IRawElementProviderSimple [] roots = ((IRawElementProviderFragment) el).GetEmbeddedFragmentRoots();
            // null rather than an empty array is returned when there are no embedded roots.
            if (roots == null || roots.Length == 0)
            {
                return null;
            }
            IRawElementContextProvider [] retVal = new IRawElementContextProvider [roots.Length];
            for (int i = 0; i < roots.Length; i++)
            {
                // A root that is not a fragment root becomes null through as, and Wrap(null)
                // leaves a null slot, so the array keeps the length and order of roots.
                IRawElementProviderFragmentRoot root = roots [i] as IRawElementProviderFragmentRoot;
                retVal [i] = Wrap(root);
            }
            return retVal;
        }

        IRawElementProvider IRawElementContextProvider.GetFocus(out bool done)
        {
            done = false;
            IRawElementProviderSimple el = _el.GetFocus();
            return RawElementProviderWrapper.Wrap(el);
        }

        bool IRawElementContextProvider.SetFocus(IRawElementProvider el)
        {
            if (!(el is RawElementProviderWrapper))
            {
                return false;
            }

            IRawElementProviderSimple raw = ((RawElementProviderWrapper) el).RawProvider;
            if (!(raw is IRawElementProviderFragment))
            {
                return false;
            }

            return ((IRawElementProviderFragment) raw).SetFocus();
        }

        internal static IRawElementContextProvider Wrap(IRawElementProviderFragmentRoot el)
        {
            if (el == null)
            {
                return null;
            }

            return new RawElementContextWrapper(el);
        }
    }
}
