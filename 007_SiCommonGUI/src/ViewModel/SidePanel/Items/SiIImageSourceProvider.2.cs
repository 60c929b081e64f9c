using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Defines the behavior of a view-model, which provides an image source.
    /// </summary>
    public interface SiIImageSourceProvider
    {
        /// <summary>
        /// Image shown for the item. It is settable so the image can be replaced at run time.
        /// </summary>
        ImageSource Image { get; set; }
    }
}
