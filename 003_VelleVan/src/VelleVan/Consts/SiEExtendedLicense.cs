/*
 * Three values; Needed is the default 0, and _Undefined is 2.
 */
namespace VelleVan.Consts
{
    public enum SiEExtendedLicense
    {
        Needed,
        Available,
        _Undefined
    }
}
