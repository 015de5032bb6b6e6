using System;
using System.Windows.Automation;
using MS.Internal.Automation;

namespace System.Windows.Automation
{
    /// <summary>
    /// AutomationTextPointer
    /// creates a text pointer from an interface
    /// </summary>
    public class AutomationTextPointer
    {
        /// <summary>
        /// Keeps both the pointer provider and the text provider. ScrollIntoView calls through
        /// _text, and FindAttributeValue and Clone pass it on to the pointers they create.
        /// </summary>
        internal AutomationTextPointer(System.Windows.Automation.InteropProvider.ITextPointerInteropProvider textPointer, System.Windows.Automation.InteropProvider.ITextInteropProvider tp)
        {
            _text = tp;
            _textPointer = textPointer;
        }

        /// <summary>
        /// AutomationTextPointer
        /// </summary>
        public AutomationTextPointer(System.Windows.Automation.InteropProvider.ITextPointerInteropProvider textPointer)
        {
            // Leaves _text null. Only the pointer provider is held.
            _textPointer = textPointer;
        }

        /// <summary>
        /// System.Windows.Automation.InteropProvider.ITextPointerInteropProvider
        /// </summary>
        public System.Windows.Automation.InteropProvider.ITextPointerInteropProvider ITextPointer
        {
            get
            {
                // The comparison operators and Equals pass this to Compare on the other pointer.
                return _textPointer;
            }
        }

