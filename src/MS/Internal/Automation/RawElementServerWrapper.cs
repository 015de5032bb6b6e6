/*
 * Merges up to four automation providers that describe one element into a single server-side
 * object, and answers property, pattern, context, focus, hit-test, event and navigation requests
 * from them. Wrap classifies an incoming provider and finds its host window provider. It then asks
 * the proxy manager for a main provider, a non-client provider and an override provider from the
 * parent window, and the constructor stores them in the fixed order override, main, non-client,
 * host. Property, pattern, context and parent queries walk that stack from index 0 and return the
 * first usable answer, so earlier providers win. Navigation goes through the provider recorded as
 * the parent reporter and steps past host-window elements whose position is supplied by an
 * override. The static callbacks let navigators call into a wrapper handed over as a plain object.
 */
using System; 
using System.Text;
using System.Collections;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;
using MS.Win32;

namespace MS.Internal.Automation
{
    // RawElementServerWrapper lives on the server side and combines the raw providers of one element
    // (override, main, non-client and host hwnd) into a single object that clients reach by reference.
    // The IRawElementProvider and IRawElementProviderSimple members are not meant to be called on it
    // and throw InvalidOperationException.
    internal class RawElementServerWrapper : MarshalByRefObject, IRawElementProviderSimple, IRawElementProvider
    {
#region Constructors

        internal const int Version = 1;

        /// <summary>
        /// The constructor fills the stack in the order Override, Main, NonClient, HostHwnd, the
        /// reverse of the declaration order here; Unknown only comes from GetPType for an index
        /// outside 0 to 3.
        /// </summary>
        private enum ProviderRole { HostHwnd, NonClient, Main, Override, Unknown };

        /// <summary>
        /// Four fixed slots stand in for an array: _provider0 to _provider3 hold the providers in
        /// stack order, and _providerRole0 to _providerRole3 hold the matching roles, read through
        /// GetP and GetPType.
        /// </summary>
        private IRawElementProvider _provider0;
        private IRawElementProvider _provider1;
        private IRawElementProvider _provider2;
        private IRawElementProvider _provider3;
        private ProviderRole        _providerRole0;
        private ProviderRole        _providerRole1;
        private ProviderRole        _providerRole2;
        private ProviderRole        _providerRole3;
        /// <summary>
        /// Number of leading slots filled, from 0 to 4; every provider loop stops at it. Wrap only
        /// constructs a wrapper when at least one provider is non-null, so it is at least 1 there.
        /// </summary>
        private int                 _pcount;
        private int                 _parentProviderIndex; // the provider that either reports the parent, or is directly above one that does

        /// <summary>
        /// Null arguments are left out, so the slots stay packed: with only a main and a host
        /// provider, slot 0 holds Main and slot 1 holds HostHwnd.
        /// </summary>
        private RawElementServerWrapper(IRawElementProvider overrideProvider, IRawElementProvider mainProvider, IRawElementProvider nonClientProvider, IRawElementProvider hostHwndProvider)
        {
            if (overrideProvider != null)
                AddProviderToTail(overrideProvider, ProviderRole.Override);
            if (mainProvider != null)
                AddProviderToTail(mainProvider, ProviderRole.Main);
            if (nonClientProvider != null)
                AddProviderToTail(nonClientProvider, ProviderRole.NonClient);
            if (hostHwndProvider != null)
                AddProviderToTail(hostHwndProvider, ProviderRole.HostHwnd);

            // we need to know which provider is the parent, either because it really is or because its parent is
            _parentProviderIndex = 0;
            // With a single provider the index stays 0. Otherwise the first provider in stack
            // order that reports a non-null parent becomes the parent reporter, and if none does,
            // index 0 is kept. This asks each raw provider for its parent, once per wrapper built.
            if (_pcount > 1)
            {
                for (int i = 0; i < _pcount; i++)
                {
                    IRawElementProvider parent = null;
                    bool success = GetP(i).GetParent(out parent);
                    if (success && null != parent)
                    {
                        _parentProviderIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns fixed text that shows none of the wrapped providers; ProviderDescription builds
        /// the detailed view.
        /// </summary>
        public override string ToString()
        {
            return "IRawElementProvider Opaque Token";
        }

        /// <summary>
        /// Both search entry points hand this wrapper to the shared search helpers, which do the
        /// walking and matching.
        /// </summary>
        public RawElementServerWrapper FindInProc(bool useLogical, MatchCondition[] conditions, int depth)
        {
            return FindElement.RecursiveInProcFind(this, useLogical, conditions, depth);
        }

        public ElementSearcher.SearchResults SearchOnElement(ElementSearcher.SearchParams param, int currentDepth)
        {
            return ElementSearcher.SearchOnElement(this, param, currentDepth);
        }

        /// <summary>
        /// Builds a one-line summary: the process id, then each provider from the last slot down to
        /// slot 0 as a role letter and a type name, showing the wrapped raw provider's type instead
        /// of RawElementProviderWrapper. For a stack of override, main and host with parent index 0
        /// in process 1234, it reads [ 1234: H:HwndProxyElementProvider, M:TypeB, *O:TypeA ].
        /// </summary>
        private string ProviderDescription
        {
            get
            {
                StringBuilder builder = new StringBuilder();

                builder.Append("[ ").Append(SafeNativeMethods.GetCurrentProcessId()).Append(": ");
                for (int i = _pcount - 1; i >= 0; i--)
                {
                    ProviderRole ptype = GetPType(i);
                    string role = "?";
                    switch (ptype)
                    {
                        case ProviderRole.Override: role = "O"; break;
                        case ProviderRole.Main: role = "M"; break;
                        case ProviderRole.NonClient: role = "N"; break;
                        case ProviderRole.HostHwnd: role = "H"; break;
                    }
                    object provider = GetP(i);
                    if (provider is RawElementProviderWrapper)
                        provider = ((RawElementProviderWrapper)provider).RawProvider;
                    Type type = provider.GetType();
                    string name = type.Name;

                    if (_parentProviderIndex == i)
                        builder.Append("*");// indicates the behavior of GetParent etc.
                    builder.Append(role).Append(":").Append(name);
                    if (i != 0)
                        builder.Append(", ");
                }
                builder.Append(" ]");

                return builder.ToString();
            }
        }

        /// <summary>
        /// Exposes slot 0 only. That is the override provider when there is one, otherwise the
        /// main, non-client or host provider, whichever comes first.
        /// </summary>
        internal IRawElementProvider RawImpl
        {
            get { return _provider0; }
        }

#endregion Constructors

#region Provider interfaces (not supported on the wrapper)

        /// <summary>
        /// Every raw provider member from here on throws, so code holding this object through
        /// either provider interface must use the wrapper's own public methods instead.
        /// </summary>
        AutomationProperty[] IRawElementProviderSimple.GetAdditionalSupportedProperties()
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        object IRawElementProviderSimple.GetPropertyValue(AutomationProperty property)
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        object IRawElementProviderSimple.GetPatternProvider(AutomationPattern pattern)
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        IRawElementProviderSimple IRawElementProviderSimple.HostRawElementProvider
        {
            get { throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation)); }
        }

        IRawElementContextProvider IRawElementProvider.Context
        {
            get { throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation)); }
        }

