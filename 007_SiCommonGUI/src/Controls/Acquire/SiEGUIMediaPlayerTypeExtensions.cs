using VelleVan.Consts;

namespace SiCommonGUI.Controls.Acquire
{
    public static class SiEGUIMediaPlayerTypeExtensions
    {
        /// <summary>
        /// The player type that shows a media item of the given type; NONE gives Unknown.
        /// </summary>
        public static SiEGUIMediaPlayerType ConvertToSiEMediaPlayerType(this SiEMediaType mediaType)
        {
            switch (mediaType)
            {
                case SiEMediaType.IMAGE:
                    return SiEGUIMediaPlayerType.Picture;
                case SiEMediaType.PANORAMA:
                    return SiEGUIMediaPlayerType.Panorama;
                case SiEMediaType.VIDEO:
                    return SiEGUIMediaPlayerType.Video;
                case SiEMediaType.Ignore:
                    return SiEGUIMediaPlayerType.Ignore;
                default:
                    return SiEGUIMediaPlayerType.Unknown;
            }
        }
    }
}
