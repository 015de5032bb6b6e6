/*
 * Walks an automation element subtree depth first and collects, as the search parameters ask, the
 * first match, all matches, a row of requested data per matching node, and a bracketed string
 * giving the tree shape. Search works out the row layout and starts the walk at depth 0. The
 * private SearchOnElement recurses over local children. Children that are remote objects are
 * searched through their own wrapper, and their SearchResults are merged back by
 * AddResultsToScratch. The whole recursion writes into one SearchScratchData, and
 * CompactScratchDataToSearchResults then turns its lists into arrays and a string.
 */
using System;
using System.Text;
using System.Windows.Automation;
using System.Windows.Automation.Searcher;
using System.Collections;

namespace MS.Internal.Automation
{
    internal class ElementSearcher
    {
        /// <summary>
        /// The class has only static members, and the private constructor stops it being
        /// instantiated elsewhere.
        /// </summary>
        private ElementSearcher() {}

        #region responsibility classes
        [Serializable]
        internal class SearchResults
        {
            /* optional returns */
            public RawElementServerWrapper _singleElement;
            public RawElementServerWrapper[] _multipleElements;
            /// <summary>
            /// Holds one row per matching node in walk order, laid out like the request opcodes and
            /// sometimes with one extra slot.
            /// </summary>
            public object[][] _requestedData;
            /// <summary>
            /// Holds "P" or "(" for each visited node, followed by ")" once that node's children
            /// have been walked.
            /// </summary>
            public string _treeStructure;
            /// <summary>
            /// Gives the slot in each row where the element itself is stored; only the top-level
            /// Search sets it, and nested results keep 0.
            /// </summary>
            public int _logicalElementIndex; 

            public SearchResults(RawElementServerWrapper singleElement)
            {
                _singleElement = singleElement;
                _multipleElements = null;
                _requestedData = null;
                _treeStructure = null;
                _logicalElementIndex = 0;
            }

            public SearchResults()
            {
                _singleElement = null;
                _multipleElements = null;
                _requestedData = null;
                _treeStructure = null;
                _logicalElementIndex = 0;           
            }
        }

        internal enum RequestOpcode
        {
            LogicalElement,
            Property,
            Pattern,
            PatternPresent,
        }

        [Serializable]
        internal class SearchParams
        {
            /// <summary>
            /// A value of -1 means no limit; 0 means only the start node is considered.
            /// </summary>
            public int _maxDepth;
            /// <summary>
            /// When this is set, nodes whose ExposeAsLogicalElement property is false are skipped,
            /// but their children are still walked.
            /// </summary>
            public bool _logical;
            public bool _findFirst, _findAll;

            /* conditions */
            public System.Windows.Automation.Searcher.Condition _condition;

            /* requested data */
            public RequestOpcode[] _requestOpcodes;
            public AutomationIdentifier[] _requestIdentifiers;

            /* tree structure */
            public bool _returnTree;            

            /* intermediate shape: elements and patterns or only elements? */
            public bool _needElementForPatterns;
            /// <summary>
            /// Search overwrites this field and _needElementForPatterns whenever request opcodes
            /// are present.
            /// </summary>
            public int _logicalElementIndex;
        }
        #endregion