        bool IRawElementProvider.CompareNativeElement(object nativeElement)
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        IRawElementProvider IRawElementProvider.BaseRawElementProvider
        {
            get { throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation)); }
        }

        bool IRawElementProvider.GetParent(out IRawElementProvider ret)
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        bool IRawElementProvider.GetNextSibling(out IRawElementProvider ret)
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        bool IRawElementProvider.GetPreviousSibling(out IRawElementProvider ret)
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        bool IRawElementProvider.GetFirstChild(out IRawElementProvider ret)
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        bool IRawElementProvider.GetLastChild(out IRawElementProvider ret)
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        Rect IRawElementProvider.BoundingRectangle
        {
            get { throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation)); }
        }

        AutomationProperty[] IRawElementProvider.GetSupportedProperties()
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        object IRawElementProvider.GetPropertyValue(AutomationProperty idProp)
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        int[] IRawElementProvider.GetRuntimeId()
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

        object IRawElementProvider.GetPatternProvider(AutomationPattern idPattern)
        {
            throw new InvalidOperationException(SR.Get(SRID.RawElementServerWrapperInvalidOperation));
        }

#endregion // Provider interfaces

#region Wrapping and Unwrapping

        // This wraps an IRawElementProviderSimple in an RawElementServerWrapper.
        internal static RawElementServerWrapper Wrap(IRawElementProviderSimple el)
        {
            // The simple provider is first wrapped as an IRawElementProvider, so the overload
            // below does all the classification.
            return Wrap(RawElementProviderWrapper.Wrap(el));
        }

        /// <summary>
        /// Returns an existing wrapper unchanged. Returns null for null input, and for a provider
        /// whose override type is neither override nor non-client. Otherwise builds a new wrapper
        /// from el plus the host, main, non-client and override providers found through its host
        /// window.
        /// </summary>
        internal static RawElementServerWrapper Wrap(IRawElementProvider el)
        {
            if (el == null)
                return null;

            // A LockBox is opened first so the checks below see the real provider; a wrapper found
            // inside it is then returned as it is.
            if (el is LockBox)
                el = ((LockBox)el).Unwrap();

            if (el is RawElementServerWrapper)
                return (RawElementServerWrapper)el;

            IRawElementProvider overrideProvider = null;
            IRawElementProvider mainProvider = null;
            IRawElementProvider nonClientProvider = null;
            IRawElementProvider hostHwndProvider = null;

            // el lands in exactly one slot: a wrapped provider declaring an override type goes to
            // the override or non-client slot, a host window proxy to the host slot, and anything
            // else to the main slot.
            if (el is RawElementProviderWrapper && ((RawElementProviderWrapper)el).RawProvider is IRawElementProviderOverrideType)
            {
                RawElementProviderOverrideType otype = ((IRawElementProviderOverrideType)((RawElementProviderWrapper)el).RawProvider).OverrideType;
                if (otype == RawElementProviderOverrideType.OverrideProvider)
                    overrideProvider = el;
                else if (otype == RawElementProviderOverrideType.NonClientAreaProvider)
                    nonClientProvider = el;
                else
                    return null; // this is the programmer error case of having a real provider with override type none
            }
            else if (el is HwndProxyElementProvider)
                hostHwndProvider = el;
            else
                mainProvider = el;

#region Retrieve the host provider.

            // A provider that is not itself the host proxy may name one through
            // BaseRawElementProvider. After any LockBox is opened, that value is cast to
            // HwndProxyElementProvider, so any other non-null type there throws
            // InvalidCastException.
            if (null == hostHwndProvider)
            {
                IRawElementProvider hostProvider = el.BaseRawElementProvider;
                if (hostProvider is LockBox)
                    hostProvider = ((LockBox)hostProvider).Unwrap();
                if (hostProvider != null)
                    hostHwndProvider = (HwndProxyElementProvider)hostProvider;
            }

	    // hwnd stays NULL without a host provider, and in that case none of the window-based
	    // lookups below run.
	    NativeMethods.HWND hwnd = NativeMethods.HWND.NULL;
            if (null != hostHwndProvider)
                hwnd = ((HwndProxyElementProvider)hostHwndProvider).WindowHandle;

#region If client returned null for mainProvider, look for a provider from the hwnd.

            // The window's own proxy or native provider fills the main slot only when el gave
            // none. If that lookup already returns a wrapper, it is returned directly, and the
            // providers gathered so far are not combined with it.
            if (null != hostHwndProvider && null == mainProvider)
            {
                IRawElementProvider otherProvider = ProxyManager.ProxyOrNativeProviderFromHwnd(hwnd, 0);
                if (null != otherProvider)
                {
                    if (otherProvider is RawElementServerWrapper)
                        return (RawElementServerWrapper)otherProvider;
                    mainProvider = otherProvider;
                }
            }

#endregion

            // With a host window, the non-client and override slots are refilled from the proxy
            // manager. The non-client slot is overwritten whenever a factory is registered, even
            // with null; the override slot only when the parent window yields a provider.
            if (null != hostHwndProvider)
            {
                ProxyFactoryCallback nonClientCallback = ProxyManager.NonClientProxyFactory;
                if (nonClientCallback != null)
                {
                    nonClientProvider = RawElementProviderWrapper.Wrap(nonClientCallback(hwnd.h, 0));
                    // A factory result is kept only if it is a wrapped raw provider that declares
                    // the NonClientAreaProvider override type. Anything else is reported through
                    // Misc.ProviderError and dropped, leaving the slot empty.
                    if (null != nonClientProvider && (!(nonClientProvider is RawElementProviderWrapper) || !(((RawElementProviderWrapper)nonClientProvider).RawProvider is IRawElementProviderOverrideType) || ((IRawElementProviderOverrideType)((RawElementProviderWrapper)nonClientProvider).RawProvider).OverrideType != RawElementProviderOverrideType.NonClientAreaProvider))
                    {
                        Misc.ProviderError(nonClientProvider, "non-client provider should support IRawElementProviderOverrideType, returning RawElementProviderOverrideType.NonClientProvider");
                        nonClientProvider = null;
                    }
                }

                IRawElementProviderSimple parentSimple = GetOverrideProviderForHwnd(hwnd);
                if (parentSimple != null)
                {
                    overrideProvider = RawElementProviderWrapper.Wrap(parentSimple);
                    // Same check for the override slot, which requires the OverrideProvider type.
                    if (null != overrideProvider && (!(overrideProvider is RawElementProviderWrapper) || !(((RawElementProviderWrapper)overrideProvider).RawProvider is IRawElementProviderOverrideType) || ((IRawElementProviderOverrideType)((RawElementProviderWrapper)overrideProvider).RawProvider).OverrideType != RawElementProviderOverrideType.OverrideProvider))
                    {
                        Misc.ProviderError(overrideProvider, "override provider should support IRawElementProviderOverrideType, returning RawElementProviderOverrideType.OverrideProvider");
                        overrideProvider = null;
                    }
                }
            }

#endregion

            // No wrapper is built when every slot ended up empty, so callers of Wrap must handle a
            // null result.
            return (mainProvider != null || nonClientProvider != null || overrideProvider != null || hostHwndProvider != null)
                ? new RawElementServerWrapper(overrideProvider, mainProvider, nonClientProvider, hostHwndProvider)
                : null;
        }

