using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Automation;
using System.Windows.Automation.ComInteropProvider;
using System.Windows.Automation.InteropProvider;
using MS.Win32;

namespace MS.Internal.Automation
{
    /// <summary>
    /// Finds the provider of a window: the one the window hands out for WM_GETOBJECT, else a
    /// registered client-side proxy for its class; keeps the registered proxies and the focus.
    /// </summary>
    internal static class ProxyManager
    {
        // Marks the packages that ReturnRawElementProvider hands out for WM_GETOBJECT.
        internal const int Signature = 0x55494150;

        private const int WM_GETOBJECT = 0x003D;

        // The element of a window.
        internal static RawElementServerWrapper RawElementFromHwnd(NativeMethods.HWND hwnd, int idChild)
        {
            return RawElementServerWrapper.Wrap(new HwndProxyElementProvider(hwnd));
        }

        // The window's own provider, else a registered proxy for it, else null.
        internal static RawElementServerWrapper ProxyOrNativeProviderFromHwnd(NativeMethods.HWND hwnd, int idChild)
        {
            IntPtr lresult = UnsafeNativeMethods.SendMessage(hwnd, WM_GETOBJECT, IntPtr.Zero, new IntPtr(AutomationComInteropProvider.RootObjectId));
            if (lresult != IntPtr.Zero)
            {
                Misc.GetClientUnpackageObjectPermission().Assert();
                RawElementServerWrapper native = CrossProcessUtility.UnpackageObjectFromIntPtr(lresult, hwnd.h, Signature, RawElementServerWrapper.Version) as RawElementServerWrapper;
                if (native != null)
                    return native;
            }

            IRawElementProviderSimple proxy = ProxyProviderFromHwnd(hwnd, idChild);
            return proxy != null ? RawElementServerWrapper.Wrap(proxy) : null;
        }

        // The provider of the registered proxy whose class name (and image name, when given)
        // matches the window, or null.
        internal static IRawElementProviderSimple ProxyProviderFromHwnd(NativeMethods.HWND hwnd, int idChild)
        {
            ProxyDescription[] proxies;
            lock (_proxies)
                proxies = (ProxyDescription[])_proxies.ToArray(typeof(ProxyDescription));
            if (proxies.Length == 0)
                return null;

            StringBuilder buffer = new StringBuilder(NativeMethods.MAX_PATH);
            SafeNativeMethods.GetClassName(hwnd, buffer, buffer.Capacity);
            string className = buffer.ToString().ToLower(CultureInfo.InvariantCulture);
            foreach (ProxyDescription proxy in proxies)
            {
                bool classMatch = (proxy.Flags & ProxyFlags.AllowSubstringMatch) != 0
                                  ? className.IndexOf(proxy.ClassName, StringComparison.Ordinal) >= 0
                                  : className == proxy.ClassName;
                if (!classMatch)
                    continue;
                if (proxy.ImageName != null)
                {
                    string imageName = GetImageName(hwnd);
                    if (imageName == null || imageName.ToLower(CultureInfo.InvariantCulture) != proxy.ImageName)
                        continue;
                }
                IRawElementProviderSimple provider = proxy.ProxyFactoryCallback((IntPtr)hwnd, idChild);
                if (provider != null)
                    return provider;
            }
            return null;
        }

        // The factory of the proxy registered with no class name, which serves the non-client
        // area of every window; null when none is registered.
        internal static ProxyFactoryCallback NonClientProxyFactory
        {
            get { return _nonClientProxyFactory; }
        }

        // Registers client-side proxies; a description with no class name is the non-client one.
        internal static void RegisterProxies(ProxyDescription[] proxyDescriptions)
        {
            lock (_proxies)
            {
                foreach (ProxyDescription proxy in proxyDescriptions)
                {
                    if (proxy.ClassName == null)
                        _nonClientProxyFactory = proxy.ProxyFactoryCallback;
                    else
                        _proxies.Add(proxy);
                }
            }
        }

        internal static NativeMethods.HWND GetFocusedWindow()
        {
            return SafeNativeMethods.GetFocus();
        }

        internal static bool SetFocus(NativeMethods.HWND hwnd)
        {
            UnsafeNativeMethods.SetFocus(hwnd);
            return GetFocusedWindow() == hwnd;
        }

        // The file name of the main module of the window's process, or null.
        internal static string GetImageName(NativeMethods.HWND hwnd)
        {
            int processId;
            if (SafeNativeMethods.GetWindowThreadProcessId(hwnd, out processId) == 0)
                return null;
            return Path.GetFileName(Process.GetProcessById(processId).MainModule.FileName);
        }

        private static readonly ArrayList _proxies = new ArrayList();
        private static ProxyFactoryCallback _nonClientProxyFactory;
    }
}
