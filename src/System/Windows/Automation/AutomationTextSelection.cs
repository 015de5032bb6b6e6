using System;

namespace System.Windows.Automation
{
    /// <summary>
    /// A live view over the provider's selection. It holds only the provider and copies no ranges.
    /// </summary>
    public class AutomationTextSelection
    {
        /// <summary>
        /// AutomationTextSelection
        /// </summary>
        internal AutomationTextSelection(System.Windows.Automation.InteropProvider.ITextInteropProvider text)
        {
            _text = text;
        }        

        /// <summary>
        /// Returns a collection of selection ranges
        /// </summary>
        public AutomationTextRange[] GetCurrentSelection()
        {            
            // Fetched anew on every call. Each pair becomes its own range, so an empty selection
            // gives an empty array.
            System.Windows.Automation.InteropProvider.TextPointerPair[] ranges = _text.GetSelection();
            AutomationTextRange[] result = new AutomationTextRange[ranges.Length];
            for( int i = 0;i < ranges.Length; i++)
            {
                result[i] = new AutomationTextRange(ranges[i], _text);
            }
            return result;
        }

        /// <summary>
        /// Sets the selection to the provided ranges.
        /// If ranges is null, an ArgumentNullException is thrown.
        /// </summary>
        public bool SetSelection(System.Windows.Automation.InteropProvider.TextPointerPair[] rangeToSelect)
        {
            if (rangeToSelect == null)
            {
                throw new ArgumentNullException("rangeToSelect");
            }

            // Only the first pair's endpoints are checked. Later pairs go to the provider
            // unchecked, and an empty array goes as it is.
            if (rangeToSelect.Length > 0 && (rangeToSelect[0].Start == null || rangeToSelect[0].End == null))
            {
                throw new ArgumentException("", "rangeToSelect");
            }
            
            // Returns the provider's result as given.
            return _text.SetSelection(rangeToSelect);
        }

        private bool AddRange(AutomationTextRange rangeToAdd)
        {
            return false; 
        }

        private bool RemoveRange(AutomationTextRange rangeToRemove)
        {
            return false;
        }

        /// <summary>
        /// Pattern
        /// </summary>
        public static readonly AutomationPattern Pattern        = AutomationPattern.Register("AutomationTextSelection");

        /// <summary>
        /// TextSelectionChangedEvent
        /// </summary>
        public static readonly AutomationEvent TextSelectionChangedEvent = AutomationEvent.Register("AutomationTextSelection.TextSelectionChangedEvent");

        private System.Windows.Automation.InteropProvider.ITextInteropProvider _text;
    }
}
