using System;
using System.Windows.Automation;

namespace MS.Internal.Automation
{
    /// <summary>
    /// One entry of the schema's pattern table: the pattern, its properties and the wrappers that
    /// turn its provider into the client's pattern object (and, for some, a server-side object).
    /// </summary>
    internal class AutomationPatternInfo
    {
        internal AutomationPatternInfo(AutomationPattern id, string name, AutomationProperty[] properties,
                                       WrapObjectClientSide clientWrapper, WrapObjectServerSide serverWrapper)
        {
            _id = id;
            _properties = properties;
            _clientWrapper = clientWrapper;
            _serverWrapper = serverWrapper;
        }

        internal AutomationPattern ID { get { return _id; } }
        internal AutomationProperty[] Properties { get { return _properties; } }
        internal WrapObjectClientSide ClientSideWrapper { get { return _clientWrapper; } }
        internal WrapObjectServerSide ServerSideWrapper { get { return _serverWrapper; } }

        private AutomationPattern _id;
        private AutomationProperty[] _properties;
        private WrapObjectClientSide _clientWrapper;
        private WrapObjectServerSide _serverWrapper;
    }
}