#endregion // Wrapping and Unwrapping

#region Set of exposed properties

        // Get the owning context.  IRawElementProvider.Context.
        public ContextServerWrapper Context
        {
            get
            {
                // The first provider in stack order with a non-null context supplies it, so an
                // override or main context is preferred over the host window's context.
                for (int i = 0; i < _pcount; i++)
                {
                    IRawElementContextProvider context = GetP(i).Context;
                    if (context != null)
                        return ContextServerWrapper.Wrap(context);
                }
                return null;
            }
        }

        // Get the lis of owning contexts.  IRawElementProvider.Context.
        public ContextServerWrapper[] Contexts
        {
            get
            {
                // Two passes over the same providers: the first counts the contexts that will be
                // kept so the array is sized exactly, and the second fills it, keeping stack
                // order.
                int cCount = 0;
                for (int i = 0; i < _pcount; i++)
                { 
                    // Don't include any IRawElementContextProvider found on an HwndProxyElementProvider that isn't the first.
                    // We don't want to Navigate to a different Context in this case.
                    IRawElementContextProvider context = GetP(i).Context;
                    if (context is HwndProxyContextProvider && (i > 0))
                        continue;

                    if (context != null)
                        cCount++;
                }

                ContextServerWrapper[] contexts = new ContextServerWrapper[cCount];

                cCount = 0;
                for (int i = 0; i < _pcount; i++)
                {
                    // Don't include any IRawElementContextProvider found on an HwndProxyElementProvider that isn't the first.
                    // We don't want to Navigate to a different Context in this case.
                    IRawElementContextProvider context = GetP(i).Context;
                    if (context is HwndProxyContextProvider && (i > 0))
                        continue;

                    if (context != null)
                        contexts[cCount++] = ContextServerWrapper.Wrap(context);
                }

                return contexts;
            }
        }

        // Get the runtime ID.  IRawElementProvider.RuntimeID.
        public int[] GetRuntimeId()
        {
            // Returns the first non-empty id whose first element is not 3. Ids starting with 3 are
            // set aside, only the first such one is kept, and it is used only if no provider
            // returns any other id.
            int[] embeddedProviderRuntimeId = null;
            for (int i = 0; i < _pcount; i++)
            {
                IRawElementProvider provider = GetP(i);
                int[] id = provider.GetRuntimeId();
                if (id != null && id.Length > 0)
                {
                    if (id[0] != 3)
                        return id;

                    // Keep the AppendRuntimeId for Proxies with extended IChildProvider so we can stitch RuntimeIds together
                    if (embeddedProviderRuntimeId == null)
                        embeddedProviderRuntimeId = id;

                }
            }

            // If we had an AppendRuntimeId, stitch it to the Host's RuntimeId
            if (embeddedProviderRuntimeId != null)
            {
                // Stitching needs the host element, and the context's root element supplies the id
                // to put in front. A missing context, a missing root or an empty root id yields an
                // empty array rather than a partial id.
                ContextServerWrapper context = Context;
                if (context == null)
                    return new int[0];
                RawElementServerWrapper hostWrapper = context.RootElementProvider;
                if (hostWrapper == null)
                    return new int[0];

                int[] hostRuntimeId = hostWrapper.GetRuntimeId();
                if (hostRuntimeId == null || hostRuntimeId.Length == 0)
                {
                    return new int[0];
                }

                // Lose the AppendRuntimeId, combine the rest
                int[] newRuntimeId = new int[hostRuntimeId.Length + embeddedProviderRuntimeId.Length - 1];
                // Worked example: host id {42, 7} and kept id {3, 5, 9} give a length of 2 + 3 - 1
                // = 4. The host id fills positions 0 and 1, and the kept id without its leading
                // element fills 2 and 3, giving {42, 7, 5, 9}.
                Array.Copy(hostRuntimeId, newRuntimeId, hostRuntimeId.Length);
                Array.Copy(embeddedProviderRuntimeId, 1, newRuntimeId, hostRuntimeId.Length, embeddedProviderRuntimeId.Length - 1);
                return newRuntimeId;
            }

            // No provider returned a non-empty id, so the element gets an empty runtime id.
            return new int[0];
        }

        /// <summary>
        /// Merges the schema's basic properties, each provider's list and the property list of
        /// every supported pattern, then removes duplicates, so a property reported by several
        /// sources appears once.
        /// </summary>
        public AutomationProperty[] GetSupportedProperties()
        {
            ArrayList propertySets = new ArrayList(4);

            propertySets.Add(Schema.GetBasicProperties());

            for (int i = 0; i < _pcount; i++)
            {
                IRawElementProvider provider = GetP(i);
                AutomationProperty[] rgPropId = provider.GetSupportedProperties();
                if (rgPropId != null && rgPropId.Length > 0)
                    propertySets.Add(rgPropId);
            }

            // Finding the supported patterns asks every provider for every pattern in the schema
            // table, so this call does much more work than the provider loop above.
            AutomationPattern[] supportedPatterns = GetSupportedPatterns();
            if (supportedPatterns != null && supportedPatterns.Length > 0)
            {
                foreach (AutomationPattern id in supportedPatterns)
                {
                    AutomationPatternInfo patternInfo;
                    if (Schema.GetPatternInfo(id, out patternInfo) && patternInfo.Properties != null)
                        propertySets.Add(patternInfo.Properties);
                }
            }
            return Misc.RemoveDuplicates(Misc.CombineArrays(propertySets, typeof(AutomationProperty)), typeof(AutomationProperty)) as AutomationProperty[];
        }

        // Get the property for a pattern or provider.
        public object GetPropertyValue(AutomationProperty property)
        {
            // Passing null makes the pattern overload fetch the pattern object itself when the
            // property belongs to a pattern.
            return GetPropertyValue(property, null);
        }

        // Get the property for a pattern or provider.
        public object GetPropertyValue(AutomationProperty property, object patternObject)
        {
            // Lookup order: providers first when the schema allows overriding, then the pattern
            // getter for pattern properties, then a core getter run against this wrapper, then the
            // providers, then the process id, and finally NotSupported. Properties unknown to the
            // schema return null at once.
            AutomationPropertyInfo pinfo;
            object callbackValue;

            // If this is not a supported core automation Property, Early-out.
            if (!Schema.GetPropertyInfo(property, out pinfo))
                return null;

            // A provider value other than null or UseDefault ends the search here, before any
            // getter can compute the value.
            if (pinfo.AllowPropertyOverride)
            {
                for (int i = 0; i < _pcount; i++)
                {
                    object propertyValue = GetP(i).GetPropertyValue(property);
                    if (propertyValue != null && propertyValue != LogicalElement.UseDefault)
                        return Misc.WrapPropertyOnServerSide(propertyValue);
                }
            }

            // If this .NET AutomationProp only exists in an .NET AutomationPattern, look for it on the right pattern
            if (pinfo != null && pinfo.Pattern != null)
            {
                // retrieve the pattern object on demand
                if (patternObject == null)
                    patternObject = this.GetInterface(pinfo.Pattern);

                // Without a pattern object, UseDefault goes on to the normalization step instead
                // of calling the getter. A null from the getter, for a property that disallows
                // null, is replaced by the schema's default value.
                if (patternObject == null)
                    callbackValue = LogicalElement.UseDefault;
                else
                    callbackValue = pinfo.Getter(patternObject);

                // Normalize the AutomationPropertyInfo for "AllowNull".
                if (callbackValue == null && !pinfo.AllowNull)
                    callbackValue = pinfo.DefaultValue;
                return Misc.WrapPropertyOnServerSide(callbackValue);
            }

            // We're only interested in finding this directly from a Core AutomationProperty when it specifically has a Getter defined.
            if (pinfo != null && pinfo.Getter != null)
                return Misc.WrapPropertyOnServerSide(pinfo.Getter(this));

            // Properties with neither a pattern nor a getter fall through to the providers in
            // stack order, and the first real value wins.
            for (int i = 0; i < _pcount; i++)
            {
                object propertyValue = GetP(i).GetPropertyValue(property);
                if (propertyValue != null && propertyValue != LogicalElement.UseDefault)
                    return Misc.WrapPropertyOnServerSide(propertyValue);
            }

            // The process id is answered by the current process when no provider supplies it, and
            // is not passed through the server-side wrapping step.
            if (property == LogicalElement.ProcessIdProperty)
                return SafeNativeMethods.GetCurrentProcessId();

            return LogicalElement.NotSupported;
        }

        // Get the control pattern.  IRawElementProvider.GetPatternProvider.
        public object GetInterface(AutomationPattern pattern)
        {
            // Providers are asked in stack order, and the first non-null pattern object is wrapped
            // for the server side. Later providers are not asked, so an override provider's
            // pattern hides the main provider's.
            object o;
            for (int i = 0; i < _pcount; i++)
            {
                o = GetP(i).GetPatternProvider(pattern);
                if (null != o)
                    return Misc.WrapInterfaceOnServerSide(o, pattern);
            }

            return null;
        }

        // Get list of supported patterns.
        public AutomationPattern[] GetSupportedPatterns()
        {
            // A pattern counts as supported when GetInterface finds it, so each table entry costs
            // a full provider walk plus wrapping of any object found.
            ArrayList patternList = new ArrayList(4);

            AutomationPatternInfo[] infoTable = Schema.GetPatternInfoTable();
            foreach (AutomationPatternInfo info in infoTable)
            {
                if (null != GetInterface(info.ID))
                    patternList.Add(info.ID);
            }
            return patternList.ToArray(typeof(AutomationPattern)) as AutomationPattern[];
        }

