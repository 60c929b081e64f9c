namespace VelleVan.Consts
{
    public enum SiEStatusIcon
    {
    }
}
