using System;
using System.Windows;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation;
using System.Collections;
using MS.Win32;

namespace MS.Internal.Automation
{
    /// <summary>
    /// Context provider over native windows; with the default constructor it is rooted at the
    /// desktop window, otherwise at a given base window.
    /// </summary>
    internal class HwndProxyContextProvider : IRawElementContextProvider
    {
        // Constructor for root contexts.
        internal HwndProxyContextProvider()
        {
            _root = SafeNativeMethods.GetDesktopWindow();
            _base = _root;
        }

        // Constructor for children contexts. The hwnd is the base of the nonclient element.
        internal HwndProxyContextProvider(NativeMethods.HWND hwnd)
        {
            _base = hwnd;
            // A child context starts with no root; CheckRoot looks it up lazily by walking
            // ancestors.
            _root = NativeMethods.HWND.NULL;
        }

        /**************
         * EXTERNAL API
         **************/

        // If we do not have a root we are not a root context and will
        // return null.

        // Get the root element provider.
        public IRawElementProvider RootElementProvider
        {
            get
            {
                if (!CheckRoot())
                    return null;

                return HwndProxyElementProvider.Wrap(_root);
            }
        }

        // Get the element provider for any native element. 
        public IRawElementProvider ElementProviderFromNative(object nativeElement)
        {
            Misc.ValidateArgumentNonNull(nativeElement, "nativeElement");
            Misc.ValidateArgument(nativeElement is NativeMethods.HWND, SRID.NativeElementMustBeAHWND);
            
            return HwndProxyElementProvider.Wrap((NativeMethods.HWND) nativeElement);
        }

        // Event advising is not supported; always returns false.
        public bool AdviseEventAdded(AutomationEvent eventId, AutomationProperty[] properties)
        {
            return false;
        }

        public void AdviseEventRemoved(AutomationEvent eventId, AutomationProperty[] properties)
        {
        }

        // Get the provider for the element given a point.
        public IRawElementProvider ElementProviderFromPoint(double x, double y, out bool done)
        {
            // try finding a child for a point one at a time until it finds the most previous child for which HITTEST is successful
            NativeMethods.HWND parentHwnd = _base;

            while (true)
            {
                // Steps down one level at a time; MyChildWindowFromPoint returns the parent itself
                // when no child hits, which ends the loop below.
                NativeMethods.HWND nextHwnd = MyChildWindowFromPoint(parentHwnd, x, y);

                // A NULL result is not treated as an error, we just stop and return nothing.
                if (nextHwnd == NativeMethods.HWND.NULL)
                {
                    done = true;
                    return null;
                }

                // No deeper child holds the point, so this window is the final hit.
                if (nextHwnd == parentHwnd)
                {
                    done = true;
                    return HwndProxyElementProvider.Wrap(nextHwnd);
                }

                // A proxy or native provider for the window ends the walk with done false, so the
                // caller goes on searching inside that provider.
                RawElementServerWrapper prov = ProxyManager.ProxyOrNativeProviderFromHwnd(nextHwnd, 0);
                if (prov != null)
                {
                    done = false;
                    return prov;
                }

                // It might be something we need to proxy
                ProxyFactoryCallback callback = ProxyManager.NonClientProxyFactory;
                if (callback != null)
                {
                    prov = RawElementServerWrapper.Wrap(callback((IntPtr) nextHwnd, 0));
                    if (prov != null)
                    {
                        done = false;
                        return prov;
                    }
                }

                parentHwnd = nextHwnd;
            }
        }

        // Returns the contexts embedded below the starting point.
        public IRawElementContextProvider[] GetEmbeddedContexts(IRawElementProvider rawElStartingPoint)
        {
            if (!CheckRoot())
                return null;

            NativeMethods.HWND StartEnumeratorFrom = _root;

            if (rawElStartingPoint != null)
            {
                if (rawElStartingPoint is RawElementProviderWrapper)
                {
                    // Unwrap on the client side
                    rawElStartingPoint = ((LockBox)rawElStartingPoint.BaseRawElementProvider).Unwrap();
                }

                // Any other provider type throws InvalidCastException; only window elements of
                // this context are valid starting points.
                HwndProxyElementProvider hwndEl = (HwndProxyElementProvider)rawElStartingPoint;
                StartEnumeratorFrom = hwndEl.WindowHandle;
            }

            ArrayList alUIFragmentRoots = new ArrayList(6);
            GetAllUIFragmentRoots(StartEnumeratorFrom, alUIFragmentRoots);

            if (alUIFragmentRoots.Count > 0)
            {
                IRawElementContextProvider[] retValue = new IRawElementContextProvider[alUIFragmentRoots.Count];
                for (int i = 0; i < alUIFragmentRoots.Count; i++)
                {
                    retValue[i] = (IRawElementContextProvider)alUIFragmentRoots[i];
                }
                return retValue;
            }

            // No fragments gives null, not an empty array.
            return null;            
        }

