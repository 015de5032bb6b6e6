using System;
using System.Runtime.Serialization;

namespace System.Windows.Automation
{
    /// <summary>
    /// Thrown when an element cannot be told apart from its siblings to build a persistent id.
    /// </summary>
    [Serializable]
    public class InsufficientInformationException : Exception
    {
        public InsufficientInformationException()
        {
        }

        protected InsufficientInformationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
