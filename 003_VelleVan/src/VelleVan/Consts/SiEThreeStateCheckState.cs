namespace VelleVan.Consts
{
    public enum SiEThreeStateCheckState
    {
    }
}
