namespace VelleVan.Consts
{
    public enum SiEStackModeType
    {
    }
}
