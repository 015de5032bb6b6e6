using System.Windows;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Core interface for a raw element.  It mimics the old IRawElementProvider
    /// API (which was implemented in unmanaged code), but there is no reference to
    /// data storage (IRawElementData).
    /// </summary>
    internal interface IRawElementProvider
    {
        //
        // ***********
        // Allows clients to gain access to the IRawElementContextProvider.
        // Objects can be in different contexts because they are from different places, including from
        // different cross-process sources which are then grafted together in a tree.
        // ***********    
        IRawElementContextProvider Context
        {
            // Providers from different sources may report different contexts within one grafted
            // tree.
            get;
        }

        //
        // ***********
        // Whether this provider represents the given native element.
        // ***********    
        bool CompareNativeElement(object nativeElement);

        //
        // ***********
        // The base raw element provider for this element.
        // ***********    
		IRawElementProvider BaseRawElementProvider
        {
            // The underlying provider for this element.
            get;
        }

        //
        // ***********
        // Tree traversal: retrieves the parent provider.
        // ***********    
        bool GetParent(out IRawElementProvider ret);

        //
        // ***********
        // Tree traversal: retrieves the next sibling provider.
        // ***********    
        bool GetNextSibling(out IRawElementProvider ret);

        //
        // ***********
        // Tree traversal: retrieves the previous sibling provider.
        // ***********    
        bool GetPreviousSibling(out IRawElementProvider ret);

        //
        // ***********
        // Tree traversal: retrieves the first child provider.
        // ***********    
        bool GetFirstChild(out IRawElementProvider ret);

        //
        // ***********
        // Tree traversal: retrieves the last child provider.
        // ***********    
        bool GetLastChild(out IRawElementProvider ret);

		//
		// ***********
		// Bounding rectangle of the element.
		// ***********
		Rect BoundingRectangle
		{
			// Coordinates are in the same space used by ElementProviderFromPoint.
			get;
		}

        //
        // ***********
        // Returns an array of property identifiers that are supported, allowing
        // clients to pre-fetch all properties at once (as opposed to calling
        // GetPropertyValue many times).
        // ***********    
        AutomationProperty[] GetSupportedProperties();

        //
        // ***********
        // Fetches property values by property identifier
        // ***********    
        object GetPropertyValue(AutomationProperty idProp);

        //
        // ***********
        // Returns a unique runtime ID that identifies this RawElement.
        // ***********    
        int[] GetRuntimeId();

        //
        // ***********
        // Returns a control pattern by control pattern ID
        // ***********    
        object GetPatternProvider(AutomationPattern iid);
    }
}