        #region low-level search routines
        /// <summary>
        /// Example: opcodes [Property, Pattern] contain no LogicalElement, so patternFound stays
        /// true, the index becomes 2, and each row gets a third slot for the element. Opcodes
        /// [Pattern, LogicalElement] stop the loop at 1 with patternFound reset, so the existing
        /// slot 1 holds the element.
        /// </summary>
        internal static SearchResults Search(RawElementServerWrapper node, SearchParams param)
        {
            // Find out where the logical element request is in the request list.
            // Also check if there is a pattern request coming before it.
            int logicalElementIndex = 0;

            if (param._requestOpcodes != null)
            {
                bool patternFound = false;
                for (int i = 0; i < param._requestOpcodes.Length; ++i)
                {
                    if (param._requestOpcodes[i] == RequestOpcode.LogicalElement)
                    {
                        // found logical element request before pattern request
                        logicalElementIndex = i;
                        // An explicit element slot exists, so an earlier pattern request needs no
                        // extra slot.
                        patternFound = false;
                        break;
                    }
                    if (param._requestOpcodes[i] == RequestOpcode.Pattern) 
                    {
                        patternFound = true;
                    }
                }
                // If there is a pattern request that comes before the logical element,
                // we need to store a logical element right after all patterns.
                if (patternFound)
                    logicalElementIndex = param._requestOpcodes.Length;

                param._needElementForPatterns = patternFound;
                param._logicalElementIndex = logicalElementIndex;
            }

            // The read permission must be asserted before calling into a wrapper that may live in
            // another domain.
            Misc.GetClientRemoteCallPermission(node, AutomationPermissionFlag.Read).Assert();
            SearchResults result = node.SearchOnElement(param, 0);
            // Nested walks leave this field at 0, so the real index is stamped here for the
            // client, which uses it to build pattern wrappers.
            result._logicalElementIndex = logicalElementIndex;
            return result;
        }

        internal static SearchResults SearchOnElement(RawElementServerWrapper el, SearchParams param, int currentDepth)
        {
            // Each call gets fresh scratch data, so a remote child returns only its own findings,
            // which the caller then appends.
            SearchScratchData scratch = new SearchScratchData(param);
            SearchOnElement(el, param, currentDepth, ref scratch);
            return CompactScratchDataToSearchResults(ref scratch, param);
        }

        /// <summary>
        /// The scratch data is a struct and is passed by ref so that, for example, an assignment to
        /// _singleElement deep in the recursion is seen by the caller.
        /// </summary>
        private static void SearchOnElement(RawElementServerWrapper el, 
                                            SearchParams param, int currentDepth, 
                                            ref SearchScratchData scratch)
        {
            bool doThisElement = true;
            bool doChildren = true;

            if (param._logical)
            {
                object o = el.GetPropertyValue(RawElement.ExposeAsLogicalElementProperty);
                // Only an explicit boolean false hides the node; a null or non-boolean value keeps
                // it.
                if ((o is bool) && (((bool)o) == false))
                    doThisElement = false;
            }

            if (doThisElement)
            {
                // A null condition matches every node that is not hidden.
                bool thisNodeMatches = (param._condition == null) || EvaluateCondition(el, param._condition);

                if (thisNodeMatches && param._findFirst)
                {
                    // The early return skips the node's children and its closing ")".
                    scratch._singleElement = el;
                    return;
                }
                else if (thisNodeMatches && param._findAll)
                {
                    scratch._multipleElements.Add(el);
                }

                bool nodeRequestedDataPresent = false;
                if (param._requestOpcodes != null)
                {
                    if (thisNodeMatches)
                    {
                        // Data is gathered only for matching nodes, so non-matching nodes become
                        // "(" in the tree string.
                        object[] reqData = GetNodeRequestedData(el, param);
                        scratch._requestedData.Add(reqData);
                        nodeRequestedDataPresent = true;
                    }
                }

                if (param._returnTree)
                {
                    if (nodeRequestedDataPresent)
                    {
                        // Example: a root with data and one child without data gives "P" + "(" +
                        // ")" + ")" = "P())".
                        scratch._treeStructure.Append("P");
                    }
                    else
                    {                    
                        scratch._treeStructure.Append("(");
                    }
                }

                // Depth goes up only for nodes that were not hidden, so the children of a hidden
                // node are counted at that node's own depth.
                currentDepth++;
            }


            if (doChildren)
            {
                bool clientPermissionAssertGranted = false;
                // With _maxDepth 1, the root raises the depth to 1 and 1 <= 1 lets its children be
                // walked. Each child raises it to 2, so grandchildren are not walked.
                if ((param._maxDepth == -1) || (currentDepth <= param._maxDepth))
                {
                    RawElementServerWrapper child;
                    try
                    {
                        child = el.GetPropertyValue(LogicalElement.FirstChildProperty) as RawElementServerWrapper;
                        child = CheckForRemoteProxy(child);
                    }
                    catch (ElementNotAvailableException)
                    {
                        // If the first child is unavailable, the node is treated as having no
                        // children.
                        child = null;
                    }

                    RawElementServerWrapper lastChild = null;

                    while (child != null)
                    {
                        RawElementServerWrapper next;
                        try
                        {
                            next = child.GetPropertyValue(LogicalElement.NextSiblingProperty) as RawElementServerWrapper;
                            next = CheckForRemoteProxy(next);
                        }
                        catch (ElementNotAvailableException)
                        {                         
                            // If the next sibling cannot be read, the current child is not
                            // searched. Instead the walk re-reads it through the previous sibling,
                            // and lastChild is cleared so that a second failure ends the loop.
                            // With no previous sibling, the loop ends.
                            if (lastChild != null)
                            {
                                try
                                {
                                    child = lastChild.GetPropertyValue(LogicalElement.NextSiblingProperty) as RawElementServerWrapper;
                                    child = CheckForRemoteProxy(child);
                                }
                                catch (ElementNotAvailableException)
                                {                                    
                                    child = null;
                                }
                                lastChild = null;
                                continue;
                            }
                            else 
                                break;
                        }

                        if (Misc.IsRemoteObject(child))
                        {
                            // The remote-call assert is made at most once per call to this method.
                            if (!clientPermissionAssertGranted)
                            {
                                Misc.GetClientRemoteCallPermission(AutomationPermissionFlag.Read).Assert();
                                clientPermissionAssertGranted = true;
                            }
                            // A remote child runs its own walk; its results come back by value and
                            // are appended in place.
                            SearchResults onChild = child.SearchOnElement(param, currentDepth);
                            AddResultsToScratch(ref scratch, onChild, param);
                        }
                        else
                        {
                            SearchOnElement(child, param, currentDepth, ref scratch);
                        }

                        // This stops the sibling loop as soon as a first match is found, including
                        // one found under a remote child.
                        if (param._findFirst && (scratch._singleElement != null)) break;

                        lastChild = child;
                        child = next;
                    }
                }
            }


            // Hidden nodes emitted no opening token, so they emit no closing one either.
            if (doThisElement && param._returnTree)
            {
                scratch._treeStructure.Append(")");
            }
        }

