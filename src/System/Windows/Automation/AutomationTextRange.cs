using System;
using System.Windows.Automation;
using MS.Internal.Automation;

namespace System.Windows.Automation
{
    /// <summary>
    /// A range of text between a start and an end text pointer.
    /// </summary>
    public class AutomationTextRange
    {

        /// <summary>
        /// AutomationTextRange
        /// </summary>
        public AutomationTextRange(AutomationTextPointer start, AutomationTextPointer end, System.Windows.Automation.InteropProvider.ITextInteropProvider text)
        {
            // Start and end are required, but the text provider is not checked. The pointers are
            // stored as given, not cloned, so moving either one later changes this range.
            if( start == null)
            {
                throw new ArgumentNullException("start");
            }
            if( end == null)
            {
                throw new ArgumentNullException("end");
            }
            
            _start  = start;
            _end    = end;
         
            _text   = text;
        }

        /// <summary>
        /// AutomationTextRange
        /// </summary>
        public AutomationTextRange(System.Windows.Automation.InteropProvider.TextPointerPair textPointerPair, System.Windows.Automation.InteropProvider.ITextInteropProvider text) 
        {           
            if (textPointerPair == null)
            {
                throw new ArgumentNullException("textPointerPair");
            }

            this._start = new AutomationTextPointer( textPointerPair.Start, text);
            this._end   = new AutomationTextPointer( textPointerPair.End, text);
            this._text = text;
        }

        /// <summary>
        ///  Clone
        /// </summary>
        public object Clone()
        {
            return new AutomationTextRange((AutomationTextPointer)_start.Clone(), (AutomationTextPointer)_end.Clone(), _text);
        }

        /// <summary>
        /// GetAttributeValue
        /// </summary>
        public object GetAttributeValue(AutomationTextAttribute idAttribute)
        {
            // The value at the start of the range.
            return _start.GetAttributeValue(idAttribute);
        }


        /// <summary>
        /// GetText
        /// </summary>
        public string GetText(int maxLength)
        {
            // Reads from start up to end under start's Read assert. A negative maxLength throws
            // ArgumentOutOfRangeException there.
            return _start.GetText(maxLength, _end);
        }


        /// <summary>
        /// Scroll the parent content so the range is visible
        /// </summary>
        public bool ScrollIntoView(bool alignToTop)
        {
            System.Windows.Automation.InteropProvider.TextPointerPair textPointerPair = new System.Windows.Automation.InteropProvider.TextPointerPair(this._start.ITextPointer, this._end.ITextPointer);
            // Scrolls through the range's own text provider, not the pointers'; a range made
            // without one cannot scroll.
            return _text != null && _text.ScrollIntoView(textPointerPair, alignToTop);
        }

        /// <summary>
        /// Start
        /// </summary>
        public AutomationTextPointer Start 
        {
            get
            {
                return _start;
            }
        }

        /// <summary>
        /// End
        /// </summary>
        public AutomationTextPointer End 
        {
            get
            {
                return _end;
            }
        }


        private System.Windows.Automation.InteropProvider.ITextInteropProvider _text;

        private AutomationTextPointer _start;
        
        private AutomationTextPointer _end; 
    }// End of class
} // namespace System.Windows.Automation
