using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;
using Xunit;

namespace AutomationTests
{
    public class PatternTests : IDisposable
    {
        private readonly TestApp _app = new TestApp();
        private readonly TestElement _item;
        private readonly TestElement _other;

        public PatternTests()
        {
            // _item is added first and _other last, so on the client side they are the window's
            // FirstChild and LastChild. Pattern and Other depend on this order.
            _item = _app.Root.Add("Item", new Rect(110, 110, 50, 50));
            _other = _app.Root.Add("Other", new Rect(170, 110, 50, 50));
        }

        public void Dispose()
        {
            _app.Dispose();
        }

        // The client's pattern object of the item, after the provider is set.
        private T Pattern<T>(AutomationPattern pattern, object provider)
        {
            // The provider must be set before GetPattern. xUnit makes a fresh instance per test,
            // so no provider carries over from another test.
            _item.Patterns[pattern] = provider;
            return (T)_app.Element.FirstChild.GetPattern(pattern);
        }

        private LogicalElement Other
        {
            get { return _app.Element.LastChild; }
        }

        [Fact]
        public void Invoke()
        {
            InvokableProvider provider = new InvokableProvider();
            Pattern<InvokePattern>(InvokePattern.Pattern, provider).Invoke();
            Assert.Equal(1, provider.Count);
        }

        [Fact]
        public void ValueSetAndReadWithDefaults()
        {
            RangeValueProvider provider = new RangeValueProvider();
            // The range value provider also answers the value pattern here.
            ValuePattern value = Pattern<ValuePattern>(ValuePattern.Pattern, provider);
            // SetValue stores the value as given and returns true, and ValueAsObject hands the
            // same value back.
            Assert.True(value.SetValue(7));
            Assert.Equal(7, value.ValueAsObject);
            Assert.False(value.IsReadOnly);
            // a null string takes the schema default
            Assert.Equal("", value.ValueAsString);
        }

        [Fact]
        public void RangeValue()
        {
            RangeValuePattern range = Pattern<RangeValuePattern>(RangeValuePattern.Pattern, new RangeValueProvider());
            Assert.Equal(0, range.Minimum);
            Assert.Equal(10, range.Maximum);
        }

        [Fact]
        public void SelectionGivesElements()
        {
            // The provider yields provider objects, and the client must map each one to its
            // element. The result is collected and compared item by item.
            SelectionProvider provider = new SelectionProvider { Selected = new object[] { _other } };
            SelectionPattern selection = Pattern<SelectionPattern>(SelectionPattern.Pattern, provider);
            List<object> items = new List<object>();
            foreach (object item in selection.Selection)
                items.Add(item);
            Assert.Equal(new object[] { Other }, items);
            Assert.True(selection.SupportsMultipleSelection);
            Assert.False(selection.AtLeastOneSelectionRequired);
        }

        [Fact]
        public void SelectionItem()
        {
            SelectionItemPattern item = Pattern<SelectionItemPattern>(SelectionItemPattern.Pattern, new SelectionItemProvider { Container = _other });
            Assert.True(item.IsSelected);
            // Container is the provider _other, and the client returns it as Other.
            Assert.Equal(Other, item.SelectionContainer);
        }

        [Fact]
        public void ExpandCollapse()
        {
            ExpandCollapseProvider provider = new ExpandCollapseProvider();
            ExpandCollapsePattern pattern = Pattern<ExpandCollapsePattern>(ExpandCollapsePattern.Pattern, provider);
            Assert.Equal(ExpandCollapseState.Collapsed, pattern.State);
            Assert.True(pattern.Expand());
            Assert.Equal(ExpandCollapseState.Expanded, pattern.State);
            Assert.True(pattern.Collapse());
            // Read straight from the provider to show that Collapse reached it.
            Assert.Equal(ExpandCollapseState.Collapsed, provider.State);
        }

        [Fact]
        public void Dock()
        {
            DockProvider provider = new DockProvider();
            Assert.True(Pattern<DockPattern>(DockPattern.Pattern, provider).SetDockStyle(DockPosition.Left));
            Assert.Equal(DockPosition.Left, provider.Position);
        }

        [Fact]
        public void GridGivesCellsAsElements()
        {
            // The table provider also serves GridPattern. GetCell returns Cell only for (1, 2).
            GridPattern grid = Pattern<GridPattern>(GridPattern.Pattern, new TableProvider { Cell = _other });
            Assert.Equal(2, grid.RowCount);
            Assert.Equal(3, grid.ColumnCount);
            Assert.Equal(Other, grid.GetCell(1, 2));
        }

