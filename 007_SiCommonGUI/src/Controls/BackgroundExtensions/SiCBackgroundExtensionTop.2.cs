/*
 * Defines a lookless control whose only behaviour is to take its default style by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.BackgroundExtensions
{
    public class SiCBackgroundExtensionTop : Control {
        #region Behaviors
        static SiCBackgroundExtensionTop() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SiCBackgroundExtensionTop),
                new System.Windows.FrameworkPropertyMetadata(typeof(SiCBackgroundExtensionTop)));
        }
        #endregion
    }
}
