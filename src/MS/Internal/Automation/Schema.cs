/*
 * Holds the static schema that links each automation property and control pattern to its metadata.
 * GetPropertyInfo and GetPatternInfo find entries by linear search on the identifier, while
 * GetBasicProperties and GetPatternInfoTable return the shared arrays themselves. Each property
 * entry pairs an identifier with its owning pattern (null for element-level properties), a getter
 * delegate that reads the value from a provider object, a name, a declared type, a flag and a
 * default value. Pattern getters cast the provider to a pattern interface or, for Scroll, Grid and
 * Table, to the wrapper object that those patterns' server-side wrap delegates produce. All of
 * this state is built once during static initialization, and nothing in the class writes to it
 * afterwards.
 */
using System.Collections;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;

namespace MS.Internal.Automation
{
    // Stateless utility class placing properties/patterns in a property/pattern table
    internal sealed class Schema
    {
        // Nothing creates us
        private Schema()
        {
        }

        //---------------------------------------------------------------------------
        //
        // Schema Routines
        //
        //---------------------------------------------------------------------------

        #region Schema Routines

        internal static bool GetPropertyInfo(AutomationProperty id, out AutomationPropertyInfo info)
        {
            // The search is linear over the property table in declaration order, which holds over
            // a hundred entries, so a lookup can cost that many comparisons. The search goes by
            // identifier, not by name, because names repeat: both the Table and TableItem entries
            // are named "RowHeaders" and "ColumnHeaders".
            foreach (AutomationPropertyInfo currInfo in _propertyInfoTable)
            {
                // Identifiers are compared with the == operator of AutomationProperty. The first
                // match returns at once, so if two entries ever carried the same identifier, the
                // earlier one in the table would always be the one returned.
                if (currInfo.ID == id)
                {
                    // The entry handed out is the shared table object itself, not a copy. Every
                    // caller that looks up the same identifier receives the same instance.
                    info = currInfo;
                    // Returning from inside the foreach stops the enumeration right away, so the
                    // entries after the match are never touched.
                    return true;
                }
            }

            // An out parameter must be assigned on every path. A miss therefore sets info to null,
            // and callers have to test the bool result before they dereference it.
            info = null;
            // False means the identifier has no entry in the schema, so no getter, type or default
            // value can be found for it through this class.
            return false;
        }

        /// <summary>
        /// Follows the same first-match linear search as GetPropertyInfo, but over the pattern
        /// table of 22 entries. On a miss it leaves info null and returns false.
        /// </summary>
        internal static bool GetPatternInfo(AutomationPattern id, out AutomationPatternInfo info)
        {
            // Order in the pattern table decides the search cost: Invoke is found after one
            // comparison and Text, the last entry, after 22.
            foreach (AutomationPatternInfo currInfo in _patternInfoTable)
            {
                // Patterns are matched by the == operator of AutomationPattern on the ID of each
                // entry. The entry's name string plays no part in the lookup.
                if (currInfo.ID == id)
                {
                    // The caller receives the shared table entry itself. Any property array or
                    // wrap delegate it exposes is the same object for every caller.
                    info = currInfo;
                    // Exits on the first match, so a pattern listed twice would always resolve to
                    // its earlier entry.
                    return true;
                }
            }

            // Setting info to null here satisfies the definite-assignment rule for out parameters
            // on the failure path.
            info = null;
            // False tells the caller the pattern is unknown to the schema. No client-side or
            // server-side wrapper can be obtained for it here.
            return false;
        }

        /// <summary>
        /// Returns the static _basicProperties array itself rather than a copy. Every caller shares
        /// one instance, so callers must treat it as read-only or they would change the list for
        /// all later callers.
        /// </summary>
        internal static AutomationProperty[] GetBasicProperties()
        {
            // The order of the returned list follows _basicProperties, not the property table, so
            // for example ExposeAsLogicalElement comes right after ProcessId here but much later
            // in the table.
            return _basicProperties;
        }

        /// <summary>
        /// Exposes the whole pattern table by reference so callers can walk every pattern the
        /// schema knows, in declaration order from Invoke to Text.
        /// </summary>
        internal static AutomationPatternInfo[] GetPatternInfoTable()
        {
            // No copy is made; a caller that replaced an element would change what GetPatternInfo
            // finds for everyone.
            return _patternInfoTable;
        }

        #endregion

        //---------------------------------------------------------------------------
        //
        // Pattern Property Getters
        //
        //---------------------------------------------------------------------------

        #region Pattern Property Getters

        private static object GetValueValueAsObject(object target)
        {
            // Every pattern getter in this region has the same shape. An AutomationPropertyGetter
            // delegate built in the property table receives the provider as target, casts it,
            // reads one member and returns it as object, boxing it if it is a value type. A target
            // of the wrong type makes the cast throw InvalidCastException, and a null target
            // passes the cast but then throws NullReferenceException on the member access.
            return ((IValueInteropProvider)target).ValueAsObject;
        }

        /// <summary>
        /// Backs the ValueAsString entry, whose declared type is string and whose default is the
        /// empty string.
        /// </summary>
        private static object GetValueValueAsString(object target)
        {
            // The string passes through as is. A null from the provider is not replaced here by
            // the empty default in the table.
            return ((IValueInteropProvider)target).ValueAsString;
        }

        /// <summary>
        /// Backs the entry named "ValueIsReadOnly". Unlike most boolean entries in the table, its
        /// default is true rather than false.
        /// </summary>
        private static object GetValueIsReadOnly(object target)
        {
            // The value reaches the caller boxed as object, so callers unbox it, matching the bool
            // type declared in the table.
            return ((IValueInteropProvider)target).IsReadOnly;
        }

        /// <summary>
        /// Its table entry declares the type object with a null default, so the schema fixes no
        /// numeric type for the minimum. Whatever the provider returns is passed straight through.
        /// </summary>
        private static object GetRangeValueMinimum(object target)
        {
            // Nothing here checks that Minimum is not greater than Maximum; the two are read by
            // separate getters, each with its own call to the provider.
            return ((IRangeValueInteropProvider)target).Minimum;
        }

        /// <summary>
        /// Paired with GetRangeValueMinimum and declared the same way: type object, default null,
        /// and no conversion applied.
        /// </summary>
        private static object GetRangeValueMaximum(object target)
        {
            // The maximum is read fresh on every call, so two calls may see different values if
            // the provider changes between them.
            return ((IRangeValueInteropProvider)target).Maximum;
        }

        /// <summary>
        /// Casts to ScrollPatternProviderSideWrapper rather than to an interface. The Scroll entry
        /// of the pattern table registers ScrollPatternProviderSideWrapper.Wrap as its server-side
        /// wrapper, so all six Scroll getters expect to receive that wrapper, and a bare provider
        /// would fail the cast. The table default for this entry is 0.0f.
        /// </summary>
        private static object GetScrollHorizontalScrollPercent(object target)
        {
            // The declared type is float, so the value arrives boxed and callers unbox it as
            // float.
            return ((ScrollPatternProviderSideWrapper)target).HorizontalScrollPercent;
        }

        /// <summary>
        /// Its entry defaults to 100.0f, in contrast to the 0.0f default of the matching scroll
        /// percent entry.
        /// </summary>
        private static object GetScrollHorizontalViewSize(object target)
        {
            // Read through the same provider-side wrapper as the other Scroll getters; the
            // wrapper, not this class, decides how the value is obtained.
            return ((ScrollPatternProviderSideWrapper)target).HorizontalViewSize;
        }

        /// <summary>
        /// The vertical counterpart of GetScrollHorizontalScrollPercent, with the same wrapper
        /// cast, float type and 0.0f default.
        /// </summary>
        private static object GetScrollVerticalScrollPercent(object target)
        {
            // The horizontal and vertical values are read by separate delegate calls; nothing here
            // reads them together as one snapshot.
            return ((ScrollPatternProviderSideWrapper)target).VerticalScrollPercent;
        }

        /// <summary>
        /// Mirrors GetScrollHorizontalViewSize; its table entry also defaults to 100.0f.
        /// </summary>
        private static object GetScrollVerticalViewSize(object target)
        {
            // The cast requires the ScrollPatternProviderSideWrapper type, as for every Scroll
            // getter.
            return ((ScrollPatternProviderSideWrapper)target).VerticalViewSize;
        }

