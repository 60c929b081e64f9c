using System.Windows;
using System.Windows.Controls;
using FenraNo.CustomControls;

namespace SiCommonGUI.Controls.SidePanel
{
    /// <summary>
    /// Represents a content control that is displayed as a fixed side panel.
    /// </summary>
    public class SiCSidePanelFixed : ContentControl, SiIBasicDockInfo
    {
        /// <summary>
        /// Initializes static members of the <see cref="SiCSidePanelFixed"/> class.
        /// </summary>
        static SiCSidePanelFixed()
        {
            // Looks up the default style keyed by this type in the theme resources.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSidePanelFixed), new FrameworkPropertyMetadata(typeof(SiCSidePanelFixed)));
        }

        /// <summary>
        /// Gets a value indicating whether this element is docked.
        /// </summary>
        public bool IsDocked
        {
            // Always false: this panel is fixed and never reports itself as docked.
            get { return false; }
        }
    }
}