        // Gets the focus.
        public IRawElementProvider GetFocus(out bool done)
        {
            NativeMethods.HWND hwndFocus = ProxyManager.GetFocusedWindow();

            IRawElementProvider prov = HwndProxyElementProvider.Wrap(hwndFocus);
            // done is false when Wrap gives back something other than a HwndProxyElementProvider,
            // so the caller goes on into that provider.
            done = prov is HwndProxyElementProvider;
            return prov;
        }

        // Sets the focus.
        public bool SetFocus(IRawElementProvider el)
        {
            Misc.ValidateArgumentNonNull(el, "el");
            Misc.ValidateArgument(el is HwndProxyElementProvider);

            HwndProxyElementProvider el1 = (HwndProxyElementProvider)el;

            return ProxyManager.SetFocus(el1.WindowHandle);
        }

        private bool CheckRoot()
        {
            // The root is searched only once; after that the cached value is used, and the search
            // keeps going up to the top ancestor when no hosted element is found.
            if (_root == NativeMethods.HWND.NULL)
            {
                NativeMethods.HWND hwndParent = _base;
                while (hwndParent != NativeMethods.HWND.NULL)
                {
                    _root = hwndParent;
                    IRawElementProvider back = ProxyManager.RawElementFromHwnd(hwndParent, 0);
                    // The walk stops at the first ancestor whose provider reports BaseIsHosted
                    // true; that ancestor stays as the root.
                    if (!(back is HwndProxyElementProvider))
                    {
                        RawElementServerWrapper rew = RawElementServerWrapper.Wrap(back);

                        object val = rew.GetPropertyValue(RawElement.BaseIsHostedProperty);

                        if (val != null && val is bool && (bool)val == true)
                            break;
                    }

                    hwndParent = SafeNativeMethods.GetAncestor(hwndParent, NativeMethods.GetAncestorFlags.GetParent);
                }
            }

            return _root != NativeMethods.HWND.NULL;
        }

        private static bool PtInRect(NativeMethods.RECT rc, double x, double y)
        {
            // Left and top edges are inside and right and bottom are outside, as with Win32
            // rectangles.
            return (x >= rc.left && x < rc.right && y >= rc.top && y < rc.bottom);
        }

        private static bool Rect1InRect2(NativeMethods.RECT rc1, NativeMethods.RECT rc2)
        {
            return rc1.left >= rc2.left && rc1.top >= rc2.top && rc1.right <= rc2.right && rc1.bottom <= rc2.bottom;
        }

        private static IntPtr MAKELPARAM(int l, int h)
        {
            // Packs the low 16 bits of l and the bits of h into one value; MAKELPARAM(100, 200)
            // gives 0x00C80064.
            return new IntPtr((h << 16) | (l & 0xFFFF));
        }

