/*
 * Keeps a side panel window's size in step with one of its elements: when attached, it looks up
 * the hosting window and, only if that window is a SiCSidePanelWindow, listens to the element's
 * SizeChanged and asks the window to UpdateSize once it is loaded.
 */
using FenraNo.CustomControls;
using System.Windows;
using System.Windows.Interactivity;

namespace SiCommonGUI.Controls.SidePanel.Behaviors
{
    internal class SiCSidePanelResizeRequestBehavior : Behavior<FrameworkElement>
    {
        private SiCSidePanelWindow _parentWindow;

        public bool IsDockedModeConstraintEnabled
        {
            get;
            set;
        }

        protected override void OnAttached()
        {
            _parentWindow = Window.GetWindow(AssociatedObject) as SiCSidePanelWindow;
            if (_parentWindow != null)
            {
                AssociatedObject.SizeChanged += AssociatedObject_SizeChanged;
            }
        }

        protected override void OnDetaching()
        {
            if (_parentWindow != null)
            {
                AssociatedObject.SizeChanged -= AssociatedObject_SizeChanged;
            }
        }

        private void AssociatedObject_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_parentWindow.IsLoaded)
            {
                // Same as "constraint off or window docked": with the constraint on, resizes of an
                // undocked window are ignored.
                if (!IsDockedModeConstraintEnabled ||
                            IsDockedModeConstraintEnabled && _parentWindow.IsDocked)
                {
                    _parentWindow.UpdateSize();
                }
            }
        }
    }
}
