using System.Collections;

namespace System.Windows.Automation 
{
    /// <summary>
    /// A collection of LogicalElement entries.
    /// </summary>
	public class LogicalElementCollection : ICollection
    {
        //
        // Keeps a reference to the given array, so that a client can hold a reference to the
        // underlying collection even after enumerator has been destroyed.
        //
        internal LogicalElementCollection(LogicalElement[] elements) 
        {
            // The array is kept by reference, not copied, so any change to it shows through this
            // collection.
            _elements = elements;
        }

        /// <summary>
        /// Default Indexer - Returns the specified LogicalElement.
        /// </summary>
        /// <param name="index">Index of LogicalElement collection to access.</param>
        public LogicalElement this[int index] { get { return _elements[index]; } }

        /// <summary>
        /// Copies all LogicalElements into a one-dimensional array that starts at a given index.
        /// </summary>
        /// <param name="array">One dimensional array that is the destination of copied LogicalElements.</param>
        /// <param name="index">Index in the array at which copying begins. </param>
        public virtual void CopyTo(Array array, int index) 
        {
            // Throws as Array.CopyTo does when the destination is null, too short or of an
            // incompatible element type.
            _elements.CopyTo(array, index);
        }

        /// <summary>
        /// Gets the number of elements in the LogicalElementCollection.
        /// </summary>
        public int Count { get { return _elements.Length; } }

        /// <summary>
        /// Retrieves an object to synchronize access to the LogicalElementCollection.
        /// </summary>
        public virtual object SyncRoot { get { return this; } }
        
        /// <summary>
        /// Indicates whether access to the LogicalElementCollection is synchronized (thread-safe).
        /// </summary>
        public virtual bool IsSynchronized { get { return false; } }

        /// <summary>
        /// Returns an enumerator that can iterate through the LogicalElementCollection.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Uses the array's own enumerator, so enumeration needs no extra state in this class.
            return _elements.GetEnumerator();
        }

        private LogicalElement[]      _elements;
    }
}