        /// <summary>
        /// This method looks at the specified element and determines
        /// if it is the proxy for another element in another process.  If
        /// it is indeed a proxy, then the method will return a new element
        /// which is actually the real hwnd corresponding to that process.
        /// </summary>
        /// <param name="el">Currently considered element</param>
        /// <returns>Real non-remote element that corresponds to the element
        /// data stored in the given element (in other process).
        /// </returns>
        private static RawElementServerWrapper CheckForRemoteProxy(RawElementServerWrapper el)
        {
            // A null sibling or child link ends enumeration, so null passes straight through.
            if (el == null) return null;

            if (Misc.IsRemoteObject(el))
            {
                Misc.GetClientRemoteCallPermission(AutomationPermissionFlag.Read).Assert();
            }
            int remoteHwnd = el.IsRemoteHwndProxy(MS.Win32.SafeNativeMethods.GetCurrentProcessId());
            // A nonzero value is treated as a window handle and is wrapped in a new
            // HwndProxyElementProvider in place of the proxy element.
            if (remoteHwnd != 0)
            {
                /* current el is a proxy for process that does not implement provider interface
                 * => replace with hwnd element
                 */
                return RawElementServerWrapper.Wrap(
                    new HwndProxyElementProvider(MS.Win32.NativeMethods.HWND.Cast(new IntPtr(remoteHwnd))));
            }

            return el;            
        }
        #endregion


        #region condition evaluation
        private static bool EvaluateCondition(RawElementServerWrapper el, System.Windows.Automation.Searcher.Condition c)
        {
            return c.Evaluate(el);
        }
        #endregion


