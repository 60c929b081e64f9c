namespace VelleVan.Consts
{
    public enum SiESubObjectType
    {
    }
}
