/*
 * Four values; SI_MAIN_OBJECT_TYPE_UNSPECIFIED is 0, none 2, SI_MO_INV 3.
 */
namespace VelleVan.Consts
{
    public enum SiEMainObjectType
    {
        SI_MAIN_OBJECT_TYPE_UNSPECIFIED,
        SiMainObject_None,
        none,
        SI_MO_INV
    }
}
