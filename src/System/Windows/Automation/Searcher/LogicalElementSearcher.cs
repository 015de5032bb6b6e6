using System;
using System.Collections;
using System.Security;
using MS.Internal.Automation;

namespace System.Windows.Automation.Searcher
{
    /// <summary>
    /// Top-level class for searching over the logical tree.  Simple usage is to
    /// create an instance, specify a search context (i.e. the element on top of
    /// which the search should take place, and what kind of elements should be
    /// looked for (i.e. all elements or only elements having certain attributes)),
    /// and then start the search using the <see cref="FindAll"/> or <see cref="FindFirst"/>
    /// methods.
    /// </summary>
    public class LogicalElementSearcher
    {
        private MS.Internal.Automation.ElementSearcher.SearchParams _param;
        private LogicalElement _root;
        private RequestCollection _requests;

        /// <summary> 
        /// Create a new searcher object with default values for various
        /// search parameters.
        /// </summary>        
        public LogicalElementSearcher()
        {
            _requests = new RequestCollection();

            _param = new MS.Internal.Automation.ElementSearcher.SearchParams();
            // -1 means unlimited depth; only logical elements are considered by default.
            _param._maxDepth = -1;
            _param._logical = true;
            _param._condition = null;
            _param._returnTree = false;
            _param._findFirst = false;

            _root = null;
        }

        /// <summary>
        /// Search for the first element matching the conditions specified.
        /// </summary>
        /// <returns>The first matching element</returns>
        public LogicalElement FindFirst()
        {
            MS.Internal.Automation.ElementSearcher.SearchResults results = Search(false, true, false, false);
            return LogicalElement.Wrap(results._singleElement);
        }

        /// <summary>
        /// Search for all elements matching the conditions specified.
        /// </summary>
        /// <returns>Collection of matching elements</returns>
        public LogicalElementCollection FindAll()
        {
            MS.Internal.Automation.ElementSearcher.SearchResults results = Search(false, false, true, false);

            // Search always sets findAll here, so _multipleElements is non-null.
            LogicalElement[] logicalElements = new LogicalElement[results._multipleElements.Length];
            for (int i = 0; i < results._multipleElements.Length; i++)
            {
                logicalElements[i] = LogicalElement.Wrap(results._multipleElements[i]);
            }

            return new LogicalElementCollection(logicalElements);
        }

        /// <summary>
        /// Search for data requested by the elements matching the conditions specified.
        /// </summary>        
        /// <returns>Collection of NodeData objects describing one node each.</returns>
        public NodeDataCollection QueryForData()
        {
            MS.Internal.Automation.ElementSearcher.SearchResults results = Search(false, false, false, true);

            WrapPropertiesInPlace(_param, results);

            return new NodeDataCollection(results._requestedData, _param);
        }

        /// <summary>
        /// Search for data requested by the elements matching the conditions
        /// specified, and return the requested data, along with the relative
        /// position of all matching elements in a tree structure similar to
        /// the tree structure of the underlying UI.
        /// </summary>
        /// <returns>TreeStructureNode whose NodeData and Firstchild / Nextsibling (recursively) expose the requested data and the element relations.</returns>   
        public TreeStructureNode QueryForTree()
        {
            // Asks for findAll as well, although the tree is rebuilt only from the tree string and
            // the data rows.
            MS.Internal.Automation.ElementSearcher.SearchResults results = Search(true, false, true, true);

            WrapPropertiesInPlace(_param, results);

            return InflateTree(results._treeStructure, results._requestedData, _param);
        }

        ///<summary> 
        /// The maximum depth of the logical tree that the search should go down.
        /// A value of 0 means to stay on the root level (i.e., only  consider the root).
        /// A value of 1 means to consider the root plus its children.
        /// A value of -1 means no restriction on search depth.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">MaximumDepth specified is less than -1.</exception>
        public int MaximumDepth
        {
            get
            {
                return _param._maxDepth;
            }
            set
            {
                // Any value below -1 is rejected; -1 is the only negative value allowed.
                Misc.ValidateArgumentInRange(value == -1 || value >= 0, "value");
                _param._maxDepth = value;
            }
        }

        ///<summary> 
        /// The root element that defines the location in the logical tree where
        /// the search starts.  The root element itself is also considered for matching with the specified search conditions.
        ///</summary>
        public LogicalElement Root
        {
            get
            {
                return _root;
            }
            set
            {
                _root = value;
            }
        }
        /// <summary>
        /// Collection of data that should be returned for each element that meets the searching conditions.
        /// The requests are specified using methods in the RequestCollection.
        /// </summary> 
        public RequestCollection Requests
        {
            get
            {
                return _requests;
            }
        }

