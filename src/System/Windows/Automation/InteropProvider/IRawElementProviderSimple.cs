/*
 * Declares the COM contract, based on IUnknown, through which an element exposes automation data:
 * pattern providers looked up by AutomationPattern, property values looked up by
 * AutomationProperty, any extra supported properties, and a host provider. GetPatternProvider's
 * result is marshaled as a raw IUnknown, so implementers must return a COM-compatible object.
 */
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using System.Windows.Automation;
using System.Windows;
using System;
using System.Windows.Automation.InteropProvider;


namespace System.Windows.Automation.InteropProvider
{
    using System.Windows.Automation;

    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IRawElementProviderSimple"]/*' />
    [
    ComVisible(true),
    Guid("d6dd68d1-86fd-4332-8666-9abedea2d24c"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
    public interface IRawElementProviderSimple
    {
        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IRawElementProviderSimple.GetPatternProvider"]/*' />
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetPatternProvider(AutomationPattern iid);

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IRawElementProviderSimple.GetPropertyValue"]/*' />
        object GetPropertyValue(AutomationProperty idProp);
 
        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="IRawElementProviderSimple.HostRawElementProvider"]/*' />
        IRawElementProviderSimple HostRawElementProvider
        {
            // Getter only; the result has this same interface type, so one provider can point to
            // another as its host.
            get;
       }
        /// <remarks/>
        /// <exclude/>
        AutomationProperty[] GetAdditionalSupportedProperties();
    }
}
