namespace VelleVan.Consts
{
    public enum SiEToolTip
    {
    }
}
