using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Windows.Automation;
using System.Windows.Automation.InteropProvider;
using MS.Internal.Automation;
using System.Windows;

namespace System.Windows.Automation
{
    /// <summary>
    ///     Represents a UI Automation element that works as window
    /// </summary>
    public class WindowPattern : BasePattern
    {
        /// <summary>
        /// Typed view of the same provider handed to the base class, kept so the pattern methods
        /// can call it without casting.
        /// </summary>
        IWindowInteropProvider _target;

        /// <summary>
        /// Private; instances are made only through Wrap, which receives the element and the raw
        /// provider together.
        /// </summary>
        private WindowPattern(LogicalElement el, IWindowInteropProvider target) : base(el, target) {_target = target;}

        #region Methods
        /// <summary>
        ///     Shows, minimizes or maximizes the window
        /// </summary>
        /// <param name="state">The specified visual state for the window</param>
        /// <returns>True if state is set, otherwise false</returns>
        public bool SetVisualState(WindowVisualState state)
        {
            // The assert is made before the call so the write permission for the remote call
            // covers the provider call on the next line.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.SetVisualState(state);
        }

        /// <summary>
        ///     Moves the window to the specified screen coordinates
        /// </summary>
        /// <param name="x">Horizontal screen coordinate</param>
        /// <param name="y">Vertical screen coordinate</param>
        /// <returns>True if window was moved, otherwise false</returns>
        public bool MoveTo(int x, int y)
        {
            // Coordinates pass through unchanged; any range checking belongs to the provider,
            // which reports refusal by returning false.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.MoveTo(x, y);
        }

        /// <summary>
        ///     Resizes the window to the specified width and height
        /// </summary>
        /// <param name="width">Window width</param>
        /// <param name="height">Window height</param>
        /// <returns>True if window was resized, otherwise false</returns>
        public bool Resize(int width, int height)
        {
            // Width and height are passed unchecked, so zero or negative sizes reach the provider
            // as given.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            return _target.Resize(width, height);
        }

        /// <summary>
        ///     Closes the window
        /// </summary>
        public void Close()
        {
            // Close returns nothing, so failure can show only as an exception from the provider.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Write).Assert();
            _target.Close();
        }

        /// <summary>
        ///     Blocks the calling thread until the window is ready for input
        /// </summary>
        /// <param name="milliseconds">The amount of time in milliseconds to wait for the window to be ready for input</param>
        /// <returns>
        ///     True if the window has entered an idle state, false if the timeout occurred without becoming idle.
        /// </returns>
        public bool WaitForInputIdle(int milliseconds)
        {
            // Only read permission is asserted here, unlike the other methods, which assert write
            // permission.
            Misc.GetClientRemoteCallPermission(_target, AutomationPermissionFlag.Read).Assert();
            return _target.WaitForInputIdle(milliseconds);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Identifies the <see cref="Maximizable"/> property
        /// </summary>
        public static readonly AutomationProperty MaximizableProperty = AutomationProperty.Register("Window.Maximizable");
        /// <summary>
        /// Identifies the <see cref="Minimizable"/> property
        /// </summary>
        public static readonly AutomationProperty MinimizableProperty = AutomationProperty.Register("Window.Minimizable");
        /// <summary>
        /// Identifies the <see cref="Moveable"/> property
        /// </summary>
        public static readonly AutomationProperty MoveableProperty = AutomationProperty.Register("Window.Moveable");
        /// <summary>
        /// Identifies the <see cref="Resizable"/> property
        /// </summary>
        public static readonly AutomationProperty ResizableProperty = AutomationProperty.Register("Window.Resizable");
        /// <summary>
        /// Identifies the <see cref="IsModal"/> property
        /// </summary>
        public static readonly AutomationProperty IsModalProperty = AutomationProperty.Register("Window.IsModal");
        /// <summary>
        /// Identifies the <see cref="VisualState"/> property
        /// </summary>
        public static readonly AutomationProperty VisualStateProperty = AutomationProperty.Register("Window.VisualState");
        /// <summary>
        /// Identifies the <see cref="InteractionState"/> property
        /// </summary>
        public static readonly AutomationProperty InteractionStateProperty = AutomationProperty.Register("Window.InteractionState");
        /// <summary>
        /// Identifies the <see cref="IsTopMost"/> property
        /// </summary>
        public static readonly AutomationProperty IsTopMostProperty = AutomationProperty.Register("Window.IsTopMost");

        /// <summary>
        /// Indicates whether window is able to be maximized
        /// </summary>
        public bool Maximizable
        {
            // The result is unboxed straight to bool, so the property value or its default must be
            // a boxed bool or the cast throws.
            get {return (bool)GetPropertyValueUseDefault(MaximizableProperty);}
        }

        /// <summary>
        /// Indicates whether window is able to be minimized
        /// </summary>
        public bool Minimizable
        {
            get {return (bool)GetPropertyValueUseDefault(MinimizableProperty);}
        }

        /// <summary>
        /// Indicates whether a window can be moved
        /// </summary>
        public bool Moveable
        {
            get {return (bool)GetPropertyValueUseDefault(MoveableProperty);}
        }

        /// <summary>
        /// Indicates whether the window can be resized
        /// </summary>
        public bool Resizable
        {
            get {return (bool)GetPropertyValueUseDefault(ResizableProperty);}
        }

        /// <summary>
        /// Indicates whether the window is modal
        /// </summary>
        public bool IsModal
        {
            get {return (bool)GetPropertyValueUseDefault(IsModalProperty);}
        }

        /// <summary>
        /// Specifies the current state of the window
        /// </summary>
        public WindowVisualState VisualState
        {
            // Cast to the enum, so the stored value must be of the WindowVisualState type or the
            // unboxing throws.
            get {return (WindowVisualState)GetPropertyValueUseDefault(VisualStateProperty);}
        }

        /// <summary>
        /// Specifies the current state of the window interaction.
        /// </summary>
        public WindowInteractionState InteractionState
        {
            get {return (WindowInteractionState)GetPropertyValueUseDefault(InteractionStateProperty);}
        }

        /// <summary>
        /// Indicates whether a window is always on top.
        /// </summary>
        public bool IsTopMost
        {
            get {return (bool)GetPropertyValueUseDefault(IsTopMostProperty);}
        }
        #endregion

        #region Events
        /// <summary>
        /// Identifies the Window.WindowOpened event 
        /// </summary>
        public static readonly AutomationEvent WindowOpenedEvent = AutomationEvent.Register("Window.WindowOpened");

        /// <summary>
        /// Identifies the Window.WindowClosed event 
        /// </summary>
        public static readonly AutomationEvent WindowClosedEvent = AutomationEvent.Register("Window.WindowClosed");
        #endregion

        #region Pattern Info Boilerplate

        /// <summary>
        /// Identifies this pattern (<see cref="AutomationPattern"/>)
        /// </summary>
        public static readonly AutomationPattern Pattern = AutomationPattern.Register("Window");


        /// <summary>
        /// Casts the target, so a target that does not implement IWindowInteropProvider throws
        /// InvalidCastException here.
        /// </summary>
        internal static object Wrap(LogicalElement el, object target)

        {
            return new WindowPattern(el, (IWindowInteropProvider)target);
        }
        #endregion


    }
}
