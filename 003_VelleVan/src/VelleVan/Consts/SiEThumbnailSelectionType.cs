namespace VelleVan.Consts
{
    public enum SiEThumbnailSelectionType
    {
    }
}
