using System;
using System.Runtime.Serialization;

namespace System.Windows.Automation
{
    /// <summary>
    /// Thrown when no element matches a persistent id.
    /// </summary>
    [Serializable]
    public class ElementNotFoundException : Exception
    {
        public ElementNotFoundException()
        {
        }

        protected ElementNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
