using System.Collections;
using System.Windows.Automation;
using MS.Internal.Automation;

namespace System.Windows.Automation.Searcher
{
    /// <summary>
    /// Class RequestCollection - Defines the properties that can be requested.
    /// </summary>
    public sealed class RequestCollection
    {
        /// <summary> Requested opcodes and their identifiers, kept in parallel. </summary>
        private ArrayList _opcodes;
        /// <summary>
        /// Entry i of _opcodes pairs with entry i of _identifiers; both lists must always grow
        /// together, and the result data is read back by the same position.
        /// </summary>
        private ArrayList _identifiers;
        
        /// <summary>
        /// Internal constructor. This class can only be constructed from this assembly.
        /// </summary>
        internal RequestCollection() 
        { 
            _opcodes = new ArrayList();
            _identifiers = new ArrayList();
        }

        /// <summary>
        /// Adds a request for the LogicalElement property of a node.
        /// </summary>
        public void AddLogicalElementRequest()
        {
            // Add property 
            AddEntry(ElementSearcher.RequestOpcode.LogicalElement, null);
        }

        /// <summary>
        /// Adds a request for a property of a node.
        /// </summary>
        /// <param name="property">AutomationProperty to be requested.</param>
        public void AddPropertyRequest(AutomationProperty property)
        {
            MS.Internal.Automation.Misc.ValidateArgumentNonNull(property, "property");

            // Add property 
            AddEntry(ElementSearcher.RequestOpcode.Property, property);
        }

        /// <summary>
        /// Adds a request for a pattern supported on a node.
        /// </summary>
        /// <param name="pattern">AutomationPattern to be requested.</param>
        public void AddPatternRequest(AutomationPattern pattern)
        {
            MS.Internal.Automation.Misc.ValidateArgumentNonNull(pattern, "pattern");

            // Add pattern
            AddEntry(ElementSearcher.RequestOpcode.Pattern, pattern);
        }

        /// <summary>
        /// Adds a request to see if a specified pattern is available on a node.
        /// </summary>
        /// <param name="pattern">AutomationPattern to be requested.</param>
        public void AddPatternPresentRequest(AutomationPattern pattern)
        {
            MS.Internal.Automation.Misc.ValidateArgumentNonNull(pattern, "pattern");

            // Add pattern as present element
            AddEntry(ElementSearcher.RequestOpcode.PatternPresent, pattern);
        }

        /// <summary>
        /// These expose the live lists rather than copies, so anything added to them afterwards
        /// changes what a search requests.
        /// </summary>
        internal ArrayList OpcodeList { get { return _opcodes; } }
        internal ArrayList IdentifierList { get { return _identifiers; } }

        /// <summary>
        /// Adds to both lists in one place to keep them the same length. Duplicate requests are not
        /// filtered, so the same item can occupy two positions.
        /// </summary>
        private void AddEntry(ElementSearcher.RequestOpcode opcode, AutomationIdentifier identifier)
        {
            // The LogicalElement request stores a null identifier beside its opcode.
            _opcodes.Add(opcode);
            _identifiers.Add(identifier);
        }
    }
}