        [Fact]
        public void GridItem()
        {
            GridItemPattern item = Pattern<GridItemPattern>(GridItemPattern.Pattern, new TableItemProvider { Grid = _other });
            Assert.Equal(1, item.Row);
            Assert.Equal(2, item.Column);
            Assert.Equal(1, item.RowSpan);
            Assert.Equal(2, item.ColumnSpan);
            Assert.Equal(Other, item.ContainingGrid);
        }

        [Fact]
        public void TableHeaders()
        {
            TablePattern table = Pattern<TablePattern>(TablePattern.Pattern, new TableProvider { Cell = _other });
            Assert.Equal(new LogicalElement[] { Other }, table.GetRowHeaders());
            // An empty header array stays empty, while the row headers hold the one cell.
            Assert.Empty(table.GetColumnHeaders());
            Assert.Equal(RowOrColumnMajor.ColumnMajor, table.RowOrColumnMajor);
            Assert.Equal(2, table.RowCount);
        }

        [Fact]
        public void TableItemHeaders()
        {
            TableItemPattern item = Pattern<TableItemPattern>(TableItemPattern.Pattern, new TableItemProvider { Grid = _other });
            Assert.Equal(new LogicalElement[] { Other }, item.GetColumnHeaders());
            // a null array takes the schema default
            Assert.Empty(item.GetRowHeaders());
        }

        [Fact]
        public void Scroll()
        {
            ScrollProvider provider = new ScrollProvider();
            ScrollPattern scroll = Pattern<ScrollPattern>(ScrollPattern.Pattern, provider);
            // Only the vertical amount is recorded, so the horizontal NoAmount is never checked.
            Assert.True(scroll.Scroll(ScrollAmount.NoAmount, ScrollAmount.ForwardByLargeAmount));
            Assert.Equal(ScrollAmount.ForwardByLargeAmount, provider.LastVertical);
            Assert.True(scroll.SetScrollPercent(25, 50));
            // Set by SetScrollPercent above and read back through the pattern.
            Assert.Equal(25f, scroll.HorizontalScrollPercent);
            Assert.Equal(50f, scroll.VerticalScrollPercent);
            Assert.Equal(100f, scroll.HorizontalViewSize);
            Assert.True(scroll.VerticallyScrollable);
            Assert.True(scroll.ScrollIntoView(Other, true));
            // ScrollIntoView receives the client element Other, and the provider gets back the
            // very same _other instance.
            Assert.Same(_other, provider.ScrolledTo);
        }

        [Fact]
        public void MultipleView()
        {
            MultipleViewPattern views = Pattern<MultipleViewPattern>(MultipleViewPattern.Pattern, new MultipleViewProvider());
            Assert.Equal(2, views.CurrentView);
            Assert.Equal(new[] { 1, 2 }, views.GetSupportedViews());
        }

        [Fact]
        public void HierarchyItem()
        {
            HierarchyItemPattern item = Pattern<HierarchyItemPattern>(HierarchyItemPattern.Pattern, new HierarchyItemProvider { Next = _other });
            Assert.Equal(3, item.Depth);
            Assert.Equal(Other, item.NextSibling);
            // A null provider reference comes back as a null element.
            Assert.Null(item.FirstChild);
        }

        [Fact]
        public void Sort()
        {
            SortProvider provider = new SortProvider();
            SortPattern sort = Pattern<SortPattern>(SortPattern.Pattern, provider);
            // One key, descending. Depth follows the stored order's length, so it becomes 1.
            Assert.True(sort.Sort(new[] { new SortInformation(1, false) }));
            Assert.Equal(1, sort.GetOrder()[0].Key);
            Assert.False(sort.GetOrder()[0].Ascending);
            Assert.Equal(new[] { 0, 1 }, sort.GetKeys());
            // GetKeyName builds the name from the key, so 1 gives "key1".
            Assert.Equal("key1", sort.GetKeyName(1));
            Assert.Equal(1, sort.Depth);
            Assert.True(sort.MaintainsSortOrder);
        }

