using System.Collections;
using MS.Internal.Automation;

namespace System.Windows.Automation 
{
    /// <summary>
    /// A collection of NodeData entries returned by a search.
    /// </summary>
    public class NodeDataCollection : ICollection
    {
        /// <summary>
        /// Each entry of data is one node's values, laid out in the order of the requests described
        /// by param.
        /// </summary>
        internal NodeDataCollection(object[][] data, ElementSearcher.SearchParams param)
        {
            // Neither array is copied; the collection reads whatever the caller's arrays hold.
            _data = data;
            _param = param;
        }

        /// <summary>
        /// Default Indexer - Returns the NodeData for the specified node.
        /// </summary>
        /// <param name="index">Index of the node to access.</param>
        public NodeData this[int index] { get { return new NodeData(_data[index], _param); } }

        /// <summary>
        /// Copies the raw node data into a one-dimensional array that starts at a given index.
        /// </summary>
        /// <param name="array">One dimensional array that is the destination of the copied data.</param>
        /// <param name="index">Index in the array at which copying begins.</param>
        public virtual void CopyTo(Array array, int index)
        {
            // Copies the raw object[] rows, not NodeData wrappers, unlike the indexer and the
            // enumerator.
            _data.CopyTo(array, index);
        }

        /// <summary>
        /// Gets the number of nodes in the NodeDataCollection.
        /// </summary>
        public int Count { get { return _data.Length; } }

        /// <summary>
        /// Retrieves an object to synchronize access to the NodeDataCollection.
        /// </summary>
        public virtual object SyncRoot { get { return this; } }

        /// <summary>
        /// Indicates whether access to the NodeDataCollection is synchronized (thread-safe).
        /// </summary>
        public virtual bool IsSynchronized { get { return false; } }

        /// <summary>
        /// Returns an enumerator that can iterate through the NodeDataCollection.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Each Current call builds a fresh NodeData through the indexer.
            return new NodeDataCollectionEnumerator(this);
        }

        private object[][] _data;
        private ElementSearcher.SearchParams _param;
    }

    /// <summary>
    /// Enumerates the NodeData entries of a NodeDataCollection.
    /// </summary>
    public struct NodeDataCollectionEnumerator : IEnumerator
    {
        /// <summary>
        /// Starts before the first node, so MoveNext must be called before Current.
        /// </summary>
        internal NodeDataCollectionEnumerator(NodeDataCollection collection)
        {
            _collection = collection;
            _index = -1;
        }

        /// <summary>
        /// The NodeData at the current position.
        /// </summary>
        public object Current { get { return _collection[_index]; } }

        /// <summary>
        /// Advances to the next node.
        /// </summary>
        public bool MoveNext()
        {
            // The index stops at Count, so repeated calls past the end keep returning false
            // without growing. For Count 2 the index goes -1, 0, 1, 2 and the calls return true,
            // true, false.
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
        /// Moves back to before the first node.
        /// </summary>
        public void Reset()
        {
            // Restores the starting position before the first node, matching the constructor.
            _index = -1;
        }

        private int _index;
        private NodeDataCollection _collection;
    }
}
