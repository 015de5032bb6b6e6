/*
 * Exposes the automation provider services to COM callers by forwarding each call to the static
 * members of AutomationInteropProvider. The class keeps no state of its own. Each method passes
 * its arguments straight through, apart from two cases: the property-changed event, where the
 * separate values are first packed into an event-args object, and the constants and enumeration
 * helpers, which hand managed objects across in forms a COM caller can hold.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Automation.InteropProvider;
using System.Windows.Automation;
using System.Collections;

namespace System.Windows.Automation.ComInteropProvider
{
    /// <summary>
    /// With ClassInterfaceType.None, COM generates no class interface, so COM clients reach these
    /// members only through IAutomationComInteropProvider; the fixed Guid keeps the class identity
    /// the same between registrations.
    /// </summary>
    [ComVisibleAttribute(true)]
    [Guid("ce228acf-6ce3-42b7-807e-c2cf50df1c59")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class AutomationComInteropProvider : IAutomationComInteropProvider
    {
        public const int RootObjectId = -20;
        public const int InvalidateLimit = 20;
        public const int AppendRuntimeId = 3;
        
        /// <summary>
        /// COM activation creates instances through a public parameterless constructor, and the
        /// class needs no setup because every call forwards to static members.
        /// </summary>
        public AutomationComInteropProvider() {}

        public IRawElementProviderSimple BaseRawElementProviderFromHandle(IntPtr hwnd)
        {
            return AutomationInteropProvider.BaseRawElementProviderFromHandle(hwnd); 
        }   
 
        public IntPtr ReturnRawElementProvider(IntPtr hwnd,IntPtr wParam,IntPtr lParam, IRawElementProviderSimple el)
        {
            return AutomationInteropProvider.ReturnRawElementProvider(hwnd, wParam, lParam, el);
        }

        public LogicalElement LogicalElementFromLocalProvider(IRawElementProviderSimple localImpl)
        {
            return AutomationInteropProvider.LogicalElementFromLocalProvider(localImpl);
        }

        /// <summary>
        /// Reads the static ClientsAreListening property and returns it from a method, which keeps
        /// the member usable through the COM interface as a plain call.
        /// </summary>
        public bool ClientsAreListening()
        {
            return AutomationInteropProvider.ClientsAreListening;
        }

        /// <summary>
        /// The old and new values arrive as separate arguments and are wrapped here in an
        /// AutomationPropertyChangedEventArgs, so the COM caller never has to build the managed
        /// args object itself.
        /// </summary>
        public void RaiseAutomationPropertyChangedEvent(IRawElementProviderSimple element, AutomationProperty property, object oldValue, object newValue)
        {
           AutomationInteropProvider.RaiseAutomationPropertyChangedEvent(element,
                new AutomationPropertyChangedEventArgs(property, oldValue, newValue)); 
        }

        public void RaiseAutomationEvent(AutomationEvent eventId, IRawElementProviderSimple element, AutomationEventArgs e)
        {
            AutomationInteropProvider.RaiseAutomationEvent(eventId, element, e);
        }

        public void RaiseLogicalStructureChangedEvent(IRawElementProviderSimple element, LogicalStructureChangedEventArgs e)
        {
            AutomationInteropProvider.RaiseLogicalStructureChangedEvent(element, e);
        }

        public void RaiseAutomationFocusChangedEvent(IRawElementProviderSimple element, AutomationFocusChangedEventArgs e)
        {
            AutomationInteropProvider.RaiseAutomationFocusChangedEvent(element, e);
        }

        /// <summary>
        /// Fills the caller's struct in place through the ref parameter with the managed property
        /// and pattern identifiers, giving a COM caller handles it can pass back to methods that
        /// take them, such as RaiseAutomationPropertyChangedEvent. Each assignment copies one
        /// static field, so calling this again gives the same values.
        /// </summary>
        public void InitializeConstants(ref AutomationConstants consts)
        {
            //
            // Properties
            //
            consts.NotSupported = LogicalElement.NotSupported;
            consts.NameProperty = LogicalElement.NameProperty;
            consts.LocalizedControlTypeProperty = LogicalElement.LocalizedControlTypeProperty;
            consts.AcceleratorKeyProperty = LogicalElement.AcceleratorKeyProperty;
            consts.AccessKeyProperty = LogicalElement.AccessKeyProperty;
            consts.HasKeyboardFocusProperty = LogicalElement.HasKeyboardFocusProperty;
            consts.IsEnabledProperty = LogicalElement.IsEnabledProperty;
            consts.PersistentIdProperty = LogicalElement.PersistentIdProperty;
            consts.ClassNameProperty = LogicalElement.ClassNameProperty;
            consts.RawTextProperty = LogicalElement.RawTextProperty;
            consts.HelpTextProperty = LogicalElement.HelpTextProperty;
            consts.KeyboardHelpTextProperty = LogicalElement.KeyboardHelpTextProperty;
            consts.ClickablePointProperty = LogicalElement.ClickablePointProperty;
            consts.NameIsSameAsTextProperty = LogicalElement.NameIsSameAsTextProperty;
            consts.IsDragSourceProperty = LogicalElement.IsDragSourceProperty;
            consts.IsDropTargetProperty = LogicalElement.IsDropTargetProperty;
            consts.CultureProperty = LogicalElement.CultureProperty;
            consts.IsPeripheralProperty = LogicalElement.IsPeripheralProperty;
            consts.KeyboardHelpURIProperty = LogicalElement.KeyboardHelpURIProperty;
            consts.AlternateTextProperty = LogicalElement.AlternateTextProperty;

            //
            // Patterns
            //
            consts.ApplicationWindowPattern       = ApplicationWindowPattern.Pattern;
            consts.AssociatedInformationPattern   = AssociatedInformationPattern.Pattern; 
            consts.DockPattern                    = DockPattern.Pattern; 
            consts.ExpandCollapsePattern          = ExpandCollapsePattern.Pattern; 
            consts.GridItemPattern                = GridItemPattern.Pattern;
            consts.GridPattern                    = GridPattern.Pattern;
            consts.HierarchyItemPattern           = HierarchyItemPattern.Pattern; 
            consts.InvokePattern                  = InvokePattern.Pattern;
            consts.MultipleViewPattern            = MultipleViewPattern.Pattern;
            consts.RangeValuePattern              = RangeValuePattern.Pattern;
            consts.ScrollPattern                  = ScrollPattern.Pattern;  
            consts.SelectionItemPattern           = SelectionItemPattern.Pattern; 
            consts.SelectionPattern               = SelectionPattern.Pattern;
            consts.SortPattern                    = SortPattern.Pattern;
            consts.SplitPattern                   = SplitPattern.Pattern;
            consts.TableItemPattern               = TableItemPattern.Pattern;
            consts.TablePattern                   = TablePattern.Pattern;
            consts.TextPattern                    = TextPattern.Pattern;
            consts.ValuePattern                   = ValuePattern.Pattern;
            consts.VisualInformationPattern       = VisualInformationPattern.Pattern;
            consts.WindowPattern                  = WindowPattern.Pattern;
            consts.ZoomPattern                    = ZoomPattern.Pattern;
        }

        /// <summary>
        /// Copies the array's elements into a new ArrayList, so later changes to the array are not
        /// seen through the returned enumerable, and a null array throws ArgumentNullException from
        /// the ArrayList constructor.
        /// </summary>
        public System.Collections.IEnumerable ArrayToIEnumerable(object[] array) {
            return new ArrayList(array);
        }
    }
}
