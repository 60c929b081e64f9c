namespace VelleVan.Consts
{
    public enum SiEServiceType
    {
    }
}
