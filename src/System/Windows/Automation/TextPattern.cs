using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using MS.Internal.Automation;

namespace System.Windows.Automation
{
    /// <summary>
    /// Provides access to a UI Automation control's Text pattern.
    /// </summary>
    public class TextPattern : BasePattern
    {
        /// <summary>
        /// Internal rather than private, so code elsewhere in the assembly can build a TextPattern
        /// without going through Wrap.
        /// </summary>
        internal TextPattern(LogicalElement el, System.Windows.Automation.InteropProvider.ITextInteropProvider text) : base(el,  text)
        {
            _text = text;
            _logicalElement = el;            
        }
        
        /// <summary>
        /// Casts to ITextInteropProvider when wrapped, so a mismatched target throws
        /// InvalidCastException here.
        /// </summary>
        internal static object Wrap(LogicalElement el, object text)
        {
            return new TextPattern(el, (System.Windows.Automation.InteropProvider.ITextInteropProvider) text);
        }

        /// <summary>
        /// Retrieves a text range enclosing an element's text container.
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public   AutomationTextRange CreateTextRange(AutomationTextPointer start, AutomationTextPointer end)
        {
            // No provider call happens here. The range just holds the given pointers and this
            // provider. A null start or end throws ArgumentNullException from the range
            // constructor. Order and ownership of the two pointers are not checked.
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();
            return new AutomationTextRange(start, end, _text);
        }
        
        /// <summary>
        /// Retrieves a text position at the given coordinates
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public AutomationTextPointer GetTextPointerAtPoint(Point screenLocation) 
        {
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
            return new AutomationTextPointer(_text.GetTextPointerAtPoint(screenLocation), _text);
        }

        /// <summary>
        /// Retrieves a read-only array of text attribute identifiers that are supported
        /// by UI Automation text ranges
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
         public AutomationTextAttribute[] GetSupportedAttributes()
        {
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
            // The provider's array is returned as given, without a copy.
            return _text.GetSupportedAttributes();
        }
        
        /// <summary>
        /// Retrieves the bounding rectangle of the text insertion point
        /// from the provider.
        /// </summary>
         public Rect GetInsertionPointerBoundingRectangle()
        {
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
            // The rectangle is returned exactly as the provider reports it.
            return _text.GetInsertionPointerBoundingRectangle();           
        }
        
        /// <summary>
        /// Retrieves a read-only array containing all the text unit types within the document that are supported by UI Automation. 
        /// A preselected method to call before writing data from the provider to clients
        /// when any of the pattern APIs match methods or properties.
        /// </summary>
        public AutomationTextUnit[] GetSupportedTextUnits()
        {
            MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();       
            // The provider's array is returned as given, without a copy.
            return _text.GetSupportedTextUnits();
        }
                
        /// <summary>
        /// Returns a text pointer to the start of the document
        /// </summary>
        public AutomationTextPointer Start
        {
            get
            {
                // A null pointer from the provider becomes an ArgumentException, so callers get
                // either a usable pointer or an exception. Each read builds a new wrapper, so
                // compare results with == or Compare, not by reference.
                MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
                System.Windows.Automation.InteropProvider.ITextPointerInteropProvider textPointer = _text.Start;
                if (textPointer == null)
                {
                    throw new ArgumentException("TextPointer Start is invalid");
                }
                return new AutomationTextPointer(textPointer, _text);
            }
        }
                
        
        /// <summary>
        /// Returns a text pointer to the end of the document
        /// </summary>
        public AutomationTextPointer End
        { 
            get 
            {
                MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
                // Same rule as Start: a null end from the provider throws instead of returning
                // null.
                System.Windows.Automation.InteropProvider.ITextPointerInteropProvider textPointer = _text.End;
                if (textPointer == null)
                {
                    throw new ArgumentException("TextPointer End is invalid");
                }
                return new AutomationTextPointer(textPointer, _text);
            } 
        }
        
        /// <summary>
        /// Returns a text pointer to the given text pointer's position
        /// </summary>
        public AutomationTextPointer InsertionPointerPosition 
        { 
            get 
            { 
                MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
                // Same rule as Start. A null insertion point from the provider throws
                // ArgumentException.
                System.Windows.Automation.InteropProvider.ITextPointerInteropProvider textPointer = _text.InsertionPointerPosition;
                if (textPointer == null)
                {
                    throw new ArgumentException("TextPointer Insertionpoint is invalid");
                }
                return new AutomationTextPointer(textPointer, _text);

            } 
            set
            {
                MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();
                _text.InsertionPointerPosition = value.ITextPointer;
            }
        }

        /// <summary>
        /// Returns true if the text container supports selection
        /// </summary>
        public bool SupportsTextSelection 
        {
            get 
            {
                MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
                // Not cached: every read is a new call to the provider under a fresh Read assert.
                return _text.SupportsTextSelection;
            }
        }

        /// <summary>
        ///Returns true if the text container supports disjoint selection
        /// </summary>
        public bool SupportsDisjointTextSelection 
        { 
            get 
            {
                MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
                // Not cached: every read is a new call to the provider.
                return _text.SupportsDisjointTextSelection;
            } 
        }