        // NOTE: can return 0 or the parent hwnd.
        private static NativeMethods.HWND MyChildWindowFromPoint(NativeMethods.HWND hwnd, double x, double y)
        {
            const int WS_CHILD = 0x40000000;
            const int WS_DISABLED = 0x08000000;
            const int WM_NCHITTEST = 0x0084;

            NativeMethods.HWND firstFitHwnd = NativeMethods.HWND.NULL;
            NativeMethods.RECT firstFitHwndRect = new NativeMethods.RECT();

            // Set this to 1024 as a maximum just to be to make sure that we dont go into an infinite loop.
            int maximumWindows = 1024;

            NativeMethods.HWND nextHwnd = SafeNativeMethods.GetWindow(hwnd, NativeMethods.GetWindowCmd.GW_CHILD);

            // Pre-decrement means at most 1023 siblings are checked before the loop gives up.
            while (nextHwnd != NativeMethods.HWND.NULL && (--maximumWindows > 0))
            {
                // Do not consider invisible windows
                if (SafeNativeMethods.IsWindowVisible(nextHwnd))
                {
                    // Skip child windows that are disabled
                    int winStyles = SafeNativeMethods.GetWindowLong(nextHwnd, NativeMethods.GWL_STYLE);
                    // Windows that are not child windows are kept even when disabled; only
                    // disabled child windows are skipped.
                    if ((winStyles & WS_CHILD) == 0 || (winStyles & WS_DISABLED) == 0)
                    {
                        // If point is within screen area of the window
                        NativeMethods.RECT hwndRect = new NativeMethods.RECT();
                        SafeNativeMethods.GetWindowRect(nextHwnd, out hwndRect); // hit testing is done in screen coordinates
                        if (PtInRect(hwndRect, x, y))
                        {
                            IntPtr ht = UnsafeNativeMethods.SendMessage(nextHwnd, WM_NCHITTEST, IntPtr.Zero, MAKELPARAM((int) x, (int) y));
                            // A transparent sibling is kept only as a fallback; a later
                            // transparent window replaces it only if its rectangle lies inside the
                            // saved one.
                            if (ht == UnsafeNativeMethods.HTTRANSPARENT)
                            {
                                //HITTEST message was sent to an overlapping transparent sibling window 
                                //The result of this message indicates that another window is underneath the point specified 
                                //so save that info and return it if no window containing this point is found 
                                //at the end.
                                if (firstFitHwnd == NativeMethods.HWND.NULL)
                                {
                                    firstFitHwnd = nextHwnd;
                                    SafeNativeMethods.GetWindowRect(nextHwnd, out firstFitHwndRect);
                                }
                                else
                                {
                                    NativeMethods.RECT nextHwndRect = new NativeMethods.RECT();
                                    SafeNativeMethods.GetWindowRect(nextHwnd, out nextHwndRect);

                                    if (Rect1InRect2(nextHwndRect, firstFitHwndRect))
                                    {
                                        firstFitHwnd = nextHwnd;
                                        firstFitHwndRect = nextHwndRect;
                                    }
                                }
                            }
                            else
                            {
                                //This is the part we're after
                                return nextHwnd;
                            }
                        }
                    }
                }

                nextHwnd = SafeNativeMethods.GetWindow(nextHwnd, NativeMethods.GetWindowCmd.GW_HWNDNEXT);
            }

            // Hitting the sibling limit returns NULL, so the caller stops with no result.
            if (maximumWindows == 0)
                return NativeMethods.HWND.NULL;
            else if (firstFitHwnd != NativeMethods.HWND.NULL)
                return firstFitHwnd;

            // Returning the parent tells ElementProviderFromPoint that no child holds the point.
            return hwnd;
        }

        // Fills the passed in list of UiFragmentRoots.
        private static void GetAllUIFragmentRoots(NativeMethods.HWND hwndStartingPoint, ArrayList uiFragmentRoots)
        {
            RawElementServerWrapper serverWrapper = ProxyManager.ProxyOrNativeProviderFromHwnd(hwndStartingPoint, 0);

            if (serverWrapper != null)
            {
                // A window that has a provider adds its contexts and is not searched further; its
                // children are left to that provider.
                foreach (ContextServerWrapper rw in serverWrapper.Contexts)
                {
                    uiFragmentRoots.Add(rw);
                }
                return;
            }

            // The hwnd can still correspond to a non-client area
            ProxyFactoryCallback callback = ProxyManager.NonClientProxyFactory;
            if (callback != null)
            {
                IRawElementProvider result = RawElementProviderWrapper.Wrap(callback((IntPtr) hwndStartingPoint, 0));
                if (result != null)
                {
                    uiFragmentRoots.Add(result.Context);
                }
            }

            // Limit the number of children visited to avoid an infinite loop
            int maximumWindows = 1024;

            // Recursion has no depth limit; the 1024 cap applies only to siblings at each level.
            for (NativeMethods.HWND currentChild = SafeNativeMethods.GetWindow(hwndStartingPoint, NativeMethods.GetWindowCmd.GW_CHILD);
                currentChild != NativeMethods.HWND.NULL && --maximumWindows > 0;
                currentChild = SafeNativeMethods.GetWindow(currentChild, NativeMethods.GetWindowCmd.GW_HWNDNEXT))
            {
                GetAllUIFragmentRoots(currentChild, uiFragmentRoots);
            }
        }

        private NativeMethods.HWND _base;
        private NativeMethods.HWND _root;
    }
}
