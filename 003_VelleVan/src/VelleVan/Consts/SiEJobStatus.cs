/*
 * Seventeen statuses with the values 0 to 16 in declaration order, so MILLED is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEJobStatus
    {
        MILLED,
        SELECTED_FOR_MILLING,
        STATUS_ERROR,
        PARTLY_FITS,
        /// <summary>
        /// NO_STATUS is 4, so an unset status reads as MILLED.
        /// </summary>
        NO_STATUS,
        JOB_BS_INITIAL,
        JOB_BS_ENABLED,
        JOB_BS_ACTIVE,
        JOB_BS_ACCEPTED,
        JOB_BS_COMPLETED,
        JOB_BS_CANCELED,
        Restored,
        Backup,
        Restoring,
        InPreparation,
        ExportPrompt,
        Exported
    }
}
