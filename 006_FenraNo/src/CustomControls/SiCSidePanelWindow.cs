using System.Windows;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// The floating window of a side panel.
    /// </summary>
    public class SiCSidePanelWindow : SiCFloatingWindow
    {
        static SiCSidePanelWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSidePanelWindow), new FrameworkPropertyMetadata(typeof(SiCSidePanelWindow)));
        }
    }
}
