/*
 * There are two members: UNSPECIFIED is 0 and the default, and ScanObjectScanMode_None is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectScanMode
    {
        SI_SCAN_OBJECT_SCAN_MODE_UNSPECIFIED,
        ScanObjectScanMode_None
    }
}