        /// <summary>
        /// Declared as bool with a default of false in the table, so a caller that falls back to
        /// the default treats the element as not horizontally scrollable.
        /// </summary>
        private static object GetScrollHorizontallyScrollable(object target)
        {
            // The bool comes back boxed as object.
            return ((ScrollPatternProviderSideWrapper)target).HorizontallyScrollable;
        }

        /// <summary>
        /// Same contract as GetScrollHorizontallyScrollable, for the vertical axis.
        /// </summary>
        private static object GetScrollVerticallyScrollable(object target)
        {
            // ScrollProperties lists these identifiers in a different order from the table
            // entries; lookups go by identifier, so the difference in order does not matter.
            return ((ScrollPatternProviderSideWrapper)target).VerticallyScrollable;
        }

        /// <summary>
        /// Backs the entry named "HierarchyParent", which uses the pattern's own ParentProperty and
        /// is kept apart from the element-level Parent entry, whose getter comes from
        /// RawElementServerWrapper.
        /// </summary>
        private static object GetHierarchyItemParent(object target)
        {
            // The parent object is returned as it comes from the provider, with no wrapping here,
            // even though the table declares its type as LogicalElement.
            return ((IHierarchyItemInteropProvider)target).Parent;
        }

        /// <summary>
        /// One of five navigation getters (parent, first child, last child, next sibling, previous
        /// sibling). Each is registered with type LogicalElement, flag true and default null.
        /// </summary>
        private static object GetHierarchyItemFirstChild(object target)
        {
            // Each navigation call goes to the provider again; nothing is cached between calls.
            return ((IHierarchyItemInteropProvider)target).FirstChild;
        }

        /// <summary>
        /// Same contract as GetHierarchyItemFirstChild, for the last child.
        /// </summary>
        private static object GetHierarchyItemLastChild(object target)
        {
            // A null result passes through unchanged and matches the null default in the entry.
            return ((IHierarchyItemInteropProvider)target).LastChild;
        }

        /// <summary>
        /// Backs the entry named "HierarchyNextSibling".
        /// </summary>
        private static object GetHierarchyItemNextSibling(object target)
        {
            // Walking the siblings means calling this delegate once per step on each new target in
            // turn.
            return ((IHierarchyItemInteropProvider)target).NextSibling;
        }

        /// <summary>
        /// Backs the entry named "HierarchyPreviousSibling", the reverse of
        /// GetHierarchyItemNextSibling.
        /// </summary>
        private static object GetHierarchyItemPreviousSibling(object target)
        {
            // Returns the provider's object as is, like the other navigation getters.
            return ((IHierarchyItemInteropProvider)target).PreviousSibling;
        }

        /// <summary>
        /// The only non-navigation getter of the HierarchyItem pattern. Its entry declares int with
        /// a default of 0, whereas the navigation entries default to null.
        /// </summary>
        private static object GetHierarchyItemDepth(object target)
        {
            // Depth arrives boxed as object, and callers unbox it as int.
            return ((IHierarchyItemInteropProvider)target).Depth;
        }

        /// <summary>
        /// The only getter in this region that transforms its result. The provider's IEnumerable is
        /// wrapped so that each item is passed through Misc.WrapPropertyOnServerSide as it is
        /// enumerated, instead of reaching the caller raw.
        /// </summary>
        private static object GetSelectionSelection(object target)
        {
            // Selection is read once into a local so that the null test and the wrapping both act
            // on the same object.
            IEnumerable enumerable = ((ISelectionInteropProvider)target).Selection;

            // The null test happens before the wrapping, so an EnumerableWrapper is never built
            // around null.
            if (enumerable == null)
            {
                // Null comes back as is. The getter does not substitute EmptyEnumerable.Instance,
                // which is only the default value recorded in the Selection table entry.
                return null;
            }
            else
            {
                // The callback is attached to the wrapper and runs for each item during
                // enumeration. Nothing is converted at this point, so enumerating the result twice
                // runs the callback again for every item.
                return new EnumerableWrapper(enumerable, new EnumeratorItemWrapperCallback(Misc.WrapPropertyOnServerSide));
            }
        }

        /// <summary>
        /// Its entry declares bool with a default of false.
        /// </summary>
        private static object GetSelectionSupportsMultipleSelection(object target)
        {
            // Read directly from the interface with no wrapping, unlike the Selection property
            // itself.
            return ((ISelectionInteropProvider)target).SupportsMultipleSelection;
        }

        /// <summary>
        /// Paired with GetSelectionSupportsMultipleSelection: same pattern, same bool type and
        /// false default.
        /// </summary>
        private static object GetSelectionAtLeastOneSelectionRequired(object target)
        {
            // Each flag is read in its own call, so the two are not guaranteed to come from one
            // provider state.
            return ((ISelectionInteropProvider)target).AtLeastOneSelectionRequired;
        }

        /// <summary>
        /// Like the Scroll getters, this one casts to a provider-side wrapper,
        /// GridPatternProviderSideWrapper, which matches the server-side wrap delegate registered
        /// for Grid in the pattern table.
        /// </summary>
        private static object GetGridRowCount(object target)
        {
            // RowCount is declared as int with a default of 0 and arrives boxed.
            return ((GridPatternProviderSideWrapper)target).RowCount;
        }

        /// <summary>
        /// The column counterpart of GetGridRowCount, with the same wrapper cast and a default of
        /// 0.
        /// </summary>
        private static object GetGridColumnCount(object target)
        {
            // Row and column counts are read by separate calls, with no snapshot of the grid taken
            // between them.
            return ((GridPatternProviderSideWrapper)target).ColumnCount;
        }

        /// <summary>
        /// GridItem, unlike Grid, has no server-side wrapper in the pattern table, so this getter
        /// casts straight to the IGridItemInteropProvider interface.
        /// </summary>
        private static object GetGridItemRow(object target)
        {
            // The row is declared as int with a default of 0 in the table.
            return ((IGridItemInteropProvider)target).Row;
        }

        /// <summary>
        /// Same contract as GetGridItemRow, for the column.
        /// </summary>
        private static object GetGridItemColumn(object target)
        {
            // The column is boxed as object on return.
            return ((IGridItemInteropProvider)target).Column;
        }

        /// <summary>
        /// Its entry defaults to 1, not 0, as does ColumnSpan. All other int entries in the table
        /// default to 0.
        /// </summary>
        private static object GetGridItemRowSpan(object target)
        {
            // No check ties the span to the row count of the containing grid.
            return ((IGridItemInteropProvider)target).RowSpan;
        }

        /// <summary>
        /// Mirrors GetGridItemRowSpan; its entry also defaults to 1.
        /// </summary>
        private static object GetGridItemColumnSpan(object target)
        {
            // Returned boxed; callers unbox it as int.
            return ((IGridItemInteropProvider)target).ColumnSpan;
        }

        /// <summary>
        /// The only GridItem entry with type LogicalElement, flag true and a null default.
        /// </summary>
        private static object GetGridItemContainingGrid(object target)
        {
            // The containing grid is returned without wrapping.
            return ((IGridItemInteropProvider)target).ContainingGrid;
        }

        /// <summary>
        /// Its entry declares the ExpandCollapseState type with a default of
        /// ExpandCollapseState.LeafNode.
        /// </summary>
        private static object GetExpandCollapseState(object target)
        {
            // The enum value is boxed as object on the way out.
            return ((IExpandCollapseInteropProvider)target).State;
        }

        /// <summary>
        /// Calls the method GetKeys rather than reading a property, so the provider builds its
        /// answer on each read. The entry's default, new int[]{}, is a single array created during
        /// static initialization and shared by every caller that receives the default.
        /// </summary>
        private static object GetSortKeys(object target)
        {
            // The array is returned as the provider gave it; no copy is taken here.
            return ((ISortInteropProvider)target).GetKeys();
        }