        /// <summary>
        /// Single condition (which in turn can be an arbitrary composition of conditions)
        /// that an element needs to meet in order to be returned by the search.
        /// </summary>
        public Condition Condition
        {
            get
            {
                return _param._condition;
            }
            set
            {
                _param._condition = value;
            }
        }
        private MS.Internal.Automation.ElementSearcher.SearchResults Search(bool returnTree, bool findFirst, bool findAll, bool wantData)
        {
            // The root must be set before any Find or Query call.
            if (_root == null)
            {
                throw new InvalidOperationException(SR.Get(SRID.SearcherRootNotSet));
            }

            _param._returnTree = returnTree;
            _param._findFirst = findFirst;
            _param._findAll = findAll;
            if (wantData)
            {
                // Requests are serialized again on every data query, so changes to Requests made
                // between calls take effect.
                SerializeRequests(_requests, out _param._requestOpcodes, out _param._requestIdentifiers);
            }
            else
            {
                _param._requestOpcodes = null;
                _param._requestIdentifiers = null;
            }

            return MS.Internal.Automation.ElementSearcher.Search(_root.RawElementServerSide, _param);
        }

        private static TreeStructureNode InflateTree(string treeDescription, object[][] properties, MS.Internal.Automation.ElementSearcher.SearchParams param)
        {
            int index = 0; int propIndex = 0;
            TreeStructureNode root = ParseTreeDescription(treeDescription, properties, ref index, ref propIndex, param);

            // Returns null when the string or the data rows are not fully used, meaning the two
            // disagree.
            if (index != treeDescription.Length) return null;

            if (properties != null && propIndex != properties.Length) return null;

            return root;
        }

        private static TreeStructureNode ParseTreeDescription(string treeDescription, object[][] properties, ref int index, ref int propIndex, MS.Internal.Automation.ElementSearcher.SearchParams param)
        {
            // Reading past the end throws IndexOutOfRangeException, so the string must contain
            // balanced brackets.
            char curr = treeDescription[index];

            if (curr == '(')
            {
                index++;
                TreeStructureNode node = new TreeStructureNode(param);

                TreeStructureNode lastChild = null;

                while (true)
                {
                    TreeStructureNode child = ParseTreeDescription(treeDescription, properties, ref index, ref propIndex, param);

                    if (child != null)
                    {
                        if (lastChild == null)
                        {
                            node.SetFirstChild(child);
                        }
                        else
                        {
                            lastChild.SetNextSibling(child);
                        }
                    }
                    else
                    {
                        // A ')' or any other character ends the child list; the check below then
                        // consumes the ')'.
                        break;
                    }

                    lastChild = child;
                }

                if (treeDescription[index] != ')') return null;

                index++;

                return node;
            }
            else if (curr == 'P')
            {
                index++;
                TreeStructureNode node = new TreeStructureNode(param);
                // Each 'P' takes the next data row in order, matching the pre-order collection
                // done during the search.
                node.SetProperties(properties[propIndex]);
                propIndex++;

                TreeStructureNode lastChild = null;

                while (true)
                {
                    TreeStructureNode child = ParseTreeDescription(treeDescription, properties, ref index, ref propIndex, param);

                    if (child != null)
                    {
                        if (lastChild == null)
                        {
                            node.SetFirstChild(child);
                        }
                        else
                        {
                            lastChild.SetNextSibling(child);
                        }
                    }
                    else
                    {
                        break;
                    }

                    lastChild = child;
                }

                if (treeDescription[index] != ')') return null;

                index++;

                return node;
            }
            else
                return null;
        }

        private static void SerializeRequests(RequestCollection collection, out MS.Internal.Automation.ElementSearcher.RequestOpcode[] opcodes, out AutomationIdentifier[] ids)
        {
            if (collection == null)
            {
                opcodes = null;
                ids = null;
                return;
            }

            ArrayList opcodeList = collection.OpcodeList;
            ArrayList idList = collection.IdentifierList;

            // Opcodes and identifiers are matched by index, so both lists must have the same
            // length and order.
            opcodes = (MS.Internal.Automation.ElementSearcher.RequestOpcode[])opcodeList.ToArray(typeof(MS.Internal.Automation.ElementSearcher.RequestOpcode));
            ids = (AutomationIdentifier[])idList.ToArray(typeof(AutomationIdentifier));
        }