        [Fact]
        public void Split()
        {
            SplitProvider provider = new SplitProvider();
            SplitPattern split = Pattern<SplitPattern>(SplitPattern.Pattern, provider);
            Assert.True(split.SplitWindow(SplitStyles.Vertical));
            Assert.Equal(SplitStyles.Vertical, provider.Style);
            Assert.True(split.CanSplitVertically);
            Assert.False(split.CanSplitHorizontally);
        }

        [Fact]
        public void VisualInformation()
        {
            Assert.Equal("blue", Pattern<VisualInformationPattern>(VisualInformationPattern.Pattern, new VisualInformationProvider()).Information);
        }

        [Fact]
        public void ApplicationWindow()
        {
            ApplicationWindowProvider provider = new ApplicationWindowProvider { Menu = _other };
            ApplicationWindowPattern window = Pattern<ApplicationWindowPattern>(ApplicationWindowPattern.Pattern, provider);
            Assert.True(window.ArrangeChildWindows(ChildArrangement.Cascaded));
            Assert.Equal(ChildArrangement.Cascaded, provider.Arrangement);
            Assert.True(window.CanArrangeChildWindows);
            Assert.Equal(Other, window.SystemMenu);
            Assert.Equal(new LogicalElement[] { Other }, window.GetToolBars());
            // GetMdiChildren returns null, which the client turns into an empty array.
            Assert.Empty(window.GetMdiChildren());
        }

        [Fact]
        public void AssociatedInformation()
        {
            AssociatedInformationPattern info = Pattern<AssociatedInformationPattern>(AssociatedInformationPattern.Pattern, new AssociatedInformationProvider());
            Assert.Equal("person", info.ObjectType);
            Assert.Equal(new[] { 4 }, info.GetSupportedData());
            Assert.Equal("Ann", info.GetData(new[] { 4 }, GetDataOptions.Name)[0].Name);
        }

        [Fact]
        public void Window()
        {
            WindowProvider provider = new WindowProvider();
            WindowPattern window = Pattern<WindowPattern>(WindowPattern.Pattern, provider);
            Assert.True(window.SetVisualState(WindowVisualState.Maximized));
            Assert.Equal(WindowVisualState.Maximized, window.VisualState);
            Assert.True(window.MoveTo(5, 6));
            Assert.True(window.Resize(70, 80));
            // MoveTo sets X and Y and Resize sets Width and Height, which together give (5, 6, 70,
            // 80).
            Assert.Equal(new Rect(5, 6, 70, 80), provider.Bounds);
            Assert.True(window.WaitForInputIdle(10));
            window.Close();
            Assert.True(provider.Closed);
            Assert.Equal(WindowInteractionState.Closing, window.InteractionState);
            Assert.True(window.Maximizable);
            Assert.False(window.IsModal);
        }

        [Fact]
        public void Zoom()
        {
            ZoomProvider provider = new ZoomProvider();
            ZoomPattern zoom = Pattern<ZoomPattern>(ZoomPattern.Pattern, provider);
            Assert.True(zoom.SetZoomPercent(200));
            Assert.Equal(200f, zoom.CurrentPercent);
            Assert.Equal(50f, zoom.MinimumPercent);
            Assert.Equal(400f, zoom.MaximumPercent);
            Assert.Equal(new[] { 100f, 200f }, zoom.GetLimitedSupportedPercents());
        }

        [Fact]
        public void PatternTheElementDoesNotSupportIsNull()
        {
            // No zoom provider is set on the item in this instance, so GetPattern returns null.
            Assert.Null(_app.Element.FirstChild.GetPattern(ZoomPattern.Pattern));
        }

        /// <summary>
        /// Count records how many times the client reached Invoke, so 1 means exactly one call.
        /// </summary>
        private class InvokableProvider : IInvokeInteropProvider
        {
            public int Count;
            public void Invoke() { Count++; }
        }

        /// <summary>
        /// ValueAsString is always null, which the client replaces with the schema default.
        /// </summary>
        private class RangeValueProvider : IRangeValueInteropProvider
        {
            private object _value;
            public bool SetValue(object val) { _value = val; return true; }
            public object ValueAsObject { get { return _value; } }
            public string ValueAsString { get { return null; } }
            public bool IsReadOnly { get { return false; } }
            public object Minimum { get { return 0; } }
            public object Maximum { get { return 10; } }
        }

        private class SelectionProvider : ISelectionInteropProvider
        {
            public object[] Selected;
            public IEnumerable Selection { get { return Selected; } }
            public bool SupportsMultipleSelection { get { return true; } }
            public bool AtLeastOneSelectionRequired { get { return false; } }
        }

