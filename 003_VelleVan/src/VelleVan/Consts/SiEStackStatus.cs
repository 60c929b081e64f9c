namespace VelleVan.Consts
{
    public enum SiEStackStatus
    {
    }
}
