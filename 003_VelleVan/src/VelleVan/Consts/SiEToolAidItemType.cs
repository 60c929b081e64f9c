namespace VelleVan.Consts
{
    public enum SiEToolAidItemType
    {
    }
}
