using System;
using System.Windows;
using System.Security;
using System.Security.Permissions;
using System.Windows.Automation;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
	//
	// Provider interface for a UI component that supports zoom.
	// This interface is used as a private interface between UI Automation
	// providers and core UI Automation, and is not for public use.
	//
	/// <summary>
	/// Implemented by UI class elements that host content that can be zoomed.
	/// This most commonly referes to editor and viewer controls and other controls that contain read-only content.
	/// 
	/// This interface exposes a percentile based zoom method and READONLY InteropProvider.Properties for the current zoom state.
	/// - Since zooming is relative to a display factor, there is not one factor that works best for all display types.  
	/// Percentage zoom values attempt to work around this.
	/// An example: provider.DisplayFactor = 100% -- 100 pixels of input = 100 pixels of output 
	///				provider.DisplayFactor = 200% -- 100 pixels of input = 200 pixels of output
	/// 
	/// - For the same reason, the percent scale itself is not constant. Two reasons this might be the case:
	///  a) Since the displays of different display factor are displays of DISCRETE segments, like LCD pixels or printer dots, then it's often not possible to match an naive
	///  zoom (i.e., pixels = pixels * factor).  At some display factors it works, but not for others.  
	///  b) Also, there is a need to get doc writers, designers, testers involved in determining the zoom factor.  These people are more interested
	///  in certain sizes of zooming rather than linear doubling.
	///</summary>
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider"]/*' />
	[
    ComVisible(true),
    Guid("3eb8e8f4-d884-4fbd-993e-b34f9d485318"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
	public interface IZoomInteropProvider
	{
		/// <summary>
		/// A method to programmatically attempt to change the zoom on an element.
		/// </summary>
		/// <param name="percent">
		/// The "percent" of the zoom.
		///
		/// The value of 100 represents the dimensions of the document with no zoom applied.
		///
		/// Example: percent = 50 would yield a visual depiction of 1/2 the width and 1/2 the height of the document
		///	Example: percent = 200 would yield a visual depiction of 2X the width and 2X the height of a document
		///	</param>
		/// <returns> 
		/// True	for success
		/// False  for invalid operation, ie if the control does not zoom to that percentage, etc.
		///</returns>
		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider.SetZoomPercent"]/*' />
		bool SetZoomPercent(float percent);

		/// <summary>
		/// The set of supported percentages is a read-only Property.  Thus, the list of supported percentages is fixed prior to the use of 
		/// the zoom provider. This saves the wrapper from defining a 'set' method to change the value of this Property.
		/// 
		///	Scheme 1: MinimumPercent/MaximumPercent/IncrementalPercents
		/// There are MinmumPercent, MaximumPercent InteropProvider.Properties, as well as a relative 'IncrementPercents' collection. 
		/// All indicate valid ranges which they support.
		/// 
		/// Scheme 2: SupportedPercents
		/// A 4 term array of distinct percents that work for that control
		/// Example: 100%, 200%, 400%, 800%
		/// 
		/// Scheme 3: Unlimited
		/// Provide no information except CurrentPercent, which may or may not be modified by the SetZoomPercent method
		/// 
		/// Scheme 4: NoZoom
		/// </summary>
		/// <returns>The set of supported percents.</returns>
		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider.GetLimitedSupportedPercents"]/*' />
		float[] GetLimitedSupportedPercents();
		
		/// <summary>
		/// The maximum percentage that the control can be zoomed to.
		/// </summary>
		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider.MaximumPercent"]/*' />
		float MaximumPercent { get; }
		
		/// <summary>
		/// The minimum percentage that the control can be zoomed to.
		/// </summary>
		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider.MinimumPercent"]/*' />
		float MinimumPercent { get; }
		
		
		/// <summary>
		/// The current zoom for the control.
		/// </summary>
		/// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IZoomInteropProvider.CurrentPercent"]/*' />
		float CurrentPercent { get; }
	}	
}
