/*
 * Every field is static, so all drag sources share one drag in progress. A press records the
 * element and point. The first move past the drag distance captures the mouse and adds the
 * picture. Each later move recentres the picture, hit-tests for a target, swaps leave and enter
 * calls and sets the cursor. The release clears all drag state through EndDrag before ItemDropped
 * is raised, so handlers can start a new drag.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace FenraNo.DragDrop
{
    /// <summary>
    /// Drags elements with the mouse. An element marked <c>IsDragSource</c> is dragged once the
    /// pressed mouse moved past the system's drag distance; its picture follows the pointer on its
    /// <c>AdornerLayer</c>; the nearest element under the pointer of its <c>DropTargetType</c> that
    /// is a <see cref="SiIDragDropTarget"/> is told when the drag enters and leaves it. Releasing
    /// the mouse raises <see cref="ItemDropped"/> once for the dragged element, or for each element
    /// of its <c>MultipleSelectionList</c>. The dragged data is the element's DataContext.
    /// </summary>
    public static class SiCDragDropHelper
    {
        /// <summary>
        /// Setting it true hooks the three preview mouse handlers on a FrameworkElement; false
        /// unhooks them.
        /// </summary>
        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
            "IsDragSource", typeof(bool), typeof(SiCDragDropHelper), new PropertyMetadata(false, OnIsDragSourceChanged));

        /// <summary>
        /// The default accepts any SiIDragDropTarget; a narrower type limits targets to that type,
        /// and it must still implement the interface to count.
        /// </summary>
        public static readonly DependencyProperty DropTargetTypeProperty = DependencyProperty.RegisterAttached(
            "DropTargetType", typeof(Type), typeof(SiCDragDropHelper), new PropertyMetadata(typeof(SiIDragDropTarget)));

        /// <summary>
        /// Without a canvas the drag still runs and targets are still found, but no picture follows
        /// the pointer.
        /// </summary>
        public static readonly DependencyProperty AdornerLayerProperty = DependencyProperty.RegisterAttached(
            "AdornerLayer", typeof(Canvas), typeof(SiCDragDropHelper));

        /// <summary>
        /// Used on drop only when it contains the dragged element itself.
        /// </summary>
        public static readonly DependencyProperty MultipleSelectionListProperty = DependencyProperty.RegisterAttached(
            "MultipleSelectionList", typeof(IList), typeof(SiCDragDropHelper));

        /// <summary>
        /// Used instead of the default picture and added to the layer's children, so it must not
        /// already sit in another panel.
        /// </summary>
        public static readonly DependencyProperty CustomDragDropControlProperty = DependencyProperty.RegisterAttached(
            "CustomDragDropControl", typeof(FrameworkElement), typeof(SiCDragDropHelper));

        /// <summary>
        /// The pressed element; set on press even before the mouse moves far enough to drag.
        /// </summary>
        private static FrameworkElement _source;
        private static Point _startPoint;
        /// <summary>
        /// True from the threshold crossing until EndDrag; a release without it is a plain click.
        /// </summary>
        private static bool _dragging;
        private static FrameworkElement _visual;
        /// <summary>
        /// The target currently under the pointer, kept to detect when the pointer moves to another
        /// one.
        /// </summary>
        private static SiIDragDropTarget _target;

        /// <summary>
        /// Raised when a drag starts.
        /// </summary>
        public static event EventHandler<SiCDragDropEventArgs> ItemDragStart;

        /// <summary>
        /// Raised when a drag ends, with the target that takes the data or none.
        /// </summary>
        public static event EventHandler<SiCDragDropEventArgs> ItemDropped;

        public static void SetIsDragSource(DependencyObject element, bool value) => element.SetValue(IsDragSourceProperty, value);

        public static bool GetIsDragSource(DependencyObject element) => (bool)element.GetValue(IsDragSourceProperty);

        public static void SetDropTargetType(DependencyObject element, Type value) => element.SetValue(DropTargetTypeProperty, value);

        public static Type GetDropTargetType(DependencyObject element) => (Type)element.GetValue(DropTargetTypeProperty);

        public static void SetAdornerLayer(DependencyObject element, Canvas value) => element.SetValue(AdornerLayerProperty, value);

        public static Canvas GetAdornerLayer(DependencyObject element) => (Canvas)element.GetValue(AdornerLayerProperty);

        public static void SetMultipleSelectionList(DependencyObject element, IList value) => element.SetValue(MultipleSelectionListProperty, value);

        public static IList GetMultipleSelectionList(DependencyObject element) => (IList)element.GetValue(MultipleSelectionListProperty);

        public static void SetCustomDragDropControl(DependencyObject element, FrameworkElement value) => element.SetValue(CustomDragDropControlProperty, value);

        public static FrameworkElement GetCustomDragDropControl(DependencyObject element) => (FrameworkElement)element.GetValue(CustomDragDropControlProperty);

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement element))
            {
                return;
            }
            // Removing first keeps a repeated true from subscribing twice.
            element.PreviewMouseLeftButtonDown -= Source_MouseDown;
            element.PreviewMouseMove -= Source_MouseMove;
            element.PreviewMouseLeftButtonUp -= Source_MouseUp;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += Source_MouseDown;
                element.PreviewMouseMove += Source_MouseMove;
                element.PreviewMouseLeftButtonUp += Source_MouseUp;
            }
        }

        private static void Source_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Preview events tunnel from the root, so with nested drag sources the innermost runs
            // last and becomes the source.
            _source = (FrameworkElement)sender;
            _startPoint = e.GetPosition(null);
        }

        private static void Source_MouseMove(object sender, MouseEventArgs e)
        {
            // Ignores moves over other elements and moves with the button up, such as hovering
            // after a click.
            if (sender != _source || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            if (!_dragging)
            {
                Vector moved = e.GetPosition(null) - _startPoint;
                // The drag starts once either axis reaches its system minimum: with a minimum of
                // 4, a move of (3, 5) starts it and (3, 3) does not.
                if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                {
                    return;
                }
                StartDrag();
            }
            MoveVisual(e);
            SiIDragDropTarget target = FindTarget(e);
            // Only a change of target calls OnDragLeave on the old one and OnDragEnter on the new
            // one; null stands for no target.
            if (target != _target)
            {
                _target?.OnDragLeave();
                _target = target;
                _target?.OnDragEnter();
            }
            // OverrideCursor applies to the whole application; null restores the normal cursors.
            Mouse.OverrideCursor = GetCursor(target);
        }

        private static void Source_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A click without a drag clears the source and leaves the event unhandled.
            if (sender != _source || !_dragging)
            {
                _source = null;
                return;
            }
            // Source, data and target are copied first because EndDrag clears the fields they live
            // in.
            FrameworkElement source = _source;
            object data = source.DataContext;
            SiIDragDropTarget target = _target;
            EndDrag();
            // The target always gets its leave call, even when it takes the drop.
            target?.OnDragLeave();
            // A target that refuses the data is passed as null, yet ItemDropped is still raised.
            object dropTarget = target != null && target.CanDrop(data) ? target : null;
            IList sources = GetMultipleSelectionList(source);
            // The selection is copied, so handlers may change the list while it is walked; without
            // the source in it, only the source is reported.
            foreach (object dragSource in sources != null && sources.Contains(source) ? sources.Cast<object>().ToList() : new[] { (object)source }.ToList())
            {
                // Elements contribute their DataContext; any other entry, such as a data item, is
                // its own data.
                object dragData = dragSource is FrameworkElement element ? element.DataContext : dragSource;
                ItemDropped?.Invoke(null, new SiCDragDropEventArgs(dragSource, dropTarget, dragData));
            }
            // Marked handled so the element's own mouse-up, such as a button click, does not also
            // fire after a drag.
            e.Handled = true;
        }

        private static void StartDrag()
        {
            _dragging = true;
            // Capture keeps moves and the release coming to the source once the pointer leaves its
            // bounds.
            _source.CaptureMouse();
            Canvas layer = GetAdornerLayer(_source);
            if (layer != null)
            {
                // The default picture has the source's size and 0.7 opacity and never hides the
                // source; only a custom control that is itself such an adorner can set
                // HideDragSource.
                _visual = GetCustomDragDropControl(_source)
                    ?? new SiCDefaultDragDropAdorner(_source, false, 0.7, null, new Size(_source.ActualWidth, _source.ActualHeight));
                layer.Children.Add(_visual);
                if (_visual is SiCDefaultDragDropAdorner adorner && adorner.HideDragSource)
                {
                    _source.Opacity = 0;
                }
            }
            // Raised even without an adorner layer, with no target yet.
            ItemDragStart?.Invoke(null, new SiCDragDropEventArgs(_source, null, _source.DataContext));
        }

        private static void EndDrag()
        {
            _dragging = false;
            _source.ReleaseMouseCapture();
            if (_visual != null)
            {
                ((Canvas)_visual.Parent)?.Children.Remove(_visual);
                if (_visual is SiCDefaultDragDropAdorner adorner && adorner.HideDragSource)
                {
                    // Opacity goes back to 1, not to any value the source had before the drag.
                    _source.Opacity = 1;
                }
            }
            // Clears the cursor override and all drag state, so the next press starts fresh.
            Mouse.OverrideCursor = null;
            _visual = null;
            _target = null;
            _source = null;
        }

        private static void MoveVisual(MouseEventArgs e)
        {
            if (_visual?.Parent is Canvas layer)
            {
                Point position = e.GetPosition(layer);
                // Centres the picture on the pointer: a width of 100 at x 300 puts its left edge
                // at 250.
                Canvas.SetLeft(_visual, position.X - _visual.Width / 2);
                Canvas.SetTop(_visual, position.Y - _visual.Height / 2);
            }
        }

        private static SiIDragDropTarget FindTarget(MouseEventArgs e)
        {
            Window window = Window.GetWindow(_source);
            if (window == null)
            {
                return null;
            }
            Type targetType = GetDropTargetType(_source);
            // The hit test runs in the window's coordinates; non-visual hits climb the logical
            // tree instead.
            DependencyObject hit = window.InputHitTest(e.GetPosition(window)) as DependencyObject;
            // Climbs until an ancestor is both of DropTargetType and a SiIDragDropTarget, or the
            // tree ends.
            while (hit != null && !(targetType.IsInstanceOfType(hit) && hit is SiIDragDropTarget))
            {
                hit = hit is Visual ? VisualTreeHelper.GetParent(hit) : LogicalTreeHelper.GetParent(hit);
            }
            return (SiIDragDropTarget)hit;
        }

        private static Cursor GetCursor(SiIDragDropTarget target)
        {
            SiCDragDropProxyButton proxy = _source as SiCDragDropProxyButton;
            // No target restores the default cursor. Dropping on the source itself gives the self
            // cursor. An accepting target gives the allowed cursor and a refusing one the
            // not-allowed cursor. A proxy button supplies its own cursor for each of these cases.
            if (target == null)
            {
                return null;
            }
            if (target == _source)
            {
                return proxy != null ? proxy.GetDropSelfCursor() : Cursors.Arrow;
            }
            if (target.CanDrop(_source.DataContext))
            {
                return proxy != null ? proxy.GetDropAllowedCursor() : Cursors.Hand;
            }
            return proxy != null ? proxy.GetDropNotAllowedCursor() : Cursors.No;
        }
    }
}
