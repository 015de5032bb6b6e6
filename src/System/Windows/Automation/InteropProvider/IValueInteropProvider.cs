using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// Provider interface for a control that has a value.
    /// </summary>
    [ComVisible(true),
    Guid("12645750-93af-4c07-b69e-1175ab4557a6"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IValueInteropProvider
    {
        /// <summary>Sets the value; false when it cannot be set.</summary>
        bool SetValue(object val);

        /// <summary>The value.</summary>
        object ValueAsObject { get; }

        /// <summary>The value as a string.</summary>
        string ValueAsString { get; }

        /// <summary>Whether the value is read-only.</summary>
        bool IsReadOnly { get; }
    }
}
