using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows;
using MS.Internal.Automation;

using Accessibility;  // For IAccessible
using MS.Win32;

using UmsAutomation = System.Windows.Automation;
using UmsProvider = System.Windows.Automation.InteropProvider;

namespace System.Windows.Automation
{
    /// <summary>
    /// Base class for pattern APIs exposed to the client
    /// All pattern based accessors (like <see cref="SelectionPattern"/> are
    ///   derived from this class
    /// </summary>
    public class BasePattern
    {
        // These methods are the common methods for all patterns.  They are only used
        // in the Pattern APIs.  We don't use them in writing automation.

        internal BasePattern(LogicalElement el, object target)
        {
            // The pattern keeps the element for property reads and the raw target for method
            // calls.
            _el = el;
            _targetAsObject = target;

            // The target stays locked for remoting for as long as this pattern object lives. The
            // finalizer is what releases it.
            Misc.LockRemoteObject(_targetAsObject);
        }

        /// <summary>
        /// Unlocking is tied to garbage collection, so the remote object stays locked until this
        /// pattern is collected, not when the caller stops using it.
        /// </summary>
        ~BasePattern()
        {
            Misc.UnlockRemoteObject(_targetAsObject);
        }

        /// <summary>
        /// Reads a property through the element's server side and falls back to the schema default
        /// when the provider answers NotSupported or UseDefault. Returns null when the property has
        /// no schema entry. Callers unbox the result, so a null reaching a cast to int, bool, float
        /// or an enum throws there.
        /// </summary>
        internal object GetPropertyValueUseDefault(AutomationProperty property)
        {
            // Read permission is asserted for the element before the property is fetched from the
            // server side.
            Misc.GetClientRemoteCallPermission(_el, AutomationPermissionFlag.Read).Assert();

            object rawValue = _el.RawElementServerSide.GetPropertyValue(property, _targetAsObject);
            object wrappedValue = Misc.WrapPropertyOnLogicalClientSide(rawValue);

            // Any value other than the two sentinels, null included, is returned to the caller as
            // is.
            if ((wrappedValue != LogicalElement.NotSupported) &&
                (wrappedValue != LogicalElement.UseDefault))
            {
                return wrappedValue;
            }

            AutomationPropertyInfo propInfo;
            if (!Schema.GetPropertyInfo(property, out propInfo))
            {
                return null;
            }
            return propInfo.DefaultValue;
        }

        // Attributes
        internal LogicalElement _el;
        internal object _targetAsObject;
    }

    /// <summary>
    /// <para>ApplicationWindowPattern - This is wrapper for people to program against
    ///   ApplicationWindow pattern
    /// </para>
    /// </summary>
    public class ApplicationWindowPattern : BasePattern
    {
        /// <summary>
        /// Pattern that provides programmatic access to the application's top-level window.
        /// </summary>
        public static readonly AutomationPattern Pattern= AutomationPattern.Register("ApplicationWindow");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty CanArrangeChildWindowsProperty
                                = AutomationProperty.Register("ApplicationWindow.CanArrangeChildWindows");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty RelatedTaskBarButtonProperty
                                = AutomationProperty.Register("ApplicationWindow.RelatedTaskBarButton");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty StatusIndicatorProperty
                                = AutomationProperty.Register("ApplicationWindow.StatusIndicator");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty SystemMenuProperty
                                = AutomationProperty.Register("ApplicationWindow.SystemMenu");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty ToolBarsProperty
                                = AutomationProperty.Register("ApplicationWindow.ToolBars");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty MenuBarsProperty
                                = AutomationProperty.Register("ApplicationWindow.MenuBars");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty ScrollBarsProperty
                                = AutomationProperty.Register("ApplicationWindow.ScrollBars");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty StatusBarsProperty
                                = AutomationProperty.Register("ApplicationWindow.StatusBars");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty MdiChildrenProperty
                                = AutomationProperty.Register("ApplicationWindow.MdiChildren");

        /// <summary>
        /// Holds the same object as the base _targetAsObject, typed as the provider interface so
        /// methods can call it without a cast.
        /// </summary>
        private UmsProvider.IApplicationWindowInteropProvider _target;

        // Constructors
        private ApplicationWindowPattern(LogicalElement el, UmsProvider.IApplicationWindowInteropProvider target)
            : base(el, target)
        {
            _target = target;
        }


        //
        // Methods
        //

