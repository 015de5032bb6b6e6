/*
 * Adapts a simple provider to IRawElementProvider. Members that need a fragment, namely
 * navigation, bounding rectangle, runtime id and context, first test for
 * IRawElementProviderFragment. Without it they fall back to false, null or Rect.Empty. Property,
 * pattern and supported-property calls are forwarded to any provider. Context pairs with
 * RawElementContextWrapper: the fragment root is wrapped there, and the elements it hands out come
 * back through Wrap here.
 */
namespace MS.Internal.Automation
{
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.InteropProvider;

    internal class RawElementProviderWrapper : IRawElementProvider
    {
        private IRawElementProviderSimple _el;

        private RawElementProviderWrapper(IRawElementProviderSimple el)
        {
            _el = el;
        }

        IRawElementContextProvider IRawElementProvider.Context
        {
            get
            {
                if (!(_el is IRawElementProviderFragment))
                {
                    return null;
                }

                IRawElementProviderFragmentRoot root = ((IRawElementProviderFragment) _el).FragmentRoot;
                return RawElementContextWrapper.Wrap(root);
            }
        }

        /// <summary>
        /// No native element is matched here; false is returned for any input.
        /// </summary>
        bool IRawElementProvider.CompareNativeElement(object nativeElement)
        {
            return false;
        }

        IRawElementProvider IRawElementProvider.BaseRawElementProvider
        {
            get
            {
                // The host provider goes through Wrap, so a null host yields null.
                return Wrap(_el.HostRawElementProvider);
            }
        }

        bool IRawElementProvider.GetParent(out IRawElementProvider ret)
        {
            return DoNavigation(out ret, NavigateDirection.Parent);
        }

        bool IRawElementProvider.GetNextSibling(out IRawElementProvider ret)
        {
            return DoNavigation(out ret, NavigateDirection.NextSibling);
        }

        bool IRawElementProvider.GetPreviousSibling(out IRawElementProvider ret)
        {
            return DoNavigation(out ret, NavigateDirection.PreviousSibling);
        }

        bool IRawElementProvider.GetFirstChild(out IRawElementProvider ret)
        {
            return DoNavigation(out ret, NavigateDirection.FirstChild);
        }

        bool IRawElementProvider.GetLastChild(out IRawElementProvider ret)
        {
            return DoNavigation(out ret, NavigateDirection.LastChild);
        }

        Rect IRawElementProvider.BoundingRectangle
        {
            get
            {
                // Simple providers have no rectangle here, so Rect.Empty is reported.
                if (!(_el is IRawElementProviderFragment))
                {
                    return Rect.Empty;
                }

                return ((IRawElementProviderFragment) _el).BoundingRectangle;
            }
        }

        AutomationProperty [] IRawElementProvider.GetSupportedProperties()
        {
            return _el.GetAdditionalSupportedProperties();
        }

        object IRawElementProvider.GetPropertyValue(AutomationProperty property)
        {
            return _el.GetPropertyValue(property);
        }
 
        int [] IRawElementProvider.GetRuntimeId()
        {
            // A runtime id comes only from a fragment; other providers give null.
            if (_el is IRawElementProviderFragment)
            {
                return ((IRawElementProviderFragment) _el).GetRuntimeId();
            }
            return null;
        }

        object IRawElementProvider.GetPatternProvider(AutomationPattern pattern)
        {
            return _el.GetPatternProvider(pattern);
        }

        internal static IRawElementProvider Wrap(IRawElementProviderSimple el)
        {
            if (el == null)
            {
                return null;
            }

            // A LockBox is returned as itself instead of getting a second wrapper layer.
            if (el is LockBox)
            {
                return (LockBox) el;
            }

            return new RawElementProviderWrapper(el);
        }

        /// <summary>
        /// Lets RawElementContextWrapper unwrap incoming elements back to the provider they came
        /// from.
        /// </summary>
        internal IRawElementProviderSimple RawProvider
        {
            get
            {
                return _el;
            }
        }

        /// <summary>
        /// The return value reports whether navigation was possible. It is false, with ret null,
        /// only for a non-fragment provider. A fragment gives true even when Navigate yields null,
        /// in which case ret is null.
        /// </summary>
        private bool DoNavigation(out IRawElementProvider ret, NavigateDirection dir)
        {
            IRawElementProviderFragment el = _el as IRawElementProviderFragment;
            if (el == null)
            {
                ret = null;
                return false;
            }

            IRawElementProviderSimple next = el.Navigate(dir);
            ret = Wrap(next);
            return true;
        }
    }
}
