using System;
using MS.Internal.Automation;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
    using System;
    using MS.Internal.Automation;
    using System.Runtime.InteropServices;
    using System.Windows.Automation;

    /// <summary>
    /// A provider for elements that are part of a hierarchy. Complementary to HierarchyItemPattern.   
    /// </summary>
    [ComVisible(true),
    Guid("ebd49e35-4a25-4907-86ad-641fd4962dd3"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHierarchyItemInteropProvider
    {
        /// <summary>The depth in the hierarchy.</summary>
        int Depth {get;}

        /// <summary>Parent item. May be null.</summary>
        IRawElementProviderSimple Parent {get;}

        /// <summary>First child. May be null for a leaf node.</summary>
        IRawElementProviderSimple FirstChild {get;}

        /// <summary>Last child. May be null for a leaf node.</summary>
        IRawElementProviderSimple LastChild {get;}

        /// <summary>Previous sibling. May be null.</summary>
        IRawElementProviderSimple PreviousSibling {get;}

        /// <summary>Next sibling. May be null.</summary>
        IRawElementProviderSimple NextSibling {get;}
    }
}
