namespace VelleVan.Consts
{
    public enum SiEViewOptionsItemType
    {
    }
}
