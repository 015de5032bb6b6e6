/*
 * Combines conditions with logical OR, so an element matches when any stored condition evaluates
 * to true.
 */
namespace System.Windows.Automation.Searcher 
{
    [Serializable]
    public class OrCondition : Condition
    {
        /// <summary>
        /// Construct Condition.
        /// </summary>
        /// <param name="conditions">Any number of conditions.</param>
        public OrCondition(params Condition[] conditions)
        {
            MS.Internal.Automation.Misc.ValidateArgumentNonNull(conditions, "conditions");
            // At least one condition is required. With an empty array, Evaluate would return false
            // for every element.
            MS.Internal.Automation.Misc.ValidateArgument(conditions.Length >= 1, SRID.MustBeAtLeastOneCondition);
            foreach (Condition condition in conditions)
            {
                MS.Internal.Automation.Misc.ValidateArgumentNonNull(condition, "conditions");
            }
            // Cloning stops later changes to the caller's array from altering this condition. The
            // clone is shallow, so the Condition objects themselves are shared.
            _conditions = (Condition[])conditions.Clone();
        }

        //
        // Retrieve the array of conditions combined by this condition object.
        //
        public Condition[] GetConditions()
        {
    		// A copy is returned so callers cannot replace entries in the stored array.
    		return (Condition[])_conditions.Clone();
        }
        
        // Internal method.
        internal override bool Evaluate(MS.Internal.Automation.RawElementServerWrapper resw)
        {
            foreach (Condition cond in _conditions)
            {
                // Short-circuits: with conditions A, B and C, if A succeeds, B and C are never
                // evaluated and true is returned.
                if (cond.Evaluate(resw))
                    return true;
            }
            return false;
        }
        
        private Condition[] _conditions;
    }    
}
