/*
 * Keeps the description of one client's request for automation events: an event id, a scope and an
 * optional list of properties. EventListener is marked serializable so that the request can be
 * passed along. EventListenerServerSide pairs such a request with the element it was registered on
 * and the client-side object to call back. ListeningForElement then decides whether an element
 * raising an event falls inside the requested scope, using the LogicalParent chain between the two
 * elements.
 */
using System;
using System.Windows.Automation;

namespace MS.Internal.Automation
{
    //
    // This class holds info about a cached request for automation events and properties.  It is serialized and then passed back
    // to us on each call into the server so that we can figure out what events to fire.
    //

    [Serializable]
    internal class EventListener 
    {
        internal EventListener(
            AutomationEvent         eventId,
            ScopeFlags              scope,
            AutomationProperty[]    properties
            )
        {
            _eventId        = eventId;
            _scope          = scope;

            // A null or empty array leaves _properties null, so Properties returns null rather
            // than an empty array, and ListeningForProperty always returns false.
            if( properties != null && properties.Length > 0 )
            {
                // The array is copied, so later changes to the caller's array do not change this
                // listener.
                _properties = new AutomationProperty[properties.Length];
                properties.CopyTo(_properties,0);
            }
        }

        internal EventListener(
            AutomationEvent         eventId,
            ScopeFlags              scope
            )
            : this( eventId, scope, null )
        {
        }

        /// <summary>
        /// Linear search using == on each stored property, stopping at the first match.
        /// </summary>
        internal bool ListeningForProperty( AutomationProperty property )
        {
            bool    fListening = false;

            if( _properties != null )
            {
                for(int i = 0; i < _properties.Length; i++)
                {
                    if( property == _properties[i] )
                    {
                        fListening = true;
                        break;
                    }
                }
            }

            return fListening;
        }

        internal AutomationEvent EventId { get { return _eventId; } }
        internal AutomationProperty[] Properties { get { return _properties; } }
        internal ScopeFlags Scope { get { return _scope; } }

        private AutomationEvent         _eventId;
        private ScopeFlags              _scope;
        private AutomationProperty[]    _properties;
    }
    
    // 
    // EventListenerServerSide - a class to hold info about each  cached automation event request on the server side.
    // 
    internal class EventListenerServerSide
    {
        internal EventListenerServerSide(RawElementServerWrapper el, EventListenerClientSide internalCallback, EventListener l) 
        {
            _eventListener      = l;
            _el                 = el;
            _internalCallback   = internalCallback;
        }

        /// <summary>
        /// All three must match; the callback is compared as an object, so it matches only the same
        /// instance.
        /// </summary>
        internal bool   IsSameListener(AutomationEvent eventId, RawElementServerWrapper el, object callback)
        {
            return (_eventListener.EventId == eventId && Misc.Compare(_el, el))
                && (_internalCallback == callback);
        }

        /// <summary>
        /// Tests the scope cases in turn and returns true on the first one that holds. For example,
        /// with scope Children, a listener on window W and a button B whose LogicalParent is W, the
        /// check at the next step returns true. A grandchild of W fails that check, but with
        /// Descendants it is still found by IsChildOf(W, grandchild).
        /// </summary>
        internal bool ListeningForElement(RawElementServerWrapper el)
        {
            // Only the exact AllElements value returns here; the other flags are tested bit by bit
            // below.
            if (_eventListener.Scope == ScopeFlags.AllElements)
                return true;

            if( ( _eventListener.Scope & ScopeFlags.Element) != 0 && Misc.Compare(el, _el) )
                return true;


            RawElementServerWrapper     elParent;
            elParent = el.LogicalParent;
            if( elParent != null )
            {
                // Descendants is included because a direct child is also a descendant, so the full
                // ancestor walk is not needed for that case.
                if((_eventListener.Scope & ScopeFlags.Children) != 0 || (_eventListener.Scope & ScopeFlags.Descendants) != 0 )
                {
                    if( Misc.Compare(elParent,_el) )
                        return true;
                }
            }

            // The mirror case: Parent or Ancestors match when el is the registered element's
            // direct parent.
            elParent = _el.LogicalParent;
            if( elParent != null )
            {
                if((_eventListener.Scope & ScopeFlags.Parent) != 0 || (_eventListener.Scope & ScopeFlags.Ancestors) != 0 )
                {
                    if( Misc.Compare(elParent,el) )
                        return true;
                }
            }

            if((_eventListener.Scope & ScopeFlags.Descendants) != 0)
            {
                if(IsChildOf(_el,el))
                    return true;
            }
            // The arguments are reversed: this asks whether the registered element lies below el,
            // which makes el one of its ancestors.
            if((_eventListener.Scope & ScopeFlags.Ancestors) != 0)
            {
                if(IsChildOf(el,_el))
                    return true;
            }

            return false;
        }

        internal EventListener      EventListener   { get { return _eventListener; } }
        internal EventListenerClientSide    InternalCallback { get { return _internalCallback; } }

        /// <summary>
        /// Returns false when both are the same element, so an element never counts as its own
        /// descendant. Otherwise it walks LogicalParent upward until it reaches null, returning
        /// true if elPossibleParent appears anywhere above el.
        /// </summary>
        private bool IsChildOf(RawElementServerWrapper elPossibleParent, RawElementServerWrapper el)
        {
            if (Misc.Compare(el, elPossibleParent))
                return false;
            
            for(RawElementServerWrapper elParent = el.LogicalParent; elParent != null; elParent = elParent.LogicalParent)
            {
                if( Misc.Compare(elParent,elPossibleParent) )
                    return true;
            }

            return false;
        }
        private EventListener       _eventListener;
        private RawElementServerWrapper     _el;
        private EventListenerClientSide     _internalCallback;      // The class expecting to get the callback (either an Aggregator or EventTracker class)
    }
}
