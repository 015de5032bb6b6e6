using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;

using MS.Win32;

namespace MS.Internal.Automation
{
    // this class packages and unpackages an object that derives from MarshalByRefObject:
    // it provides an intermediary, which allows it to cross the appdomain/process boundary.
    internal sealed class CrossProcessUtility
    {
        private CrossProcessUtility()
        {
        }

        // these functions support the sending and receiving of errors across the wndproc boundary
        internal static IntPtr HresultToLresult(int hresult)
        {
            if (hresult >= 0)
            {
                // E_FAIL
                hresult = unchecked((int)0x80004005);
            }

            return new IntPtr(hresult);
        }

        // these functions support the sending and receiving of handles across the wndproc boundary
        internal static IntPtr HandleToLresult(IntPtr handle)
        {
            // shift the handle right so the result is never negative and can't be taken for an hresult
            unchecked
            {
                uint h = (uint)handle.ToInt32();
                h >>= 1;
                return new IntPtr((int)h);
            }
        }

        internal static int HresultOrHandleFromLresult(IntPtr lresult, out IntPtr handle)
        {
            int tmpInt = lresult.ToInt32();
            if (tmpInt < 0)
            {
                handle = IntPtr.Zero;
                return tmpInt;
            }
            else
            {
                handle = new IntPtr(tmpInt << 1);
                return NativeMethods.S_OK;
            }
        }

        internal static IntPtr PackageObjectToIntPtr(MarshalByRefObject obj, int signature, int version)
        {
            CheckChannel();

            byte[] ba = MarshalToByteArray(obj);
            IntPtr hMapping = PackageByteArrayToMapping(ba, signature, version);
            return HandleToLresult(hMapping);
        }

        internal static Object UnpackageObjectFromIntPtr(IntPtr h, IntPtr srcHWND, int signature, int version)
        {
            int srcPID = 0;
            SafeNativeMethods.GetWindowThreadProcessId(NativeMethods.HWND.Cast(srcHWND), out srcPID);

            return UnpackageObjectFromIntPtr(h, srcPID, signature, version);
        }

        private static byte[] MarshalToByteArray(MarshalByRefObject obj)
        {
            ObjRef o = RemotingServices.Marshal(obj);

            // serialize the bytes:

            // open the serialized blob:
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(memStream, o);
            memStream.Close();
            return memStream.ToArray();
        }

        private static Object UnmarshalFromByteArray(byte[] ba)
        {
            Stream newStm = new MemoryStream(ba);
            BinaryFormatter formatter = new BinaryFormatter();
            // the bytes come from another process: only an ObjRef and the remoting types it holds are read
            formatter.Binder = new ObjRefBinder();
            Object o = formatter.Deserialize(newStm);
            newStm.Close();

            // if this is an obj ref, use marshalling
            if (o is ObjRef)
            {
                return RemotingServices.Unmarshal((ObjRef)o);
            }

            // otherwise, just return the value
            return o;
        }