        #region receiving of requested properties
        private static object[] GetNodeRequestedData(RawElementServerWrapper el, SearchParams param)
        {
            int returnLen = param._requestOpcodes.Length;
            // When set, the extra slot at index _requestOpcodes.Length holds the element.
            if (param._needElementForPatterns) returnLen++;

            object[] requested = new object[returnLen];
            bool patternFound = false;

            for (int i = 0; i < param._requestOpcodes.Length; i++)
            {
                object obj = null;
                switch (param._requestOpcodes[i])
                {
                    case RequestOpcode.LogicalElement:
                        obj = el;
                        break;
                    case RequestOpcode.Property:
                        {
                            // An identifier of the wrong kind leaves the slot null rather than
                            // throwing.
                            AutomationProperty p = param._requestIdentifiers[i] as AutomationProperty;
                            if (p != null)
                            {
                                try
                                {
                                    obj = el.GetPropertyValue(p);
                                }
                                catch (ElementNotAvailableException)
                                {
                                    // ignore, deliver empty property.
                                }
                            }
                            break;
                        }                    
                    case RequestOpcode.Pattern:
                        {
                            AutomationPattern p = param._requestIdentifiers[i] as AutomationPattern;
                            if (p != null)
                            {
                                obj = el.GetInterface(p);
                                if (obj != null)
                                    patternFound = true;
                            }
                            break;
                        }
                    case RequestOpcode.PatternPresent:
                        {
                            AutomationPattern p = param._requestIdentifiers[i] as AutomationPattern;
                            if (p != null)
                            {
                                object pattern = el.GetInterface(p);
                                // This slot stores a boolean instead of the pattern object.
                                obj = pattern != null;
                            }
                            break;
                        }
                }
                requested[i] = obj;
            }

            // if we need the element to create patterns, and we have a 
            // pattern, then return it
            if (patternFound && param._needElementForPatterns)
                requested[param._logicalElementIndex] = el;

            return requested;
        }
        #endregion

        #region internal search routine results to searching class results

        /// <summary>
        /// Outputs that were not requested stay null in the results.
        /// </summary>
        private static SearchResults CompactScratchDataToSearchResults(ref SearchScratchData scratch, SearchParams param)
        {
            SearchResults results = new SearchResults();

            results._singleElement = scratch._singleElement;

            if (param._findAll)
                results._multipleElements = (RawElementServerWrapper[])scratch._multipleElements.ToArray(typeof(RawElementServerWrapper));

            if (param._requestOpcodes != null)
                results._requestedData = (object[][])scratch._requestedData.ToArray(typeof(object[]));

            if (param._returnTree)
                results._treeStructure = scratch._treeStructure.ToString();

            return results;
        }

        private struct SearchScratchData
        {
            public RawElementServerWrapper _singleElement;
            public ArrayList _multipleElements;
            public ArrayList _requestedData;
            public StringBuilder _treeStructure;

            public SearchScratchData(SearchParams param)
            {
                _singleElement = null;
                // Each list exists only for its requested output, which is why every use of one is
                // guarded by the same parameter test.
                _multipleElements = param._findAll ? (new ArrayList()) : null;
                _requestedData = (param._requestOpcodes != null) ? (new ArrayList()) : null;
                _treeStructure = param._returnTree ? (new StringBuilder()) : null;
            }
        }
        #endregion

        #region internal routine results accumulation
        private static void AddResultsToScratch(ref SearchScratchData scratch, SearchResults results, SearchParams param)
        {
            // The child's single element is copied as is, which is null when it found nothing.
            scratch._singleElement = results._singleElement;

            if (param._findAll)
                foreach (RawElementServerWrapper raw in results._multipleElements)
                    scratch._multipleElements.Add(raw);

            if (param._requestOpcodes != null)
                foreach (object[] data in results._requestedData)
                    scratch._requestedData.Add(data);

            if (param._returnTree)
                scratch._treeStructure.Append(results._treeStructure);
        }

        #endregion

    }
}
