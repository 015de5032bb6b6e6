using System;
using System.Windows;
using System.Security;
using System.Security.Permissions;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
    //
    // Provider interface for a control that supports Window state operations.
    // This interface is used as a private interface between UI Automation
    // providers and core UI Automation, and is not for public use.
    //
    /// <summary>
    /// Implemented by UI items that act as windows. One specific app 
    /// could have many different types of windows, for e.g. you could
    /// have any window that could be 'closeable', 'resizeable', etc.
    /// For e.g. a client wanting to close a window, just needs to call
    /// the Close method on the window itself, and need not even to look at 
    /// other properties like position, state, etc. Note that this is not 
    /// typically implemented by admin UI items like menus, toolbars, etc.
    /// </summary>
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider"]/*' />
    [
    ComVisible(true),
    Guid("987df77b-db06-4d77-8f8a-86a9c3bb90b9"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
    public interface IWindowInteropProvider
    {
        /// <summary>
        /// Wait until a window has transitioned to the "input idle" state"
        /// which means that some data managed by the underlying framework has 
        /// stopped changing, and the app can respond to input.
        /// </summary>
        /// <param name="milliseconds">Time (in ms) to wait for input idle</param>
        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.WaitForInputIdle"]/*' />
        bool WaitForInputIdle(int milliseconds);


        /// <summary> 
        /// Closes the window.
        /// </summary>
        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Close"]/*' />
        void Close();
    
    
        /// <summary>
        /// Change a window's location. (Does not alter its size) 
        /// </summary> 
        /// <param name="x">New x coordinate of the top left Corner of the window.</param>
        /// <param name="y">New y coordinate of the top left Corner of the window</param>
        bool MoveTo(int x, int y);


        /// <summary>
        /// Change the window's dimension.
        /// </summary>
        /// <param name="width">New width of the window, not including borders.</param>
        /// <param name="height">New height of the window, not including borders.</param>
        bool Resize(int width, int height);


        /// <summary> 
        /// Attempt to set visual state of a window. Minimizing a window does not always guarentee that the user
        /// will never interact with that window again, i.e. there are possibly mechanisms to bring windows back. 
        /// On operation status, the validity of the attempt is checked, and these values are returned:        
        /// 
        /// True if the operation was successful 
        /// False if the operation could not be performed.
        /// </summary>
        /// <param name="state">The visual state to set.</param>
        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.SetVisualState"]/*' />
        bool SetVisualState(WindowVisualState state);

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Maximizable"]/*' />
        bool Maximizable { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Minimizable"]/*' />
        bool Minimizable { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Moveable"]/*' />
        bool Moveable { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.Resizable"]/*' />
        bool Resizable { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.IsModal"]/*' />
        bool IsModal { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.VisualState"]/*' />
        WindowVisualState VisualState { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.InteractionState"]/*' />
        WindowInteractionState InteractionState { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IWindowInteropProvider.IsTopMost"]/*' />
        bool IsTopMost { get; }
    }
}