        // refuses every type outside the remoting namespaces that an ObjRef is made of
        private sealed class ObjRefBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = typeof(ObjRef).Assembly.GetType(typeName, false);
                if (type == null || (type.Namespace != "System.Runtime.Remoting" && type.Namespace != "System.Runtime.Remoting.Channels"))
                {
                    throw new SerializationException(typeName);
                }
                return type;
            }
        }

        // internal container for native header
        [StructLayout(LayoutKind.Sequential)]
        private class Header
        {
            internal int _signature;
            internal int _version;
            internal int _dataLength;
        };

        // Header is followed by data

        private static IntPtr PackageByteArrayToMapping(byte[] ba, int signature, int version)
        {
            int headerSize = Marshal.SizeOf(typeof(Header));

            if (ba.Length > (UInt16.MaxValue - headerSize))
            {
                return IntPtr.Zero;
            }

            // create the mapping object:
            IntPtr hMapping = UnsafeNativeMethods.CreateFileMapping(UnsafeNativeMethods.INVALID_HANDLE_VALUE, IntPtr.Zero,
                                            UnsafeNativeMethods.PAGE_READWRITE,
                                            0, unchecked((uint)(ba.Length + headerSize)), null);
            if (hMapping == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }

            // create a view of the mapping and poke header and data into the view:
            IntPtr  view = UnsafeNativeMethods.MapViewOfFileEx(hMapping, UnsafeNativeMethods.FILE_MAP_WRITE, 0, 0, (IntPtr)(ba.Length + headerSize), IntPtr.Zero);
            if (view == IntPtr.Zero)
            {
                UnsafeNativeMethods.CloseHandle(hMapping);
                return IntPtr.Zero;
            }

            // poke header and data into the view:
            Header header = new Header();

            header._signature = signature;
            header._version = version;
            header._dataLength = ba.Length;
            Marshal.StructureToPtr(header, view, false); // false <=> don't delete the data in the struct portion of memory
            Marshal.Copy(ba, 0, new IntPtr(view.ToInt64() + headerSize), ba.Length);

            // free the map view
            UnsafeNativeMethods.UnmapViewOfFile(view);

            // return a handle to the mapping object:
            return hMapping;
        }

        private static byte[] UnpackageByteArrayFromMapping(IntPtr hMapping, int signature, int version)
        {
            // map the header into client mem:
            int headerSize = Marshal.SizeOf(typeof(Header));
            IntPtr view = UnsafeNativeMethods.MapViewOfFileEx(hMapping, UnsafeNativeMethods.FILE_MAP_READ, 0, 0, (IntPtr)headerSize, IntPtr.Zero);
            if (view == IntPtr.Zero)
            {
                UnsafeNativeMethods.CloseHandle(hMapping);
                return null;
            }

            // read in the header
            Header header = new Header();
            Marshal.PtrToStructure(view, header);
            // free the map view
            UnsafeNativeMethods.UnmapViewOfFile(view);

            // verify signature, version
            if (header._signature != signature)
            {
                UnsafeNativeMethods.CloseHandle(hMapping);
                return null;
            }
            // verify that we understand this remote version.
            if (header._version != version)
            {
                UnsafeNativeMethods.CloseHandle(hMapping);
                return null;
            }

            // map the data into client mem:
            int dataLength = header._dataLength;

            view = UnsafeNativeMethods.MapViewOfFileEx(hMapping, UnsafeNativeMethods.FILE_MAP_READ, 0, 0, (IntPtr)(dataLength + headerSize), IntPtr.Zero);
            if (view == IntPtr.Zero)
            {
                UnsafeNativeMethods.CloseHandle(hMapping);
                return null;
            }

            // read the data
            byte[] data = new byte[dataLength];
            Marshal.Copy(new IntPtr(view.ToInt64() + headerSize), data, 0, dataLength);

            // free the map view
            UnsafeNativeMethods.UnmapViewOfFile(view);

            // free the file mapping
            UnsafeNativeMethods.CloseHandle(hMapping);

            return data;
        }

        private static IntPtr DuplicateHandle(IntPtr h, int srcPID, bool closeSrc)
        {
            // Get a process-scope handle to the incoming mapping
            IntPtr hMappingNonInheritable = UnsafeNativeMethods.OpenProcess(UnsafeNativeMethods.PROCESS_DUP_HANDLE, false, srcPID);
            IntPtr hMapping = IntPtr.Zero;

            // Duplicate the handle into our process, so that it is safe to use.
            // if closeSrc == true, then close the source handle as well.
            int options = UnsafeNativeMethods.DUPLICATE_SAME_ACCESS;
            if (closeSrc)
            {
                options |= UnsafeNativeMethods.DUPLICATE_CLOSE_SOURCE;
            }
            UnsafeNativeMethods.DuplicateHandle(hMappingNonInheritable, h, SafeNativeMethods.GetCurrentProcess(), out hMapping, 0, false, options);

            UnsafeNativeMethods.CloseHandle(hMappingNonInheritable);

            return hMapping;
        }

        private static Object UnpackageObjectFromIntPtr(IntPtr h, int srcPID, int signature, int version)
        {
            // Unpackage the data
            IntPtr hMapping;

            int hr = HresultOrHandleFromLresult(h, out hMapping);
            if (NativeMethods.Failed(hr))
            {
                return null;
            }

            CheckChannel();

            IntPtr duplicateHandle = DuplicateHandle(hMapping, srcPID, true);
            if (duplicateHandle == IntPtr.Zero)
            {
                return null;
            }

            byte[] ba = UnpackageByteArrayFromMapping(duplicateHandle, signature, version);
            if (ba == null)
            {
                return null;
            }

            // Now we've got the data, lets make the object.
            return UnmarshalFromByteArray(ba);
        }

        private static void CheckChannel()
        {
            // don't create a channel more than once
            if (ChannelServices.RegisteredChannels.Length > 0)
            {
                return;
            }
            // create channel
            BinaryServerFormatterSinkProvider_Wrapper bfsp = new BinaryServerFormatterSinkProvider_Wrapper();
            // FullControl => we need deserializion demands/support
            bfsp.TypeFilterLevel = TypeFilterLevel.Full;
            // prop bag
            System.Collections.IDictionary properties = new System.Collections.Specialized.ListDictionary();
            properties.Add("port", "0");
            properties.Add("bindTo", "127.0.0.1");

            TcpChannel channel = new TcpChannel(properties,
                                                null,   // call system to create client sink
                                                bfsp);  // use our server sink
            // Register channel
            ChannelServices.RegisterChannel(channel);
        }
    }   //CrossProcessUtility

    // these wrappers let us set the TypeFilterLevel of the server formatter
    // sink provider that the channel uses.
    #region Wrappers

    internal class BinaryServerFormatterSinkProvider_Wrapper : IServerFormatterSinkProvider
    {
        public IServerChannelSink CreateSink(IChannelReceiver channel)
        {
            return IServerChannelSink_Wrapper.Wrap(_bsp.CreateSink(channel));
        }

        public void GetChannelData(IChannelDataStore channelData)
        {
            _bsp.GetChannelData(channelData);
        }

        public IServerChannelSinkProvider Next
        {
            get
            {
                return _bsp.Next;
            }

            set
            {
                _bsp.Next = value;
            }
        }

        public TypeFilterLevel TypeFilterLevel
        {
            get
            {
                return _bsp.TypeFilterLevel;
            }

            set
            {
                _bsp.TypeFilterLevel = value;
            }
        }

        public BinaryServerFormatterSinkProvider_Wrapper()
        {
            _bsp = new BinaryServerFormatterSinkProvider();
        }

        private BinaryServerFormatterSinkProvider _bsp;
    }

    internal class IServerChannelSink_Wrapper : IServerChannelSink
    {
        public IServerChannelSink NextChannelSink
        {
            get
            {
                return _sink.NextChannelSink;
            }
        }

        public System.Collections.IDictionary Properties
        {
            get
            {
                return _sink.Properties;
            }
        }

        public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, System.Runtime.Remoting.Messaging.IMessage msg, ITransportHeaders headers, Stream stream)
        {
            _sink.AsyncProcessResponse(sinkStack, state, msg, headers,stream);
        }

        public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, System.Runtime.Remoting.Messaging.IMessage msg, ITransportHeaders headers)
        {
            return _sink.GetResponseStream(sinkStack, state, msg, headers);
        }

        public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, System.Runtime.Remoting.Messaging.IMessage requestMsg, ITransportHeaders requestHeaders, Stream requestStream, out System.Runtime.Remoting.Messaging.IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            return _sink.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream, out responseMsg, out responseHeaders, out responseStream);
        }

        public static IServerChannelSink Wrap(IServerChannelSink sink)
        {
            if (sink == null)
            {
                return null;
            }

            return new IServerChannelSink_Wrapper(sink);
        }

        private IServerChannelSink_Wrapper(IServerChannelSink sink)
        {
            _sink = sink;
        }

        private IServerChannelSink _sink;
    }

    #endregion
}
