namespace VelleVan.Consts
{
    public enum SiEMediaType
    {
        NONE,
        IMAGE,
        PANORAMA,
        VIDEO,
        Ignore,
        Photo,
        Video = VIDEO,
        Panorama = PANORAMA
    }
}
