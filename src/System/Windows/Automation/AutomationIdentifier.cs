using System;
using System.Collections;
using System.Runtime.Serialization;

namespace System.Windows.Automation
{
    /// <summary>
    /// Base of the identifiers of properties, patterns, events, text attributes, text units and
    /// control types. There is one instance per kind and name: registering a name again, or
    /// deserializing an identifier, gives back the registered instance, so identifiers compare by
    /// reference.
    /// </summary>
    [Serializable]
    public class AutomationIdentifier : IComparable, IObjectReference
    {
        internal AutomationIdentifier(char type, string programmaticName)
        {
            _type = type;
            _programmaticName = programmaticName;
        }

        public static AutomationIdentifier Register(char type, string programmaticName)
        {
            return Register(type, programmaticName, delegate { return new AutomationIdentifier(type, programmaticName); });
        }

        internal delegate AutomationIdentifier Factory();

        // Returns the instance registered under this kind and name, making it the first time.
        internal static AutomationIdentifier Register(char type, string programmaticName, Factory factory)
        {
            string key = type + programmaticName;
            lock (_registered)
            {
                AutomationIdentifier id = (AutomationIdentifier)_registered[key];
                if (id == null)
                {
                    id = factory();
                    _registered[key] = id;
                }
                return id;
            }
        }

        public int CompareTo(object obj)
        {
            AutomationIdentifier other = (AutomationIdentifier)obj;
            int diff = _type.CompareTo(other._type);
            return diff != 0 ? diff : String.CompareOrdinal(_programmaticName, other._programmaticName);
        }

        public override string ToString()
        {
            return _programmaticName;
        }

        // A deserialized copy stands for the registered instance of the same kind and name.
        object IObjectReference.GetRealObject(StreamingContext context)
        {
            AutomationIdentifier copy = this;
            return Register(_type, _programmaticName, delegate { return copy; });
        }

        private readonly char _type;
        private readonly string _programmaticName;
        private static readonly Hashtable _registered = new Hashtable();
    }
}