        /// <summary>
        /// Also calls a method, GetOrder. The entry declares SortInformation[] with a shared empty
        /// array as its default.
        /// </summary>
        private static object GetSortOrder(object target)
        {
            // Passes the provider's array through unchanged.
            return ((ISortInteropProvider)target).GetOrder();
        }

        /// <summary>
        /// Backs the entry named "Depth", which uses SortPattern.DepthProperty and differs from
        /// HierarchyItemPattern's DepthProperty, whose entry is named "HierarchyDepth".
        /// </summary>
        private static object GetSortDepth(object target)
        {
            // An int with a table default of 0, boxed on return.
            return ((ISortInteropProvider)target).Depth;
        }
        
        /// <summary>
        /// Declared as bool with a false default.
        /// </summary>
        private static object GetSortMaintainsSortOrder(object target)
        {
            // Read directly from the sort interface.
            return ((ISortInteropProvider)target).MaintainsSortOrder;
        }
        
        /// <summary>
        /// Declared as int with a default of 0.
        /// </summary>
        private static object GetMultipleViewCurrentView(object target)
        {
            // The current view identifier is returned boxed.
            return ((IMultipleViewInteropProvider)target).CurrentView;
        }
            
        /// <summary>
        /// Reads through the GetSupportedViews method; the default in the entry is a shared empty
        /// int array.
        /// </summary>
        private static object GetMultipleViewSupportedViews(object target)
        {
            // No check here that the current view appears among the supported views.
            return ((IMultipleViewInteropProvider)target).GetSupportedViews();
        }

        /// <summary>
        /// The first of eight Window getters. Each casts to IWindowInteropProvider, and each
        /// boolean Window entry defaults to false.
        /// </summary>
        private static object GetWindowMaximizable(object target)
        {
            // Boxed bool.
            return ((IWindowInteropProvider)target).Maximizable;
        }

        /// <summary>
        /// Same contract as GetWindowMaximizable.
        /// </summary>
        private static object GetWindowMinimizable(object target)
        {
            // Boxed bool.
            return ((IWindowInteropProvider)target).Minimizable;
        }
        
        /// <summary>
        /// Spelled "Moveable" to match WindowPattern.MoveableProperty and the interface member; a
        /// name spelled any other way would not compile against them.
        /// </summary>
        private static object GetWindowMoveable(object target)
        {
            // Boxed bool.
            return ((IWindowInteropProvider)target).Moveable;
        }

        /// <summary>
        /// Bool entry with a false default.
        /// </summary>
        private static object GetWindowResizable(object target)
        {
            // Boxed bool.
            return ((IWindowInteropProvider)target).Resizable;
        }
        
        /// <summary>
        /// Bool entry with a false default.
        /// </summary>
        private static object GetWindowIsModal(object target)
        {
            // Boxed bool.
            return ((IWindowInteropProvider)target).IsModal;
        }
    
        /// <summary>
        /// Its entry declares WindowVisualState with a default of WindowVisualState.Normal.
        /// </summary>
        private static object GetWindowVisualState(object target)
        {
            // The enum is boxed as object.
            return ((IWindowInteropProvider)target).VisualState;
        }
        
        /// <summary>
        /// Its entry declares WindowInteractionState with a default of
        /// WindowInteractionState.Running.
        /// </summary>
        private static object GetWindowInteractionState(object target)
        {
            // The enum is boxed as object.
            return ((IWindowInteropProvider)target).InteractionState;
        }
        
        /// <summary>
        /// The last Window getter. Its entry is a bool with a false default.
        /// </summary>
        private static object GetWindowIsTopMost(object target)
        {
            // Boxed bool.
            return ((IWindowInteropProvider)target).IsTopMost;
        }
        
        /// <summary>
        /// The only property of its pattern. It is declared as string with an empty-string default.
        /// </summary>
        private static object GetVisualInformationInformation(object target)
        {
            // The string is returned unchanged, including null.
            return ((IVisualInformationInteropProvider)target).Information;
        }

        /// <summary>
        /// The first of nine ApplicationWindow getters; its entry is a bool with a false default.
        /// </summary>
        private static object GetApplicationWindowCanArrangeChildWindows(object target)
        {
            // Boxed bool.
            return ((IApplicationWindowInteropProvider)target).CanArrangeChildWindows;
        }

        /// <summary>
        /// Declared as LogicalElement with flag true and a null default, like the other
        /// single-element ApplicationWindow entries.
        /// </summary>
        private static object GetApplicationWindowRelatedTaskBarButton(object target)
        {
            // Returned without wrapping.
            return ((IApplicationWindowInteropProvider)target).RelatedTaskBarButton;
        }

        /// <summary>
        /// Same declaration as GetApplicationWindowRelatedTaskBarButton.
        /// </summary>
        private static object GetApplicationWindowStatusIndicator(object target)
        {
            // Returned as is.
            return ((IApplicationWindowInteropProvider)target).StatusIndicator;
        }

        /// <summary>
        /// Declared as LogicalElement with a null default.
        /// </summary>
        private static object GetApplicationWindowSystemMenu(object target)
        {
            // Returned as is.
            return ((IApplicationWindowInteropProvider)target).SystemMenu;
        }

        /// <summary>
        /// One of five collection getters that call a method on the provider. Each is declared as
        /// LogicalElement[] with a shared empty array as its default.
        /// </summary>
        private static object GetApplicationWindowToolBars(object target)
        {
            // The array comes back uncopied.
            return ((IApplicationWindowInteropProvider)target).GetToolBars();
        }

        /// <summary>
        /// Its table entry is the only one built with an eighth constructor argument, true. The
        /// value itself is read the same way as the other collections.
        /// </summary>
        private static object GetApplicationWindowMenuBars(object target)
        {
            // The array comes back uncopied.
            return ((IApplicationWindowInteropProvider)target).GetMenuBars();
        }

        /// <summary>
        /// Declared as LogicalElement[] with an empty default.
        /// </summary>
        private static object GetApplicationWindowScrollBars(object target)
        {
            // The provider's array is returned directly.
            return ((IApplicationWindowInteropProvider)target).GetScrollBars();
        }

        /// <summary>
        /// Declared as LogicalElement[] with an empty default.
        /// </summary>
        private static object GetApplicationWindowStatusBars(object target)
        {
            // The provider's array is returned directly.
            return ((IApplicationWindowInteropProvider)target).GetStatusBars();
        }

        /// <summary>
        /// Backs the entry named "MDIChildren", whose capitalization differs from the method and
        /// identifier names.
        /// </summary>
        private static object GetApplicationWindowMdiChildren(object target)
        {
            // The provider's array is returned directly.
            return ((IApplicationWindowInteropProvider)target).GetMdiChildren();
        }

        /// <summary>
        /// Bool entry with a false default.
        /// </summary>
        private static object GetSelectionItemIsSelected(object target)
        {
            // Boxed bool.
            return ((ISelectionItemInteropProvider)target).IsSelected;
        }

        /// <summary>
        /// Declared as LogicalElement with flag true and a null default.
        /// </summary>
        private static object GetSelectionItemSelectionContainer(object target)
        {
            // Returned without wrapping.
            return ((ISelectionItemInteropProvider)target).SelectionContainer;
        }

        /// <summary>
        /// Casts to TablePatternProviderSideWrapper, which matches the server-side wrap delegate
        /// the pattern table registers for Table, so all three Table getters need that wrapper as
        /// their target.
        /// </summary>
        private static object GetTableRowHeaders(object target)
        {
            // Returns the header array from the wrapper; its entry's default is a shared empty
            // LogicalElement array.
            return ((TablePatternProviderSideWrapper)target).GetRowHeaders();
        }
        
        /// <summary>
        /// The column counterpart of GetTableRowHeaders, with the same wrapper cast.
        /// </summary>
        private static object GetTableColumnHeaders(object target)
        {
            // The array comes back uncopied.
            return ((TablePatternProviderSideWrapper)target).GetColumnHeaders();
        }
        
        /// <summary>
        /// Its entry declares RowOrColumnMajor with a default of RowOrColumnMajor.Indeterminate.
        /// </summary>
        private static object GetTableRowOrColumnMajor(object target)
        {
            // The enum is boxed as object.
            return ((TablePatternProviderSideWrapper)target).RowOrColumnMajor;
        }
        
