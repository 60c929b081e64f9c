namespace VelleVan.Consts
{
    /// <summary>
    /// The type of a media item. Photo, Panorama and Video are the GUI's names of IMAGE, PANORAMA
    /// and VIDEO, which it sends.
    /// </summary>
    public enum SiEMediaType
    {
        NONE,
        IMAGE,
        PANORAMA,
        VIDEO,
        Ignore,
        Video = VIDEO,
        Photo = IMAGE,
        Panorama = PANORAMA
    }
}
