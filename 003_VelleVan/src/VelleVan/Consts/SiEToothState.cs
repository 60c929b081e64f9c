namespace VelleVan.Consts
{
    public enum SiEToothState
    {
    }
}
