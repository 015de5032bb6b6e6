using System;
using System.Runtime.Serialization;

namespace System.Windows.Automation
{
    /// <summary>
    /// Thrown when an element went away while it was being used (thrown when a window element's window no longer exists).
    /// </summary>
    [Serializable]
    public class ElementNotAvailableException : Exception
    {
        public ElementNotAvailableException()
        {
        }

        protected ElementNotAvailableException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
