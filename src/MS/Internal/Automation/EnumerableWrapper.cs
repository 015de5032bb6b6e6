using System;
using System.Collections;

namespace MS.Internal.Automation
{
    /// <summary>
    /// An enumerable that hands out callback(item) for each item of the wrapped enumerable, as the
    /// items are enumerated.
    /// </summary>
    [Serializable]
    internal class EnumerableWrapper : IEnumerable
    {
        internal EnumerableWrapper(IEnumerable enumerable, EnumeratorItemWrapperCallback callback)
        {
            _enumerable = enumerable;
            _callback = callback;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (object item in _enumerable)
            {
                yield return _callback(item);
            }
        }

        private IEnumerable _enumerable;
        private EnumeratorItemWrapperCallback _callback;
    }

    /// <summary>
    /// The enumerable with no items.
    /// </summary>
    [Serializable]
    internal class EmptyEnumerable : IEnumerable
    {
        internal static readonly EmptyEnumerable Instance = new EmptyEnumerable();

        public IEnumerator GetEnumerator()
        {
            return new object[0].GetEnumerator();
        }
    }
}
