using System;
using System.Runtime.Serialization;

namespace System.Windows.Automation
{
    /// <summary>
    /// Thrown when an element has no point where a click would reach it.
    /// </summary>
    [Serializable]
    public class NoClickablePointException : Exception
    {
        public NoClickablePointException(string message) : base(message)
        {
        }

        protected NoClickablePointException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
