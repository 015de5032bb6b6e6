using System.Windows;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation;
using System;
using System.Security;
using System.Security.Permissions;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;

namespace MS.Internal.Automation
{
    /// <summary>
    /// Static helpers for comparing, converting and wrapping automation elements, and for the
    /// permission sets and lease handling used in remote calls.
    /// </summary>
    internal sealed class Misc
    {
        private Misc()
        {
        }

        /// <summary>
        /// Builds the permission sets once per AppDomain; every Get...Permission method hands out
        /// these shared instances.
        /// </summary>
        static Misc()
        {
            // One DnsPermission and one SocketPermission instance are shared by both permission
            // sets built below.
            System.Security.CodeAccessPermission dnsPerm = new System.Net.DnsPermission(PermissionState.Unrestricted);
            System.Security.CodeAccessPermission socketPerm = new System.Net.SocketPermission(PermissionState.Unrestricted);

            _ClientRemoteCallPermissionSet = new PermissionSet(PermissionState.None);
            // Perm needed for remoting
            _ClientRemoteCallPermissionSet.AddPermission(new SecurityPermission(SecurityPermissionFlag.SerializationFormatter | SecurityPermissionFlag.UnmanagedCode));
            // Perm needed to get hostname for remoting
            _ClientRemoteCallPermissionSet.AddPermission(dnsPerm);
            // Perm needed to access remote object (can be asked by .net at sponsor registration time)
            _ClientRemoteCallPermissionSet.AddPermission(socketPerm);

            _ClientUnpackageObjectPermissionSet = new PermissionSet(PermissionState.None);
            // Perm needed for remoting
            _ClientUnpackageObjectPermissionSet.AddPermission(new SecurityPermission(SecurityPermissionFlag.UnmanagedCode | SecurityPermissionFlag.RemotingConfiguration | SecurityPermissionFlag.SerializationFormatter));
            // Perm needed to get hostname for remoting
            _ClientUnpackageObjectPermissionSet.AddPermission(dnsPerm);
            // Perm needed to access remote object (can be asked by .net at sponsor registration time)
            _ClientUnpackageObjectPermissionSet.AddPermission(socketPerm);

            // The server package set is the same object as the client unpack set, not a copy, so
            // adding a permission to one changes both.
            _ServerPackageObjectPermissionSet = _ClientUnpackageObjectPermissionSet;

            // Needed to do an emtpy demand to override parent class
            _EmptyPermissionSet = new EmptyStackWalk();
        }

        // Compares two int arrays.
        internal static bool Compare(int[] a1, int[] a2)
        {
            // Throws ArgumentNullException for a null array; two empty arrays compare equal.
            CheckNonNull(a1, a2);
            int len = a1.Length;
            if (len != a2.Length)
            {
                return false;
            }

            for (int i = 0; i < len; i++)
            {
                if (a1[i] != a2[i])
                {
                    return false;
                }
            }

            return true;
        }

        // Compares two RawElements.
        internal static bool Compare(RawElement el1, RawElement el2)
        {
            CheckNonNull(el1, el2);
            // Elements are equal when their runtime ids hold the same values in the same order,
            // not when the references match.
            return Compare(el1.GetRuntimeId(), el2.GetRuntimeId());
        }

        // Compares two LogicalElements.
        internal static bool Compare(LogicalElement el1, LogicalElement el2)
        {
            CheckNonNull(el1, el2);
            return Compare(el1.GetRuntimeId(), el2.GetRuntimeId());
        }

        // Compares two IRawElementProviders.
        internal static bool Compare(IRawElementProvider el1, IRawElementProvider el2)
        {
            CheckNonNull(el1, el2);
            return Compare(el1.GetRuntimeId(), el2.GetRuntimeId());
        }

        // Compares two RawElementServerWrappers.
        internal static bool Compare(RawElementServerWrapper el1, RawElementServerWrapper el2)
        {
            CheckNonNull(el1, el2);
            return Compare(el1.GetRuntimeId(), el2.GetRuntimeId());
        }

        /// <summary>
        /// The converters below pass null through, so callers may chain them without checks.
        /// </summary>
        internal static LogicalElement RawToLogical(RawElement el)
        {
            if (el == null)
                return null;

            return el.LogicalElement;
        }

        internal static RawElement LogicalToRaw(LogicalElement el)
        {
            if (el == null)
                return null;

            return el.RawElement;
        }

