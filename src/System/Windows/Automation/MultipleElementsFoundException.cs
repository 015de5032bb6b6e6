using System;
using System.Runtime.Serialization;

namespace System.Windows.Automation
{
    /// <summary>
    /// Thrown when more than one element matches a persistent id.
    /// </summary>
    [Serializable]
    public class MultipleElementsFoundException : Exception
    {
        public MultipleElementsFoundException()
        {
        }

        protected MultipleElementsFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