        /// <summary>
        /// <para>
        /// ArrangeChildWindows - This method arranges the child windows of the
        ///   application window in the given arrangement.
        /// </para>
        /// </summary>

        public bool ArrangeChildWindows(ChildArrangement position)
        {
            // Write permission is asserted on the target before a call that changes the window
            // layout. The provider's bool result is returned unchanged.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.ArrangeChildWindows(position);
        }

        /// <summary>
        /// Gets the tool bars.
        /// </summary>
        /// <value>
        /// The tool bars.
        /// </value>
        public LogicalElement[] GetToolBars()
        {
            // A null result passes through the array cast. A value of any other type makes the
            // cast throw InvalidCastException.
            return (LogicalElement[]) GetPropertyValueUseDefault(ToolBarsProperty);
        }

        /// <summary>
        /// Gets the menu bars.
        /// </summary>
        /// <value>
        /// The menu bars.
        /// </value>
        public LogicalElement[] GetMenuBars()
        {
            return (LogicalElement[]) GetPropertyValueUseDefault(MenuBarsProperty);
        }

        /// <summary>
        /// Gets the scroll bars.
        /// </summary>
        /// <value>
        /// The scroll bars.
        /// </value>
        public LogicalElement[] GetScrollBars()
        {
            return (LogicalElement[]) GetPropertyValueUseDefault(ScrollBarsProperty);
        }

        /// <summary>
        /// Gets the status bars.
        /// </summary>
        /// <value>
        /// The status bars.
        /// </value>
        public LogicalElement[] GetStatusBars()
        {
            return (LogicalElement[]) GetPropertyValueUseDefault(StatusBarsProperty);
        }

        /// <summary>
        /// Gets the child windows.
        /// </summary>
        /// <value>
        /// The child windows.
        /// </value>
        public LogicalElement[] GetMdiChildren()
        {
            return (LogicalElement[]) GetPropertyValueUseDefault(MdiChildrenProperty);
        }

        /// <summary>
        /// True if this top-level window supports the
        /// <see cref="ArrangeChildWindows"/> method.
        /// </summary>
        public bool CanArrangeChildWindows
        {
            // Unboxing to bool throws if neither the provider nor the schema supplies a value.
            get { return (bool) GetPropertyValueUseDefault(CanArrangeChildWindowsProperty); }
        }

        /// <summary>
        /// Gets the related task bar button.
        /// </summary>
        /// <value>
        /// The related task bar button.
        /// </value>
        public LogicalElement RelatedTaskBarButton
        {
            get { return (LogicalElement) GetPropertyValueUseDefault(RelatedTaskBarButtonProperty); }
        }

        /// <summary>
        /// Gets the status indicator.
        /// </summary>
        /// <value>
        /// The status indicator.
        /// </value>
        public LogicalElement StatusIndicator
        {
            get { return (LogicalElement) GetPropertyValueUseDefault(StatusIndicatorProperty); }
        }

        /// <summary>
        /// Gets the system menu.
        /// </summary>
        /// <value>
        /// The system menu.
        /// </value>
        public LogicalElement SystemMenu
        {
            get { return (LogicalElement) GetPropertyValueUseDefault(SystemMenuProperty); }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            // The target must implement IApplicationWindowInteropProvider, or this cast throws
            // InvalidCastException. The other Wrap methods have the same rule for their own
            // provider type.
            return new ApplicationWindowPattern(el, (UmsProvider.IApplicationWindowInteropProvider)target);
        }
    }


    /// <summary>
    /// NameAndData - Structure which holds name and data
    /// It is used to implement the IAssociatedInformation.GetInfo and GetXROINfo
    ///   APIs.
    /// </summary>
    [Serializable]
    public struct NameAndData
    {
        // Attributes
        private string _name;
        private object _data;
        private string _dataAsString;


