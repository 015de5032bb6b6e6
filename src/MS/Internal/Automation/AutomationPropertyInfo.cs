using System;
using System.Windows.Automation;

namespace MS.Internal.Automation
{
    /// <summary>
    /// One entry of the schema's property table: the property, the pattern it belongs to (null for
    /// an element property), how it is read, and its default.
    /// </summary>
    internal class AutomationPropertyInfo
    {
        /// <summary>
        /// Same as the full constructor with allowPropertyOverride false.
        /// </summary>
        internal AutomationPropertyInfo(AutomationPattern pattern, AutomationPropertyGetter getter, AutomationProperty id,
                                        string name, Type type, bool allowNull, object defaultValue)
            : this(pattern, getter, id, name, type, allowNull, defaultValue, false)
        {
        }

        internal AutomationPropertyInfo(AutomationPattern pattern, AutomationPropertyGetter getter, AutomationProperty id,
                                        string name, Type type, bool allowNull, object defaultValue, bool allowPropertyOverride)
        {
            _pattern = pattern;
            _getter = getter;
            _id = id;
            _allowNull = allowNull;
            _defaultValue = defaultValue;
            _allowPropertyOverride = allowPropertyOverride;
        }

        internal AutomationProperty ID { get { return _id; } }
        internal AutomationPattern Pattern { get { return _pattern; } }
        internal AutomationPropertyGetter Getter { get { return _getter; } }
        internal bool AllowNull { get { return _allowNull; } }
        internal object DefaultValue { get { return _defaultValue; } }
        internal bool AllowPropertyOverride { get { return _allowPropertyOverride; } }

        private AutomationPattern _pattern;
        private AutomationPropertyGetter _getter;
        private AutomationProperty _id;
        private bool _allowNull;
        private object _defaultValue;
        private bool _allowPropertyOverride;
    }
}
