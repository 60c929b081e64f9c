using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.MainWindow.Tabs
{
    /// <summary>
    /// Base of the tabs of the main window. A tab names the location grid of its template that
    /// holds the scene's layout area, and may name the element that lies above the scene on its
    /// left.
    /// </summary>
    public abstract class SiCTabBase : Control
    {
        /// <summary>
        /// The name of the tab's location grid; null if it has none.
        /// </summary>
        protected abstract string LocationGridName { get; }

        /// <summary>
        /// The tab's location grid, once the template is applied.
        /// </summary>
        public SiCLocationGrid LocationGrid { get; private set; }

        /// <summary>
        /// The element of the tab that lies above the scene on its left; null if there is none.
        /// </summary>
        public FrameworkElement AboveSceneElementLeft { get; protected set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LocationGrid = LocationGridName != null ? Template.FindName(LocationGridName, this) as SiCLocationGrid : null;
        }
    }
}
