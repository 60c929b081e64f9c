namespace VelleVan.Consts
{
    public enum SiEBlankMode
    {
        NONE
    }
}