        /// <summary>
        /// Name  of the extended object
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Extended property data
        /// </summary>
        public object Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        /// <summary>
        /// Extended property data as string
        /// </summary>
        public string DataAsString
        {
            get
            {
                return _dataAsString;
            }
            set
            {
                _dataAsString = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public NameAndData(string name, object data, string dataAsString)
        {
            // All three values are stored as given. Nothing checks that DataAsString matches Data,
            // and any of them may be null.
            _name        = name;
            _data        = data;
            _dataAsString  = dataAsString;
        }
    }

    /// <summary>
    /// <para>AssociatedInformationPattern - This is wrapper for people to program against
    ///   AssociatedInformation pattern
    /// </para>
    /// </summary>
    public class AssociatedInformationPattern: BasePattern
    {
        /// <summary>
        /// Pattern for associated information.
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("AssociatedInformation");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty SupportedDataProperty
                                = AutomationProperty.Register("AssociatedInformation.SupportedData");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty DisplayedDataProperty
                                = AutomationProperty.Register("AssociatedInformation.DisplayedData");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty ObjectTypeProperty
                                = AutomationProperty.Register("AssociatedInfoformation.ObjectType");


        private UmsProvider.IAssociatedInformationInteropProvider _target;

        // Constructors
        private AssociatedInformationPattern(LogicalElement el, UmsProvider.IAssociatedInformationInteropProvider target)
                                : base( el, target )
        {
            _target = target;
        }


        /// <summary>
        /// GetData
        /// </summary>
        public NameAndData[] GetData(int[] dataIds, GetDataOptions options)
        {
            // GetData is a read, so only Read permission is asserted, unlike the Write assert used
            // by methods that act on the control.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Read).Assert();
            return _target.GetData(dataIds, options);
        }

        /// <summary>
        /// Gets the supported data.
        /// </summary>
        /// <value>
        /// The supported data.
        /// </value>
        public int[] GetSupportedData()
        {
            // A null result passes through the int array cast. Any other type throws
            // InvalidCastException.
            return (int[]) GetPropertyValueUseDefault(SupportedDataProperty);
        }

        /// <summary>
        /// Gets the displayed data.
        /// </summary>
        /// <value>
        /// The displayed data.
        /// </value>
        public int[] GetDisplayedData()
        {
            return (int[]) GetPropertyValueUseDefault(DisplayedDataProperty);
        }

        /// <summary>
        /// Gets the type of the extended object.
        /// </summary>
        /// <value>
        /// The type of the extended object.
        /// </value>
        public string ObjectType
        {
            get { return (string) GetPropertyValueUseDefault(ObjectTypeProperty); }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new AssociatedInformationPattern(el, (UmsProvider.IAssociatedInformationInteropProvider)target);
        }

    }

    /// <summary>
    /// DockPattern - This is wrapper for people to program against
    ///   Dock pattern
    /// </summary>
    public class DockPattern : BasePattern
    {
        /// <summary>
        /// Pattern for docking elements in the desktop.
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("Dock");

        private UmsProvider.IDockInteropProvider _target;

        // Constructors
        private DockPattern(LogicalElement el, UmsProvider.IDockInteropProvider target)
                                : base( el, target )
        {
            _target = target;
        }


        // Methods


        /// <summary>
        /// <para>
        /// SetDockStyle - This method is to set the dock position of the element
        /// </para>
        /// <para>
        /// Exceptions: ArgumentException, ArgumentOutOfRangeException,
        ///   InvalidOperationException
        /// </para>
        /// </summary>
        public bool SetDockStyle(DockPosition dockPosition)
        {
            // Write permission is asserted before the dock position is handed to the provider.
            // dockPosition is not checked here.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.SetDockStyle( dockPosition );
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new DockPattern(el, (UmsProvider.IDockInteropProvider)target);
        }
    }

    /// <summary>
    /// ExpandCollapsePattern
    /// </summary>
    public class ExpandCollapsePattern : BasePattern
    {
        /// <summary>
        /// Pattern that supports collapsing and expanding the child elements.
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("ExpandCollapse");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty StateProperty
                                = AutomationProperty.Register("ExpandCollapse.State");

        private UmsProvider.IExpandCollapseInteropProvider _target;

        // Constructors
        private ExpandCollapsePattern(LogicalElement el, UmsProvider.IExpandCollapseInteropProvider target)
                                : base( el, target )
        {
            _target = target;
        }


        /// <summary>
        /// Expand
        /// </summary>
        public bool Expand()
        {
            // Expand and Collapse both assert Write permission and return the provider's bool
            // result unchanged.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.Expand();
        }

        /// <summary>
        /// Collapse
        /// </summary>
        public bool Collapse()
        {
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.Collapse();
        }

        /// <summary>
        /// Property
        /// </summary>
        public ExpandCollapseState State
        {
            // Unboxing to the enum throws if the value resolves to null.
            get { return (ExpandCollapseState)GetPropertyValueUseDefault(StateProperty); }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new ExpandCollapsePattern(el, (UmsProvider.IExpandCollapseInteropProvider)target);
        }
    }

    /// <summary>
    /// GridItemPattern
    /// </summary>
    public class GridItemPattern : BasePattern
    {
        /// <summary>
        /// Pattern that organizes an element's physical and logical relationship with its child elements, or defines an element
        ///   that is part of a larger collection of identical elements. For example, cells in a grid or elements in a list.
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("GridItem");

        /// <summary>
        /// <para>Property - Zero-based row number</para>
        /// </summary>
        public static readonly AutomationProperty RowProperty
                                = AutomationProperty.Register("GridItem.Row");

        /// <summary>
        /// <para>Property - Zero-based col number</para>
        /// </summary>
        public static readonly AutomationProperty ColumnProperty
                                = AutomationProperty.Register("GridItem.Column");

        /// <summary>
        /// <para>Property - Number of rows spanned by this Cell</para>
        /// </summary>
        public static readonly AutomationProperty RowSpanProperty
                                = AutomationProperty.Register("GridItem.RowSpan");

        /// <summary>
        /// <para>Property - Number of columns spanned by this Cell</para>
        /// </summary>
        public static readonly AutomationProperty ColumnSpanProperty
                                = AutomationProperty.Register("GridItem.ColumnSpan");

        /// <summary>
        /// <para>Property - Retrieves the Grid associated with this GridItem</para>
        /// </summary>
        public static readonly AutomationProperty ContainingGridProperty
                                = AutomationProperty.Register("GridItem.Parent");

        private UmsProvider.IGridItemInteropProvider _target;

        // Constructors
        private GridItemPattern(LogicalElement el, UmsProvider.IGridItemInteropProvider target)
                                : base( el, target )
        {
            _target = target;
        }

        /// <summary>
        /// Property: Row
        /// </summary>
        public int Row
        {
            get
            {
                // Row and Column are zero-based, as the property summaries state.
                return (int)GetPropertyValueUseDefault(RowProperty);
            }
        }
        /// <summary>
        /// Property: Column
        /// </summary>
        public int Column
        {
            get
            {
                return (int)GetPropertyValueUseDefault(ColumnProperty);
            }
        }
        /// <summary>
        /// Property: RowSpan
        /// </summary>
        public int RowSpan
        {
            get
            {
                // RowSpan and ColumnSpan count cells, so a cell at row 2 with RowSpan 3 covers
                // rows 2, 3 and 4.
                return (int)GetPropertyValueUseDefault(RowSpanProperty);
            }
        }
        /// <summary>
        /// Property: ColumnSpan
        /// </summary>
        public int ColumnSpan
        {
            get
            {
                return (int)GetPropertyValueUseDefault(ColumnSpanProperty);
            }
        }
        /// <summary>
        /// Property: ContainingGrid
        /// </summary>
        public LogicalElement ContainingGrid
        {
            get
            {
                return (LogicalElement)GetPropertyValueUseDefault(ContainingGridProperty);
            }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new GridItemPattern(el, (UmsProvider.IGridItemInteropProvider)target);
        }
    }

    /// <summary>
    /// GridPattern
    /// </summary>
    public class GridPattern : BasePattern
    {
        /// <summary>
        /// Pattern that organizes a collection of elements in to rows and columns.
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("Grid");

        /// <summary>
        /// <para>Property - returns number of rows</para>
        /// </summary>
        public static readonly AutomationProperty RowCountProperty
                                = AutomationProperty.Register("Grid.RowCount");

        /// <summary>
        /// <para>Property - returns number of columns</para>
        /// </summary>
        public static readonly AutomationProperty ColumnCountProperty
                                = AutomationProperty.Register("Grid.ColumnCount");
        /// <summary>
        /// <para>Event - the grid was invalidated</para>
        /// </summary>
        public static readonly AutomationEvent GridInvalidatedEvent
                                = AutomationEvent.Register("Grid.GridInvalidated");

        /// <summary>
        /// Unlike most patterns here, the target is a provider-side wrapper class rather than an
        /// interop interface, and Wrap casts to that class.
        /// </summary>
        private MS.Internal.Automation.GridPatternProviderSideWrapper _target;

        // Constructors
        internal GridPattern(LogicalElement el, MS.Internal.Automation.GridPatternProviderSideWrapper target)
                                : base( el, target )
        {
            _target = target;
        }

        /// <summary>
        /// Returns the specified cell.
        /// </summary>
        public LogicalElement GetCell(int row, int column)
        {
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Read).Assert();
            // The provider's cell comes back raw and is wrapped as a LogicalElement before it
            // reaches the client. row and column are passed on unchecked.
            return LogicalElement.Wrap(_target.GetCell(row, column));
        }
        /// <summary>
        /// Property
        /// </summary>
        public int RowCount
        {
            get
            {
                return (int)GetPropertyValueUseDefault(RowCountProperty);
            }
        }
        /// <summary>
        /// Property
        /// </summary>
        public int ColumnCount
        {
            get
            {
                return (int)GetPropertyValueUseDefault(ColumnCountProperty);
            }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new GridPattern(el, (MS.Internal.Automation.GridPatternProviderSideWrapper)target);
        }
    }

