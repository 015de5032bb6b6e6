using System;
using System.Windows;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
	/// <summary>
	/// Each object of a physical, regional content structure, or hosting framework, that implements the IMinimalRawElementProvider interface must also implement the IRawElementProviderFragment interface.
	/// </summary>
	[ComVisible(true),
	Guid("f7063da8-8359-439c-9297-bbc5299a7d87"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IRawElementProviderFragment : IRawElementProviderSimple
	{
		/// <summary>Retrieve a new fragment in the specified direction.</summary>
		/// <param name="direction">Direction to traverse.</param>
		/// <returns>Fragment if an object exists in the specified direction, null if not.</returns>
	  IRawElementProviderSimple Navigate(NavigateDirection direction);

		/// <summary>Create a reliable way for clients to compare elements for equality.</summary>
		/// <returns>RuntimeId</returns>
		int[] GetRuntimeId();

		//
		// ***********
		// Bounding rectangle of the fragment.
		// ***********
		Rect BoundingRectangle
		{
			// Uses the same coordinate space as the point hit-testing calls.
			get;
		}

		/// <summary>Get roots of embedded fragments.</summary>
		/// <returns>Array of elements.</returns>
		IRawElementProviderSimple[] GetEmbeddedFragmentRoots();

        /// <summary>Set keyboard focus on this item.</summary>
        /// <returns>True if focus was set, false if not.</returns>
        bool SetFocus();
		
		//
		// ***********
		// Retrieve the top-most fragment.
		// ***********
		IRawElementProviderFragmentRoot FragmentRoot
		{
			// The root of the fragment tree that contains this element.
			get;
		}
	}
}
