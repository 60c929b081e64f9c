namespace VelleVan.Consts
{
    public enum EAcquireDevice
    {
        eUndefined,
        undefined
    }
}
