/*
 * Hosts a templated menu and positions it at the mouse pointer, clamped so the target point stays
 * at least 200 units inside each edge. While the menu is shown, the control holds mouse capture
 * for its subtree. Left-button releases, clicks outside, loss of capture and a change of visible
 * subsystem all call Hide. Hide clears IsVisible on the SiCBagelManager data context. The menu's
 * IsVisibleChanged event then drives OnShow or OnHide, which move the container through its
 * SiCTranslateBehavior and take or release capture. Holding the right button drags the menu to
 * follow the pointer.
 */
namespace SiCommonGUI.Controls.Bagel
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using SiCommonGUI.Commands.WorkflowMessage.Level1;
    using SiCommonGUI.Helpers;
    using FenraNo;
    using FenraNo.Diagnostics;
    using FenraNo.Primitives;
    using SiEffects.Shader;

    /// <summary>
    /// Contains the events as well as the process handling of the bagel contextmenu.
    /// </summary>
    [TemplatePart(Name = _bagelName, Type = typeof(SiCMenu))]
    public class SiCBagelControl : Control
    {
        #region private constants

        /// <summary>
        /// Minimum distance, in device-independent units, that CalculateTargetPosition keeps
        /// between the target point and the left/top and right/bottom edges of the control.
        /// </summary>
        private const double BAGEL_MIN_X_MARGIN = 200;
        private const double BAGEL_MIN_Y_MARGIN = 200;
        /// <summary>
        /// Template part names resolved in OnApplyTemplate; the container carries the translate
        /// behavior and the menu raises the visibility changes.
        /// </summary>
        private const string _bagelContainerName = "PART_BagelContainer";
        private const string _bagelName = "PART_Bagel";

        #endregion private constants

        #region static members

        private static GrayscaleEffect grayScaleEffect = new GrayscaleEffect(0.2);

        static SiCBagelControl()
        {
            // Without this default style key override, the control would not pick up a theme
            // template, and neither part would be found.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCBagelControl),
                                                     new FrameworkPropertyMetadata(typeof(SiCBagelControl)));
            // A class handler runs for every instance; WPF raises this event on the capturing
            // element when a button is pressed outside it, which only happens while OnShow's
            // capture is held.
            EventManager.RegisterClassHandler(typeof(SiCBagelControl), Mouse.PreviewMouseDownOutsideCapturedElementEvent, new MouseButtonEventHandler(OnMouseClickThrough));
            // Lets the control either close or take capture back when capture moves away, as
            // decided in OnLostMouseCapture.
            EventManager.RegisterClassHandler(typeof(SiCBagelControl), Mouse.LostMouseCaptureEvent, new MouseEventHandler(OnLostMouseCapture));
        }

        #endregion static members

        #region private members

        private SiCCenterPanel _bagelContainer;
        private SiCMenu _bagel;

        /// <summary>
        /// Starts true and is not reassigned in this class, so a left-button release closes the
        /// menu unless _postPoneAutoClose is set.
        /// </summary>
        private bool _autoClose = true;
        /// <summary>
        /// True from a right-button press until the right button is released or the mouse moves
        /// without it pressed.
        /// </summary>
        private bool inMoving;
        /// <summary>
        /// Element that held keyboard focus before this control; OnHide gives focus back to it and
        /// clears the field.
        /// </summary>
        private IInputElement oldFocus;
        /// <summary>
        /// Flipped by each touch or pen left-button release and cleared by Hide.
        /// </summary>
        private bool _postPoneAutoClose;
        #endregion private members

        #region c'tors & finalizer

        public SiCBagelControl()
        {
            // Load and unload bracket the subscription to the shared subsystem event, so an
            // unloaded control stops reacting to it.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #endregion c'tors & finalizer

        #region public methods

        #region event handler

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            SiCWFLevel1States.Instance.VisibleSubsystemChanged += Instance_VisibleSubsystemChanged;

            // Removing before adding leaves exactly one IsVisibleChanged subscription, even when
            // OnApplyTemplate has already added one or the control is loaded again.
            if (_bagel != null)
            {
                _bagel.IsVisibleChanged -= bagel_IsVisibleChanged;
                _bagel.IsVisibleChanged += bagel_IsVisibleChanged;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_bagel != null)
            {
                _bagel.IsVisibleChanged -= bagel_IsVisibleChanged;
            }
            else
            {
                _bagel = GetTemplateChild(_bagelName) as SiCMenu;
            }

            // Detaches from the singleton so it no longer calls Hide on a control that has left
            // the tree.
            SiCWFLevel1States.Instance.VisibleSubsystemChanged -= Instance_VisibleSubsystemChanged;
        }

        #endregion event handler

        #region overrides

        /// <summary>
        /// Called when [apply template].
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The parts are cached here; the as casts leave a field null when a part is missing or
            // has another type.
            _bagel = GetTemplateChild(_bagelName) as SiCMenu;
            _bagelContainer = GetTemplateChild(_bagelContainerName) as SiCCenterPanel;

            if (_bagel != null)
            {
                _bagel.IsVisibleChanged += bagel_IsVisibleChanged;
                // Runs the show path at once, so the menu is placed at the pointer and capture is
                // taken as soon as the template exists.
                OnShow();
            }
        }

        #endregion overrides
        #endregion public methods

        #region private methods

        #region Control behavior

        public void Hide()
        {
            // If the data context is not a SiCBagelManager, nothing is changed, but the close is
            // still logged.
            var model = DataContext as SiCBagelManager;

            if (model != null)
            {
                model.IsVisible = false;
                _postPoneAutoClose = false;
            }

            SiCLogger.LogWithLoggerName(SiELogLevel.Info, "Tools.Bagel", "Bagel closed");
        }
        private void bagel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                OnShow();
            }
            else
            {
                OnHide();
            }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // The previous focus is recorded before base handling, so OnHide can return focus to
            // it.
            oldFocus = e.OldFocus;
            base.OnGotKeyboardFocus(e);
        }

        private void Instance_VisibleSubsystemChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Hide();
        }

        private void OnShow()
        {
            // Positions the menu first, then captures in SubTree mode, so the control's
            // descendants still get mouse input while presses elsewhere raise the outside-click
            // event.
            InitMovingPosition(false);
            Mouse.Capture(this, CaptureMode.SubTree);
        }

        private void OnHide()
        {
            // Releasing capture at the end raises LostMouseCapture with this control as source and
            // nothing captured, so OnLostMouseCapture calls Hide a second time.
            InitMovingPosition(true);
            if (oldFocus != null)
            {
                oldFocus.Focus();
                oldFocus = null;
            }

            Mouse.Capture(null);
        }

        private void InitBagelTimeout()
        {
            // Starts a one-second DispatcherTimer whose every tick calls HideOnTimeout.
            DispatcherTimer autoCloseTimer = new DispatcherTimer();
            autoCloseTimer.Interval = new TimeSpan(0, 0, 1);
            autoCloseTimer.Tick += HideOnTimeout;
            autoCloseTimer.Start();
        }

        public void HideOnTimeout(object sender, EventArgs e)
        {
            Hide();
        }

        private void BagelRelease(object sender, MouseButtonEventArgs e)
        {
            Hide();
        }

        private void BagelReposition(object sender, MouseButtonEventArgs e)
        {
        }

        private SiCTranslateBehavior TranslateBehavior
        {
            get
            {
                // Returns the behavior attached to the container part, or null when that part was
                // not found.
                if (_bagelContainer != null)
                {
                    return SiCTranslateBehavior.GetTranslateBehavior(_bagelContainer);
                }

                return null;
            }
        }

        private void InitMovingPosition(bool forClose)
        {
            // On close the behavior's moving state is reset; on show it animates from the raw
            // pointer position to the clamped target with SiEAnimateOptions.Both.
            if (forClose)
            {
                TranslateBehavior.InitMoving();
            }
            else
            {
                Point position = Mouse.GetPosition(this);
                TranslateBehavior.SetPosition(position, CalculateTargetPosition(this, position), SiEAnimateOptions.Both);
            }
        }

        private Point CalculateTargetPosition(FrameworkElement reference, Point p)
        {
            Size size = reference.RenderSize;
            // A zero width means layout has not run yet, so the visual parent's size is used
            // instead.
            if (size.Width == 0)
            {
                //Render size is not yet calculated. 
                FrameworkElement parent = VisualParent as FrameworkElement;
                size = parent.RenderSize;
            }

            // Example: with a 1000x800 size and p = (50, 700), X is below 200 and becomes 200, and
            // Y exceeds 800 - 200 = 600 and becomes 600, giving (200, 600). If the width is below
            // 400 the bounds cross; for width 300 and X = 250, the upper bound gives 100.
            if (p.X < BAGEL_MIN_X_MARGIN)
            {
                p.X = BAGEL_MIN_X_MARGIN;
            }
            else if (p.X > size.Width - BAGEL_MIN_X_MARGIN)
            {
                p.X = size.Width - BAGEL_MIN_X_MARGIN;
            }

            if (p.Y < BAGEL_MIN_Y_MARGIN)
            {
                p.Y = BAGEL_MIN_Y_MARGIN;
            }
            else if (p.Y > size.Height - BAGEL_MIN_Y_MARGIN)
            {
                p.Y = size.Height - BAGEL_MIN_Y_MARGIN;
            }

            return p;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            //check if the click was done with golden eye, spacemouse or with mouse mode
            uint touchInformation = SiCWin32Helper.GetMessageExtraInfo();
            // Touch is detected when the upper 24 bits of the message extra info match a fixed
            // signature, and pen when bit 0x80 is set.
            bool isTouch = ((touchInformation & 0xFFFFFF00) == 0xFF515700);
            bool isPen = (touchInformation & 0x80) == 0x80;
            bool isTouchOrPen = isPen || isTouch;

            // With touch or pen, the first release keeps the menu open and the second closes it; a
            // plain mouse release closes it at once.
            if(isTouchOrPen)
            {
                if (!_postPoneAutoClose)
                {
                    // first click on a touch input device, only set postPone until second click
                    _postPoneAutoClose = true;
                }
                else
                {
                    // second click, reactivate autoclose
                    _postPoneAutoClose = false;
                }
            }

            if (_autoClose && !_postPoneAutoClose)
            {
                Hide();
            }
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            // A right press starts a drag and jumps the menu to the pointer without animation.
            inMoving = true;
            MoveToMousePosition(SiEAnimateOptions.Immediate);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // While dragging with the right button held, the menu follows the pointer unanimated;
            // any move without the right button ends the drag.
            if (inMoving && e.RightButton == MouseButtonState.Pressed)
            {
                MoveToMousePosition(SiEAnimateOptions.None);
            }
            else
            {
                inMoving = false;
            }
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            // A release after a drag only ends it. A release with no drag in progress jumps the
            // menu to the pointer and marks the event handled so it stops routing.
            if (inMoving)
            {
                inMoving = false;
            }
            else
            {
                MoveToMousePosition(SiEAnimateOptions.Immediate);
                e.Handled = true;
            }

            base.OnMouseRightButtonUp(e);
        }

        /// <summary>
        /// Called whenever the mouse is clicked outside of the control.
        /// </summary>
        /// <param name="sender">The <see cref="SiCBagelControl"/> instance.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private static void OnMouseClickThrough(object sender, MouseButtonEventArgs e)
        {
            // As a class handler, the sender is the instance the event was raised on.
            var bagel = sender as SiCBagelControl;
            if (bagel != null)
            {
                bagel.Hide();
            }
        }

        private static void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            SiCBagelControl bagel = sender as SiCBagelControl;

            // Nothing happens while this control still holds capture. If the control itself lost
            // capture, it closes unless capture moved to one of its descendants. If a descendant
            // lost capture and nothing holds capture now, the control captures again in SubTree
            // mode.
            if (Mouse.Captured != bagel)
            {
                if (e.OriginalSource == bagel)
                {
                    if (Mouse.Captured == null || !IsDescendant(bagel, Mouse.Captured as DependencyObject))
                    {
                        bagel.Hide();
                    }
                }
                else
                {
                    if (IsDescendant(bagel, e.OriginalSource as DependencyObject) && Mouse.Captured == null)
                    {
                        Mouse.Capture(bagel, CaptureMode.SubTree);
                        e.Handled = true;
                    }
                }
            }
        }

        private static bool IsDescendant(DependencyObject parentObject, DependencyObject childObject)
        {
            // Walks up from the child through FindParentObject until it meets the parent or runs
            // out. The parent counts as its own descendant, and a null argument gives false.
            bool isDescendant = false;

            if (parentObject != null
                && childObject != null)
            {
                while (childObject != null)
                {
                    if (childObject == parentObject)
                    {
                        isDescendant = true;
                        break;
                    }

                    childObject = childObject.FindParentObject();
                }
            }

            return isDescendant;
        }

        #endregion Control behavior

        private void MoveToMousePosition(SiEAnimateOptions animate)
        {
            // Unlike InitMovingPosition, this passes only the clamped target, with the caller's
            // animation option.
            var position = Mouse.GetPosition(this);
            TranslateBehavior.SetPosition(CalculateTargetPosition(this, position), animate);
        }
        private void GoToState(string state, bool useTransitions)
        {
            // Switches this control's visual state through VisualStateManager.
            VisualStateManager.GoToState(this, state, useTransitions);
        }
        #endregion private methods
    }
}