        /// <summary>
        /// Returns a collection of selection ranges
        /// </summary>
        public AutomationTextSelection Selection 
        {
            get 
            {
                MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
                // Returns null when the provider supports neither kind of selection, so callers
                // must check for null. Each capability check is its own provider call.
                if (!SupportsTextSelection && !SupportsDisjointTextSelection)
                {
                    return null;
                }

                // The selection object keeps only the provider. It fetches the current ranges on
                // every GetCurrentSelection call rather than taking a snapshot here.
                return new AutomationTextSelection(_text);
            } 
        }

        /// <summary>
        /// Check if the contents of the text provider is read-only.
        /// </summary>
        public bool ReadOnly
        {
            get 
            {
                MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
                // Reflects the provider's state at the time of each read.
                return _text.ReadOnly;
            }
        }

        /// <summary>
        /// Check if the text provider contains sensitive data e.g.
        /// In password box
        /// </summary>
        public bool IsPasswordField
        {
            get 
            {
                MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
                // Read on every access; nothing is cached.
                return _text.IsPasswordField;
            }
        }

        /// <summary>
        /// The local identifier of the language of the text, in a manner 
        /// consistent with the format used in the HTML lang attribute. 
        /// Returns a string that is a concatenation of the ISO 639-2 certified 
        /// language name, as used in the DHTML lang attribute, plus an optional 
        /// code for a regional variant of that language.
        /// </summary>
        public string Language
        {
            get 
            {
                MS.Internal.Automation.Misc.GetClientRemoteCallPermission(_text, AutomationPermissionFlag.Read).Assert();        
                // Returned as the provider gives it, with no format check.
                return _text.Language;
            }
        }

        /// <summary>
        /// The string passed to Register identifies each attribute, and it need not match the field
        /// name. For example, MarkedGrammaticalErrorAttribute registers
        /// "Text.MarkedGramaticallyWrong". Changing a string changes which attribute is meant.
        /// </summary>
        public static readonly AutomationTextAttribute               BackgroundColorAttribute           = AutomationTextAttribute.Register("Text.BackgroundColor");

        public static readonly AutomationTextAttribute               FontFamilyAttribute                = AutomationTextAttribute.Register("Text.FontFamily");

        public static readonly AutomationTextAttribute               FontSizeAttribute                  = AutomationTextAttribute.Register("Text.FontSize");

        public static readonly AutomationTextAttribute               FontStyleAttribute                 = AutomationTextAttribute.Register("Text.FontStyle");

        public static readonly AutomationTextAttribute               FontWeightAttribute                = AutomationTextAttribute.Register("Text.FontWeight");

        public static readonly AutomationTextAttribute               ForegroundColorAttribute           = AutomationTextAttribute.Register("Text.ForegroundColor");

        public static readonly AutomationTextAttribute               ParentAttribute                    = AutomationTextAttribute.Register("Text.Parent");

        public static readonly AutomationTextAttribute               ReadOnlyAttribute                 = AutomationTextAttribute.Register("Text.ReadOnly");


        public static readonly AutomationTextAttribute               AnimationStyleAttribute     = AutomationTextAttribute.Register("Text.AnimationStyle");

        public static readonly AutomationTextAttribute               AnnotationAttribute        = AutomationTextAttribute.Register("Text.Annotation");

        public static readonly AutomationTextAttribute               CapStyleAttribute           = AutomationTextAttribute.Register("Text.CapStyle");

        public static readonly AutomationTextAttribute               CompositionStateAttribute          = AutomationTextAttribute.Register("Text.CompositionState");

        public static readonly AutomationTextAttribute               EmbeddedObjectAttribute            = AutomationTextAttribute.Register("Text.EmbeddedObject");

        public static readonly AutomationTextAttribute               HeadingAttribute                   = AutomationTextAttribute.Register("Text.Heading");

        public static readonly AutomationTextAttribute               HorizontalAlignmentAttribute       = AutomationTextAttribute.Register("Text.HorizontalAlignment");

        public static readonly AutomationTextAttribute               IndentedAttribute                  = AutomationTextAttribute.Register("Text.Indented");

        public static readonly AutomationTextAttribute               LeadingMarginAttribute    = AutomationTextAttribute.Register("Text.LeadingMargin");

        public static readonly AutomationTextAttribute               LanguageAttribute    = AutomationTextAttribute.Register("Text.Language");

        public static readonly AutomationTextAttribute               ListStyleAttribute                 = AutomationTextAttribute.Register("Text.ListStyle");

        public static readonly AutomationTextAttribute               MarkedAutoCorrectedAttribute       = AutomationTextAttribute.Register("Text.MarkedAutoCorrected");

        public static readonly AutomationTextAttribute               MarkedGrammaticalErrorAttribute    = AutomationTextAttribute.Register("Text.MarkedGramaticallyWrong");

