namespace VelleVan.Consts
{
    public enum EInterfaceBlankType
    {
        eIBT_Mock,
        IBLANK_INVALID
    }
}