    /// <summary>
    /// HierarchyItemPattern
    /// </summary>
    public class HierarchyItemPattern : BasePattern
    {
        /// <summary>
        /// Pattern that supports information about the UI structure, such as whether an element has any child elements or is a child element.
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("HierarchyItem");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty ParentProperty
                                = AutomationProperty.Register("HierarchyItem.Parent");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty FirstChildProperty
                                = AutomationProperty.Register("HierarchyItem.FirstChild");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty LastChildProperty
                                = AutomationProperty.Register("HierarchyItem.LastChild");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty NextSiblingProperty
                                = AutomationProperty.Register("HierarchyItem.NextSibling");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty PreviousSiblingProperty
                                = AutomationProperty.Register("HierarchyItem.PreviousSibling");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty DepthProperty
                                = AutomationProperty.Register("HierarchyItem.Depth");

        /// <summary>
        /// Event
        /// </summary>
        public static readonly AutomationEvent HierarchyChangedEvent
                                = AutomationEvent.Register("HierarchyItem.HierarchyChanged");

        private UmsProvider.IHierarchyItemInteropProvider _target;

        // Constructors
        private HierarchyItemPattern(LogicalElement el, UmsProvider.IHierarchyItemInteropProvider target)
                                : base( el, target )
        {
            _target = target;
        }

