namespace System.Windows.Automation
{
    /// <summary>
    /// How text insertion affects a pointer's contentRangeStart.  Either before or after inserted text.  The opposite
    /// happens with contentRangeEnd. 
    /// </summary>
    public enum TextPointerGravity 
    {
        /// <summary>Text is inserted before the pointer.</summary>
        Before,
        /// <summary>Text is inserted after the pointer.</summary>
        After,
    }
}
