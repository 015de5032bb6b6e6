using System.Collections;
using MS.Internal.Automation;

namespace System.Windows.Automation 
{
    /// <summary>
    /// The requested data of a single node, in the order of the requests.
    /// </summary>
    public class NodeData : ICollection
    {
        /// <summary>
        /// elementData holds one value per request, aligned by position with param's request
        /// opcodes and identifiers.
        /// </summary>
        internal NodeData(object[] elementData, ElementSearcher.SearchParams param)
        {
            _elementData = elementData;
            _param = param;
        }

        /// <summary>
        /// Default Indexer - Returns the requested item at the specified position.
        /// </summary>
        /// <param name="index">Index of the requested item.</param>
        public object this[int index] { get { return _elementData[index]; } }

        /// <summary>
        /// Returns the value of a property that was requested for this node.
        /// </summary>
        /// <param name="property">Requested property.</param>
        public object GetPropertyValue(AutomationProperty property)
        {
            // Returns the first position whose opcode and identifier both match. If the same item
            // was requested twice, the later copy is never reached.
            for (int i = 0; i < _param._requestIdentifiers.Length; i++)
            {
                // Identifiers are compared by reference, so only the same AutomationProperty
                // instance that was requested will match.
                if (_param._requestOpcodes[i] == ElementSearcher.RequestOpcode.Property && _param._requestIdentifiers[i] == property)
                    return _elementData[i];
            }
            // A property that was never requested throws rather than returning null, so a null
            // result always means the value itself was null.
            throw new InvalidOperationException(SR.Get(SRID.NodeDataItemNotRequested));
        }

        /// <summary>
        /// Returns a pattern that was requested for this node.
        /// </summary>
        /// <param name="pattern">Requested pattern.</param>
        public object GetPattern(AutomationPattern pattern)
        {
            // Same lookup as for properties, but only entries requested with the Pattern opcode
            // count.
            for (int i = 0; i < _param._requestIdentifiers.Length; i++)
            {
                // A pattern requested only as present does not satisfy this lookup, because the
                // opcode must also match.
                if (_param._requestOpcodes[i] == ElementSearcher.RequestOpcode.Pattern && _param._requestIdentifiers[i] == pattern)
                    return _elementData[i];
            }
            throw new InvalidOperationException(SR.Get(SRID.NodeDataItemNotRequested));
        }

        /// <summary>
        /// Returns whether a pattern, requested as present, is available on this node.
        /// </summary>
        /// <param name="pattern">Requested pattern.</param>
        public bool IsPatternPresent(AutomationPattern pattern)
        {
            for (int i = 0; i < _param._requestIdentifiers.Length; i++)
            {
                // The stored value is unboxed to bool, so the value at this position must be a
                // boxed bool.
                if (_param._requestOpcodes[i] == ElementSearcher.RequestOpcode.PatternPresent && _param._requestIdentifiers[i] == pattern)
                    return (bool)_elementData[i];
            }
            throw new InvalidOperationException(SR.Get(SRID.NodeDataItemNotRequested));
        }

        /// <summary>
        /// Returns the LogicalElement of this node, if it was requested.
        /// </summary>
        public object GetLogicalElement()
        {
            // Only the opcode is checked because this request carries a null identifier.
            for (int i = 0; i < _param._requestIdentifiers.Length; i++)
            {
                // The value is returned through an 'as' cast, so a stored value of any other type
                // comes back as null instead of throwing.
                if (_param._requestOpcodes[i] == ElementSearcher.RequestOpcode.LogicalElement)
                    return _elementData[i] as LogicalElement;
            }
            throw new InvalidOperationException(SR.Get(SRID.NodeDataItemNotRequested));
        }

        /// <summary>
        /// Copies the requested items into a one-dimensional array that starts at a given index.
        /// </summary>
        /// <param name="array">One dimensional array that is the destination of copied items.</param>
        /// <param name="index">Index in the array at which copying begins.</param>
        public virtual void CopyTo(Array array, int index)
        {
            // Copies the values in request order.
            _elementData.CopyTo(array, index);
        }

        /// <summary>
        /// Gets the number of requested items.
        /// </summary>
        public int Count { get { return _elementData.Length; } }

        /// <summary>
        /// Retrieves an object to synchronize access to the NodeData.
        /// </summary>
        public virtual object SyncRoot { get { return this; } }

        /// <summary>
        /// Indicates whether access to the NodeData is synchronized (thread-safe).
        /// </summary>
        public virtual bool IsSynchronized { get { return false; } }

        /// <summary>
        /// Returns an enumerator that can iterate through the requested items.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new NodeDataEnumerator(this);
        }

        private object[] _elementData;
        private ElementSearcher.SearchParams _param;
    }

    /// <summary>
    /// Enumerates the requested items of a NodeData.
    /// </summary>
    public struct NodeDataEnumerator : IEnumerator
    {
        /// <summary>
        /// Starts before the first item, so MoveNext must be called before Current.
        /// </summary>
        internal NodeDataEnumerator(NodeData collection)
        {
            _collection = collection;
            _index = -1;
        }

        /// <summary>
        /// The item at the current position.
        /// </summary>
        public object Current { get { return _collection[_index]; } }

        /// <summary>
        /// Advances to the next item.
        /// </summary>
        public bool MoveNext()
        {
            // The index stops at Count, so further MoveNext calls after the end keep returning
            // false.
            if (_index < _collection.Count)
            {
                _index++;
            }
            if (_index == _collection.Count)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves back to before the first item.
        /// </summary>
        public void Reset()
        {
            // Restores the starting position before the first item.
            _index = -1;
        }

        private int _index;
        private NodeData _collection;
    }
}