        /// <summary>
        /// Property
        /// </summary>
        public int Depth
        {
            // Each property getter below makes a separate property read, so walking siblings or
            // children costs one read per step.
            get { return (int)GetPropertyValueUseDefault(DepthProperty); }
        }

       /// <summary>
       /// Gets the parent.
       /// </summary>
       /// <value>
       /// The parent.
       /// </value>
        public LogicalElement Parent
        {
            get { return (LogicalElement)GetPropertyValueUseDefault(ParentProperty); }
        }

        /// <summary>
        /// Gets the first child.
        /// </summary>
        /// <value>
        /// The first child.
        /// </value>
        public LogicalElement FirstChild
        {
            get { return (LogicalElement)GetPropertyValueUseDefault(FirstChildProperty); }
        }

        /// <summary>
        /// Gets the last child.
        /// </summary>
        /// <value>
        /// The last child.
        /// </value>
        public LogicalElement LastChild
        {
            get { return (LogicalElement)GetPropertyValueUseDefault(LastChildProperty); }
        }

        /// <summary>
        /// Gets the previous sibling.
        /// </summary>
        /// <value>
        /// The previous sibling.
        /// </value>
        public LogicalElement PreviousSibling
        {
            get { return (LogicalElement)GetPropertyValueUseDefault(PreviousSiblingProperty); }
        }

        /// <summary>
        /// Gets the next sibling.
        /// </summary>
        /// <value>
        /// The next sibling.
        /// </value>
        public LogicalElement NextSibling
        {
            get { return (LogicalElement)GetPropertyValueUseDefault(NextSiblingProperty); }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new HierarchyItemPattern(el, (UmsProvider.IHierarchyItemInteropProvider)target);
        }
    }

    /// <summary>
    /// InvokePattern
    /// </summary>
    public class InvokePattern : BasePattern
    {
        /// <summary>
        /// Pattern that enables an element to be invoked.
        /// </summary>
        public static readonly AutomationPattern Pattern= AutomationPattern.Register("Invoke");

        /// <summary>
        /// Event
        /// </summary>
        public static readonly AutomationEvent InvokedEvent
                                = AutomationEvent.Register("Invoke.Invoked");


        private UmsProvider.IInvokeInteropProvider _target;

