/*
 * Seventeen actions with the values 0 to 16 in declaration order; STORAGEITEM_ACTION_INSERT is the
 * default.
 */
namespace VelleVan.Consts
{
    public enum SiEItemAction
    {
        STORAGEITEM_ACTION_INSERT,
        eSelect,
        eDeselect,
        /// <summary>
        /// eExport is 3 and Export 16, so a check against one does not match the other.
        /// </summary>
        eExport,
        eArchive,
        eDelete,
        eResetAll,
        eNewOrder,
        eProDBActiveMachines,
        eResetSelection,
        eImport,
        eNewJob,
        eItemUsedInOtherJob,
        eDetermineBlowFactor,
        eScrollIntoViewIfItemIsAvailableAsync,
        eSelectButRequireConfirmationForDeselection,
        Export
    }
}
