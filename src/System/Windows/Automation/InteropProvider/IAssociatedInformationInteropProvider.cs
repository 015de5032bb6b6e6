using System;
using MS.Internal.Automation;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.InteropProvider
{
    /// <summary>
    /// A provider for elements that can display additional dynamic information, such as schema properties, but which do not have a corresponding visual marking.
    /// </summary>
    [ComVisible(true),
    Guid("9dea000b-6e32-4511-9f10-4158980c18db"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAssociatedInformationInteropProvider
    {
        /// <summary>Retrieve the requested associated information.</summary>
        /// <param name="dataIds">List of the ids to retrieve data for.</param>
        /// <param name="options">Specify name, data, or string as options.</param>
        /// <returns>NameAndData structure that consists of a data id, its value, and a string version.</returns>
        NameAndData[] GetData(int[] dataIds, GetDataOptions options);

        /// <summary>Retrieve the list of ids that can possibly be retrieved.</summary>
        /// <returns>Array of ids.</returns>
        int[] GetSupportedData();

        /// <summary>Retrieve the list of ids that will be retrieved for this element.</summary>
        /// <returns>Array of ids.</returns>
        int[] GetDisplayedData();

        /// <summary>Get the object type like "XML Object", "Embedded OLE Object", or . <see cref="TextPattern"/></summary>
        string ObjectType {get;}
    }
}
