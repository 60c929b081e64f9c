/*
 * Four values, numbered 0 to 3; JawUpper (0) and Upper (2) are distinct values.
 */
namespace VelleVan.Consts
{
    public enum EInterfaceJaw
    {
        JawUpper,
        JawLower,
        Upper,
        Lower
    }
}