        internal static RawElementServerWrapper LogicalToServerWrapper(LogicalElement el)
        {
            if (el == null)
                return null;

            return el.RawElementServerSide;
        }

        internal static IRawElementProvider ServerWrapperToImpl(RawElementServerWrapper el)
        {
            if (el == null)
                return null;

            return el.RawImpl;
        }

        /// Concatenates two arrays of a same type.
        internal static Array CombineArrays(Array a1, Array a2, Type t)
        {
            // Neither array may be null, and t must accept the elements of both or Array.Copy
            // throws.
            int len1 = a1.Length;
            int len2 = a2.Length;
            int len = len1 + len2;
            Array toRet = Array.CreateInstance(t, len);
            System.Array.Copy(a1, 0, toRet, 0, len1);
            System.Array.Copy(a2, 0, toRet, len1, len2);
            return toRet;
        }

        /// Concatenates arrays
        internal static Array CombineArrays(System.Collections.IEnumerable arrays, Type t)
        {
            // First, compute the length
            int len = 0;
            
            // The enumerable is walked twice, once to size and once to copy, so it must give the
            // same arrays both times.
            foreach (Array a in arrays)
            {
                len += a.Length;
            }

            // Now copy the values
            Array toRet = Array.CreateInstance(t, len);
            int start = 0;
            foreach (Array a in arrays)
            {
                int alen = a.Length;
                Array.Copy(a, 0, toRet, start, alen);
                start += alen;
            }

            return toRet;
        }

        /// Sorts the array in place and removes the duplicates.
        internal static Array RemoveDuplicates(Array a, Type t)
        {
            // The input array is sorted and changed in place even when a new array is returned, so
            // callers must not rely on its original order.
            if (a.Length == 0)
                return a;

            Array.Sort(a);
            // We know that first item will be there
            int curPos = 0;
            for (int i = 1; i < a.Length; i++)
            {
                // Compacts unique values to the front: for sorted {1,1,2,3,3}, the front becomes
                // {1,2,3} and curPos ends at 2.
                if (!a.GetValue(i).Equals(a.GetValue(curPos)))
                {
                    curPos++;
                    a.SetValue(a.GetValue(i), curPos);
                }
            }
            
            // When there are no duplicates the same array instance comes back, already sorted.
            int len = curPos + 1;
            // Don't allocate if no change.
            if (len == a.Length)
                return a;
            
            Array toRet = Array.CreateInstance(t, len);
            Array.Copy(a, 0, toRet, 0, len);
            return toRet;
        }

        // Wraps a get interface call from the client side
        internal static object WrapInterfaceOnClientSide(
            LogicalElement el,
            object iface,
            AutomationPattern pattern
            )
        {
            return WrapInterface(el, iface, pattern, true);
        }

        // Wraps a get interface call from the server side
        internal static object WrapInterfaceOnServerSide(
            object iface,
            AutomationPattern pattern
            )
        {
            // There should no client side operation for the server side wrapping,
            // so we can pass null without problem
            return WrapInterface(null, iface, pattern, false);
        }

        // Wraps a property from the client side
        // This wrapping should be done on raw elements, because all properties can be returned in raw.
        internal static object WrapPropertyOnRawClientSide(object val)
        {
            if (val is RawElementServerWrapper) {
                return RawElement.Wrap((RawElementServerWrapper) val);
            }
            else if (val is EnumerableWrapper) {
                // Items are wrapped lazily as they are enumerated, with this same method as the
                // callback, so nested wrappers are handled too.
                return new EnumerableWrapper((System.Collections.IEnumerable) val, new EnumeratorItemWrapperCallback(WrapPropertyOnRawClientSide));
            }
            else {
                return val;
            }
        }

        internal static object WrapPropertyOnLogicalClientSide(object val)
        {
            if (val is RawElementServerWrapper) {
                return LogicalElement.Wrap((RawElementServerWrapper) val);
            }
            else if (val is RawElementServerWrapper[]) {
                RawElementServerWrapper[] a = val as RawElementServerWrapper[];
                LogicalElement[] les = new LogicalElement[a.Length];
                for (int i = 0; i < a.Length; i++) {
                    les[i] = LogicalElement.Wrap(a[i]);
                }
                return les;
            }
            else if (val is EnumerableWrapper) {
                return new EnumerableWrapper((System.Collections.IEnumerable) val, new EnumeratorItemWrapperCallback(WrapPropertyOnLogicalClientSide));
            }
            else {
                return val;
            }
        }