        /// <summary>
        /// Wraps the data objects in the 'vals' array as requested in
        /// the request opcodes of the search parameters.
        /// </summary>
        private static void WrapPropertiesInPlace(object[] vals, MS.Internal.Automation.ElementSearcher.SearchParams param, MS.Internal.Automation.ElementSearcher.SearchResults results)
        {
            LogicalElement logElem = null;

            // The element is wrapped once per row and reused for every LogicalElement request and
            // pattern wrapper in that row.
            for (int i = 0; i < param._requestOpcodes.Length; i++)
            {
                object val = vals[i];

                switch (param._requestOpcodes[i])
                {
                    case MS.Internal.Automation.ElementSearcher.RequestOpcode.LogicalElement:
                        if (logElem != null)
                        {
                            val = logElem;
                        }
                        else if (val is RawElementServerWrapper)
                        {
                            logElem = LogicalElement.Wrap((RawElementServerWrapper)val);
                            val = logElem;
                        }
                        else
                        {
                            val = null;
                        }
                        break;

                    case MS.Internal.Automation.ElementSearcher.RequestOpcode.Property:
                        val = MS.Internal.Automation.Misc.WrapPropertyOnLogicalClientSide(val);
                        break;

                    case MS.Internal.Automation.ElementSearcher.RequestOpcode.Pattern:
                        if (val != null)
                        {
                            if (logElem == null)
                            {
                                // When patterns come before the element request, the element is
                                // taken from the extra slot after the requests, and that slot
                                // itself is never wrapped.
                                object el = vals[results._logicalElementIndex];
                                if (el != null && el is RawElementServerWrapper)
                                {
                                    logElem = LogicalElement.Wrap((RawElementServerWrapper)el);
                                }
                            }
                            if (logElem != null)
                            {
                                AutomationPattern p = param._requestIdentifiers[i] as AutomationPattern;
                                if (p != null)
                                {
                                    val = MS.Internal.Automation.Misc.WrapInterfaceOnClientSide(logElem, val, p);
                                }
                                else
                                {
                                    val = null;
                                }
                            }
                            else
                            {
                                // A pattern cannot be wrapped without its owning element, so it is
                                // reported as null.
                                val = null;
                            }
                        }
                        break;

                    case MS.Internal.Automation.ElementSearcher.RequestOpcode.PatternPresent:
                        //
                        // PatternPresent only returns a boolean, so no need to wrap anything here.
                        //
                        break;
                }

                vals[i] = val;
            }
        }

        private static void WrapPropertiesInPlace(MS.Internal.Automation.ElementSearcher.SearchParams param, MS.Internal.Automation.ElementSearcher.SearchResults results)
        {
            if (results._requestedData != null)
            {
                foreach (object[] vals in results._requestedData)
                {
                    WrapPropertiesInPlace(vals, param, results);
                }
            }
        }
    }

    /// <summary>
    /// Node of a tree structure returned from the search.
    /// </summary>
    /// <remarks>Tree structure has the same shape as the tree structure from the underlying UI.  Required information from 
    /// each node is accessed using the NodeData property</remarks>
    public class TreeStructureNode
    {
        private TreeStructureNode _firstChild;
        private TreeStructureNode _nextSibling;
        private object[] _properties;
        private MS.Internal.Automation.ElementSearcher.SearchParams _param;

        internal TreeStructureNode(MS.Internal.Automation.ElementSearcher.SearchParams param)
        {
            _firstChild = null;
            _nextSibling = null;
            _properties = null;
            _param = param;
        }

        ///<summary> 
        /// The first child of this node in the tree structure.
        ///</summary>
        public TreeStructureNode FirstChild
        {
            get
            {
                return _firstChild;
            }
        }

        ///<summary> 
        /// The next sibling of this node in the tree structure.
        ///</summary>
        public TreeStructureNode NextSibling
        {
            get
            {
                return _nextSibling;
            }
        }

        ///<summary> 
        /// The found data for this node.
        ///</summary>
        public NodeData NodeData
        {
            get
            {
                if (_properties == null)
                {
                    return null;
                }
                else
                {
                    // A new NodeData is built on every read; a node without a data row returns
                    // null.
                    return new NodeData(_properties, _param);
                }
            }
        }


        internal void SetProperties(object[] properties)
        {
            _properties = properties;
        }

        internal void SetFirstChild(TreeStructureNode node)
        {
            _firstChild = node;
        }

        internal void SetNextSibling(TreeStructureNode node)
        {
            _nextSibling = node;
        }
    }
}
