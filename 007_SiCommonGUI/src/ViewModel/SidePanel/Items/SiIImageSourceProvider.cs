/*
 * Exposes a settable WPF image source for side panel items.
 */
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Items; 

public interface SiIImageSourceProvider {
    public ImageSource Image { get; set; }
}
