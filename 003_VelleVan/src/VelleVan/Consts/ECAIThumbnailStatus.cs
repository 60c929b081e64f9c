/*
 * Ten statuses, numbered 0 to 9 in declaration order. eCAITS_NoPennant is 0 and therefore the
 * default, and OK is 9.
 */
namespace VelleVan.Consts
{
    public enum ECAIThumbnailStatus
    {
        eCAITS_NoPennant,
        eCAITS_BeingAnalysed,
        eCAITS_NotYetAnalysed,
        eCAITS_ProperlyEmbedded,
        eCAITS_NotEmbedded,
        Undefined,
        FailedOnExport,
        PendingOnExport,
        FailedOnImport,
        OK
    }
}
