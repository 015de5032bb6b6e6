/*
 * Forwards calls to grid and table interop providers. Because the wrappers derive from
 * MarshalByRefObject, clients in another AppDomain reach them by reference. GetCell wraps the
 * provider's returned cell twice before handing it out. The table wrapper keeps its own typed
 * reference next to the base one.
 */
using System;
using System.Security;
using System.Windows;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation;

namespace MS.Internal.Automation
{
    internal class GridPatternProviderSideWrapper : MarshalByRefObject
    {
        IGridInteropProvider _target;

        protected GridPatternProviderSideWrapper(IGridInteropProvider target)
        {
            _target = target;
        }

        internal static object Wrap(object target)
        {
            // The cast throws InvalidCastException if the target does not implement
            // IGridInteropProvider.
            return new GridPatternProviderSideWrapper((IGridInteropProvider)target);
        }

        public RawElementServerWrapper GetCell(int row, int column)
        {
            // The raw cell provider is wrapped first in RawElementProviderWrapper and then in
            // RawElementServerWrapper.
            return RawElementServerWrapper.Wrap(RawElementProviderWrapper.Wrap(_target.GetCell(row, column)));
        }
        public int RowCount
        {
            get { return _target.RowCount; }
        }

        public int ColumnCount
        {
            get { return _target.ColumnCount; }
        }
    }

    internal class TablePatternProviderSideWrapper : GridPatternProviderSideWrapper
    {
        ITableInteropProvider _target;

        private TablePatternProviderSideWrapper(ITableInteropProvider target) : base(target)
        {
            _target = target;
        }

        /// <summary>
        /// This method hides the base Wrap, so the table wrapper is built only when called through
        /// this type.
        /// </summary>
        internal static new object Wrap(object target)
        {
            return new TablePatternProviderSideWrapper((ITableInteropProvider)target);
        }

        /// <summary>
        /// Unlike GetCell, the header providers are returned without any wrapping.
        /// </summary>
        public IRawElementProviderSimple[] GetRowHeaders()
        {
            return _target.GetRowHeaders();
        }

        public IRawElementProviderSimple[] GetColumnHeaders()
        {
            return _target.GetColumnHeaders();
        }


        public RowOrColumnMajor RowOrColumnMajor
        {
            get { return _target.RowOrColumnMajor; }
        }
    }
}
