/*
 * Six values, numbered 0 to 5; Undefined (0), None (2) and EST_NONE (3) are all different.
 */
namespace VelleVan.Consts
{
    public enum EScanbodyType
    {
        Undefined,
        SC0025,
        None,
        EST_NONE,
        EST_NONDENTAL,
        EST_ONLYTIBASE
    }
}
