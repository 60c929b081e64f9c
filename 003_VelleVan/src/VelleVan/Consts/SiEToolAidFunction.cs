namespace VelleVan.Consts
{
    public enum SiEToolAidFunction
    {
    }
}
