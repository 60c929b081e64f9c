/*
 * There are two members: UNSPECIFIED is 0 and the default, and ScanObjectMethod_None is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectMethod
    {
        SI_SCAN_OBJECT_METHOD_UNSPECIFIED,
        ScanObjectMethod_None
    }
}
