/*
 * Forwards scroll operations and values to an IScrollInteropProvider, using a MarshalByRefObject
 * so that callers in another AppDomain work through a reference. ScrollIntoView takes an element
 * wrapper and accepts only one that is local to this domain. It unwraps that element to its raw
 * provider before forwarding the call.
 */
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System;
using System.Windows;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation;

namespace MS.Internal.Automation
{
    /// <summary>
    ///     Wrapper class used to Marshal Scroll Attributes across
    ///     AppDomain boundaries.
    /// </summary>
    internal class ScrollPatternProviderSideWrapper : MarshalByRefObject
    {
        IScrollInteropProvider _target;

        private ScrollPatternProviderSideWrapper(IScrollInteropProvider target)
        {
            _target = target;
        }

        public bool SetScrollPercent(float horizontalPercent, float verticalPercent)
        {
            return _target.SetScrollPercent(horizontalPercent, verticalPercent);
        }

        public bool Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount)
        {
            return _target.Scroll(horizontalAmount, verticalAmount);
        }

        public bool ScrollIntoView(RawElementServerWrapper el, bool alignToTop)
        {
            // A remote wrapper cannot be unwrapped to an in-domain provider, so it is rejected
            // with an ArgumentException.
            if (Misc.IsRemoteObject(el))
            {
                throw new ArgumentException(SR.Get(SRID.ElementMustBeADescendant));
            }
            IRawElementProvider target = Misc.ServerWrapperToImpl(el);
            // The cast throws InvalidCastException if the element's implementation is not a
            // RawElementProviderWrapper.
            return _target.ScrollIntoView(((RawElementProviderWrapper)target).RawProvider, alignToTop);
        }

        public float HorizontalScrollPercent
        {
            get { return _target.HorizontalScrollPercent; }
        }

        public float VerticalScrollPercent
        {
            get { return _target.VerticalScrollPercent; }
        }

        public float HorizontalViewSize
        {
            get { return _target.HorizontalViewSize; }
        }

        public float VerticalViewSize
        {
            get { return _target.VerticalViewSize; }
        }
        public bool HorizontallyScrollable
        {
            get { return _target.HorizontallyScrollable; }
        }

        public bool VerticallyScrollable
        {
            get { return _target.VerticallyScrollable; }
        }

        internal static object Wrap(object target)
        {
            // The cast throws InvalidCastException when the target lacks IScrollInteropProvider.
            return new ScrollPatternProviderSideWrapper((IScrollInteropProvider)target);
        }
    }
}