        /// <summary>
        /// TableItem has no server-side wrapper, so this getter casts straight to
        /// ITableItemInteropProvider. Its entry shares the name "RowHeaders" with the Table entry
        /// but uses a different identifier.
        /// </summary>
        private static object GetTableItemRowHeaders(object target)
        {
            // The provider's array is returned directly.
            return ((ITableItemInteropProvider)target).GetRowHeaders();
        }
        
        /// <summary>
        /// Same name clash as GetTableItemRowHeaders: "ColumnHeaders" also names a Table entry, so
        /// only the identifier tells the two apart.
        /// </summary>
        private static object GetTableItemColumnHeaders(object target)
        {
            // The provider's array is returned directly.
            return ((ITableItemInteropProvider)target).GetColumnHeaders();
        }

        /// <summary>
        /// Declared as float with a default of 100.0f.
        /// </summary>
        private static object GetZoomCurrentPercent(object target)
        {
            // Boxed float.
            return ((IZoomInteropProvider)target).CurrentPercent;
        }

        /// <summary>
        /// Also defaults to 100.0f, so with all three Zoom defaults, minimum, maximum and current
        /// are all 100.0f.
        /// </summary>
        private static object GetZoomMinimumPercent(object target)
        {
            // Boxed float.
            return ((IZoomInteropProvider)target).MinimumPercent;
        }

        /// <summary>
        /// Default of 100.0f, like the other two percent entries.
        /// </summary>
        private static object GetZoomMaximumPercent(object target)
        {
            // Nothing here orders minimum, current and maximum against one another.
            return ((IZoomInteropProvider)target).MaximumPercent;
        }

        /// <summary>
        /// Reads through a method; the entry declares float[] with a shared empty default.
        /// </summary>
        private static object GetZoomLimitedSupportedPercents(object target)
        {
            // The array comes back uncopied.
            return ((IZoomInteropProvider)target).GetLimitedSupportedPercents();
        }

        /// <summary>
        /// Bool entry with a false default.
        /// </summary>
        private static object GetSplitCanSplitHorizontally(object target)
        {
            // Boxed bool.
            return ((ISplitInteropProvider)target).CanSplitHorizontally;
        }

        /// <summary>
        /// Bool entry with a false default.
        /// </summary>
        private static object GetSplitCanSplitVertically(object target)
        {
            // Boxed bool.
            return ((ISplitInteropProvider)target).CanSplitVertically;
        }

        /// <summary>
        /// Declared as int[] with a shared empty default, read through a method call.
        /// </summary>
        private static object GetAssociatedInformationSupportedData(object target)
        {
            // The array comes back uncopied.
            return ((IAssociatedInformationInteropProvider)target).GetSupportedData();
        }
        
        /// <summary>
        /// Same declaration as GetAssociatedInformationSupportedData.
        /// </summary>
        private static object GetAssociatedInformationDisplayedData(object target)
        {
            // The array comes back uncopied.
            return ((IAssociatedInformationInteropProvider)target).GetDisplayedData();
        }

        /// <summary>
        /// Declared as string with an empty-string default.
        /// </summary>
        private static object GetAssociatedInformationObjectType(object target)
        {
            // The string is returned unchanged.
            return ((IAssociatedInformationInteropProvider)target).ObjectType;
        }

        
        #endregion

        //---------------------------------------------------------------------------
        //
        // Schema Table
        //
        //---------------------------------------------------------------------------

        #region Schema Table

