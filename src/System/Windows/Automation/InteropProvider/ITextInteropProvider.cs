/*
 * Declares two COM interfaces based on IUnknown for text automation: one for the element hosting
 * the text, and one for a position inside that text. The element hands out positions as
 * ITextPointerInteropProvider objects: Start, End, the insertion pointer, or one found at a screen
 * point. Selections and ranges travel as TextPointerPair values. Position objects can be cloned,
 * moved by text unit, compared with each other, and asked for text and attributes up to a limit
 * position.
 */
using System;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation;
using System.Windows;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
	//
	// Provider interface for a UI component that hosts text.
	// Clients only read properties and methods on UIA providers through this interface;
	// only internal code can actually set providers.
	//
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextInteropProvider"]/*' />
    [
    ComVisible(true),
    Guid("3589c92c-63f3-4367-99bb-ada653b77cf2"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
    public interface ITextInteropProvider
	{
	    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextInteropProvider.GetSelection"]/*' />
        TextPointerPair[] GetSelection();
	    
        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextInteropProvider.SetSelection"]/*' />
        bool SetSelection(TextPointerPair[] selectionRanges);

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextInteropProvider.AddRangeToSelection"]/*' />
        bool AddRangeToSelection(TextPointerPair rangeToAdd);

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextInteropProvider.RemoveRangeFromSelection"]/*' />
        bool RemoveRangeFromSelection(TextPointerPair rangeToRemove);

	   /// <summary>
	   /// Takes a point in screen coordinates and returns a single position rather than a
	   /// TextPointerPair.
	   /// </summary>
	   ITextPointerInteropProvider GetTextPointerAtPoint(Point screenLocation);

	   /// <summary>
	   /// These attribute identifiers are the kind taken by GetInsertionPointerAttributeValue here
	   /// and by GetAttributeValue on a pointer.
	   /// </summary>
	   AutomationTextAttribute[] GetSupportedAttributes();

	   /// <summary>
	   /// These units are the kind a pointer's Move takes as its unit argument.
	   /// </summary>
	   AutomationTextUnit[] GetSupportedTextUnits();

	   /// <summary>
	   /// Acts on a whole range given as a pair; alignToTop picks which edge the range is aligned
	   /// to.
	   /// </summary>
	   bool ScrollIntoView(TextPointerPair textRange, bool alignToTop);

	   /// <summary>
	   /// Reads one attribute at the insertion point, whereas a pointer's GetAttributeValue reads
	   /// at that pointer's own position.
	   /// </summary>
	   object GetInsertionPointerAttributeValue(AutomationTextAttribute idAttribute);

	   /// <summary>
	   /// Returns a Rect value type, so the result cannot be null.
	   /// </summary>
	   Rect GetInsertionPointerBoundingRectangle();

	   /// <summary>
	   /// Together with End, marks the bounds of the text this provider exposes.
	   /// </summary>
	   ITextPointerInteropProvider Start { get; }

	   /// <summary>
	   /// Pairs with Start as the far bound, and can be passed as a limit to pointer methods.
	   /// </summary>
	   ITextPointerInteropProvider End { get; }

	   /// <summary>
	   /// The only member with a setter, so clients can move the insertion point through it as well
	   /// as read it.
	   /// </summary>
	   ITextPointerInteropProvider InsertionPointerPosition { get; set; }

	   /// <summary>
	   /// Relevant to GetSelection, SetSelection and the add and remove selection methods.
	   /// </summary>
	   bool SupportsTextSelection { get; }

	   /// <summary>
	   /// SetSelection takes an array of pairs, which allows a selection made of more than one
	   /// range.
	   /// </summary>
	   bool SupportsDisjointTextSelection { get; }

	   bool ReadOnly { get; }

	   bool IsPasswordField { get; }

	   string Language { get; }
	}


    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextPointerInteropProvider"]/*' />
    [
    ComVisible(true),
    Guid("875c4734-2ad5-4b36-ba04-e07251cbd1ff"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
    public interface ITextPointerInteropProvider
	{
	    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextPointerInteropProvider.Clone"]/*' />
	   object Clone();

		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextPointerInteropProvider.GetAttributeValue"]/*' />
		object GetAttributeValue(AutomationTextAttribute attribute);
	    
		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextPointerInteropProvider.Move"]/*' />
		int Move(AutomationTextUnit unit, int count, bool stopWhenAttributeDifferent, ITextPointerInteropProvider limit);

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextPointerInteropProvider.FindAttributeValue"]/*' />
        ITextPointerInteropProvider FindAttributeValue(AutomationTextAttribute attribute, object value, bool forward, ITextPointerInteropProvider limit);

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextPointerInteropProvider.GetText"]/*' />
        string GetText(int maxLength, ITextPointerInteropProvider limit);

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextPointerInteropProvider.GetCharacterBoundingRectangle"]/*' />
        Rect GetCharacterBoundingRectangle();

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ITextPointerInteropProvider.Compare"]/*' />
        int Compare(ITextPointerInteropProvider textPointer);
	}
}