        /// <summary>
        /// Less Then
        /// </summary>
        public static bool operator < (AutomationTextPointer tp1, AutomationTextPointer tp2)
        {
            // Mostly just args checks, but we need something like this to avoid spurious compiler warnings
            object val1 = tp1, val2 = tp2;

            //If both are null, or both are same instance, return false.
            if (val1 == val2)
            {
                // Comparing as object uses reference equality. Writing tp1 == tp2 here would call
                // the overloaded == and recurse. Same instance or both null gives false.
                return false;
            }

            //If either is null and the other isn't, we are < if tp1 is null
            if (val1 == null)
            {
                return true;
            }

            if (val2 == null)
            {
                return false;
            }
            
            // Only LeftIsBeforeRight counts. EqualTo or LeftIsAfterRight gives false. Compare is a
            // remote call made under a Read assert.
            if ( tp1.Compare(tp2.ITextPointer) == ( int )TextPointerComparison.LeftIsBeforeRight )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Greater Than
        /// </summary>
        public static bool operator >  (AutomationTextPointer tp1, AutomationTextPointer tp2)
        {
            // Mostly just args checks, but we need something like this to avoid spurious compiler warnings
            object val1 = tp1, val2 = tp2;

            //If both are null, or both are same instance, return false.
            if (val1 == val2)
            {
                return false;
            }

            //If either is null and the other isn't, we are > if tp1 is not null                
            if (val1 == null)
            {
                return false;
            }

            if (val2 == null)
            {
                return true;
            }
            
            // Only LeftIsAfterRight counts. Equal positions give false.
            if ( tp1.Compare(tp2.ITextPointer) == ( int )TextPointerComparison.LeftIsAfterRight )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Less Then Or Equal
        /// </summary>
        public static bool operator <= (AutomationTextPointer tp1, AutomationTextPointer tp2)
        {
            // Mostly just args checks, but we need something like this to avoid spurious compiler warnings
            object val1 = tp1, val2 = tp2;
            //If both are null, or both are same instance, return true.
            if (val1 == val2)
            {
                // Same instance or both null counts as equal, so <= is true without a provider
                // call.
                return true;
            }

            //If either is null and the other isn't, we are <= if tp1 is null                
            if (val1 == null)
            {
                return true;
            }

            if (val2 == null)
            {
                return false;
            }
            
            // <= means "not after", so any result other than LeftIsAfterRight, EqualTo included,
            // gives true.
            if ( tp1.Compare(tp2.ITextPointer) != ( int )TextPointerComparison.LeftIsAfterRight )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Greater Then Or Equal
        /// </summary>
        public static bool operator >= (AutomationTextPointer tp1, AutomationTextPointer tp2)
        {
            // Mostly just args checks, but we need something like this to avoid spurious compiler warnings
            object val1 = tp1, val2 = tp2;

            //If both are null, or both are same instance, return true.
            if (val1 == val2)
            {
                // Same instance or both null gives true without a provider call.
                return true;
            }

            //If either is null and the other isn't, we are >= if tp1 is not null                
            if (val1 == null)
            {
                return false;
            }

            if (val2 == null)
            {
                return true;
            }
            
            // >= means "not before", so EqualTo and LeftIsAfterRight both give true.
            if ( tp1.Compare(tp2.ITextPointer) != ( int  )TextPointerComparison.LeftIsBeforeRight )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Equals
        /// </summary>
        public static bool operator == (AutomationTextPointer tp1, AutomationTextPointer tp2)
        {
            // Mostly just args checks, but we need something like this to avoid spurious compiler warnings
            object val1 = tp1, val2 = tp2;

            //If both are null, or both are same instance, return true.
            if (val1 == val2)
            {
                // Reference match short-circuits before any remote comparison.
                return true;
            }

            //If either is null and the other isn't, return false
            if (val1 == null || val2 == null)
            {
                return false;
            }
            
            // Equality is decided by the provider's comparison, not by reference, so two separate
            // wrappers at the same position are ==.
            if ( tp1.Compare(tp2.ITextPointer) == ( int  )TextPointerComparison.EqualTo )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Not Equal
        /// </summary>
        public static bool operator != (AutomationTextPointer tp1, AutomationTextPointer tp2)
        {
            // Mostly just args checks, but we need something like this to avoid spurious compiler warnings
            object val1 = tp1, val2 = tp2;

            //If both are null, or both are same instance, return false.
            if (val1 == val2)
            {
                return false;
            }

            //If either is null and the other isn't, return true
            if (val1 == null || val2 == null)
            {
                return true;
            }
            
            // Distinct wrappers at the same position compare as not unequal.
            if ( tp1.Compare(tp2.ITextPointer) != ( int  )TextPointerComparison.EqualTo )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Equals
        /// </summary>
        public override bool Equals(object textPointer)
        {
            if (textPointer == null)
            {
                return false;
            }

            // Equality is positional, as with ==. An argument that is not an AutomationTextPointer
            // is not equal.
            AutomationTextPointer other = textPointer as AutomationTextPointer;
            if ( other != null && Compare(other.ITextPointer) == ( int  )TextPointerComparison.EqualTo )
            {
              return true;

            }
            return false;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Clone
        /// </summary>
        public object Clone()
        {
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_textPointer, AutomationPermissionFlag.Read).Assert();        
            return new AutomationTextPointer((System.Windows.Automation.InteropProvider.ITextPointerInteropProvider)_textPointer.Clone(), _text);
        }

        /// <summary>
        /// GetAttributeValue
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public object GetAttributeValue(AutomationTextAttribute idAttribute)
        {
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_textPointer, AutomationPermissionFlag.Read).Assert();        
            return _textPointer.GetAttributeValue(idAttribute);
        }

        /// <summary>
        /// Move
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public int Move(AutomationTextUnit unit, int count, bool stopWhenAttributeDifferent, AutomationTextPointer limit)
        {
            // Move changes this pointer's position, so it asserts Write. A null limit is passed to
            // the provider as null.
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_textPointer, AutomationPermissionFlag.Write).Assert();        
            return _textPointer.Move(unit, count, stopWhenAttributeDifferent, limit == null ? null : limit.ITextPointer);
        }

        /// <summary>
        /// FindAttributeValue
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public AutomationTextPointer FindAttributeValue(AutomationTextAttribute  attribute, object  value, bool forward, AutomationTextPointer limit)
        {            
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_textPointer, AutomationPermissionFlag.Read).Assert();        

            // The limit's provider pointer is passed, not the wrapper; a null limit is passed as null.
            System.Windows.Automation.InteropProvider.ITextPointerInteropProvider found = _textPointer.FindAttributeValue(attribute, value, forward, limit == null ? null : limit.ITextPointer);

            if (found == null)
            {
                // Null from the provider means no match, and it is returned as null rather than an
                // empty pointer.
                return null;
            }

            // The found pointer inherits this pointer's text provider, which may be null.
            return new AutomationTextPointer(found, _text);
        }

        /// <summary>
        /// GetText
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// Validate the following
        /// int maxLength >= 0
        /// </summary>
        public string GetText(int maxLength, AutomationTextPointer limit)
        {
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_textPointer, AutomationPermissionFlag.Read).Assert();        

            // Zero is allowed and passed on. Only negative lengths are rejected, after the assert
            // and before the remote call.
            if (maxLength < 0)
            {
                throw new ArgumentOutOfRangeException("maxLength", SR.Get(SRID.MaxLengthMustBeGTEZero));
            }

            return _textPointer.GetText(maxLength, limit == null ? null : limit.ITextPointer);
        }

        /// <summary>
        /// Get the bounding rect of the character (run of text that can't be reordered)
        /// anchored by this pointer
        /// </summary>
        public Rect GetCharacterBoundingRectangle()
        {
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_textPointer, AutomationPermissionFlag.Read).Assert();        
            return _textPointer.GetCharacterBoundingRectangle();
        }

        /// <summary>
        /// Scroll the parent content so the range is visible, for internal use only
        /// A text range wrapped around the text pointer
        /// is created and then the scroll into view call is invoked.
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public bool ScrollIntoView()
        {
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_textPointer, AutomationPermissionFlag.Write).Assert();        
            // The pair uses this pointer for both ends, giving a zero-length range that always
            // aligns to top. A pointer made without its text provider cannot scroll.
            System.Windows.Automation.InteropProvider.TextPointerPair textPointerPair = new System.Windows.Automation.InteropProvider.TextPointerPair(this._textPointer, this._textPointer);
            return _text != null && _text.ScrollIntoView(textPointerPair, true);
        }
        
        /// <summary>
        /// Compare
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public int Compare(System.Windows.Automation.InteropProvider.ITextPointerInteropProvider textPointer)
        {
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_textPointer, AutomationPermissionFlag.Read).Assert();        
            // The returned int is matched by the operators against TextPointerComparison values.
            return _textPointer.Compare(textPointer);
        }
        
        /// <summary>
        /// Gravity property
        /// </summary>
        public TextPointerGravity Gravity
        {
            get
            {
                return _gravity;
            }
            set
            {
                _gravity = value;
            }
        }



        private System.Windows.Automation.InteropProvider.ITextPointerInteropProvider _textPointer;

        private System.Windows.Automation.InteropProvider.ITextInteropProvider _text;

        private TextPointerGravity _gravity;
    }//End of Class
} // namespace System.Windows.Automation