#endregion // Set of exposed properties

        // Set the current focus to this element using the visible window between this node and its parent.
        public bool SetFocus(bool targetIsHostingElement)
        {
            // popup menu windows (#32768) are not given focus
            string classname = GetPropertyValue(LogicalElement.ClassNameProperty) as string;
            if (classname == "#32768")
                return true;

            // a combobox with its dropdown open is not given focus
            if (classname == "ComboBox" || classname == "msoControlComboBox" || classname == "Internet Explorer_TridentCmboBx")
            {
                // Returning true here, as for popup menus above, reports success without moving
                // focus.
                ExpandCollapseState state = (ExpandCollapseState)GetPropertyValue(ExpandCollapsePattern.StateProperty);
                if (state == ExpandCollapseState.Expanded || state == System.Windows.Automation.ExpandCollapseState.PartiallyExpanded)
                    return true;
            }

            // There may be multiple raw proveiders, find the first one that supports IRawElementProviderFragment (by querying for Parent).
            IRawElementProvider parentProvider = null;
            // The focus target is the first provider that reports a parent, chosen the same way as
            // the parent reporter in the constructor. When no provider reports a parent, nothing
            // is focused and true is returned.
            for (int i = 0; i < _pcount; i++)
            {
                IRawElementProvider p = GetP(i);
                IRawElementProvider prospectiveParentProvider = null;
                bool success = p.GetParent(out prospectiveParentProvider);
                if (success && null != prospectiveParentProvider)
                {
                    parentProvider = p;
                    break;
                }
            }

            if (null == parentProvider)
                return true;


            // Focus goes from the outside in. The context's root element is focused first, and
            // that call recurses upward until an element with no parent-reporting provider is
            // reached. Then the context is asked to focus the provider itself.
            IRawElementContextProvider context = parentProvider.Context;
            ContextServerWrapper ctxWrapper = ContextServerWrapper.Wrap(context);
            RawElementServerWrapper wrapperParent = ctxWrapper.RootElementProvider;
            wrapperParent.SetFocus(true);

            // this allows internal state to settle down before moving focus internally
            System.Threading.Thread.Sleep(10);
            return context.SetFocus(parentProvider);
        }

        /// <summary>
        /// Resolves a hit-test point or the focused element by repeated descent. Each step asks the
        /// contexts, in stack order, for a deeper element and recurses into it while it is local.
        /// done ends true when the descent stops in this process, and false when the element
        /// returned is a remote object.
        /// </summary>
        public RawElementServerWrapper DrillForPointOrFocus(double x, double y, bool doFromPoint, out bool done)
        {
            done = false;
            IRawElementProvider elem = null;
            for (int i = 0; i < _pcount; i++)
            {
                IRawElementContextProvider cp = GetP(i).Context;
                if (cp != null)
                {
                    if (doFromPoint)
                        elem = cp.ElementProviderFromPoint(x, y, out done);
                    else
                        elem = cp.GetFocus(out done);

                    if (elem != null)
                        break;
                }
            }

            // No context offered an element, so this wrapper itself is the answer.
            if (elem == null)
            {
                done = true;
                return this;
            }
            // Wrap gathers the found element's full provider stack, so the next step of the
            // descent sees all its contexts.
            RawElementServerWrapper ret = Wrap(elem);

            // For a local result, runtime ids decide whether to stop: a context that returns the
            // same element again ends the descent, which keeps the recursion from repeating on it.
            if (!Misc.IsRemoteObject(ret))
            {
                int[] thisId = GetRuntimeId();
                int[] newId = ret.GetRuntimeId();
                if (thisId != null && Misc.Compare(thisId, newId))
                {
                    done = true;
                    return ret;
                }

                return ret.DrillForPointOrFocus(x, y, doFromPoint, out done);
            }
            else
            {
                // done is reset because the context call may have set it; a remote element is
                // returned without descending further here.
                done = false;
                return ret;
            }
        }
        

