using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Help
{
    /// <summary>
    /// The help bar that the help bar manager shows in the adorner layer.
    /// </summary>
    public class SiCHelpBarControl : Control
    {
        static SiCHelpBarControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCHelpBarControl), new FrameworkPropertyMetadata(typeof(SiCHelpBarControl)));
        }
    }
}
