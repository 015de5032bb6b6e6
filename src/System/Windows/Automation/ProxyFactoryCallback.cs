using MS.Internal.Automation;
using System.Windows.Automation.InteropProvider;

namespace System.Windows.Automation
{
    /// <summary>
    /// Callback to construct a RawElement.
    /// </summary>
    public delegate IRawElementProviderSimple ProxyFactoryCallback(IntPtr hwnd, int idChild);
}