        private static readonly AutomationPropertyInfo[] _propertyInfoTable = new AutomationPropertyInfo[]
        {
            // Basic properties
            
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetLogicalElementParent),
                LogicalElement.ParentProperty,
                "Parent",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetLogicalElementFirstChild),
                LogicalElement.FirstChildProperty,
                "FirstChild",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetLogicalElementLastChild),
                LogicalElement.LastChildProperty,
                "LastChild",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetLogicalElementNextSibling),
                LogicalElement.NextSiblingProperty,
                "NextSibling",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetLogicalElementPreviousSibling),
                LogicalElement.PreviousSiblingProperty,
                "PreviousSibling",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetRawElementParent),
                RawElement.RawParentProperty,
                "RawParent",
                typeof(RawElement),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetRawElementFirstChild),
                RawElement.RawFirstChildProperty,
                "RawFirstChild",
                typeof(RawElement),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetRawElementLastChild),
                RawElement.RawLastChildProperty,
                "RawLastChild",
                typeof(RawElement),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetRawElementNextSibling),
                RawElement.RawNextSiblingProperty,
                "RawNextSibling",
                typeof(RawElement),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetRawElementPreviousSibling),
                RawElement.RawPreviousSiblingProperty,
                "RawPreviousSibling",
                typeof(RawElement),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetLogicalElementRuntimeId),
                LogicalElement.RuntimeIdProperty,
                "RuntimeId",
                typeof(int[]),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                new AutomationPropertyGetter(RawElementServerWrapper.GetLogicalElementBoundingRectangle),
                LogicalElement.BoundingRectangleProperty,
                "BoundingRectangle",
                typeof(Rect),
                false,
                Rect.Empty),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.ProcessIdProperty,
                "ProcessId",
                typeof(int),
                false,
                0),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.ControlTypeProperty,
                "ControlType",
                typeof(AutomationControlType),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.LocalizedControlTypeProperty,
                "LocalizedControlType",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.NameProperty,
                "Name",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.AcceleratorKeyProperty,
                "AcceleratorKey",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.AccessKeyProperty,
                "AccessKey",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.HasKeyboardFocusProperty,
                "HasKeyboardFocus",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.IsKeyboardFocusableProperty,
                "IsKeyboardFocusable",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.IsEnabledProperty,
                "IsEnabled",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.PersistentIdProperty,
                "PersistentId",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.ElementIdProperty,
                "ElementId",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.ClassNameProperty,
                "ClassName",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.RawTextProperty,
                "RawText",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.KeyboardHelpTextProperty,
                "KeyboardHelpText",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.HelpTextProperty,
                "HelpText",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.ClickablePointProperty,
                "ClickablePoint",
                typeof(Point),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.NameIsSameAsTextProperty,
                "NameIsSameAsText",
                typeof(bool),
                false,
                true),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.IsDragSourceProperty,
                "IsDragSource",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.IsDropTargetProperty,
                "IsDropTarget",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.CultureProperty,
                "Culture",
                typeof(System.Globalization.CultureInfo),
                true,
                null),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.IsPeripheralProperty,
                "IsPeripheral",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.KeyboardHelpURIProperty,
                "KeyboardHelpURI",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                LogicalElement.AlternateTextProperty,
                "AlternateText",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                null,
                null,
                RawElement.ExposeAsLogicalElementProperty,
                "ExposeAsLogicalElement",
                typeof(bool),
                false,
                true),
            new AutomationPropertyInfo(
                null,
                null,
                RawElement.BaseIsHostedProperty,
                "BaseIsHosted",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                null,
                null,
                RawElement.NativeWindowHandleProperty,
                "NativeWindowHandle",
                typeof(int),
                false,
                0),

            // Value pattern properties

            new AutomationPropertyInfo(
                ValuePattern.Pattern,
                new AutomationPropertyGetter(GetValueValueAsObject),
                ValuePattern.ValueAsObjectProperty,
                "ValueAsObject",
                typeof(object),
                true,
                null),
            new AutomationPropertyInfo(
                ValuePattern.Pattern,
                new AutomationPropertyGetter(GetValueValueAsString),
                ValuePattern.ValueAsStringProperty,
                "ValueAsString",
                typeof(string),
                false,
                ""),
            new AutomationPropertyInfo(
                ValuePattern.Pattern,
                new AutomationPropertyGetter(GetValueIsReadOnly),
                ValuePattern.IsReadOnlyProperty,
                "ValueIsReadOnly",
                typeof(bool),
                false,
                true),

            // RangeValue pattern properties

            new AutomationPropertyInfo(
                RangeValuePattern.Pattern,
                new AutomationPropertyGetter(GetRangeValueMinimum),
                RangeValuePattern.MinimumProperty,
                "Minimum",
                typeof(object),
                true,
                null),
            new AutomationPropertyInfo(
                RangeValuePattern.Pattern,
                new AutomationPropertyGetter(GetRangeValueMaximum),
                RangeValuePattern.MaximumProperty,
                "Maximum",
                typeof(object),
                true,
                null),

            // Scroll pattern properties

            new AutomationPropertyInfo(
                ScrollPattern.Pattern,
                new AutomationPropertyGetter(GetScrollHorizontalScrollPercent),
                ScrollPattern.HorizontalScrollPercentProperty,
                "HorizontalScrollPercent",
                typeof(float),
                false,
                0.0f),
            new AutomationPropertyInfo(
                ScrollPattern.Pattern,
                new AutomationPropertyGetter(GetScrollHorizontalViewSize),
                ScrollPattern.HorizontalViewSizeProperty,
                "HorizontalViewSize",
                typeof(float),
                false,
                100.0f),
            new AutomationPropertyInfo(
                ScrollPattern.Pattern,
                new AutomationPropertyGetter(GetScrollVerticalScrollPercent),
                ScrollPattern.VerticalScrollPercentProperty,
                "VerticalScrollPercent",
                typeof(float),
                false,
                0.0f),
            new AutomationPropertyInfo(
                ScrollPattern.Pattern,
                new AutomationPropertyGetter(GetScrollVerticalViewSize),
                ScrollPattern.VerticalViewSizeProperty,
                "VerticalViewSize",
                typeof(float),
                false,
                100.0f),
            new AutomationPropertyInfo(
                ScrollPattern.Pattern,
                new AutomationPropertyGetter(GetScrollHorizontallyScrollable),
                ScrollPattern.HorizontallyScrollableProperty,
                "HorizontallyScrollable",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                ScrollPattern.Pattern,
                new AutomationPropertyGetter(GetScrollVerticallyScrollable),
                ScrollPattern.VerticallyScrollableProperty,
                "VerticallyScrollable",
                typeof(bool),
                false,
                false),

            // HierarchyItem pattern

            new AutomationPropertyInfo(
                HierarchyItemPattern.Pattern,
                new AutomationPropertyGetter(GetHierarchyItemParent),
                HierarchyItemPattern.ParentProperty,
                "HierarchyParent",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                HierarchyItemPattern.Pattern,
                new AutomationPropertyGetter(GetHierarchyItemFirstChild),
                HierarchyItemPattern.FirstChildProperty,
                "HierarchyFirstChild",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                HierarchyItemPattern.Pattern,
                new AutomationPropertyGetter(GetHierarchyItemLastChild),
                HierarchyItemPattern.LastChildProperty,
                "HierarchyLastChild",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                HierarchyItemPattern.Pattern,
                new AutomationPropertyGetter(GetHierarchyItemNextSibling),
                HierarchyItemPattern.NextSiblingProperty,
                "HierarchyNextSibling",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                HierarchyItemPattern.Pattern,
                new AutomationPropertyGetter(GetHierarchyItemPreviousSibling),
                HierarchyItemPattern.PreviousSiblingProperty,
                "HierarchyPreviousSibling",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                HierarchyItemPattern.Pattern,
                new AutomationPropertyGetter(GetHierarchyItemDepth),
                HierarchyItemPattern.DepthProperty,
                "HierarchyDepth",
                typeof(int),
                false,
                0),

            // Selection properties

            new AutomationPropertyInfo(
                SelectionPattern.Pattern,
                new AutomationPropertyGetter(GetSelectionSelection),
                SelectionPattern.SelectionProperty,
                "Selection",
                typeof(IEnumerable),
                false,
                EmptyEnumerable.Instance),
            new AutomationPropertyInfo(
                SelectionPattern.Pattern,
                new AutomationPropertyGetter(GetSelectionSupportsMultipleSelection),
                SelectionPattern.SupportsMultipleSelectionProperty,
                "SupportsMultipleSelection",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                SelectionPattern.Pattern,
                new AutomationPropertyGetter(GetSelectionAtLeastOneSelectionRequired),
                SelectionPattern.AtLeastOneSelectionRequiredProperty,
                "AtLeastOneSelectionRequired",
                typeof(bool),
                false,
                false),

            // GridProperties

            new AutomationPropertyInfo(
                GridPattern.Pattern,
                new AutomationPropertyGetter(GetGridRowCount),
                GridPattern.RowCountProperty,
                "RowCount",
                typeof(int),
                false,
                0),
            new AutomationPropertyInfo(
                GridPattern.Pattern,
                new AutomationPropertyGetter(GetGridColumnCount),
                GridPattern.ColumnCountProperty,
                "ColumnCount",
                typeof(int),
                false,
                0),

            // GridItemProperties

            new AutomationPropertyInfo(
                GridItemPattern.Pattern,
                new AutomationPropertyGetter(GetGridItemRow),
                GridItemPattern.RowProperty,
                "Row",
                typeof(int),
                false,
                0),
            new AutomationPropertyInfo(
                GridItemPattern.Pattern,
                new AutomationPropertyGetter(GetGridItemColumn),
                GridItemPattern.ColumnProperty,
                "Column",
                typeof(int),
                false,
                0),
            new AutomationPropertyInfo(
                GridItemPattern.Pattern,
                new AutomationPropertyGetter(GetGridItemRowSpan),
                GridItemPattern.RowSpanProperty,
                "RowSpan",
                typeof(int),
                false,
                1),
            new AutomationPropertyInfo(
                GridItemPattern.Pattern,
                new AutomationPropertyGetter(GetGridItemColumnSpan),
                GridItemPattern.ColumnSpanProperty,
                "ColumnSpan",
                typeof(int),
                false,
                1),
            new AutomationPropertyInfo(
                GridItemPattern.Pattern,
                new AutomationPropertyGetter(GetGridItemContainingGrid),
                GridItemPattern.ContainingGridProperty,
                "ContainingGrid",
                typeof(LogicalElement),
                true,
                null),

            // ExpandCollapseProperties

            new AutomationPropertyInfo(
                ExpandCollapsePattern.Pattern,
                new AutomationPropertyGetter(GetExpandCollapseState),
                ExpandCollapsePattern.StateProperty,
                "State",
                typeof(ExpandCollapseState),
                false,
                ExpandCollapseState.LeafNode),

            // Sort

            new AutomationPropertyInfo(
                SortPattern.Pattern,
                new AutomationPropertyGetter(GetSortKeys),
                SortPattern.KeysProperty,
                "Keys",
                typeof(int[]),
                false,
                new int[]{}),
            new AutomationPropertyInfo(
                SortPattern.Pattern,
                new AutomationPropertyGetter(GetSortOrder),
                SortPattern.OrderProperty,
                "Order",
                typeof(SortInformation[]),
                false,
                new SortInformation[]{}),
            new AutomationPropertyInfo(
                SortPattern.Pattern,
                new AutomationPropertyGetter(GetSortDepth),
                SortPattern.DepthProperty,
                "Depth",
                typeof(int),
                false,
                0),
            new AutomationPropertyInfo(
                SortPattern.Pattern,
                new AutomationPropertyGetter(GetSortMaintainsSortOrder),
                SortPattern.MaintainsSortOrderProperty,
                "MaintainsSortOrder",
                typeof(bool),
                false,
                false),

            // MultipleView Properties
            
            new AutomationPropertyInfo(
                MultipleViewPattern.Pattern,
                new AutomationPropertyGetter(GetMultipleViewCurrentView),
                MultipleViewPattern.CurrentViewProperty,
                "CurrentView",
                typeof(int),
                false,
                0),
            new AutomationPropertyInfo(
                MultipleViewPattern.Pattern,
                new AutomationPropertyGetter(GetMultipleViewSupportedViews),
                MultipleViewPattern.SupportedViewsProperty,
                "SupportedViews",
                typeof(int[]),
                false,
                new int[]{}),
                
            // Window Properties
            
            new AutomationPropertyInfo(
                WindowPattern.Pattern,
                new AutomationPropertyGetter(GetWindowMaximizable),
                WindowPattern.MaximizableProperty,
                "Maximizable",
                typeof(bool),
                false,
                false),
                
            new AutomationPropertyInfo(
                WindowPattern.Pattern,
                new AutomationPropertyGetter(GetWindowMinimizable),
                WindowPattern.MinimizableProperty,
                "Minimizable",
                typeof(bool),
                false,
                false),
                
            new AutomationPropertyInfo(
                WindowPattern.Pattern,
                new AutomationPropertyGetter(GetWindowMoveable),
                WindowPattern.MoveableProperty,
                "Moveable",
                typeof(bool),
                false,
                false),
                
            new AutomationPropertyInfo(
                WindowPattern.Pattern,
                new AutomationPropertyGetter(GetWindowResizable),
                WindowPattern.ResizableProperty,
                "Resizable",
                typeof(bool),
                false,
                false),
                
            new AutomationPropertyInfo(
                WindowPattern.Pattern,
                new AutomationPropertyGetter(GetWindowIsModal),
                WindowPattern.IsModalProperty,
                "IsModal",
                typeof(bool),
                false,
                false),
                
            new AutomationPropertyInfo(
                WindowPattern.Pattern,
                new AutomationPropertyGetter(GetWindowVisualState),
                WindowPattern.VisualStateProperty,
                "VisualState",
                typeof(WindowVisualState),
                false,
                WindowVisualState.Normal),
            
            new AutomationPropertyInfo(
                WindowPattern.Pattern,
                new AutomationPropertyGetter(GetWindowInteractionState),
                WindowPattern.InteractionStateProperty,
                "InteractionState",
                typeof(WindowInteractionState),
                false,
                WindowInteractionState.Running),
            
            new AutomationPropertyInfo(
                WindowPattern.Pattern,
                new AutomationPropertyGetter(GetWindowIsTopMost),
                WindowPattern.IsTopMostProperty,
                "IsTopMost",
                typeof(bool),
                false,
                false),

            // VisualInformation Properties
            
            new AutomationPropertyInfo(
                VisualInformationPattern.Pattern,
                new AutomationPropertyGetter(GetVisualInformationInformation),
                VisualInformationPattern.InformationProperty,
                "Information",
                typeof(string),
                false,
                ""),

            // ApplicationWindow Properties

            new AutomationPropertyInfo(
                ApplicationWindowPattern.Pattern,
                new AutomationPropertyGetter(GetApplicationWindowCanArrangeChildWindows),
                ApplicationWindowPattern.CanArrangeChildWindowsProperty,
                "CanArrangeChildWindows",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                ApplicationWindowPattern.Pattern,
                new AutomationPropertyGetter(GetApplicationWindowRelatedTaskBarButton),
                ApplicationWindowPattern.RelatedTaskBarButtonProperty,
                "RelatedTaskBarButton",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                ApplicationWindowPattern.Pattern,
                new AutomationPropertyGetter(GetApplicationWindowStatusIndicator),
                ApplicationWindowPattern.StatusIndicatorProperty,
                "StatusIndicator",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                ApplicationWindowPattern.Pattern,
                new AutomationPropertyGetter(GetApplicationWindowSystemMenu),
                ApplicationWindowPattern.SystemMenuProperty,
                "SystemMenu",
                typeof(LogicalElement),
                true,
                null),
            new AutomationPropertyInfo(
                ApplicationWindowPattern.Pattern,
                new AutomationPropertyGetter(GetApplicationWindowToolBars),
                ApplicationWindowPattern.ToolBarsProperty,
                "ToolBars",
                typeof(LogicalElement[]),
                false,
                new LogicalElement[]{}),
            new AutomationPropertyInfo(
                ApplicationWindowPattern.Pattern,
                new AutomationPropertyGetter(GetApplicationWindowMenuBars),
                ApplicationWindowPattern.MenuBarsProperty,
                "MenuBars",
                typeof(LogicalElement[]),
                false,
                new LogicalElement[]{},
                true),
            new AutomationPropertyInfo(
                ApplicationWindowPattern.Pattern,
                new AutomationPropertyGetter(GetApplicationWindowScrollBars),
                ApplicationWindowPattern.ScrollBarsProperty,
                "ScrollBars",
                typeof(LogicalElement[]),
                false,
                new LogicalElement[]{}),
            new AutomationPropertyInfo(
                ApplicationWindowPattern.Pattern,
                new AutomationPropertyGetter(GetApplicationWindowStatusBars),
                ApplicationWindowPattern.StatusBarsProperty,
                "StatusBars",
                typeof(LogicalElement[]),
                false,
                new LogicalElement[]{}),
            new AutomationPropertyInfo(
                ApplicationWindowPattern.Pattern,
                new AutomationPropertyGetter(GetApplicationWindowMdiChildren),
                ApplicationWindowPattern.MdiChildrenProperty,
                "MDIChildren",
                typeof(LogicalElement[]),
                false,
                new LogicalElement[]{}),
                
            // SelectionItem properties

            new AutomationPropertyInfo(
                SelectionItemPattern.Pattern,
                new AutomationPropertyGetter(GetSelectionItemIsSelected),
                SelectionItemPattern.IsSelectedProperty,
                "IsSelected",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                SelectionItemPattern.Pattern,
                new AutomationPropertyGetter(GetSelectionItemSelectionContainer),
                SelectionItemPattern.SelectionContainerProperty,
                "SelectionContainer",
                typeof(LogicalElement),
                true,
                null),

            // Table Pattern

            new AutomationPropertyInfo(
                TablePattern.Pattern,
                new AutomationPropertyGetter(GetTableRowHeaders),
                TablePattern.RowHeadersProperty,
                "RowHeaders",
                typeof(LogicalElement[]),
                false,
                new LogicalElement[]{}),
            new AutomationPropertyInfo(
                TablePattern.Pattern,
                new AutomationPropertyGetter(GetTableColumnHeaders),
                TablePattern.ColumnHeadersProperty,
                "ColumnHeaders",
                typeof(LogicalElement[]),
                false,
                new LogicalElement[]{}),
            new AutomationPropertyInfo(
                TablePattern.Pattern,
                new AutomationPropertyGetter(GetTableRowOrColumnMajor),
                TablePattern.RowOrColumnMajorProperty,
                "RowOrColumnMajor",
                typeof(RowOrColumnMajor),
                false,
                RowOrColumnMajor.Indeterminate),

            // TableItem Pattern

            new AutomationPropertyInfo(
                TableItemPattern.Pattern,
                new AutomationPropertyGetter(GetTableItemRowHeaders),
                TableItemPattern.RowHeadersProperty,
                "RowHeaders",
                typeof(LogicalElement[]),
                false,
                new LogicalElement[]{}),
            new AutomationPropertyInfo(
                TableItemPattern.Pattern,
                new AutomationPropertyGetter(GetTableItemColumnHeaders),
                TableItemPattern.ColumnHeadersProperty,
                "ColumnHeaders",
                typeof(LogicalElement[]),
                false,
                new LogicalElement[]{}),

            // Zoom Properties

            new AutomationPropertyInfo(
                ZoomPattern.Pattern,
                new AutomationPropertyGetter(GetZoomCurrentPercent),
                ZoomPattern.CurrentPercentProperty,
                "CurrentPercent",
                typeof(float),
                false,
                100.0f),
            new AutomationPropertyInfo(
                ZoomPattern.Pattern,
                new AutomationPropertyGetter(GetZoomMinimumPercent),
                ZoomPattern.MinimumPercentProperty,
                "MinimumPercent",
                typeof(float),
                false,
                100.0f),
            new AutomationPropertyInfo(
                ZoomPattern.Pattern,
                new AutomationPropertyGetter(GetZoomMaximumPercent),
                ZoomPattern.MaximumPercentProperty,
                "MaximumPercent",
                typeof(float),
                false,
                100.0f),
            new AutomationPropertyInfo(
                ZoomPattern.Pattern,
                new AutomationPropertyGetter(GetZoomLimitedSupportedPercents),
                ZoomPattern.LimitedSupportedPercentsProperty,
                "LimitedSupportedPercents",
                typeof(float[]),
                false,
                new float[]{}),

            // Split Properties

            new AutomationPropertyInfo(
                SplitPattern.Pattern,
                new AutomationPropertyGetter(GetSplitCanSplitHorizontally),
                SplitPattern.CanSplitHorizontallyProperty,
                "CanSplitHorizontally",
                typeof(bool),
                false,
                false),
            new AutomationPropertyInfo(
                SplitPattern.Pattern,
                new AutomationPropertyGetter(GetSplitCanSplitVertically),
                SplitPattern.CanSplitVerticallyProperty,
                "CanSplitVertically",
                typeof(bool),
                false,
                false),

            // Associated Information Properties
            new AutomationPropertyInfo(
                AssociatedInformationPattern.Pattern,
                new AutomationPropertyGetter(GetAssociatedInformationSupportedData),
                AssociatedInformationPattern.SupportedDataProperty,
                "SupportedData",
                typeof(int[]),
                false,
                new int[]{}),
            new AutomationPropertyInfo(
                AssociatedInformationPattern.Pattern,
                new AutomationPropertyGetter(GetAssociatedInformationDisplayedData),
                AssociatedInformationPattern.DisplayedDataProperty,
                "DisplayedData",
                typeof(int[]),
                false,
                new int[]{}),
            new AutomationPropertyInfo(
                AssociatedInformationPattern.Pattern,
                new AutomationPropertyGetter(GetAssociatedInformationObjectType),
                AssociatedInformationPattern.ObjectTypeProperty,
                "ObjectType",
                typeof(string),
                false,
                ""),


        };

        /// <summary>
        /// A subset of the element-level entries in the property table, in an order of its own. It
        /// leaves out RawText, ClickablePoint, NameIsSameAsText, IsDragSource, IsDropTarget,
        /// Culture, IsPeripheral, KeyboardHelpURI, AlternateText, BaseIsHosted and
        /// NativeWindowHandle. Unlike the per-pattern arrays it is not readonly, though nothing in
        /// this class reassigns it.
        /// </summary>
        private static AutomationProperty[] _basicProperties = new AutomationProperty[]
        {
            LogicalElement.ParentProperty,
            LogicalElement.FirstChildProperty,
            LogicalElement.LastChildProperty,
            LogicalElement.NextSiblingProperty,
            LogicalElement.PreviousSiblingProperty,
            RawElement.RawParentProperty,
            RawElement.RawFirstChildProperty,
            RawElement.RawLastChildProperty,
            RawElement.RawNextSiblingProperty,
            RawElement.RawPreviousSiblingProperty,
            LogicalElement.RuntimeIdProperty,
            LogicalElement.BoundingRectangleProperty,
            LogicalElement.ProcessIdProperty,
            RawElement.ExposeAsLogicalElementProperty,
            LogicalElement.ControlTypeProperty,
            LogicalElement.LocalizedControlTypeProperty,
            LogicalElement.NameProperty,
            LogicalElement.AcceleratorKeyProperty,
            LogicalElement.AccessKeyProperty,
            LogicalElement.HasKeyboardFocusProperty,
            LogicalElement.IsKeyboardFocusableProperty,
            LogicalElement.IsEnabledProperty,
            LogicalElement.PersistentIdProperty,
            LogicalElement.ElementIdProperty,
            LogicalElement.ClassNameProperty,
            LogicalElement.KeyboardHelpTextProperty,
            LogicalElement.HelpTextProperty,
        };

        /// <summary>
        /// Static field initializers run in textual order. This array and the per-pattern arrays
        /// that follow must stay above _patternInfoTable, which reads them; moving them below it
        /// would leave null in the pattern entries.
        /// </summary>
        private static readonly AutomationProperty[] ValueProperties = new AutomationProperty[]
        {
            ValuePattern.ValueAsObjectProperty,
            ValuePattern.ValueAsStringProperty,
            ValuePattern.IsReadOnlyProperty,
        };

        /// <summary>
        /// Starts with the three Value identifiers and then adds the RangeValue minimum and
        /// maximum, so the RangeValue pattern entry lists five properties, three of them owned by
        /// ValuePattern in the property table.
        /// </summary>
        private static readonly AutomationProperty[] RangeValueProperties = new AutomationProperty[]
        {
            ValuePattern.ValueAsObjectProperty,
            ValuePattern.ValueAsStringProperty,
            ValuePattern.IsReadOnlyProperty,
            RangeValuePattern.MinimumProperty,
            RangeValuePattern.MaximumProperty,
        };

        /// <summary>
        /// Lists the six Scroll identifiers in a different order from their property table entries.
        /// </summary>
        private static readonly AutomationProperty[] ScrollProperties = new AutomationProperty[]
        {
            ScrollPattern.HorizontalScrollPercentProperty,
            ScrollPattern.HorizontalViewSizeProperty,
            ScrollPattern.HorizontallyScrollableProperty,
            ScrollPattern.VerticallyScrollableProperty,
            ScrollPattern.VerticalScrollPercentProperty,
            ScrollPattern.VerticalViewSizeProperty,
        };

        /// <summary>
        /// The six HierarchyItem identifiers, five navigation links plus depth.
        /// </summary>
        private static readonly AutomationProperty[] HierarchyItemProperties = new AutomationProperty[]
        {
            HierarchyItemPattern.ParentProperty,
            HierarchyItemPattern.FirstChildProperty,
            HierarchyItemPattern.LastChildProperty,
            HierarchyItemPattern.NextSiblingProperty,
            HierarchyItemPattern.PreviousSiblingProperty,
            HierarchyItemPattern.DepthProperty,
        };

        /// <summary>
        /// The three Selection identifiers, in the same order as in the property table.
        /// </summary>
        private static readonly AutomationProperty[] SelectionProperties = new AutomationProperty[]
        {
            SelectionPattern.SelectionProperty,
            SelectionPattern.SupportsMultipleSelectionProperty,
            SelectionPattern.AtLeastOneSelectionRequiredProperty,
        };

        /// <summary>
        /// A single-element array, because ExpandCollapse has only the State property.
        /// </summary>
        private static readonly AutomationProperty[] ExpandCollapseProperties = new AutomationProperty[]
        {
            ExpandCollapsePattern.StateProperty,
        };

        /// <summary>
        /// Row and column counts, both read through the Grid provider-side wrapper.
        /// </summary>
        private static readonly AutomationProperty[] GridProperties = new AutomationProperty[]
        {
            GridPattern.RowCountProperty,
            GridPattern.ColumnCountProperty,
        };


        /// <summary>
        /// The five GridItem identifiers, including the two span entries that default to 1.
        /// </summary>
        private static readonly AutomationProperty[] GridItemProperties = new AutomationProperty[]
        {
            GridItemPattern.RowProperty,
            GridItemPattern.ColumnProperty,
            GridItemPattern.RowSpanProperty,
            GridItemPattern.ColumnSpanProperty,
            GridItemPattern.ContainingGridProperty,
        };

        /// <summary>
        /// The four Sort identifiers, two of which are read through provider methods rather than
        /// properties.
        /// </summary>
        private static readonly AutomationProperty[] SortProperties = new AutomationProperty[]
        {
            SortPattern.KeysProperty,
            SortPattern.OrderProperty,
            SortPattern.DepthProperty,
            SortPattern.MaintainsSortOrderProperty,
        };

        /// <summary>
        /// The current view and the list of supported views.
        /// </summary>
        private static readonly AutomationProperty[] MultipleViewProperties = new AutomationProperty[]
        {
            MultipleViewPattern.CurrentViewProperty,
            MultipleViewPattern.SupportedViewsProperty,
        };

        /// <summary>
        /// The eight Window identifiers, in property table order.
        /// </summary>
        private static readonly AutomationProperty[] WindowProperties = new AutomationProperty[]
        {
            WindowPattern.MaximizableProperty,
            WindowPattern.MinimizableProperty,
            WindowPattern.MoveableProperty,
            WindowPattern.ResizableProperty,
            WindowPattern.IsModalProperty,
            WindowPattern.VisualStateProperty,
            WindowPattern.InteractionStateProperty,
            WindowPattern.IsTopMostProperty,
        };

        /// <summary>
        /// The single VisualInformation identifier.
        /// </summary>
        private static readonly AutomationProperty[] VisualInformationProperties = new AutomationProperty[]
        {
            VisualInformationPattern.InformationProperty,
        };

        /// <summary>
        /// The nine ApplicationWindow identifiers, four single elements followed by five
        /// collections.
        /// </summary>
        private static readonly AutomationProperty[] ApplicationWindowProperties = new AutomationProperty[]
        {
            ApplicationWindowPattern.CanArrangeChildWindowsProperty,
            ApplicationWindowPattern.RelatedTaskBarButtonProperty,
            ApplicationWindowPattern.StatusIndicatorProperty,
            ApplicationWindowPattern.SystemMenuProperty,
            ApplicationWindowPattern.ToolBarsProperty,
            ApplicationWindowPattern.MenuBarsProperty,
            ApplicationWindowPattern.ScrollBarsProperty,
            ApplicationWindowPattern.StatusBarsProperty,
            ApplicationWindowPattern.MdiChildrenProperty,
        };

        /// <summary>
        /// The two SelectionItem identifiers.
        /// </summary>
        private static readonly AutomationProperty[] SelectionItemProperties = new AutomationProperty[]
        {
            SelectionItemPattern.IsSelectedProperty,
            SelectionItemPattern.SelectionContainerProperty,
        };

        /// <summary>
        /// The four Zoom identifiers.
        /// </summary>
        private static readonly AutomationProperty[] ZoomProperties = new AutomationProperty[]
        {
            ZoomPattern.CurrentPercentProperty,
            ZoomPattern.MinimumPercentProperty,
            ZoomPattern.MaximumPercentProperty,
            ZoomPattern.LimitedSupportedPercentsProperty,
        };

        /// <summary>
        /// The two Split flags.
        /// </summary>
        private static readonly AutomationProperty[] SplitProperties = new AutomationProperty[]
        {
            SplitPattern.CanSplitHorizontallyProperty,
            SplitPattern.CanSplitVerticallyProperty,
        };

        /// <summary>
        /// The three AssociatedInformation identifiers.
        /// </summary>
        private static readonly AutomationProperty[] AssociatedInformationProperties = new AutomationProperty[]
        {
            AssociatedInformationPattern.SupportedDataProperty,
            AssociatedInformationPattern.DisplayedDataProperty,
            AssociatedInformationPattern.ObjectTypeProperty,
        };

        /// <summary>
        /// The three Table identifiers, all read through TablePatternProviderSideWrapper.
        /// </summary>
        private static readonly AutomationProperty[] TableProperties = new AutomationProperty[]
        {
            TablePattern.RowHeadersProperty,
            TablePattern.ColumnHeadersProperty,
            TablePattern.RowOrColumnMajorProperty,
        };

        /// <summary>
        /// The two TableItem identifiers, which share their names but not their identifiers with
        /// the first two Table entries.
        /// </summary>
        private static readonly AutomationProperty[] TableItemProperties = new AutomationProperty[]
        {
            TableItemPattern.RowHeadersProperty,
            TableItemPattern.ColumnHeadersProperty,
        };

        /// <summary>
        /// Lists 22 patterns, each with a name, a property array, a client-side wrap delegate and a
        /// server-side wrap delegate. Invoke, Dock and Text pass null for their property arrays.
        /// Only Scroll, Grid and Table supply a server-side wrapper, and those are exactly the
        /// patterns whose getters above cast to provider-side wrapper types. This field must stay
        /// below the arrays it references, because static initializers run in textual order.
        /// </summary>
        private static readonly AutomationPatternInfo[] _patternInfoTable = new AutomationPatternInfo[]
        {
            new AutomationPatternInfo(
                InvokePattern.Pattern,
                "Invoke",
                null,
                new WrapObjectClientSide(InvokePattern.Wrap),
                null),
            new AutomationPatternInfo(
                SelectionPattern.Pattern,
                "Selection",
                SelectionProperties,
                new WrapObjectClientSide(SelectionPattern.Wrap),
                null),
            new AutomationPatternInfo(
                ValuePattern.Pattern,
                "Value",
                ValueProperties,
                new WrapObjectClientSide(ValuePattern.Wrap),
                null),
            new AutomationPatternInfo(
                RangeValuePattern.Pattern,
                "RangeValue",
                RangeValueProperties,
                new WrapObjectClientSide(RangeValuePattern.Wrap),
                null),
            new AutomationPatternInfo(
                ScrollPattern.Pattern,
                "Scroll",
                ScrollProperties,
                new WrapObjectClientSide(ScrollPattern.Wrap),
                new WrapObjectServerSide(ScrollPatternProviderSideWrapper.Wrap)),
            new AutomationPatternInfo(
                HierarchyItemPattern.Pattern,
                "HierarchyItem",
                HierarchyItemProperties,
                new WrapObjectClientSide(HierarchyItemPattern.Wrap),
                null),
            new AutomationPatternInfo(
                ExpandCollapsePattern.Pattern,
                "ExpandCollapse",
                ExpandCollapseProperties,
                new WrapObjectClientSide(ExpandCollapsePattern.Wrap),
                null),
            new AutomationPatternInfo(
                GridPattern.Pattern,
                "Grid",
                GridProperties,
                new WrapObjectClientSide(GridPattern.Wrap),
                new WrapObjectServerSide(GridPatternProviderSideWrapper.Wrap)),
            new AutomationPatternInfo(
                GridItemPattern.Pattern,
                "GridItem",
                GridItemProperties,
                new WrapObjectClientSide(GridItemPattern.Wrap),
                null),
            new AutomationPatternInfo(
                SortPattern.Pattern,
                "Sort",
                SortProperties,
                new WrapObjectClientSide(SortPattern.Wrap),
                null),
            new AutomationPatternInfo(
                MultipleViewPattern.Pattern,
                "MultipleView",
                MultipleViewProperties,
                new WrapObjectClientSide(MultipleViewPattern.Wrap),
                null),
            new AutomationPatternInfo(
                WindowPattern.Pattern,
                "Window",
                WindowProperties,
                new WrapObjectClientSide(WindowPattern.Wrap),
                null),
            new AutomationPatternInfo(
                VisualInformationPattern.Pattern,
                "VisualInformation",
                VisualInformationProperties,
                new WrapObjectClientSide(VisualInformationPattern.Wrap),
                null),
            new AutomationPatternInfo(
                ApplicationWindowPattern.Pattern,
                "ApplicationWindow",
                ApplicationWindowProperties,
                new WrapObjectClientSide(ApplicationWindowPattern.Wrap),
                null),
            new AutomationPatternInfo(
                SelectionItemPattern.Pattern,
                "SelectionItem",
                SelectionItemProperties,
                new WrapObjectClientSide(SelectionItemPattern.Wrap),
                null),
            new AutomationPatternInfo(
                DockPattern.Pattern,
                "Dock",
                null,
                new WrapObjectClientSide(DockPattern.Wrap),
                null),
            new AutomationPatternInfo(
                TablePattern.Pattern,
                "Table",
                TableProperties,
                new WrapObjectClientSide(TablePattern.Wrap),
                new WrapObjectServerSide(TablePatternProviderSideWrapper.Wrap)),
            new AutomationPatternInfo(
                TableItemPattern.Pattern,
                "TableItem",
                TableItemProperties,
                new WrapObjectClientSide(TableItemPattern.Wrap),
                null),
            new AutomationPatternInfo(
                ZoomPattern.Pattern,
                "Zoom",
                ZoomProperties,
                new WrapObjectClientSide(ZoomPattern.Wrap),
                null),
            new AutomationPatternInfo(
                SplitPattern.Pattern,
                "Split",
                SplitProperties,
                new WrapObjectClientSide(SplitPattern.Wrap),
                null),
            new AutomationPatternInfo(
                AssociatedInformationPattern.Pattern,
                "AssociatedInformation",
                AssociatedInformationProperties,
                new WrapObjectClientSide(AssociatedInformationPattern.Wrap),
                null),
            new AutomationPatternInfo(
                TextPattern.Pattern,
                "Text",
                null,
                new WrapObjectClientSide(TextPattern.Wrap),
                null)};

        #endregion
    }
}
