using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a control that can be invoked, such as a button.
    /// </summary>
    [ComVisible(true),
    Guid("50760833-2bef-499d-8cbd-2a34d99862f5"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInvokeInteropProvider
    {
        /// <summary>Performs the control's action.</summary>
        void Invoke();
    }
}
