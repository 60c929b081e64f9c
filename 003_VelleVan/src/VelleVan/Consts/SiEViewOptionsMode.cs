namespace VelleVan.Consts
{
    public enum SiEViewOptionsMode
    {
    }
}