        public static readonly AutomationTextAttribute               MarkedMisspelledAttribute          = AutomationTextAttribute.Register("Text.MarkedMisspelled");

        public static readonly AutomationTextAttribute               MarkedSmartTagAttribute            = AutomationTextAttribute.Register("Text.MarkedSmartTag");

        public static readonly AutomationTextAttribute               OrderedListStringAttribute         = AutomationTextAttribute.Register("Text.OrderedListString");

        public static readonly AutomationTextAttribute               OutlineStyleAttribute              = AutomationTextAttribute.Register("Text.OutlineStyle");

        public static readonly AutomationTextAttribute               PageNumberAttribute                = AutomationTextAttribute.Register("Text.PageNumber");

        public static readonly AutomationTextAttribute               StrikeThroughStyleAttribute           = AutomationTextAttribute.Register("Text.StrikeThroughStyle");

        public static readonly AutomationTextAttribute               SubScriptAttribute                 = AutomationTextAttribute.Register("Text.SubScript");

        public static readonly AutomationTextAttribute               SuperScriptAttribute               = AutomationTextAttribute.Register("Text.SuperScript");

        public static readonly AutomationTextAttribute               TextFlowDirectionAttribute              = AutomationTextAttribute.Register("Text.TextFlowDirection");

        public static readonly AutomationTextAttribute               TextStyleAttribute              = AutomationTextAttribute.Register("Text.TextStyle");

        public static readonly AutomationTextAttribute               UnderlineColorAttribute            = AutomationTextAttribute.Register("Text.UnderlineColor");

        public static readonly AutomationTextAttribute               UnderlineStyleAttribute            = AutomationTextAttribute.Register("Text.UnderlineStyle");


        public static readonly AutomationTextAttribute               VerticalAlignmentAttribute         = AutomationTextAttribute.Register("Text.VerticalAlignment");

        /// <summary>
        /// A single character
        /// </summary>
        public static readonly AutomationTextUnit                    CharacterUnit                  = AutomationTextUnit.Register("Text.Character");

        /// <summary>
        /// A single insertion point (zero-length range).
        /// </summary>
        public static readonly AutomationTextUnit                    InsertionPointerUnit       = AutomationTextUnit.Register("Text.InsertionPointerUnit");

        /// <summary>
        /// A single line of text, as displayed. A line is a sequence of characters that ends with a line separator or a paragraph separator. A line wraps when it reaches the right-hand margin. A line can soft-wrap or hard-wrap. A soft-wrapped line ends without the appearance of a word, whereas a hard-wrapped line extends to the right-hand margin or ends with a line break. 
        /// </summary>
        public static readonly AutomationTextUnit                    LineUnit                         = AutomationTextUnit.Register("Text.Line");

        /// <summary>
        /// A contiguous unit of text whose content is related only by formatting; after the user types a paragraph mark, paragraph formatting (including list numbering) for the new paragraph is the same as for the paragraph that contained the insertion point. 
        /// </summary>
        public static readonly AutomationTextUnit                    ParagraphUnit              = AutomationTextUnit.Register("Text.Paragraph");

        /// <summary>
        /// A single word, which is the smallest-sized part of a line that supports discrete selection, but can still contain multiple characters. 
        /// </summary>
        public static readonly AutomationTextUnit                    BaseWordUnit                    = AutomationTextUnit.Register("Text.BaseWord");

        /// <summary>
        /// A page of the text container.
        /// </summary>
        public static readonly AutomationTextUnit                    PageUnit                   = AutomationTextUnit.Register("Text.Page");

        /// <summary>
        /// A column of the text container.
        /// </summary>
        public static readonly AutomationTextUnit                    TextColumnUnit             = AutomationTextUnit.Register("Text.TextColumn");

        /// <summary>
        /// pattern property
        /// </summary>
        public static readonly AutomationPattern Pattern                  = AutomationPattern.Register("Text");

        /// <summary>
        /// Text AttributeChanged event
        /// </summary>
        public static readonly AutomationEvent TextAttributeChangedEvent  = AutomationEvent.Register("Text.TextAttributeChangedEvent");

        /// <summary>
        /// Text Added event
        /// </summary>
        public static readonly AutomationEvent TextAddedEvent             = AutomationEvent.Register("Text.TextAddedEvent");

        /// <summary>
        /// Text Removed event
        /// </summary>
        public static readonly AutomationEvent TextRemovedEvent           = AutomationEvent.Register("Text.TextRemovedEvent");

        /// <summary>
        /// IP Position Changed event
        /// </summary>
        public static readonly AutomationEvent InsertionPointerPositionChangedEvent = AutomationEvent.Register("Text.InsertionPointerPositionChangedEvent");

        /// <summary>
        /// The same provider is handed to every range and selection created here, and to pointers
        /// from Start, End and InsertionPointerPosition.
        /// </summary>
        private System.Windows.Automation.InteropProvider.ITextInteropProvider _text;
        private LogicalElement _logicalElement;
        
    } // class TextPattern
} // namespace System.Windows.Automation