        // Wraps a property on the server side
        // We do the same thing as on raw, but some properties can also return
        // providers, so we add a wrapping step for those
        internal static object WrapPropertyOnServerSide(object val)
        {
            if (val is IRawElementProvider)
            {
                // Providers are wrapped before they leave the server so that only
                // RawElementServerWrapper objects cross to the client.
                return RawElementServerWrapper.Wrap((IRawElementProvider)val);
            }
            else if (val is IRawElementProvider[])
            {
                IRawElementProvider[] elements = val as IRawElementProvider[];
                RawElementServerWrapper[] converted = new RawElementServerWrapper[elements.Length];
                for (int i = 0; i < elements.Length; i++)
                {
                    converted[i] = RawElementServerWrapper.Wrap(elements[i]);
                }
                return converted;
            }
            else if (val is IRawElementProviderSimple)
            {
                return RawElementServerWrapper.Wrap((IRawElementProviderSimple)val);
            }
            else if (val is IRawElementProviderSimple[])
            {
                IRawElementProviderSimple[] elements = val as IRawElementProviderSimple[];
                RawElementServerWrapper[] converted = new RawElementServerWrapper[elements.Length];
                for (int i = 0; i < elements.Length; i++)
                {
                    converted[i] = RawElementServerWrapper.Wrap(elements[i]);
                }
                return converted;
            }
            else
                return val;
        }

        // Locks an object on the client side
        internal static void LockRemoteObject(object obj)
        {
            MarshalByRefObject mbrOne = obj as MarshalByRefObject;
            // Local objects are never registered; only transparent proxies have a lease to
            // sponsor.
            if (mbrOne != null && IsRemoteObject(obj))
            {
                _clientSponsor.Register(mbrOne);

                // Only set by EnableLeaseWorkaround; when set, the lease is also renewed directly
                // besides the sponsor registration.
                if (_EnableLeaseWorkaround)
                {
                    // Renew the lease directly so the object does not time out at the client side.
                    ILease lease = (ILease)mbrOne.GetLifetimeService();
                    if (lease != null)
                    {
                        // Renew for 240 hours.
                        lease.Renew(new TimeSpan(240, 0, 0));
                    }
                }
            }
        }

        // Unlocks an object on the client side
        internal static void UnlockRemoteObject(object obj)
        {
            MarshalByRefObject mbr = obj as MarshalByRefObject;
            if (mbr != null && IsRemoteObject(obj))
            {
                // Unregister may run after the proxy is already disconnected, so these exceptions
                // are swallowed.
                try
                {
                    _clientSponsor.Unregister(mbr);
                }
                // There exist race conditions where the unregister can be called "after" 
                // the underlying objectRef is unmarshaled(disconnected). So we just 
                // catch the exceptions and ignore it.

                catch (ObjectDisposedException) 
                {}
                catch (SocketException)
                {}
                catch (RemotingException)
                {}
                catch (NullReferenceException)
                {}
            }
        }

        // Returns the remote permission needed to do a remote call
        // Client or server side
        internal static IStackWalk GetClientRemoteCallPermission(
            object target,                     // Target object
            AutomationPermissionFlag flags)    // The flags needs to have on the object
        {
            // The automation permission is always demanded, even when the empty set is returned
            // for a local target.
            AutomationPermission.Demand(flags);
            if (IsRemoteObject(target))
            {
                // Needed only if the target is a remote object
                return _ClientRemoteCallPermissionSet;
            }

            // Returning a no-op stack walk lets callers call Assert or PermitOnly without checking
            // whether the target is remote.
            return _EmptyPermissionSet;
        }

        public static IStackWalk GetServerRemoteCallPermission()
        {
            return _ClientRemoteCallPermissionSet;
        }

        // Returns the remote permission needed to do any remote call
        // whtever or not the object is the target.
        // This is used in op like RaiseEvent which needs remote permission
        // even if the elements are local.
        internal static IStackWalk GetClientRemoteCallPermission(
            AutomationPermissionFlag flags)    // The flags needs to have on the object
        {
            AutomationPermission.Demand(flags);    // flags managed by various APIs

            return _ClientRemoteCallPermissionSet;
        }

