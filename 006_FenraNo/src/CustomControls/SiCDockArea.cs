using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// An area of the main window that floating windows dock into: a docked window sits at the
    /// right edge of the area, at its docked offset, and follows the area when it changes size.
    /// </summary>
    public class SiCDockArea : Control
    {
        public static readonly DependencyProperty DockAreaIdentifierProperty =
            DependencyProperty.Register("DockAreaIdentifier", typeof(string), typeof(SiCDockArea), new PropertyMetadata(string.Empty));

        private readonly List<SiCFloatingWindow> _dockables = new List<SiCFloatingWindow>();

        static SiCDockArea()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDockArea), new FrameworkPropertyMetadata(typeof(SiCDockArea)));
        }

        public SiCDockArea()
        {
            SizeChanged += (s, e) => _dockables.ForEach(Dock);
        }

        public string DockAreaIdentifier
        {
            get { return (string)GetValue(DockAreaIdentifierProperty); }
            set { SetValue(DockAreaIdentifierProperty, value); }
        }

        /// <summary>
        /// Docks the window, if it names this area among its possible dock areas.
        /// </summary>
        public void AddDockable(SiCFloatingWindow window)
        {
            if (window.PossibleDockAreas == null || !window.PossibleDockAreas.Split(',').Select(a => a.Trim()).Contains(DockAreaIdentifier))
            {
                return;
            }
            _dockables.Add(window);
            window.Closed += (s, e) => _dockables.Remove(window);
            window.SizeChanged += (s, e) => Dock(window);
            Dock(window);
        }

        private void Dock(SiCFloatingWindow window)
        {
            if (PresentationSource.FromVisual(this) == null)
            {
                return;
            }
            Point origin = PointToScreen(new Point(0, 0));
            double offset = window.DockedOffset.HasValue && !double.IsNaN(window.DockedOffset.Value) ? window.DockedOffset.Value : 0;
            window.Left = origin.X + ActualWidth - window.ActualWidth;
            window.Top = origin.Y + offset * ActualHeight;
            window.IsDocked = true;
        }
    }
}
