using System;
using System.Globalization;
using MS.Internal.Automation;
using System.Windows.Automation.InteropProvider;

namespace System.Windows.Automation
{
    /// <summary>
    /// Encapucsulates the Class name and Image name used to distinguish between proxies
    /// The Class name and Image name are used to 
    /// 1. to find the right proxy for the the clientside clone provider.
    /// 2. Locate the class that implements that IRawElementProviderSimple interface for the clone proxy.
    /// 3. Find the correct dispatcher if multiple dispatchers are in place, If the client provider and server provider are in the same dispatcher then 
    ///     we can skip the marshal object creation step.
    /// </summary>
    public struct ProxyDescription
    {
        /// <summary>
        /// this constructor is used to construct ProxyDescription for calling HandleRootNode
        /// </summary>
        public ProxyDescription(ProxyFactoryCallback proxyFactoryCallback, string className)
        {
            // A null class name stays null and is not turned into an empty string.
            if (className != null)
            {
                // Lowering with the invariant culture keeps the result independent of the thread's
                // culture; "Edit" and "EDIT" are both stored as "edit".
                _className = className.ToLower(CultureInfo.InvariantCulture);
            }
            else
            {
                _className = null;
            }
            // This overload always leaves the flags at zero and the image name null.
            _flags = 0;
            _imageName = null;
            _proxyFactoryCallback = proxyFactoryCallback;
        }


       /// <summary>
       /// Both names are lowered with the invariant culture in the same way as the shorter
       /// overload, and null names stay null. The flags are stored exactly as given.
       /// </summary>
       public ProxyDescription(
           ProxyFactoryCallback proxyFactoryCallback, 
           string className, 
           string imageName, 
           ProxyFlags flags)
       {
           if (className != null)
           {
               _className = className.ToLower(CultureInfo.InvariantCulture);
           }
           else
           {
               _className = null;
           }
           _flags = flags;
           if (imageName != null)
           {
               _imageName = imageName.ToLower(CultureInfo.InvariantCulture);
           }
           else
           {
               _imageName = null;
           }

           _proxyFactoryCallback = proxyFactoryCallback;
       }

        /// <summary>
        /// Class Name
        /// </summary>
        public string ClassName
        {
            get
            {
                return _className;
            }
        }

        /// <summary>
        /// ProxyFlags
        /// </summary>
        public ProxyFlags Flags
        {
            get
            {
                return _flags;
            }
        }

        /// <summary>
        /// Image Name
        /// </summary>
        public string ImageName
        {
            get
            {
                return _imageName;
            }
        }


        public ProxyFactoryCallback ProxyFactoryCallback
        {
            get
            {
                return _proxyFactoryCallback;
            }
        }

        /// <summary>
        /// default(ProxyDescription) leaves both names and the callback null and the flags at zero.
        /// </summary>
        private string _className;
        private string _imageName;
        private ProxyFlags _flags;


        private ProxyFactoryCallback _proxyFactoryCallback;
    }
}
