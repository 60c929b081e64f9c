namespace VelleVan.Consts
{
    public enum SiEConfirmType
    {
        Confirmation,
        Default
    }
}
