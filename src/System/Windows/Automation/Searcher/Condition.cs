using System;
using MS.Internal.Automation;

namespace System.Windows.Automation.Searcher
{
    /// <summary>
    ///     Conditions allow a client to specify more decisively which
    ///     elements it is interested in during a search.
    /// </summary>
    [Serializable]
    public abstract class Condition
    {
        /// <summary>
        /// Runs wherever the element lives, possibly inside the target AppDomain after the
        /// condition has been serialized there.
        /// </summary>
        internal abstract bool Evaluate(RawElementServerWrapper resw);

        /// <summary>
        /// Internal constructor, so only types in this assembly can derive conditions.
        /// </summary>
        internal Condition()
        {
        }
    }
 
 #region Condition types
    /// <summary>
    ///     A condition expressing a constraint on
    ///     an element's property value.
    /// </summary>
    [Serializable]
    public class PropertyCondition : Condition
    {
        public PropertyCondition(AutomationProperty property, object val)
        {
            Misc.ValidateArgumentNonNull(property, "property");
            _property = property;
            _val = val;
            _flags = 0;
            _isElementRef = false;

            if (val is LogicalElement)
            {
                // An element cannot be serialized to the server, so its runtime id is stored in
                // its place and compared on Evaluate.
                _val = ((LogicalElement)_val).GetRuntimeId();
                _isElementRef = true;
            }
            else if (val is RawElement)
            {
                _val = ((RawElement)_val).GetRuntimeId();
                _isElementRef = true;
            }
        }

        /// <summary>
        /// Converts element values as the overload without flags does.
        /// </summary>
        public PropertyCondition(AutomationProperty property, object val, PropertyConditionFlags flags) : this(property, val)
        {
            if ((flags & PropertyConditionFlags.IgnoreCase) != 0)
            {
                // IgnoreCase is allowed only with string values, since only strings are compared
                // without regard to case.
                Misc.ValidateArgument(val is string, SRID.IgnoreCaseRequiresString);
            }

            _flags = flags;
        }

        public AutomationProperty Property { get { return _property; } }
        public object Value { get { return _val; } }
        public PropertyConditionFlags Flags { get { return _flags; } }

        internal override bool Evaluate(RawElementServerWrapper resw)
        {
            object other = resw.GetPropertyValue(_property);

            if (_isElementRef)
            {
                RawElementServerWrapper otherRaw = other as RawElementServerWrapper;
                if (otherRaw == null)
                {
                    return false;
                }
                int[] otherRid = otherRaw.GetRuntimeId();
                if (otherRid == null)
                {
                    return false;
                }
                // Compares runtime id arrays by content; a property value that is not an element,
                // or has no id, never matches.
                return Misc.Compare((int[])_val, otherRid);
            }

            if (_val is string)
            {
                if (!(other is string))
                    return false;

                if ((_flags & PropertyConditionFlags.IgnoreCase) != 0)
                    return String.Compare((string)_val, (string)other, true, System.Globalization.CultureInfo.InvariantCulture) == 0;
                else
                    return String.Compare((string)_val, (string)other, false, System.Globalization.CultureInfo.InvariantCulture) == 0;
            }

            // Runtime ids are arrays, so reference equality would never match; their contents are
            // compared instead.
            if (_property == LogicalElement.RuntimeIdProperty && other is int[] && _val is int[])
            {
                return Misc.Compare((int[])other, (int[])_val);
            }

            return object.Equals(other, _val);
        }

        private AutomationProperty _property;
        private object _val;
        private PropertyConditionFlags _flags;

        /// <summary>
        /// This flag is set to true by the client side constructor in the case where the value we are searching for is 
        /// actually a LogicalElement, in which case we replace the _val with the ID of that element.
        /// </summary>
        private bool _isElementRef;
    }
    
    /// <summary>
    ///     A condition expressing a constraint on
    ///     whether an element supports a pattern.
    /// </summary>
    [Serializable]
    public class PatternPresentCondition : Condition
    {
        public PatternPresentCondition(AutomationPattern pattern)
        {
            Misc.ValidateArgumentNonNull(pattern, "pattern");
            _pattern = pattern;
        }

        public AutomationPattern Pattern { get { return _pattern; } }

        internal override bool Evaluate(RawElementServerWrapper resw)
        {
            object pattern = resw.GetInterface(_pattern);
            return pattern != null;
        }

        private AutomationPattern _pattern;
    }
 #endregion
}