#region Events
        // Tunnel AddAutomationEventListener to the Context instance
        // Add a listener for the specified event on this element.
        public bool EventAdded(EventListener eventListener, EventListenerClientSide eventCallback)
        {
            bool supported = false;
            bool hasContext = false;
            
            try
            {
                // The host hwnd provider, always the last one, is skipped when another provider
                // has a context, so that no second listener is registered for the same element;
                // otherwise its context takes the listener. The result is true if any context
                // accepted the listener.
                for (int i = 0; i < _pcount; i++)
                {
                    if (GetPType(i) != ProviderRole.HostHwnd || !hasContext)
                    {
                        IRawElementContextProvider context = GetP(i).Context;
                        if (context != null)
                        {
                            hasContext = true;
                            ContextServerWrapper ctx = ContextServerWrapper.Wrap(context);

                            if(ctx.EventAdded(this, eventListener, eventCallback))
                                supported = true;
                        }
                    }
                }
            }
            catch (System.Net.Sockets.SocketException )
            {
                // A socket failure from any context makes the whole call report false, even when
                // an earlier context already accepted the listener.
                supported = false;
            }

            return supported;
        }

        // Remove a specific or all listeners for the specified event on this element.
        public void EventRemoved(AutomationEvent eventId, EventListenerClientSide eventCallback, AutomationProperty[] properties)
        {
            // Socket failures are swallowed, and the loop stops at that point, so contexts after
            // the failing one get no removal call.
            bool hasContext = false;
            try
            {
                // The same contexts as in EventAdded give the listener back.
                for (int i = 0; i < _pcount; i++)
                {
                    if (GetPType(i) != ProviderRole.HostHwnd || !hasContext)
                    {
                        IRawElementContextProvider context = GetP(i).Context;
                        if (context != null)
                        {
                            hasContext = true;
                            ContextServerWrapper ctx = ContextServerWrapper.Wrap(context);
                            ctx.EventRemoved(this, eventId, eventCallback, properties);
                        }
                    }
                }
            }
            catch (System.Net.Sockets.SocketException )
            {
            }
        }
