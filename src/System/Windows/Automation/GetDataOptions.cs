using System;

namespace System.Windows.Automation
{
    /// <summary>Options for obtaining associated element information.</summary>
    [FlagsAttribute]
    public enum GetDataOptions
    {
        /// <summary>Include the Name of the associated elements.</summary>
        Name = 0x1,
        /// <summary>Include the associated information itself.</summary>
        Data = 0x2,
        /// <summary>Include a string representation of the associated data. This can be used with Data.</summary>
        DataAsString = 0x4
    }
}
