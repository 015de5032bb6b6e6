/*
 * Holds an IRawElementProvider reference and lets code reach it only through Unwrap. Wrap builds
 * the holder and Unwrap returns the same reference. Every property and method of both implemented
 * interfaces throws the same InvalidOperationException. As a result, code that receives a LockBox
 * where a provider is expected cannot read properties, patterns or tree links through it.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;


namespace MS.Internal.Automation
{
    /// <summary>
    /// Wraps an opaque UI Automation pointer (IRawElementProvider) so that it can cross client/server boundaries.
    /// </summary>
    /// <remarks>
    /// This implementation is refractory to all interactions with the wrapped pointer, however, the value can be
    /// extracted via Unwrap().
    /// </remarks>
    internal class LockBox : IRawElementProviderSimple, IRawElementProvider
    {
        #region Statics

        /// <summary>
        /// Converts a raw UI Automation pointer to an opaque handle.
        /// </summary>
        /// <param name="el">The element to convert.</param>
        internal static LockBox Wrap(IRawElementProvider el)
        {
            // A null element maps to a null box, so callers can pass an absent element straight
            // through without checking it first.
            if (el == null)
                return null;

            // Each call allocates a new box, even for an element that was wrapped before. LockBox
            // does not override Equals, so two boxes around one provider compare as different
            // objects.
            return new LockBox(el);
        }

        #endregion

        #region Ops

        /// <summary>
        /// Converts an opaque handle to a raw UI Automation pointer.
        /// </summary>
        internal IRawElementProvider Unwrap()
        {
            // Returns the stored reference unchanged. It is never null, because the constructor is
            // private and Wrap rejects null before calling it.
            return _el;
        }

        #endregion

        #region Implementation

        /// <summary>
        /// The UI Automation pointer.
        /// </summary>
        IRawElementProvider _el;

        /// <summary>
        /// Constructs a UI Automation handle wrapper.
        /// </summary>
        /// <param name="el">The wrapped handle.</param>
        private LockBox(IRawElementProvider el)
        {
            // The reference is set once here and never reassigned, so a box always unwraps to the
            // element it was created with.
            _el = el;
        }


        /// <summary>
        /// Identifies the handle in the current context
        /// </summary>
        public override string ToString()
        {
            // A fixed text, so logging or debugging a box never calls or shows the wrapped
            // element's own ToString.
            return "Opaque Token";
        }

        #endregion

        #region IRawElementProviderSimple implementation

        /// <summary>
        /// Each IRawElementProviderSimple member throws instead of forwarding to the wrapped
        /// element. A caller that mistakes the box for a live provider fails at once rather than
        /// acting on the element.
        /// </summary>
        AutomationProperty[] IRawElementProviderSimple.GetAdditionalSupportedProperties()
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }
                

        object IRawElementProviderSimple.GetPropertyValue(AutomationProperty property)
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }

                
        object IRawElementProviderSimple.GetPatternProvider(AutomationPattern pattern)
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }
                
        IRawElementProviderSimple IRawElementProviderSimple.HostRawElementProvider
        {
            get
            {
                throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
            }
        }

        #endregion


        #region IRawElementProvider implementations


        /// <summary>
        /// Context throws like every other member, so code cannot reach the element's context
        /// provider through the box.
        /// </summary>
        IRawElementContextProvider IRawElementProvider.Context
        {
            get
            {
                throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
            }
        }


        bool IRawElementProvider.CompareNativeElement(object nativeElement)
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }


        IRawElementProvider IRawElementProvider.BaseRawElementProvider
        {
            get
            {
                throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
            }
        }
                

        /// <summary>
        /// Navigation methods throw before assigning their out parameter, which C# allows. Callers
        /// get an exception rather than a false result with a null ret.
        /// </summary>
        bool IRawElementProvider.GetParent(out IRawElementProvider ret)
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }


        bool IRawElementProvider.GetNextSibling(out IRawElementProvider ret)
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }


        bool IRawElementProvider.GetPreviousSibling(out IRawElementProvider ret)
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }


        bool IRawElementProvider.GetFirstChild(out IRawElementProvider ret)
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }


        bool IRawElementProvider.GetLastChild(out IRawElementProvider ret)
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }


        /// <summary>
        /// Even a plain value such as the bounding rectangle is refused, so no geometry of the
        /// element is exposed through the box.
        /// </summary>
        Rect IRawElementProvider.BoundingRectangle
        {
            get
            {
                throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
            }
        }
        

        AutomationProperty[] IRawElementProvider.GetSupportedProperties()
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }


        object IRawElementProvider.GetPropertyValue(AutomationProperty property)
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }


        /// <summary>
        /// The runtime id is also refused, so a box cannot be matched against event arguments that
        /// carry runtime ids.
        /// </summary>
        int[] IRawElementProvider.GetRuntimeId()
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }


        object IRawElementProvider.GetPatternProvider(AutomationPattern idPattern)
        {
            throw new InvalidOperationException(SR.Get(SRID.ProviderLockBox));
        }
        #endregion
    }
}
