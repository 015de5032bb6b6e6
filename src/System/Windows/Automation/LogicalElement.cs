namespace System.Windows.Automation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Security;
    using System.Security.Permissions;
    using MS.Win32;
    using MS.Internal.Automation;
    using System.Windows.Automation.InteropProvider;

    /// <summary>
    /// LogicalElement - an element of the logical automation tree.
    /// </summary>
    public sealed class LogicalElement
    {
        /// <summary>
        /// The server-side raw element this logical element wraps.
        /// </summary>
        private RawElementServerWrapper _el;

        /// <summary>
        /// Locking the remote object on construction and unlocking it in the finalizer ties its
        /// lifetime to this LogicalElement.
        /// </summary>
        private LogicalElement(RawElementServerWrapper el)
        {
            _el = el;
            Misc.LockRemoteObject(_el);
        }

        ~LogicalElement()
        {
            Misc.UnlockRemoteObject(_el);
        }

        /// <summary>
        /// Check two logical elements are the same
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // The is-test also rejects null, so the null check before it is only an early exit.
            if (obj == null || !(obj is LogicalElement))
            {
                return false;
            }

            return Misc.Compare(this, (LogicalElement) obj);
        }

        /// <summary>
        /// Get the Hash code for a logical element
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Equal elements have equal runtime ids, which keeps this hash consistent with Equals.
            int [] runtimeId = GetRuntimeId();
            int val = 0;
            for (int i = 0; i < runtimeId.Length; i ++)
            {
                // ^ binds more loosely than *, so this is (val*2)^id. Example: for the ids {1,2},
                // val goes 0 -> 1 -> 2^2 = 0.
                val = val * 2 ^ runtimeId [i];
            }

            return val;
        }

        /// <summary>
        /// override == for two logical elements
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator ==(LogicalElement left, LogicalElement right)
        {
            // The casts to object compare references, which stops == from calling itself again.
            if ((object) left == null)
            {
                return (object) right == null;
            }
            else if ((object) right == null)
            {
                return (object) left == null;
            }

            return left.Equals(right);
        }

        /// <summary>
        /// override !=
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static bool operator !=(LogicalElement left, LogicalElement right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Return the element from a Point
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static LogicalElement FromPoint(Point pt)
        {
            AutomationPermission.Demand(AutomationPermissionFlag.Read);
            RawElementServerWrapper el = Automation.RawElementServerSideFromPoint(pt);
            // The raw element hit at a point may not be exposed as logical, so the search climbs
            // to the nearest ancestor that is.
            el = FindNearestLogicalElement(el);
            return Wrap(el);
        }

        /// <summary>
        /// Return the element from a win32 window handle
        /// </summary>
        /// <param name="hwnd"></param>
        /// <returns></returns>
        public static LogicalElement FromHandle(IntPtr hwnd)
        {
            // A zero handle is rejected before the permission demand.
            Misc.ValidateArgument(hwnd != IntPtr.Zero, SRID.HwndMustBeNonNULL);
            AutomationPermission.Demand(AutomationPermissionFlag.Read);
            return Wrap(ProxyManager.RawElementFromHwnd(NativeMethods.HWND.Cast(hwnd), 0));
        }
        
        /// <summary>
        /// Return an array of supported UIA properties for the element
        /// </summary>
        /// <returns></returns>
        public AutomationProperty [] GetSupportedProperties()
        {
            // The assert lets the call to a remote element go through without each caller holding
            // the remote-call permission.
            Misc.GetClientRemoteCallPermission(_el, AutomationPermissionFlag.Read).Assert();
            return _el.GetSupportedProperties();
        }

        /// <summary>
        /// Get propert value for the logical element 
        /// </summary>
        /// <param name="idProp"></param>
        /// <returns></returns>
        public object GetPropertyValue(AutomationProperty idProp)
        {
            Misc.GetClientRemoteCallPermission(_el, AutomationPermissionFlag.Read).Assert();
            object val = _el.GetPropertyValue(idProp);
            // Raw values such as element references are converted into client-side types, which is
            // how the navigation properties come back as LogicalElement.
            return Misc.WrapPropertyOnLogicalClientSide(val);
        }

        /// <summary>
        /// Get the runtime id for the logical element, RuntimeId is very useful
        /// to find the same element in the logical tree.
        /// </summary>
        /// <returns></returns>
        public Int32 [] GetRuntimeId()
        {
            Misc.GetClientRemoteCallPermission(_el, AutomationPermissionFlag.Read).Assert();
            return _el.GetRuntimeId();
        }

        /// <summary>
        /// Get the control pattern object for the given pattern from the logical element,
        /// such as Invoke, Value or Range.
        /// </summary> 
        /// <param name="pattern"></param>
        /// <returns></returns>
        public object GetPattern(AutomationPattern pattern)
        {
            // Patterns can change the element, so Write is asserted as well as Read.
            Misc.GetClientRemoteCallPermission(_el,
                                               AutomationPermissionFlag.Read | AutomationPermissionFlag.Write).Assert();
            return Misc.WrapInterfaceOnClientSide(this, _el.GetInterface(pattern), pattern);
        }

        /// <summary>
        /// Get the control patterns supported by the logical element.
        /// </summary>
        /// <returns></returns>
        public AutomationPattern [] GetSupportedPatterns()
        {
            Misc.GetClientRemoteCallPermission(_el, AutomationPermissionFlag.Read).Assert();
            return _el.GetSupportedPatterns();
        }

        /// <summary>
        /// Set the focus on the logical element
        /// </summary>
        /// <returns></returns>
        public bool SetFocus()
        {
            Misc.GetClientRemoteCallPermission(_el,
                                               AutomationPermissionFlag.Read | AutomationPermissionFlag.Write).Assert();

            // false is passed to SetFocus; its meaning is defined by RawElementServerWrapper.
            return _el.SetFocus(false);
        }

        /// <summary>
        /// This function is different than GetClickablePoint. If the 
        /// point is not clickable or not specified, this function still return the center 
        /// of Bounding Recangle on acceptable.
        /// This function will return false if there's no clickable point.
        /// This function will also return false if the clickable point is an empty Rect.
        /// </summary>
        /// <returns></returns>
        public bool TryGetClickablePoint(out Point pt)
        {
            pt = new Point(0, 0);

            // try clickable point
            object ptObj = GetPropertyValue(LogicalElement.ClickablePointProperty);
            // A clickable point is used only if hit-testing it finds this same element; otherwise
            // the code falls back to the centre of the bounds.
            if (ptObj is Point)
            {
                if (Double.IsNaN(((Point) ptObj).X) || Double.IsNaN(((Point) ptObj).Y))
                {
                    // A NaN coordinate means no point at all, so the method returns false without
                    // trying the centre of the rectangle.
                    return false;
                }
                if (Automation.Compare(LogicalElement.FromPoint((Point) ptObj), this))
                {
                    pt = (Point) ptObj;
                    return true;
                }
            }

            // didn't work use bounding rectangle
            Rect r = BoundingRectangle;

            // an empty rect is a valid rectangle, no point will be clickable in this case.
            if (r.Left >= r.Right || r.Top >= r.Bottom)
            {
                return false;
            }

            // use the center of the Rect
            // actually FromPoint can still fail in an overlapping case
            pt.X = (r.Left + r.Right) / 2;
            pt.Y = (r.Top + r.Bottom) / 2;
            if (!Automation.Compare(LogicalElement.FromPoint(pt), this))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a clickable point of the element, falling back to the center
        /// of the Bounding Rectangle; throws a NoClickablePointException if
        /// there is none.
        /// </summary>
        /// <returns></returns>
        public Point GetClickablePoint()
        {
            Point pt;
            if (!TryGetClickablePoint(out pt))
            {
                throw new NoClickablePointException(SR.Get(SRID.LogicalElementNoClickablePoint));
            }
            return pt;
        }

        /// <summary>
        /// Return the persistent id associated with the logical element
        /// </summary>
        /// <returns></returns>
        public string GetPersistentId()
        {
            // The id's string form is used; the overload below also reports whether that string is
            // locale independent.
            PersistentId pid = PersistentId.GetPersistentId(this);
            return pid.ToString();
        }

        /// <summary>
        /// Return the persistent id associated with the logical element
        /// </summary>
        /// <returns></returns>
        public string GetPersistentId(out bool isLocaleIndependent)
        {
            PersistentId pid = PersistentId.GetPersistentId(this);
            isLocaleIndependent = pid.IsLocalizationSafe();
            return pid.ToString();
        }

        /// <summary>
        /// Return an element based on a persistent id.  
        /// Will throw an exception if persistent id cannot be resolved 
        /// into an element.
        /// </summary>
        /// <returns></returns>
        public static LogicalElement FromPersistentId(LogicalElement start, string persistentId)
        {
            // Parsing the string comes first, and per the summary, an id that cannot be resolved
            // throws rather than returning null.
            PersistentId pid = PersistentId.GetPersistentId(persistentId);

            return pid.GetMatchingLogicalElement(start);
        }

        /// <summary>
        /// This represents the root element of the logical tree.
        /// </summary>
        public static LogicalElement RootElement
        {
            get
            {
                AutomationPermission.Demand(AutomationPermissionFlag.Read);
                return Wrap(Automation.RootContext.RootElementProvider);
            }
        }

        /// <summary>
        /// Get current logical element that has focus
        /// </summary>
        public static LogicalElement FocusedElement
        {
            get
            {
                AutomationPermission.Demand(AutomationPermissionFlag.Read);
                return Wrap(Automation.FocusedRawElementServerSide);
            }
        }

        /// <summary>
        /// Logical parent of element.
        /// Gets the logical parent of this object.
        /// </summary>
        public LogicalElement Parent
        {
            get
            {
                // The as-cast turns any value that is not a LogicalElement, NotSupported for
                // example, into null; the siblings and children below do the same.
                return GetPropertyValue(ParentProperty) as LogicalElement;
            }
        }

        /// <summary>
        /// First child of element.
        /// </summary>
        public LogicalElement FirstChild
        {
            get
            {
                return GetPropertyValue(FirstChildProperty) as LogicalElement;
            }
        }

        /// <summary>
        /// Last child of element.
        /// </summary>
        public LogicalElement LastChild
        {
            get
            {
                return GetPropertyValue(LastChildProperty) as LogicalElement;
            }
        }

        /// <summary>
        /// Next sibling of element.
        /// </summary>
        public LogicalElement NextSibling
        {
            get
            {
                return GetPropertyValue(NextSiblingProperty) as LogicalElement;
            }
        }

        /// <summary>
        /// Previous sibling of element
        /// </summary>
        public LogicalElement PreviousSibling
        {
            get
            {
                return GetPropertyValue(PreviousSiblingProperty) as LogicalElement;
            }
        }

        /// <summary>
        /// The raw element associated with the logical element.
        /// </summary>
        public RawElement RawElement
        {
            get
            {
                AutomationPermission.Demand(AutomationPermissionFlag.Read);
                return RawElement.Wrap(_el);
            }
        }

        /// <summary>
        /// Get the bounding rectangle for the logical element
        /// </summary>
        /// <returns></returns>
        public Rect BoundingRectangle
        {
            get
            {
                // If the property value is not a Rect, the result is Rect.Empty, which
                // TryGetClickablePoint treats as having no clickable area.
                object rectObj = GetPropertyValue(BoundingRectangleProperty);
                if (rectObj is Rect)
                {
                    return (Rect) rectObj;
                }
                else
                {
                    return Rect.Empty;
                }
            }
        }

        /// <summary>
        /// Wrap a server-side object around a proxy.
        /// This will check for the case of the element living in another
        /// process for non-hwnd based providers
        /// </summary>
        /// <param name="el"></param>
        /// <returns></returns>
        internal static LogicalElement Wrap(RawElementServerWrapper el)
        {
            if (el == null)
            {
                return null;
            }

            Misc.GetClientRemoteCallPermission(el, AutomationPermissionFlag.Read).Assert();
            // A nonzero result is an HWND in another process; that element is then served by a
            // local HwndProxyElementProvider for that window.
            int hwnd = el.IsRemoteHwndProxy(SafeNativeMethods.GetCurrentProcessId());
            if (hwnd != 0)
            {
                el = RawElementServerWrapper.Wrap(new HwndProxyElementProvider(NativeMethods.HWND.Cast(new IntPtr(hwnd))));
            }

            return new LogicalElement(el);
        }

        /// <summary>
        /// Walk up the parent chain till we find a logical element.
        /// </summary>
        /// <param name="start"></param>
        /// <returns></returns>
        internal static RawElementServerWrapper FindNearestLogicalElement(RawElementServerWrapper start)
        {
            // Climbs from start up through the raw parents; a missing or non-bool flag counts as
            // logical, so only an explicit false makes the search go on upward.
            RawElementServerWrapper el = start;
            do
            {
                object val = el.GetPropertyValue(RawElement.ExposeAsLogicalElementProperty);
                if (!(val is bool))
                {
                    return el;
                }

                if (((bool) val) == true)
                {
                    return el;
                }

                el = el.GetPropertyValue(RawElement.RawParentProperty) as RawElementServerWrapper;
            } while (el != null);

            // Reached only when the root is passed without finding a logical element, and Wrap
            // turns the null into a null LogicalElement.
            return null;
        }

        internal RawElementServerWrapper RawElementServerSide
        {
            get
            {
                return _el;
            }
        }

        // Standard properties
        public static readonly object NotSupported = AutomationIdentifier.Register('X', "NotSupported");
        public static readonly object UseDefault = AutomationIdentifier.Register('X', "UseDefault");

        /// <summary>
        /// Parent of element.
        /// Type is LogicalElement.
        /// </summary>
        public static readonly AutomationProperty ParentProperty = AutomationProperty.Register("Parent");

        /// <summary>
        /// First child of element.
        /// Type is LogicalElement.
        /// </summary>
        public static readonly AutomationProperty FirstChildProperty = AutomationProperty.Register("FirstChild");

        /// <summary>
        /// Last child of element.
        /// Type is LogicalElement.
        /// </summary>
        public static readonly AutomationProperty LastChildProperty = AutomationProperty.Register("LastChild");

        /// <summary>
        /// Next sibling of element.
        /// Type is LogicalElement.
        /// </summary>
        public static readonly AutomationProperty NextSiblingProperty = AutomationProperty.Register("NextSibling");

        /// <summary>
        /// Previous sibling of element.
        /// Type is LogicalElement.
        /// </summary>
        public static readonly AutomationProperty PreviousSiblingProperty = AutomationProperty.Register("PreviousSibling");

        /// <summary>
        /// Control type of element (eg ListBox, TreeItem, Window).
        /// </summary>
        public static readonly AutomationProperty ControlTypeProperty = AutomationProperty.Register("ControlType");

        public static readonly AutomationProperty LocalizedControlTypeProperty = AutomationProperty.Register("LocalizedControlType");

        /// <summary>
        /// Name of element (eg OK, Minimize, Start).
        /// </summary>
        public static readonly AutomationProperty NameProperty = AutomationProperty.Register("Name");

        /// <summary>
        /// String specifying the accelerator key assigned to the logical element (eg, "Ctrl+F2", "Ins")
        /// </summary>
        public static readonly AutomationProperty AcceleratorKeyProperty = AutomationProperty.Register("AcceleratorKey");

        /// <summary>
        /// String specifying the access key assigned to the logical element (eg, "F", "O")
        /// </summary>
        public static readonly AutomationProperty AccessKeyProperty = AutomationProperty.Register("AccessKey");

        /// <summary>
        /// Indicates whether the logical element currently has keyboard focus
        /// </summary>
        public static readonly AutomationProperty HasKeyboardFocusProperty = AutomationProperty.Register("HasKeyboardFocus");

        /// <summary>
        /// Indicates whether the logical element can accept keyboard focus.
        /// </summary>
        public static readonly AutomationProperty IsKeyboardFocusableProperty = AutomationProperty.Register("IsKeyboardFocusable");

        /// <summary>
        /// Indicates whether the logical element is enabled and can accept input.
        /// </summary>
        public static readonly AutomationProperty IsEnabledProperty = AutomationProperty.Register("IsEnabled");

        /// <summary>
        /// Element bounding rectangle in screen coordinates.
        /// </summary>
        public static readonly AutomationProperty BoundingRectangleProperty = AutomationProperty.Register("BoundingRectangle");

        /// <summary>
        /// Id of process that the element belongs to.
        /// </summary>
        public static readonly AutomationProperty ProcessIdProperty = AutomationProperty.Register("ProcessId");

        /// <summary>
        /// Persistent id.
        /// </summary>
        public static readonly AutomationProperty PersistentIdProperty = AutomationProperty.Register("PersistentId");

        /// <summary>
        /// Element identifier.
        /// </summary>
        public static readonly AutomationProperty ElementIdProperty = AutomationProperty.Register("ElementId");

        /// <summary>
        /// Runtime identifier of the element.
        /// </summary>
        public static readonly AutomationProperty RuntimeIdProperty = AutomationProperty.Register("RuntimeId");

        /// <summary>
        /// Element class name.
        /// </summary>
        public static readonly AutomationProperty ClassNameProperty = AutomationProperty.Register("ClassName");

        /// <summary>
        /// Raw text of the element.
        /// </summary>
        public static readonly AutomationProperty RawTextProperty = AutomationProperty.Register("RawText");

        /// <summary>
        /// Element help text.
        /// </summary>
        public static readonly AutomationProperty HelpTextProperty = AutomationProperty.Register("HelpText");

        // Built-in Actions Properties

        public static readonly AutomationProperty KeyboardHelpTextProperty  = AutomationProperty.Register("KeyboardHelpText");

        /// <summary>
        /// A point on the logical element that can receive mouse/keyboard events.
        /// </summary>
        public static readonly AutomationProperty ClickablePointProperty = AutomationProperty.Register("ClickablePoint");

        /// <summary>
        /// Indicates that the Name contains the same information as that provided by the end user
        /// </summary>
        public static readonly AutomationProperty NameIsSameAsTextProperty = AutomationProperty.Register("NameIsSameAsText");

        /// <summary>
        /// Indicates the logical element is selected for dragging.
        /// </summary>
        public static readonly AutomationProperty IsDragSourceProperty = AutomationProperty.Register("IsDragSource");

        /// <summary>
        /// Indicates the logical element is a drop target.
        /// </summary>
        public static readonly AutomationProperty IsDropTargetProperty = AutomationProperty.Register("IsDropTarget");

        /// <summary>
        /// BCP-47 locale
        /// </summary>
        public static readonly AutomationProperty CultureProperty = AutomationProperty.Register("Culture");

        /// <summary>
        /// Indicates that a logical element is peripheral to the user interface it is representing.
        /// </summary>
        public static readonly AutomationProperty IsPeripheralProperty = AutomationProperty.Register("IsPeripheral");

        /// <summary>
        /// URI referencing help file describing KeyboardHelpText
        /// </summary>
        public static readonly AutomationProperty KeyboardHelpURIProperty = AutomationProperty.Register("KeyboardHelpURI");

        /// <summary>
        /// Indicates alternate textual description (such as a descriptive placeholder in an edit control)
        /// </summary>
        public static readonly AutomationProperty AlternateTextProperty = AutomationProperty.Register("AlternateText");

        /// <summary>
        /// Indicates whether logical element's value, name and/or help text properties have changed
        /// Sender: Element.
        /// EventArgs: AutomationPropertyChangedEventArgs.
        /// </summary>
        public static readonly AutomationEvent AutomationPropertyChangedEvent = AutomationEvent.Register("AutomationPropertyChanged");

        /// <summary>
        /// Indicates logical element's logical structure changed
        /// Sender: Element.
        /// EventArgs: AutomationStructureChangedEventArgs.
        /// </summary>
        public static readonly AutomationEvent LogicalStructureChangedEvent = AutomationEvent.Register("LogicalStructureChanged");

        /// <summary>
        /// Indicates input focus has moved
        /// Sender: Element with focus.
        /// EventArgs: AutomationFocusChangedEventArgs contain old/new element pair
        /// </summary>
        public static readonly AutomationEvent AutomationFocusChangedEvent =
            AutomationEvent.Register("AutomationFocusChanged");

        /// <summary>
        /// Top level window event.
        /// </summary>
        public static readonly AutomationEvent TopLevelWindowEvent =
            AutomationEvent.Register("TopLevelWindow");

        /// <summary>
        /// Tree load event.
        /// </summary>
        public static readonly AutomationEvent TreeLoadEvent = AutomationEvent.Register("TreeLoad");

        public static readonly AutomationControlType ApplicationControlType = AutomationControlType.Register("Application");
        public static readonly AutomationControlType ButtonControlType =AutomationControlType.Register("Button");
        public static readonly AutomationControlType CalendarControlType =AutomationControlType.Register("Calendar");
        public static readonly AutomationControlType CheckBoxControlType =AutomationControlType.Register("CheckBox");
        public static readonly AutomationControlType ComboBoxControlType = AutomationControlType.Register("ComboBox");
        public static readonly AutomationControlType DateTimePickerControlType = AutomationControlType.Register("DateTimePicker");
        public static readonly AutomationControlType DialogControlType = AutomationControlType.Register("Dialog");
        public static readonly AutomationControlType DocumentControlType = AutomationControlType.Register("Document");
        public static readonly AutomationControlType EditControlType = AutomationControlType.Register("Edit");
        public static readonly AutomationControlType FrameControlType = AutomationControlType.Register("Frame");
        public static readonly AutomationControlType HeaderControlType =  AutomationControlType.Register("Header");
        public static readonly AutomationControlType HeaderItemControlType = AutomationControlType.Register("HeaderItem");
        public static readonly AutomationControlType HyperLinkControlType =  AutomationControlType.Register("HyperLink");
        public static readonly AutomationControlType HyperLinkListControlType = AutomationControlType.Register("HyperLinkList");
        public static readonly AutomationControlType ImageControlType = AutomationControlType.Register("Image");
        public static readonly AutomationControlType IpAddressControlType = AutomationControlType.Register("IpAddress");
        public static readonly AutomationControlType ListBoxControlType = AutomationControlType.Register("ListBox");
        public static readonly AutomationControlType ListItemControlType = AutomationControlType.Register("ListItem");
        public static readonly AutomationControlType ListViewControlType = AutomationControlType.Register("ListView");
        public static readonly AutomationControlType MenuControlType = AutomationControlType.Register("Menu");
        public static readonly AutomationControlType MenuBarControlType = AutomationControlType.Register("MenuBar");
        public static readonly AutomationControlType MenuItemControlType = AutomationControlType.Register("MenuItem");
        public static readonly AutomationControlType PasswordControlType = AutomationControlType.Register("Password");
        public static readonly AutomationControlType ProgressBarControlType = AutomationControlType.Register("ProgressBar");
        public static readonly AutomationControlType RadioButtonControlType = AutomationControlType.Register("RadioButton");
        public static readonly AutomationControlType ScrollBarControlType = AutomationControlType.Register("ScrollBar");
        public static readonly AutomationControlType SliderControlType = AutomationControlType.Register("Slider");
        public static readonly AutomationControlType SpinnerControlType = AutomationControlType.Register("Spinner");
        public static readonly AutomationControlType StatusBarControlType =AutomationControlType.Register("StatusBar");
        public static readonly AutomationControlType TabControlType = AutomationControlType.Register("Tab");
        public static readonly AutomationControlType TabItemControlType = AutomationControlType.Register("TabItem");
        public static readonly AutomationControlType TitleBarControlType = AutomationControlType.Register("TitleBar");
        public static readonly AutomationControlType ToolbarControlType = AutomationControlType.Register("Toolbar");
        public static readonly AutomationControlType TooltipControlType = AutomationControlType.Register("Tooltip");
        public static readonly AutomationControlType TreeViewControlType = AutomationControlType.Register("TreeView");
        public static readonly AutomationControlType TreeViewItemControlType = AutomationControlType.Register("TreeViewItem");
        public static readonly AutomationControlType UnknownControlType = AutomationControlType.Register("Unknown");
    }
}
