namespace System.Windows.Automation.Searcher 
{
    /// <summary>
    /// Matches exactly the elements the wrapped condition rejects.
    /// </summary>
    [Serializable]
    public class NotCondition : Condition
    {
        /// <summary>
        /// Construct Condition.
        /// </summary>
        /// <param name="condition">Condition to negate.</param>
        public NotCondition(Condition condition)
        {
            // Null is rejected so Evaluate can call the wrapped condition without a check.
            MS.Internal.Automation.Misc.ValidateArgumentNonNull(condition, "condition");
            // The condition is stored as given, not copied; the same instance is returned by the
            // Condition property.
            _condition = condition;
        }

        /// <summary>
        /// Retrieve the condition that this object will negate.
        /// </summary>
        public Condition Condition
        {
            get
            { return _condition; }
        }

        // Internal method.
        internal override bool Evaluate(MS.Internal.Automation.RawElementServerWrapper resw)
        {
            return (!_condition.Evaluate(resw));
        }
        
        private Condition _condition;
    }    
}