        private class SelectionItemProvider : ISelectionItemInteropProvider
        {
            public IRawElementProviderSimple Container;
            public bool IsSelected { get { return true; } }
            public IRawElementProviderSimple SelectionContainer { get { return Container; } }
        }

        private class ExpandCollapseProvider : IExpandCollapseInteropProvider
        {
            public ExpandCollapseState State { get; set; }
            public bool Expand() { State = ExpandCollapseState.Expanded; return true; }
            public bool Collapse() { State = ExpandCollapseState.Collapsed; return true; }
        }

        private class DockProvider : IDockInteropProvider
        {
            /// <summary>
            /// Starts at None, so the test sees the change to Left.
            /// </summary>
            public DockPosition Position = DockPosition.None;
            public bool SetDockStyle(DockPosition dockPosition) { Position = dockPosition; return true; }
        }

        private class TableProvider : ITableInteropProvider
        {
            public IRawElementProviderSimple Cell;
            /// <summary>
            /// Only cell (1, 2) exists; every other coordinate gives null.
            /// </summary>
            public IRawElementProviderSimple GetCell(int row, int column) { return row == 1 && column == 2 ? Cell : null; }
            public int RowCount { get { return 2; } }
            public int ColumnCount { get { return 3; } }
            public IRawElementProviderSimple[] GetRowHeaders() { return new[] { Cell }; }
            public IRawElementProviderSimple[] GetColumnHeaders() { return new IRawElementProviderSimple[0]; }
            public RowOrColumnMajor RowOrColumnMajor { get { return RowOrColumnMajor.ColumnMajor; } }
        }

        /// <summary>
        /// Serves both TableItemPattern and GridItemPattern. GetRowHeaders returns null so the
        /// client's default is exercised.
        /// </summary>
        private class TableItemProvider : ITableItemInteropProvider, IGridItemInteropProvider
        {
            public IRawElementProviderSimple Grid;
            public int Row { get { return 1; } }
            public int Column { get { return 2; } }
            public int RowSpan { get { return 1; } }
            public int ColumnSpan { get { return 2; } }
            public IRawElementProviderSimple ContainingGrid { get { return Grid; } }
            public IRawElementProviderSimple[] GetRowHeaders() { return null; }
            public IRawElementProviderSimple[] GetColumnHeaders() { return new[] { Grid }; }
        }

        private class ScrollProvider : IScrollInteropProvider
        {
            public ScrollAmount LastVertical;
            public IRawElementProviderSimple ScrolledTo;
            /// <summary>
            /// Keeps only the vertical amount and ignores the horizontal one.
            /// </summary>
            public bool Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount) { LastVertical = verticalAmount; return true; }
            public bool SetScrollPercent(float horizontalPercent, float verticalPercent)
            {
                HorizontalScrollPercent = horizontalPercent;
                VerticalScrollPercent = verticalPercent;
                return true;
            }
            public bool ScrollIntoView(IRawElementProviderSimple el, bool alignToTop) { ScrolledTo = el; return true; }
            /// <summary>
            /// Private setters, so only SetScrollPercent changes these; both start at 0.
            /// </summary>
            public float HorizontalScrollPercent { get; private set; }
            public float VerticalScrollPercent { get; private set; }
            public float HorizontalViewSize { get { return 100; } }
            public float VerticalViewSize { get { return 20; } }
            public bool HorizontallyScrollable { get { return false; } }
            public bool VerticallyScrollable { get { return true; } }
        }

        private class MultipleViewProvider : IMultipleViewInteropProvider
        {
            public int CurrentView { get { return 2; } }
            public int[] GetSupportedViews() { return new[] { 1, 2 }; }
        }

        private class HierarchyItemProvider : IHierarchyItemInteropProvider
        {
            public IRawElementProviderSimple Next;
            public int Depth { get { return 3; } }
            public IRawElementProviderSimple Parent { get { return null; } }
            public IRawElementProviderSimple FirstChild { get { return null; } }
            public IRawElementProviderSimple LastChild { get { return null; } }
            public IRawElementProviderSimple PreviousSibling { get { return null; } }
            public IRawElementProviderSimple NextSibling { get { return Next; } }
        }

