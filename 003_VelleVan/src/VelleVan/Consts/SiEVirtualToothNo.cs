namespace VelleVan.Consts
{
    public enum SiEVirtualToothNo
    {
    }
}
