using System;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>Framework implements this and can be hit tested for native HWNDs.</summary>
    public interface IRawElementProviderHwndOverride : IRawElementProviderSimple
    {
        /// <summary>Called to validate if a native HWND is embedded inside XAML (relocated because of the rendering changes).</summary>
        /// <param name="hwnd">Hwnd to validate.</param>
        /// <returns>True if this window was relocated embedded inside XAML, false if not</returns>
        bool IsHwndRelocatedInTree(IntPtr hwnd);

        /// <summary>Get the provider (if any) that corresponds to an embedded native window.</summary>
        /// <param name="hwnd">Hwnd to get provider.</param>
        /// <param name="hint">Just an object that helps identify which provider we are dealing with so that in the provider we know what to do.</param>
        /// <returns>The provider associated with this window, or null if none.</returns>
        IRawElementProviderSimple GetOverrideProviderForHwnd(IntPtr hwnd, Object hint);
    }
}
