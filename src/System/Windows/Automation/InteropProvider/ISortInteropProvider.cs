using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
    //
    // Provider interface for a UI component that supports sorting.
    // This interface is used as a private interface between UI Automation
    // providers and core UI Automation, and is not for public use.
    //
    /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISortInteropProvider"]/*' />
    [
    ComVisible(true),
    Guid("9af0afa9-c94f-4bf2-a0c3-0aba20992481"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
    public interface ISortInteropProvider
    {
        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISortInteropProvider.GetKeyName"]/*' />
        string GetKeyName(int key);

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISortInteropProvider.Sort"]/*' />
        bool Sort(SortInformation[] newOrder);

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISortInteropProvider.GetKeys"]/*' />
        int[] GetKeys();

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISortInteropProvider.GetOrder"]/*' />
        SortInformation[] GetOrder();

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISortInteropProvider.Depth"]/*' />
        int Depth { get; }

        /// <include file='Docs/AutomationElement.uex' path='docs/doc[@for="ISortInteropProvider.MaintainsSortOrder"]/*' />
        bool MaintainsSortOrder { get; }
    }
}
