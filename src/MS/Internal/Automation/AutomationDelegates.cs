/*
 * Declares internal delegate types for callbacks. The window hide-or-close callback receives a
 * runtime id array besides the window handle and raw element, which the show-or-open callback does
 * not.
 */
using System;
using System.Windows;
using System.Windows.Automation;

namespace MS.Internal.Automation
{
    internal delegate object AutomationPropertyGetter(object target);

    internal delegate void BoundingRectProc(RawElement rawEl, Rect rect);

    internal delegate object EnumeratorItemWrapperCallback(object item);

    internal delegate void WindowHideOrCloseHandler(IntPtr hwnd, RawElement rawEl, int[] runtimeId);

    internal delegate void WindowShowOrOpenHandler(IntPtr hwnd, RawElement rawEl);

    internal delegate object WrapObjectClientSide(LogicalElement el, object target);

    internal delegate object WrapObjectServerSide(object o);
}