        // Constructors
        private InvokePattern(LogicalElement el, UmsProvider.IInvokeInteropProvider target)
                                : base( el, target )
        {
            _target = target;
        }

        // Methods

        /// <summary>
        /// Invokes the element
        /// </summary>
        public void Invoke()
        {
            // Invoke returns nothing, so a failure can reach the caller only as an exception from
            // the provider.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            _target.Invoke();
        }
        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new InvokePattern(el, (UmsProvider.IInvokeInteropProvider)target);
        }
    }


    /// <summary>
    /// <para>ValuePattern - This is wrapper for people to program against
    ///   Value pattern
    /// </para>
    /// </summary>
    public class ValuePattern : BasePattern
    {
        /// <summary>
        /// Pattern that enables access to and manipulates the value of an element.
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("Value");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty ValueAsObjectProperty
                                = AutomationProperty.Register("Value.ValueAsObject");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty ValueAsStringProperty
                                = AutomationProperty.Register("Value.ValueAsString");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty IsReadOnlyProperty
                                = AutomationProperty.Register("Value.IsReadOnly");


        private UmsProvider.IValueInteropProvider _target;

        // Constructors
        internal ValuePattern(LogicalElement el, UmsProvider.IValueInteropProvider target)
            : base(el, target)
        {
            _target = target;
        }

        // Methods

        /// <summary>
        /// <para>
        /// SetValue - This method is to set the value of value pattern
        /// </para>
        /// <para>
        /// Exceptions: ArgumentException, ArgumentOutOfRangeException,
        ///   InvalidOperationException
        /// </para>
        /// </summary>
        public bool SetValue(object val)
        {
            // val is passed to the provider unchanged; no conversion is done here.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.SetValue(val);
        }

        // Properties

        /// <summary>
        /// <para>
        /// ValueAsObject - This property is reading the value from the pattern
        /// </para>
        /// <para>
        /// <see cref="ValueAsObject"/> is defined as read-only.
        /// </para>
        /// </summary>
        public object ValueAsObject
        {
            get
            {
                // Returned without a cast, so any value, including null, reaches the caller.
                return GetPropertyValueUseDefault(ValueAsObjectProperty);
            }
        }

        /// <summary>
        /// The value as a string
        /// </summary>
        public string ValueAsString
        {
            get
            {
                // A null value passes through the string cast. A non-string value throws
                // InvalidCastException.
                return (string)GetPropertyValueUseDefault(ValueAsStringProperty);
            }
        }

