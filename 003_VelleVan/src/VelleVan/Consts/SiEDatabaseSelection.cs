/*
 * Three database choices numbered 0 to 2; LocalStorageAndCache is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEDatabaseSelection
    {
        LocalStorageAndCache,
        UsingSidexisPatientDB,
        UsingEvvovik_VALTARA_ServerPatientDB
    }
}
