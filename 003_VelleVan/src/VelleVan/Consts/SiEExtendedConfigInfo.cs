/*
 * Four values numbered 0 to 3, and eCECGO is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEExtendedConfigInfo
    {
        eCECGO,
        eCECO,
        DataBase,
        StandardDataBase
    }
}
