using System;
using System.Windows;
using MS.Win32;
using System.Windows.Automation.InteropProvider;
using MS.Internal.Automation;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace System.Windows.Automation
{
    /// <summary>
    /// Wraps a RawElementServerWrapper. Equality and hashing go by RuntimeId, so two wrappers of
    /// the same UI element compare equal.
    /// </summary>
    public sealed class RawElement
    {
        //------------------------------------------------------
        //
        //  Public Methods
        //
        //------------------------------------------------------
        #region Public Methods

        /// <summary>
        /// Compares this RawElement with another object. Returns true if the object is a RawElement and has the 
        /// same RuntimeId as this RawElement. Returns false otherwise.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "Fxcop doesn't detect the named alternates == and !=")]
        public override bool Equals(object obj)
        {
            // The type check also rejects subclasses of unrelated types, so the cast below cannot
            // throw.
            if (obj == null || !(obj is RawElement))
            {
                return false;
            }

            return Misc.Compare(this, (RawElement)obj);
        }

        /// <summary>
        /// Computes a Hash value from the RuntimeId of this RawElement. Overrided to be consistend
        /// with the Equals override.
        /// </summary>
        public override int GetHashCode()
        {
            // The id is fetched once and then cached, so the hash stays the same for the life of
            // this wrapper.
            int [] runtimeIdentifier = GetRuntimeId();

            // We can not just use the first element of the vector because
            // the RuntimeId is mostly static for multiple instances of the application.

            int hashCode = 0;

            // An empty RuntimeId gives a hash of 0. Multiplication runs before XOR, and overflow
            // wraps in the default unchecked context. For example, ids {42, 7} give 0*2^42 = 42,
            // then 84^7 = 83.
            for (int i = 0; i<runtimeIdentifier.Length; i++)
            {
                // Doubling before each XOR makes the hash depend on the order of the id parts, so
                // {1,2} and {2,1} hash differently.
                hashCode = hashCode*2 ^ runtimeIdentifier[i];
            }

            return hashCode;
        }

        /// <summary>
        /// This override is provided to ensure that comparisons are done between encapsulated
        /// objects and not wrapped ones, which would cause inconsistent results, and exceptions
        /// due to attempts to cross AppDomain boundaries.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "Alternative is Equals()")]
        public static bool operator == (RawElement left, RawElement right)
        {
            // Casting to object calls reference equality; using == on RawElement here would
            // recurse into this operator.
            if ((object) left == null)
            {
                return ((object) right == null);
            }
            // By this point left is known to be non-null, so this returns false.
            if ((object) right == null)
            {
                return ((object) left == null);
            }

            // Both sides are non-null, so the RuntimeId comparison in Equals decides.
            return left.Equals(right);
        }

        /// <summary>
        /// This override is provided to ensure that comparisons are done between encapsulated
        /// objects and not wrapped ones, which would cause inconsistent results, and exceptions
        /// due to attempts to cross AppDomain boundaries.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "Alternative is Equals()")]
        public static bool operator !=(RawElement left, RawElement right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Get a specific element identified by hit status
        /// </summary>
        /// <param name="pt">point to check for hit</param>
        /// <returns>An element which has the point.</returns>
        public static RawElement FromPoint(Point pt)
        {
            // The permission demand comes before any call into the automation server.
            AutomationPermission.Demand(AutomationPermissionFlag.Read);

            return Wrap(Automation.RawElementServerSideFromPoint(pt));

        }  // FromPoint()

        /// <param name="hwnd">Hwnd whose automation Element is required</param>
        public static RawElement FromHandle(IntPtr hwnd)
        {
            // A zero handle is rejected before the permission demand or any proxy lookup is
            // attempted.
            Misc.ValidateArgument(hwnd != IntPtr.Zero, SRID.HwndMustBeNonNULL);

            AutomationPermission.Demand(AutomationPermissionFlag.Read);

            // The 0 is passed through to ProxyManager as given. Wrap returns null when no element
            // is found for the handle.
            return Wrap(ProxyManager.RawElementFromHwnd(NativeMethods.HWND.Cast(hwnd), 0));

        }  // FromHandle()

    /// <returns>id of supported properties</returns>
    public AutomationProperty[] GetSupportedProperties()
    {
        // The assert covers the remote call on _el that follows.
        Misc.GetClientRemoteCallPermission(_el, AutomationPermissionFlag.Read).Assert();

        return _el.GetSupportedProperties();
    }

    /// <param name="idProp">id of property requested</param>
    /// <returns>property value or the "NotSupported" marker std object or null</returns>
        public object GetPropertyValue(AutomationProperty idProp)
    {
        
        // The raw value may be the NotSupported marker or null. WrapPropertyOnRawClientSide
        // converts server-side values before they reach the caller.
        Misc.GetClientRemoteCallPermission(_el, AutomationPermissionFlag.Read).Assert();

        object val = _el.GetPropertyValue(idProp);
  

        return Misc.WrapPropertyOnRawClientSide(val);

    }

        /// <returns>a unique id</returns>
        public int[] GetRuntimeId()
        {
            Misc.GetClientRemoteCallPermission(_el, AutomationPermissionFlag.Read).Assert();
            // The id is cached after the first call. If the server returns null, nothing is cached
            // and each later call asks the server again.
            if (_RuntimeId == null)
            {
                _RuntimeId = _el.GetRuntimeId();
            }
            return _RuntimeId;
        }
        #endregion Public Methods 

        //------------------------------------------------------
        //
        //  Public Properties
        //
        //------------------------------------------------------
        #region Public Properties

        //
        // static Properties
        //

        /// <returns>Returns the topmost hwndElement</returns>
        public static RawElement RootElement
        {
            get
            {
                AutomationPermission.Demand(AutomationPermissionFlag.Read);

                // Returns null if there is no root provider, because Wrap maps null to null.
                return Wrap(Automation.RootContext.RootElementProvider);
            }  // RootElement
        }

        /// <returns>the tree element with keyboard focus</returns>
        public static RawElement FocusedElement
        {
            get
            {
                AutomationPermission.Demand(AutomationPermissionFlag.Read);

                return Wrap(Automation.FocusedRawElementServerSide);
            }
        }

        //
        // other RawElements, based on property values
        //


        public RawElement Parent
        {
            get
            {
                // The "as" cast turns NotSupported, null or any non-element value into null, so a
                // null result means "no relative".
                return GetPropertyValue(RawParentProperty) as RawElement;
            }
        }

        /// <summary>
        /// Same contract as Parent: null when the element has no first child or the property is
        /// unsupported.
        /// </summary>
        public RawElement FirstChild
        {
            get
            {
                return GetPropertyValue(RawFirstChildProperty) as RawElement;
            }
        }

        /// <summary>
        /// Same contract as Parent: null when the element has no last child or the property is
        /// unsupported.
        /// </summary>
        public RawElement LastChild
        {
            get
            {
                return GetPropertyValue(RawLastChildProperty) as RawElement;
            }
        }

        /// <summary>
        /// Same contract as Parent: null when the element is the last sibling or the property is
        /// unsupported.
        /// </summary>
        public RawElement NextSibling
        {
            get
            {
                return GetPropertyValue(RawNextSiblingProperty) as RawElement;
            }
        }

        /// <summary>
        /// Same contract as Parent: null when the element is the first sibling or the property is
        /// unsupported.
        /// </summary>
        public RawElement PreviousSibling
        {
            get
            {
                return GetPropertyValue(RawPreviousSiblingProperty) as RawElement;
            }
        }

        /// <summary>
        /// LAST RESORT: this is the wrapped interface, don't use it to do basic tree navigation!
        /// </summary>
        /// <returns>the automation logical element, if any. Note that this is NOT the normal
        /// way to walk the tree, and elements returned here may or may not be ancestors
        /// or siblings of derivative clients of UIAutomationClient.dll.
        /// To access/walk the expected tree, use the appropriate RawElement properties.</returns>
        public LogicalElement LogicalElement
        {
            get
            {
                AutomationPermission.Demand(AutomationPermissionFlag.Read);
                // Wraps the same server-side object, not this RawElement, so the logical view
                // shares _el.
                return LogicalElement.Wrap(_el);
            }
        }

        /// <summary>
        /// The bounding rectangle of the element, or Rect.Empty if it has none.
        /// </summary>
        public Rect BoundingRectangle
        {
            get
            {
                // The value may be the NotSupported marker or null. Anything other than a boxed
                // Rect maps to Rect.Empty.
                object rect = GetPropertyValue(LogicalElement.BoundingRectangleProperty);
                if (rect is Rect)
                {
                    return (Rect)rect;
                }
                return Rect.Empty;
            }
        }


        /// <returns>The actual server-side object sitting behind the wrapper</returns>
        internal RawElementServerWrapper RawElementServerSide
        {
            get
            {
                return _el;
            }
        }

        #endregion Public Properties        

        //-----------------------------------------------------
        //
        //  Internal Methods
        //
        //------------------------------------------------------
        #region Internal Methods

        internal static RawElement Wrap(RawElementServerWrapper el)
        {
            // A null input gives a null output, which lets navigation and lookup callers pass a
            // missing element straight through.
            if (el == null)
            {
                return null;
            }

            Misc.GetClientRemoteCallPermission(el, AutomationPermissionFlag.Read).Assert();

            //
            // Check if an element is an HwndProxy..
            //
            int remoteHwnd = el.IsRemoteHwndProxy(SafeNativeMethods.GetCurrentProcessId());

            //
            // Hookup a custom element provider to proxy remote HWNDs.
            //

            if(remoteHwnd != 0)
            {
                // A nonzero result is treated as a window handle. The element is replaced with an
                // HwndProxyElementProvider for that handle, so the caller never gets the original
                // server wrapper.
                el = RawElementServerWrapper.Wrap(new HwndProxyElementProvider(NativeMethods.HWND.Cast((System.IntPtr) remoteHwnd)));
            }
            
            // Every public factory goes through Wrap, so the proxy substitution above applies to
            // all of them.
            return new RawElement(el);
        }

        #endregion

        //------------------------------------------------------
        //
        //  Private Methods
        //
        //------------------------------------------------------
        #region Private Methods

        private RawElement(RawElementServerWrapper el)
        {
            _el = el;
        }


        #endregion

        //------------------------------------------------------
        //
        //  Private fields
        //
        //------------------------------------------------------
        #region Private Members

        private RawElementServerWrapper _el;
        /// <summary>
        /// This is null until GetRuntimeId first succeeds.
        /// </summary>
        private int[] _RuntimeId;

        #endregion Private Members

        //------------------------------------------------------
        //
        //  Public static fields
        //
        //------------------------------------------------------
        #region Public static fields

        public static readonly AutomationProperty RawParentProperty = AutomationProperty.Register("RawParent");
        /// <summary>
        /// The navigation properties below return a RawElementServerWrapper for the relative, or a
        /// non-element value when there is none.
        /// </summary>
        public static readonly AutomationProperty RawFirstChildProperty = AutomationProperty.Register("RawFirstChild");
        public static readonly AutomationProperty RawLastChildProperty = AutomationProperty.Register("RawLastChild");
        public static readonly AutomationProperty RawNextSiblingProperty = AutomationProperty.Register("RawNextSibling");
        public static readonly AutomationProperty RawPreviousSiblingProperty = AutomationProperty.Register("RawPreviousSibling");

        /// <summary>
        /// Reports whether an element is exposed in the logical tree; a value of false hides it.
        /// </summary>
        public static readonly AutomationProperty ExposeAsLogicalElementProperty = AutomationProperty.Register("ExposeAsLogicalElement");
		/// <summary>
		/// Registered like the other properties. Nothing in this class reads it.
		/// </summary>
		public static readonly AutomationProperty BaseIsHostedProperty = AutomationProperty.Register("BaseIsHosted");
        public static readonly AutomationProperty NativeWindowHandleProperty = AutomationProperty.Register("NativeWindowHandle");

        #endregion Public static fields
    }  // class RawElement
}  // namespace
