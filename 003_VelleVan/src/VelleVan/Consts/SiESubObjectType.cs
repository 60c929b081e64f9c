/*
 * Sub-object types run from 0 to 4; UNSPECIFIED is the default, and lower-case none is 3.
 */
namespace VelleVan.Consts
{
    public enum SiESubObjectType
    {
        SI_SUB_OBJECT_TYPE_UNSPECIFIED,
        SiSubObject_None,
        SESUBOBJECTTYPE_UNKNOWN,
        none,
        specificObject,
    }
}
