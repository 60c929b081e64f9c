namespace VelleVan.Consts
{
    public enum SiEMediaType
    {
        NONE,
        IMAGE,
        PANORAMA,
        VIDEO,
        Ignore,
        Video,
        Photo,
        Panorama
    }
}
