namespace VelleVan.Consts
{
    public enum SiEProcessingMode
    {
        eGrinding,
        eShaping,
        ePrinting,
        SURVOL
    }
}
