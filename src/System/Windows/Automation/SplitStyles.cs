using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// Indicates the split and "goes between" styles.
    /// </summary>
    [FlagsAttribute]
    public enum SplitStyles
    {
        /// <summary>Separate the child windows with a vertical line.</summary>
        Vertical = 0x0001,

        /// <summary>Separate the child windows with a horizontal line.</summary>
        Horizontal = 0x0002
    }
}
