/*
 * Declares icon size and image type enums; each starts at value 0, so NormalIcon and ImageBrush
 * are their defaults.
 */
using System.Windows;

using VelleVan.Consts;

using static SiCommonGUI.Controls.SelectionList.RestorationSelector.VisualizationHelper.SiGuiResourceStyleHelper;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper
{
    public enum SiEIconSize
    {
        NormalIcon,
        SmallIcon,
        BigIcon
    }

    public enum SiEImageType
    {
        ImageBrush,
        BitmapImage,
        FlatIcon
    }
}
