using System;
using System.Windows;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Implemented to provide control to UIAutomation over a window trying to emulate an Application Window.
    /// </summary>
    [ComVisible(true),
    Guid("f0fb92c4-5c0a-4c4c-9ed9-b6c5c67d8803"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IApplicationWindowInteropProvider
    {
        /// <summary>Arrange all child windows.</summary>
        /// <param name="position">The arrangement to use.</param>
        /// <returns>True if this operation succceeds, false if not.</returns>
        bool ArrangeChildWindows(ChildArrangement position);

        /// <summary>Whether or not ArrangeChildWindows is supported.</summary>
        bool CanArrangeChildWindows
        {
            // Check this before calling ArrangeChildWindows.
            get;
        }
        /// <summary>Task bar button that the window is "connected" to, if any.</summary>
        IRawElementProviderSimple RelatedTaskBarButton
        {
            // Null when the window has no related task bar button.
            get;
        }
        /// <summary>Status indicator related to this window. For example, a chat client may have a buddy
        /// icon in the system tray as a physical child of the main chat window.</summary>
        IRawElementProviderSimple StatusIndicator
        {
            // Null when the window has no related status indicator.
            get;
        }
        /// <summary>Returns the system menu, if any.</summary>
        IRawElementProviderSimple SystemMenu
        {
            // Null when the window has no system menu.
            get;
        }
        /// <summary>Get the toolbars associated with this window, if any.</summary>
        IRawElementProviderSimple[] GetToolBars();
        /// <summary>Get the menu bars associated with this window, if any.</summary>
        IRawElementProviderSimple[] GetMenuBars();
        /// <summary>Get the scroll bars associated with this window, if any.</summary>
        IRawElementProviderSimple[] GetScrollBars();
        /// <summary>Get the status bars associated with this window, if any.</summary>
        IRawElementProviderSimple[] GetStatusBars();
        /// <summary>Get the MDI windows associated with this window, if any.</summary>
        IRawElementProviderSimple[] GetMdiChildren();
    }
}
