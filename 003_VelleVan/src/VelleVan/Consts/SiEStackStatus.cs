/*
 * Stack statuses are numbered 0 to 12. ORDER_FOR_SELECTION is the default 0, eSS_uninitialized is
 * 5, and Ignore (11) and EStackStatus_UNKOWN (12) come last.
 */
namespace VelleVan.Consts
{
    public enum SiEStackStatus
    {
        ORDER_FOR_SELECTION,
        BLOCKS_AVAILABLE,
        BLOCK_SELECTED,
        ALL_BLOCKS_MILLED,
        ALL_BLOCK_SCAN_FILES_FOUND,
        eSS_uninitialized,
        eSS_inDesign,
        eSS_scanned,
        eSS_waitingForManufacturing,
        eSS_waitingToBePrepared,
        eSS_active,
        Ignore,
        EStackStatus_UNKOWN,
    }
}
