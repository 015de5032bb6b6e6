/*
 * Bundles the NotSupported value and the identifier objects for each automation property and
 * pattern into one COM-visible value. IAutomationComInteropProvider.InitializeConstants takes this
 * struct by reference, so COM code can obtain all of these identifiers with a single call instead
 * of looking each one up.
 */
using System.Windows.Automation;
using System.Runtime.InteropServices;

namespace System.Windows.Automation.ComInteropProvider
{   
    /// <summary>
    /// As a struct with the default sequential layout, its field order is the layout that unmanaged
    /// callers see. Adding, removing or reordering fields therefore changes that binary contract,
    /// and the COM side must be changed to match.
    /// </summary>
    [ComVisible(true)]
    public struct AutomationConstants
    {
        /// <summary>
        /// MarshalAs Struct makes COM see this object field as a VARIANT, so whatever it holds must
        /// be marshalable as one.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public object NotSupported;

        // Automation Properties
        public AutomationProperty NameProperty;
        public AutomationProperty LocalizedControlTypeProperty;
        public AutomationProperty AcceleratorKeyProperty;
        public AutomationProperty AccessKeyProperty;
        public AutomationProperty HasKeyboardFocusProperty;
        public AutomationProperty IsEnabledProperty;
        public AutomationProperty PersistentIdProperty;
        public AutomationProperty ClassNameProperty;
        public AutomationProperty RawTextProperty;
        public AutomationProperty HelpTextProperty;
        public AutomationProperty KeyboardHelpTextProperty;
        public AutomationProperty ClickablePointProperty;
        public AutomationProperty NameIsSameAsTextProperty;
        public AutomationProperty IsDragSourceProperty;
        public AutomationProperty IsDropTargetProperty;
        public AutomationProperty CultureProperty;
        public AutomationProperty IsPeripheralProperty;
        public AutomationProperty KeyboardHelpURIProperty;
        public AutomationProperty AlternateTextProperty;

        // Patterns
        public AutomationPattern ApplicationWindowPattern;
        public AutomationPattern AssociatedInformationPattern;
        public AutomationPattern DockPattern;
        public AutomationPattern ExpandCollapsePattern;
        public AutomationPattern GridItemPattern;
        public AutomationPattern GridPattern;
        public AutomationPattern HierarchyItemPattern;
        public AutomationPattern InvokePattern;
        public AutomationPattern MultipleViewPattern;
        public AutomationPattern RangeValuePattern;
        public AutomationPattern ScrollPattern;
        public AutomationPattern SelectionItemPattern;
        public AutomationPattern SelectionPattern;
        public AutomationPattern SortPattern;
        public AutomationPattern SplitPattern;
        public AutomationPattern TableItemPattern;
        public AutomationPattern TablePattern;
        public AutomationPattern TextPattern;
        public AutomationPattern ValuePattern;
        public AutomationPattern VisualInformationPattern;
        public AutomationPattern WindowPattern;
        public AutomationPattern ZoomPattern;
    }
}
