/*
 * Declares a WPF control with no members of its own for the top background area; its look comes
 * entirely from the theme style keyed to its type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.BackgroundExtensions
{
    /// <summary>
    /// Erweiterung des TopBackground-Bereichs
    /// </summary>
    public class SiCBackgroundExtensionTop : Control
    {
        static SiCBackgroundExtensionTop()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCBackgroundExtensionTop),
                new FrameworkPropertyMetadata(typeof(SiCBackgroundExtensionTop)));
        }
    }
}
