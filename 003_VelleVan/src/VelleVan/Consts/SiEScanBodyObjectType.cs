/*
 * There are two members: the UNSPECIFIED one is 0, and SiScanBodyObject_None is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEScanBodyObjectType
    {
        SI_SCAN_BODY_OBJECT_TYPE_UNSPECIFIED,
        SiScanBodyObject_None
    }
}
