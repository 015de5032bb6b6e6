using System.Windows.Automation.InteropProvider;

namespace System.Windows.Automation.InteropProvider
{
    ///<summary>
    /// Represents a pair of text ranges.
    ///</summary>
    /// <remarks>
    ///  TextPointerPair boundary is inclusive at start and exclusive at end.
    /// If start == end, then TextPointerPair is an empty range.
    /// </remarks>
    public class TextPointerPair
    {
        ITextPointerInteropProvider _start;
        ITextPointerInteropProvider _end;


        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="start">The start of the text range ("inclusive").</param>
        /// <param name="end">The end of the text range ("exclusive").</param>
        public TextPointerPair(ITextPointerInteropProvider start, ITextPointerInteropProvider end)
        {
            _start = start;
            _end = end;
        }


        /// <summary>
        /// Gets the start position of this range (inclusive).
        /// </summary>
        public ITextPointerInteropProvider Start
        {
            get
            {
                return _start;
            }
        }


        /// <summary>
        /// Gets the end position of this range (exclusive).
        /// </summary>
        public ITextPointerInteropProvider End
        {
            get
            {
                return _end;
            }
        }
    }
}