        /// <summary>
        /// True if the value cannot be changed
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return (bool)GetPropertyValueUseDefault(IsReadOnlyProperty);
            }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new ValuePattern(el, (UmsProvider.IValueInteropProvider)target);
        }
    }

    /// <summary>
    /// <para>RangeValuePattern - This is wrapper for people to program against
    ///   RangeValue pattern
    /// </para>
    /// </summary>
    public class RangeValuePattern : ValuePattern
    {
        /// <summary>
        /// Pattern that exposes the properties of a control that has a range of values.For example, a slider.
        /// </summary>
        public static new readonly AutomationPattern Pattern = AutomationPattern.Register("RangeValue");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty MinimumProperty
                                = AutomationProperty.Register("RangeValue.Minimum");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty MaximumProperty
                                = AutomationProperty.Register("RangeValue.Maximum");


        private UmsProvider.IRangeValueInteropProvider _target;

        // Constructors
        private RangeValuePattern(LogicalElement el, UmsProvider.IRangeValueInteropProvider target)
                                : base( el, target )
        {
            _target = target;
        }

        // Properties

        /// <summary>
        /// <para>Maximum - Property holds the maximal updated value</para>
        /// </summary>
        public object Maximum
        {
            // Maximum and Minimum stay object-typed. Nothing here converts them to a number or
            // checks that Minimum is below Maximum.
            get { return GetPropertyValueUseDefault(MaximumProperty); }
        }

        /// <summary>
        /// <para>Minimum - Property holds the minimal setting value</para>
        /// </summary>
        public object Minimum
        {
            get { return GetPropertyValueUseDefault(MinimumProperty); }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static new object Wrap(LogicalElement el, object target)
        {
            return new RangeValuePattern(el, (UmsProvider.IRangeValueInteropProvider)target);
        }
    }

    /// <summary>
    /// ScrollPattern
    /// </summary>
    public class ScrollPattern : BasePattern
    {
        /// <summary>
        /// Value for <see cref="SetScrollPercent"/>
        /// </summary>
        public const int NoScroll = -1;

        /// <summary>
        /// Pattern that provides support for controls that have content that cannot be fully diplayed,
        ///   so that only a part (viewing area) is displayed.
        /// </summary>
        public static readonly AutomationPattern Pattern= AutomationPattern.Register("Scroll");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty HorizontalScrollPercentProperty
                                = AutomationProperty.Register("Scroll.HorizontalScrollPercent");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty HorizontalViewSizeProperty
                                = AutomationProperty.Register("Scroll.HorizontalViewSize");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty VerticalScrollPercentProperty
                                = AutomationProperty.Register("Scroll.VerticalScrollPercent");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty VerticalViewSizeProperty
                                = AutomationProperty.Register("Scroll.VerticalViewSize");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty HorizontallyScrollableProperty
                                = AutomationProperty.Register("Scroll.HorizontallyScrollable");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty VerticallyScrollableProperty
                                = AutomationProperty.Register("Scroll.VerticallyScrollable");

        private MS.Internal.Automation.ScrollPatternProviderSideWrapper _target;

        // Constructors
        private ScrollPattern(LogicalElement el, MS.Internal.Automation.ScrollPatternProviderSideWrapper target)
                                : base( el, target )
        {
            _target = target;
        }

        // Methods

        /// <summary>
        /// <para>
        /// SetScrollPercent - This method is to set the current scroll percentage.
        /// </para>
        /// <para>
        /// Exceptions:
        ///   ArgumentException - if it failed, will throws argument exception
        /// </para>
        /// </summary>
        public bool SetScrollPercent(float horizontalPercent, float verticalPercent)
        {
            // NoScroll (-1) is the value set aside for an axis that does not scroll; other
            // percentages run from 0 to 100.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.SetScrollPercent(horizontalPercent, verticalPercent);
        }

        /// <summary>
        /// <para>
        /// Scroll - This method is to scroll the current scroll percentage.
        /// </para>
        /// <para>
        /// Exceptions:
        ///   ArgumentException - if it failed, will throws argument exception
        /// </para>
        /// </summary>
        public bool Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount)
        {
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.Scroll(horizontalAmount, verticalAmount);
        }

        /// <summary>
        /// <para>
        /// ScrollIntoView - This method is to scroll the given element into view.
        /// </para>
        /// <para>
        /// Exceptions:
        ///   ArgumentException - if it failed, will throws argument exception
        /// </para>
        /// </summary>
        public bool ScrollIntoView(LogicalElement le, bool alignToTop)
        {
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            // The element is converted to its server-side wrapper before it is passed to the
            // provider.
            return _target.ScrollIntoView(Misc.LogicalToServerWrapper(le), alignToTop);
        }

        /// <summary>
        /// Scroll horizontal.
        /// </summary>
        /// <param name="amount">The amount.</param>
        public void ScrollHorizontal(ScrollAmount amount)
        {
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            // The vertical axis gets ScrollAmount.NoAmount so only the horizontal position is
            // asked to move. Unlike Scroll, the provider's bool result is dropped.
            _target.Scroll(amount, ScrollAmount.NoAmount);
        }

        /// <summary>
        /// Scroll vertical.
        /// </summary>
        /// <param name="amount">The amount.</param>
        public void ScrollVertical(ScrollAmount amount)
        {
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            // Mirror of ScrollHorizontal: only the vertical amount is passed, and the result is
            // dropped.
            _target.Scroll(ScrollAmount.NoAmount, amount);
        }

        /// <summary>
        /// <para>
        /// HorizontalScrollPercent - This property is to get current horizontal scroll
        ///   percentage value. The value can be -1(doesn't scroll), 0% - 100%.
        /// </para>
        /// </summary>
        public float HorizontalScrollPercent
        {
            // Unboxing to float throws if the provider returns a boxed double or int rather than a
            // float.
            get { return (float)GetPropertyValueUseDefault(HorizontalScrollPercentProperty); }
        }

        /// <summary>
        /// <para>
        /// VerticalScrollPercent - This property is to get current vertically scroll
        ///   percentage value. The value can be -1(doesn't scroll), 0% - 100%.
        /// </para>
        /// </summary>
        public float VerticalScrollPercent
        {
            get { return (float)GetPropertyValueUseDefault(VerticalScrollPercentProperty); }
        }

        /// <summary>
        /// <para>
        /// HorizontalViewSize - This property is to get the current horizontal scrolling
        ///   view size relative to the content onwed by the element itself
        /// </para>
        /// </summary>
        public float HorizontalViewSize
        {
            // Same unboxing rule as the percent properties: only a boxed float is accepted.
            get { return (float)GetPropertyValueUseDefault(HorizontalViewSizeProperty); }
        }

        /// <summary>
        /// <para>
        /// VerticalViewSize - This property is to get the current vertical scrolling
        ///   view size relative to the content onwed by the element itself
        /// </para>
        /// </summary>
        public float VerticalViewSize
        {
            get { return (float)GetPropertyValueUseDefault(VerticalViewSizeProperty); }
        }

        /// <summary>
        /// <para>
        /// HorizontallyScrollable - This property is to get whether the control supports
        ///   horizontal scrolling.
        /// </para>
        /// </summary>
        public bool HorizontallyScrollable
        {
            // Unboxing to bool throws if the value resolves to null.
            get { return (bool)GetPropertyValueUseDefault(HorizontallyScrollableProperty); }
        }

        /// <summary>
        /// <para>
        /// VerticallyScrollable - This property is to get whether the control supports
        ///   vertical scrolling.
        /// </para>
        /// </summary>
        public bool VerticallyScrollable
        {
            get { return (bool)GetPropertyValueUseDefault(VerticallyScrollableProperty); }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new ScrollPattern(el, (MS.Internal.Automation.ScrollPatternProviderSideWrapper)target);
        }
    }

    /// <summary>
    /// <para>SelectionPattern - This is wrapper for people to program against
    ///   Selection pattern
    /// </para>
    /// </summary>
    public class SelectionPattern: BasePattern
    {
        /// <summary>
        /// Pattern that contains selected items in a container.
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("Selection");

        /// <summary>
        /// Pattern that contains selected items in a container.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public static readonly AutomationPattern SelectionByIDPattern = AutomationPattern.Register("SelectionByID");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty SelectionProperty
                                = AutomationProperty.Register("Selection.Selection");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty SupportsMultipleSelectionProperty
                                = AutomationProperty.Register("Selection.SupportsMultipleSelection");

        /// <summary>
        /// Property
        /// </summary>
        public static readonly AutomationProperty AtLeastOneSelectionRequiredProperty
                                = AutomationProperty.Register("Selection.AtLeastOneSelectionRequired");

        /// <summary>
        /// Event
        /// </summary>
        public static readonly AutomationEvent InvalidatedEvent
                                = AutomationEvent.Register("Selection.InvalidatedEvent");


        private UmsProvider.ISelectionInteropProvider _target;

        // Constructors
        private SelectionPattern(LogicalElement el, UmsProvider.ISelectionInteropProvider target)
                                : base( el, target )
        {
            _target = target;
        }

        // Properties

        /// <summary>
        /// The currently selected elements
        /// </summary>
        public System.Collections.IEnumerable Selection
        {
            // Any IEnumerable passes this cast; the type of the items is not checked here.
            get { return (System.Collections.IEnumerable)GetPropertyValueUseDefault(SelectionProperty); }
        }

        /// <summary>
        /// <para>
        /// SupportsMultipleSelection - Property indicates if the control allows more
        ///   than one element to be selected at a time.
        /// </para>
        /// </summary>
        public bool SupportsMultipleSelection
        {
            // Like every bool property here, this throws on unboxing if the value resolves to
            // null.
            get { return (bool) GetPropertyValueUseDefault(SupportsMultipleSelectionProperty); }
        }

        /// <summary>
        /// <para>
        /// AtLeastOneSelectionRequired - Property indicates if the control requires
        ///   at least one item always selected.
        /// </para>
        /// </summary>
        public bool AtLeastOneSelectionRequired
        {
            get { return (bool) GetPropertyValueUseDefault(AtLeastOneSelectionRequiredProperty); }
        }

        /// <summary>
        /// <para>Wrapper Method</para>
        /// </summary>
        /// <remarks>
        ///   This method is used by LogicalElement to construct the pattern on demand
        /// </remarks>
        internal static object Wrap(LogicalElement el, object target)
        {
            return new SelectionPattern(el, (UmsProvider.ISelectionInteropProvider)target);
        }
    }
}
