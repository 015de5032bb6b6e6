using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Flags for a FindFirst operation.
    /// </summary>
    [FlagsAttribute]
    public enum ScopeFlags 
    {
        /// <summary> search just the element itself.</summary>
        Element			= 1,
        /// <summary> search the direct descendents.</summary>
        Children		= 2,
        /// <summary> search all descendents.</summary>
        Descendants		= 4,
        /// <summary> search the direct parent.</summary>
        Parent			= 8,
        /// <summary> search all parents. </summary>
        Ancestors		= 16,        
        /// <summary> search all elements (both parent and child).</summary>
        AllElements     = Element | Children | Descendants | Parent | Ancestors,
    }
}
