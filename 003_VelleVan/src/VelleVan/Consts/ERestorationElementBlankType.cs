namespace VelleVan.Consts
{
    public enum ERestorationElementBlankType
    {
        Unknown
    }
}