        private class SortProvider : ISortInteropProvider
        {
            /// <summary>
            /// Starts as an empty array rather than null, so Depth is 0 before any Sort.
            /// </summary>
            private SortInformation[] _order = new SortInformation[0];
            public string GetKeyName(int key) { return "key" + key; }
            /// <summary>
            /// Keeps the caller's array itself, so GetOrder returns exactly what Sort was given.
            /// </summary>
            public bool Sort(SortInformation[] newOrder) { _order = newOrder; return true; }
            public int[] GetKeys() { return new[] { 0, 1 }; }
            public SortInformation[] GetOrder() { return _order; }
            public int Depth { get { return _order.Length; } }
            public bool MaintainsSortOrder { get { return true; } }
        }

        private class SplitProvider : ISplitInteropProvider
        {
            public SplitStyles Style;
            public bool SplitWindow(SplitStyles splitStyle) { Style = splitStyle; return true; }
            public bool CanSplitHorizontally { get { return false; } }
            public bool CanSplitVertically { get { return true; } }
        }

        private class VisualInformationProvider : IVisualInformationInteropProvider
        {
            public string Information { get { return "blue"; } }
        }

        private class ApplicationWindowProvider : IApplicationWindowInteropProvider
        {
            public IRawElementProviderSimple Menu;
            public ChildArrangement Arrangement;
            public bool ArrangeChildWindows(ChildArrangement position) { Arrangement = position; return true; }
            public bool CanArrangeChildWindows { get { return true; } }
            public IRawElementProviderSimple RelatedTaskBarButton { get { return null; } }
            public IRawElementProviderSimple StatusIndicator { get { return null; } }
            public IRawElementProviderSimple SystemMenu { get { return Menu; } }
            public IRawElementProviderSimple[] GetToolBars() { return new[] { Menu }; }
            /// <summary>
            /// These null arrays come back to the client as empty arrays.
            /// </summary>
            public IRawElementProviderSimple[] GetMenuBars() { return null; }
            public IRawElementProviderSimple[] GetScrollBars() { return null; }
            public IRawElementProviderSimple[] GetStatusBars() { return null; }
            public IRawElementProviderSimple[] GetMdiChildren() { return null; }
        }

        private class AssociatedInformationProvider : IAssociatedInformationInteropProvider
        {
            /// <summary>
            /// Reads only dataIds[0], so callers must pass at least one id.
            /// </summary>
            public NameAndData[] GetData(int[] dataIds, GetDataOptions options) { return new[] { new NameAndData("Ann", dataIds[0], "4") }; }
            public int[] GetSupportedData() { return new[] { 4 }; }
            public int[] GetDisplayedData() { return new int[0]; }
            public string ObjectType { get { return "person"; } }
        }

        private class WindowProvider : IWindowInteropProvider
        {
            /// <summary>
            /// Bounds is a field, not a property, so MoveTo and Resize can assign its members in
            /// place. Through a property getter this would not compile.
            /// </summary>
            public Rect Bounds;
            public bool Closed;
            public bool WaitForInputIdle(int milliseconds) { return true; }
            public void Close() { Closed = true; }
            public bool MoveTo(int x, int y) { Bounds.X = x; Bounds.Y = y; return true; }
            public bool Resize(int width, int height) { Bounds.Width = width; Bounds.Height = height; return true; }
            public bool SetVisualState(WindowVisualState state) { VisualState = state; return true; }
            public bool Maximizable { get { return true; } }
            public bool Minimizable { get { return true; } }
            public bool Moveable { get { return true; } }
            public bool Resizable { get { return true; } }
            public bool IsModal { get { return false; } }
            public WindowVisualState VisualState { get; private set; }
            /// <summary>
            /// Derived from Closed: Running until Close is called, then Closing.
            /// </summary>
            public WindowInteractionState InteractionState { get { return Closed ? WindowInteractionState.Closing : WindowInteractionState.Running; } }
            public bool IsTopMost { get { return false; } }
        }

        private class ZoomProvider : IZoomInteropProvider
        {
            /// <summary>
            /// Stores any value; nothing clamps it to the minimum or maximum. The 200 used in the
            /// test lies within 50 to 400.
            /// </summary>
            public bool SetZoomPercent(float percent) { CurrentPercent = percent; return true; }
            public float CurrentPercent { get; private set; }
            public float MinimumPercent { get { return 50; } }
            public float MaximumPercent { get { return 400; } }
            public float[] GetLimitedSupportedPercents() { return new[] { 100f, 200f }; }
        }
    }
}
