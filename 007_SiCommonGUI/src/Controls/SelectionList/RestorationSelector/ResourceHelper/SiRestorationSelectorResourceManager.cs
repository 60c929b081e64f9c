/*
 * Icon sizes and image types used by restoration selector resources.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper
{
    public enum SiEIconSize
    {
        /// <summary>
        /// NormalIcon and ImageBrush are each zero, the defaults of their enums.
        /// </summary>
        NormalIcon,

        SmallIcon,

        BigIcon,
    }

    public enum SiEImageType
    {
        ImageBrush,

        BitmapImage,

        FlatIcon,
    }
}
