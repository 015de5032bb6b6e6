using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a control that scrolls its content.
    /// </summary>
    [ComVisible(true),
    Guid("09298cec-b408-43e5-8a45-b23568814bf1"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScrollInteropProvider
    {
        /// <summary>Scrolls by an amount in each direction.</summary>
        bool Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount);

        /// <summary>Scrolls to a percent in each direction.</summary>
        bool SetScrollPercent(float horizontalPercent, float verticalPercent);

        /// <summary>Scrolls until the element is in view.</summary>
        bool ScrollIntoView(IRawElementProviderSimple el, bool alignToTop);

        /// <summary>The horizontal scroll position, in percent.</summary>
        float HorizontalScrollPercent { get; }

        /// <summary>The vertical scroll position, in percent.</summary>
        float VerticalScrollPercent { get; }

        /// <summary>The horizontal size of the view, in percent of the content.</summary>
        float HorizontalViewSize { get; }

        /// <summary>The vertical size of the view, in percent of the content.</summary>
        float VerticalViewSize { get; }

        /// <summary>Whether the content scrolls horizontally.</summary>
        bool HorizontallyScrollable { get; }

        /// <summary>Whether the content scrolls vertically.</summary>
        bool VerticallyScrollable { get; }
    }
}