#endregion // Events


        // Get the logical tree parent (not next logical ancestor)
        public RawElementServerWrapper LogicalParent
        {
            get
            {
                // The parent comes through GetPropertyValue, so it follows the same lookup order;
                // any value that is not a wrapper, including NotSupported, becomes null.
                return GetPropertyValue(LogicalElement.ParentProperty) as RawElementServerWrapper;
            }
        }

        // Get the next logical ancestor (not the logical tree parent)
        public RawElementServerWrapper LogicalFromRawElement
        {
            get
            {
                return LogicalNavigator.LogicalFromRawElement(this);
            }
        }

        
        // If clientPID != SafeNativeMethods.GetCurrentProcessId() and the first provider is an HwndProxyElementProvider
        // returns the windowHandle, else returns zero.
        public int IsRemoteHwndProxy(int clientPID)
        {
            // Returns 0 for a caller in this same process, and whenever slot 0 is not a host
            // window proxy. Slot 0 holds one, for example, when Wrap found no override, main or
            // non-client provider. Otherwise the window handle is returned converted to an int.
            if (SafeNativeMethods.GetCurrentProcessId() == clientPID)
                return 0;

            HwndProxyElementProvider proxy = _provider0 as HwndProxyElementProvider;
            if(null != proxy)
            {
                NativeMethods.HWND hwnd = proxy.WindowHandle;
                IntPtr ret = hwnd.h;
                return (int)ret;
            }
            
            return 0;
        }

#region Callbacks From LogicalNavigator through LO

        // callback for LogicalNavigator
        internal static object GetLogicalElementParent(object target)
        {
            // Each callback casts its object argument to a wrapper, so any other target throws
            // InvalidCastException; each forwards one direction to LogicalNavigator.
            return LogicalNavigator.LogicalNavigate((RawElementServerWrapper)target, LogicalNavigator.Direction.Parent);
        }
        internal static object GetLogicalElementFirstChild(object target)
        {
            return LogicalNavigator.LogicalNavigate((RawElementServerWrapper)target, LogicalNavigator.Direction.First);
        }
        internal static object GetLogicalElementLastChild(object target)
        {
            return LogicalNavigator.LogicalNavigate((RawElementServerWrapper)target, LogicalNavigator.Direction.Last);
        }
        internal static object GetLogicalElementNextSibling(object target)
        {
            return LogicalNavigator.LogicalNavigate((RawElementServerWrapper)target, LogicalNavigator.Direction.Next);
        }
        internal static object GetLogicalElementPreviousSibling(object target)
        {
            return LogicalNavigator.LogicalNavigate((RawElementServerWrapper)target, LogicalNavigator.Direction.Prev);
        }

        /// <summary>
        /// The logical runtime id is the same stitched id that GetRuntimeId builds.
        /// </summary>
        internal static object GetLogicalElementRuntimeId(object target)
        {
            return ((RawElementServerWrapper)target).GetRuntimeId();
        }

        // Returns the bounding rectangle of the first provider whose rectangle is not empty.
        internal static object GetLogicalElementBoundingRectangle(object target)
        {
            RawElementServerWrapper rw = (RawElementServerWrapper)target;
            for (int i = 0; i < rw._pcount; i++)
            {
                Rect rect = rw.GetP(i).BoundingRectangle;
                if (!rect.IsEmpty)
                    return rect;
            }
            return LogicalElement.NotSupported;
        }
#endregion Callbacks From LogicalNavigator to Naked Callback