        /// Permission to unpack object.
        /// We need to differentiate remote call and unpack, as unpack object on server
        /// is not called by us but by remote infra, so that we can't inject our own permission stack
        /// at a proper place. Also, having package permission on the server create regression
        /// since we didn't have them before.
        internal static IStackWalk GetClientUnpackageObjectPermission()
        {
            // Unpacking demands only Read, whatever operation led to it.
            AutomationPermission.Demand(AutomationPermissionFlag.Read);
            return _ClientUnpackageObjectPermissionSet;
        }

        // Returns the package object permission needed to be used by servers
        internal static PermissionSet GetServerPackageObjectPermission()
        {
            return _ServerPackageObjectPermissionSet;
        }

        // Throws an argument null exceotpion is obj is null
        internal static void ValidateArgumentNonNull(object obj, string argName)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(argName);
            }
        }

        // If cond is false, raise an argument exception with the given
        // reason
        internal static void ValidateArgument(bool cond, SRID reason)
        {
            if (!cond)
            {
                throw new ArgumentException(SR.Get(reason));
            }
        }

        // If cond is false, raise an argument exception
        internal static void ValidateArgument(bool cond)
        {
            if (!cond)
            {
                throw new ArgumentException();
            }
        }

        internal static void ValidateArgumentInRange(bool cond, string argName)
        {
            if (!cond)
            {
                throw new ArgumentOutOfRangeException(argName);
            }
        }

        /// <summary>
        /// A wrapper is unwrapped first so the message names the provider type, not the wrapper
        /// type; source must not be null.
        /// </summary>
        internal static void ProviderError(object source, string str)
        {
            if (source is RawElementProviderWrapper)
                source = ((RawElementProviderWrapper) source).RawProvider;
            
            // Always throws; it never returns normally.
            throw new System.Exception( SR.Get(SRID.ProviderError, new object[]{source.GetType(), str}));
        }

        internal static bool IsRemoteObject(object obj)
        {
            return System.Runtime.Remoting.RemotingServices.IsTransparentProxy(obj);
        }

        // Checks that both object are non null, otherwise
        // thorws exceptions
        private static void CheckNonNull(object el1, object el2)
        {
            if (el1 == null)
            {
                throw new ArgumentNullException("el1");
            }
            if (el2 == null)
            {
                throw new ArgumentNullException("el2");
            }
        }

        /// <summary>
        /// A null interface gives null before the pattern is looked up, so an unknown pattern only
        /// throws when there is an interface to wrap.
        /// </summary>
        private static object WrapInterface(
            LogicalElement el,                      // Element
            object iface,                           // Interface
            AutomationPattern pattern,              // Kind of interface
            bool clientSide                         // client or server side wrapping
            )
        {
            if (iface == null)
            {
                return null;
            }

            AutomationPatternInfo info;

            if (!Schema.GetPatternInfo(pattern, out info))
            {
                throw new ArgumentException(SR.Get(SRID.UnsupportedPattern));
            }
            
            if (clientSide)
            {
                // Patterns with no registered wrapper return the interface as it is.
                if (info.ClientSideWrapper == null)
                    return iface;
                return info.ClientSideWrapper(el, iface);
            }
            else
            {
                if (info.ServerSideWrapper == null)
                    return iface;
                return info.ServerSideWrapper(iface);
            }
        }

        private static void EnableLeaseWorkaround()
        {
            _EnableLeaseWorkaround = true;
        }
        private static PermissionSet _ClientRemoteCallPermissionSet;
        private static PermissionSet _ClientUnpackageObjectPermissionSet;
        private static PermissionSet _ServerPackageObjectPermissionSet;
        private static IStackWalk _EmptyPermissionSet;
        private static ObjectDisposedException _objectDisposedException = new ObjectDisposedException("");
        private static SocketException _socketException = new SocketException();
        private static RemotingException _remotingException = new RemotingException();

        private static ClientSponsor _clientSponsor = new ClientSponsor();

        private static bool _EnableLeaseWorkaround = false;
    }

    /// <summary>
    /// Stack walk that does nothing, used for calls that need no extra permissions.
    /// </summary>
    internal class EmptyStackWalk : IStackWalk
     {
        void IStackWalk.Assert()
        {
        }

        void IStackWalk.PermitOnly()
        {
        }

        void IStackWalk.Demand()
        {
        }

        void IStackWalk.Deny()
        {
        }
    }
}
