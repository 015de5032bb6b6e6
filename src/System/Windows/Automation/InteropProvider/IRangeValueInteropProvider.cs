using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a control whose value lies in a range.
    /// </summary>
    [ComVisible(true),
    Guid("0f00c90d-49be-4ace-9340-2bbb7d631235"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRangeValueInteropProvider : IValueInteropProvider
    {
        /// <summary>The smallest value.</summary>
        object Minimum { get; }

        /// <summary>The largest value.</summary>
        object Maximum { get; }
    }
}