#region Callbacks from AutomationInteropProvider through LO

        // callback for AutomationInteropProvider
        internal static object GetRawElementParent(object target)
        {
            // Raw navigation callbacks: the parent comes from the first provider that reports one,
            // while children and siblings go through the helpers that skip elements repositioned
            // by an override.
            return ((RawElementServerWrapper)target).GetParent();
        }
        internal static object GetRawElementFirstChild(object target)
        {
            return ((RawElementServerWrapper)target).GetRawFirstChild();
        }
        internal static object GetRawElementLastChild(object target)
        {
            return ((RawElementServerWrapper)target).GetRawLastChild();
        }
        internal static object GetRawElementNextSibling(object target)
        {
            return ((RawElementServerWrapper)target).GetRawNextOrPrevious(true);
        }
        internal static object GetRawElementPreviousSibling(object target)
        {
            return ((RawElementServerWrapper)target).GetRawNextOrPrevious(false);
        }
#endregion

#region Helper functions

        /// <summary>
        /// Maps a stack index to its slot; an index outside 0 to 3 gives null.
        /// </summary>
        IRawElementProvider GetP(int i)
        {
            switch (i)
            {
                case 0: return _provider0;
                case 1: return _provider1;
                case 2: return _provider2;
                case 3: return _provider3;
                default: return null;
            }
        }
        ProviderRole GetPType(int i)
        {
            switch (i)
            {
                case 0: return _providerRole0;
                case 1: return _providerRole1;
                case 2: return _providerRole2;
                case 3: return _providerRole3;
                default: return ProviderRole.Unknown;
            }
        }
        /// <summary>
        /// Stores into the slot at index _pcount, then counts it. The constructor calls this at
        /// most four times, once per role.
        /// </summary>
        void AddProviderToTail(IRawElementProvider provider, ProviderRole type)
        {
            switch (_pcount)
            {
                case 0:
                    _provider0 = provider;
                    _providerRole0 = type;
                    break;
                case 1:
                    _provider1 = provider;
                    _providerRole1 = type;
                    break;
                case 2:
                    _provider2 = provider;
                    _providerRole2 = type;
                    break;
                case 3:
                    _provider3 = provider;
                    _providerRole3 = type;
                    break;
            }
            _pcount++;
        }
        /// <summary>
        /// Shifts slots 0 to 2 down by one, discarding what was in slot 3, and places the provider
        /// at the head.
        /// </summary>
        void AddProviderToHead(IRawElementProvider provider, ProviderRole type)
        {
            _provider3 = _provider2;
            _provider2 = _provider1;
            _provider1 = _provider0;
            _provider0 = provider;
            _providerRole3 = _providerRole2;
            _providerRole2 = _providerRole1;
            _providerRole1 = _providerRole0;
            _providerRole0 = type;
            _pcount++;
        }
        
        // Get the parent from the first provider that reports one.
        RawElementServerWrapper GetParent()
        {
            // Wrap on the parent gathers that element's full stack, so the result is itself a
            // combined wrapper and not a single raw provider.
            for (int i = 0; i < _pcount; i++)
            {
                IRawElementProvider parent = null;
                bool hasParent = GetP(i).GetParent(out parent);
                if (hasParent && parent != null)
                {
                    return Wrap(parent);
                }
            }
            return null;
        }

        // Determine if the navigation of this provider is being supplied by another type higher up in the provider pipeline
        public bool IsNavigationOverridden()
        {
            // Overridden means the parent reporter is not the host window proxy while a host
            // window proxy exists elsewhere in the stack, so a provider above the window level
            // decides where the element sits. SkipRepositionedChildren uses this to pass over such
            // window elements.
            IRawElementProvider parent = GetP(_parentProviderIndex);
            if (parent is HwndProxyElementProvider)
            {
                // it's not, it's really being serviced by the HwndProxyProvider
                return false;
            }
            else
            {
                IRawElementProvider possibleHwndProxy = null;
                for (int i = 0; i < _pcount; i++)
                {
                    IRawElementProvider p = GetP(i);
                    if (p is HwndProxyElementProvider)
                    {
                        possibleHwndProxy = p;
                        break;
                    }
                }
                // there was no hwndProxyElementProvider to override us
                if (possibleHwndProxy == null)
                {
                    return false;
                }
            }
            return true;
        }
	
        /// <summary>
        /// Asks the parent window's proxy whether it overrides this child window. The result is
        /// null unless the parent window exists, has a proxy, and that proxy implements
        /// IRawElementProviderHwndOverride.
        /// </summary>
        static IRawElementProviderSimple GetOverrideProviderForHwnd(NativeMethods.HWND hwnd)
        {
            // try the parent hwnd (GA_PARENT)
        	NativeMethods.HWND parentHwnd = SafeNativeMethods.GetAncestor(hwnd, 1);
            // if it's null, stop
            if (NativeMethods.HWND.NULL == parentHwnd)
                return null;

            IRawElementProviderSimple p = ProxyManager.ProxyProviderFromHwnd(parentHwnd, 0);
            if (p == null)
                return null;

            IRawElementProviderHwndOverride over = p as IRawElementProviderHwndOverride;
            // if there's no override, stop
            if (over == null)
                return null;

            // The child handle, not the parent's, is passed, so the parent's proxy can supply the
            // provider for this window.
            return over.GetOverrideProviderForHwnd((nint)hwnd, null);
        }
	
        /// <summary>
        /// The first child is sought from the end of the stack backwards, so children of the host
        /// window come before those of the main and override providers; GetRawLastChild searches
        /// from slot 0, the mirror order. With a stack of override, main and host, this asks host,
        /// then main, then override.
        /// </summary>
        private RawElementServerWrapper GetRawFirstChild()
        {
            for (int i = _pcount - 1; i >= 0; i--)
            {
                IRawElementProvider first = null;
                bool hasFirstChild = GetP(i).GetFirstChild(out first);
                if (hasFirstChild && first != null)
                {
                    // A child that is a repositioned window is skipped by moving forward through
                    // its siblings until a child that stays in place turns up; if none does, the
                    // next provider is tried.
                    RawElementServerWrapper firstWrapper = SkipRepositionedChildren(first, true /* next */, false /* skipStart */);
                    if (firstWrapper != null)
                        return firstWrapper;
                }
            }
            return null;
        }

        private RawElementServerWrapper GetRawLastChild()
        {
            for (int i = 0; i < _pcount; i++)
            {
                IRawElementProvider last = null;
                bool hasLastChild = GetP(i).GetLastChild(out last);
                if (hasLastChild && last != null)
                {
                    RawElementServerWrapper lastWrapper = SkipRepositionedChildren(last, false /* next */, false /* skipStart */);
                    if (lastWrapper != null)
                        return lastWrapper;
                }
            }
            return null;
        }

        /// <summary>
        /// Siblings come through the parent reporter: its own next or previous sibling is tried
        /// first, passing over repositioned windows. When there is none, the search moves up to the
        /// parent's stack and continues into a neighbouring provider's children there.
        /// </summary>
        private RawElementServerWrapper GetRawNextOrPrevious(bool next)
        {
            IRawElementProvider provider = GetP(_parentProviderIndex);
            RawElementServerWrapper rv = SkipRepositionedChildren(provider, next, true);
            if (rv != null)
                return rv;

            IRawElementProvider parent = null;
            // Without a parent, the sibling chain has simply ended.
            bool success = provider.GetParent(out parent);
            if (!success || parent == null)
                return null;
            // The parent's full stack is needed so ContinueNavigatingForChild can find the
            // provider of the same type and move past it.
            RawElementServerWrapper parentw = Wrap(parent);
            return parentw.ContinueNavigatingForChild(parent, next);
        }

        /// <summary>
        /// Finds the provider in this stack whose type matches provider, then takes the first child
        /// of the provider at the next lower index (next) or the last child of the provider at the
        /// next higher index (previous). For _pcount 3 and next, j goes 2, 1 and k goes 1, 0; for
        /// previous, j goes 0, 1 and k goes 1, 2. Once a match is found, skipSelf keeps the walk
        /// going past providers with no usable child.
        /// </summary>
        public RawElementServerWrapper ContinueNavigatingForChild(IRawElementProvider provider, bool next)
        {
            bool skipSelf = false;
            for (int i = _pcount - 1; i > 0; i--)
            {
                int j = next ? i : _pcount - i - 1;

                // in this case, the target provider is not in this stack
                if (!skipSelf && !CompareProviderTypes(provider, GetP(j)))
                    continue;

                // target provider is in this stack, keep going
                skipSelf = true;

                // search the next one instead
                int k = next ? j - 1 : j + 1;

                IRawElementProvider first = null;
                bool hasFirstChild;
                if (next)
                    hasFirstChild = GetP(k).GetFirstChild(out first);
                else
                    hasFirstChild = GetP(k).GetLastChild(out first);

                // found one
                if (hasFirstChild && first != null)
                {
                    // special case, skip repositioned first child
                    RawElementServerWrapper rv = Wrap(first);
                    rv = SkipRepositionedChildren(first, next, false);
                    if (rv != null)
                        return rv;
                }
                // continue to find a child
            }
            // we checked all children in the stack, didn't find one
            return null;
        }

        /// <summary>
        /// Starts at start, or at its sibling when skipStart is true, and keeps stepping in the
        /// given direction while the current element is a host window proxy whose navigation is
        /// overridden. Returns the wrapper of the first element that stays, or null when the
        /// siblings run out. Example: with skipStart false and an overridden window as first child,
        /// the walk moves to its next sibling and stops at the first element that is not such a
        /// window.
        /// </summary>
        private static RawElementServerWrapper SkipRepositionedChildren(IRawElementProvider start, bool next, bool skipStart)
        {
            if (start == null)
                return null;

            IRawElementProvider provider = start;
            RawElementServerWrapper wrapper2 = null;

            bool skip = skipStart;
            do
            {
                if (skip)
                {
                    bool hasSibling;
                    if (next)
                        hasSibling = provider.GetNextSibling(out provider);
                    else
                        hasSibling = provider.GetPreviousSibling(out provider);
                    // A failed or null sibling step ends the walk with null, so repositioned
                    // windows at the end of a chain give no result rather than being returned.
                    if (!hasSibling || provider == null)
                    {
                        wrapper2 = null;
                        break;
                    }
                }
                // After the first pass every further pass moves to a sibling, so the same element
                // is never wrapped twice in a row.
                skip = true;
                wrapper2 = Wrap(provider);
            } while (provider is HwndProxyElementProvider && wrapper2.IsNavigationOverridden());
            // The first element not repositioned by an override, or null when the sibling walk ran
            // out.
            return wrapper2;
        }

        /// <summary>
        /// Compares concrete types after unwrapping, so two different instances of the same
        /// provider type count as a match; a stack slot is located by type, not by identity.
        /// </summary>
        private static bool CompareProviderTypes(IRawElementProvider p1, IRawElementProvider p2) 
        {
            object o1 = p1;
            if (o1 is RawElementProviderWrapper)
                o1 = ((RawElementProviderWrapper)p1).RawProvider;

            object o2 = p2;
            if (o2 is RawElementProviderWrapper)
                o2 = ((RawElementProviderWrapper)p2).RawProvider;

            return (o1.GetType() == o2.GetType());
        }

#endregion // Helper functions
    }
}
