/*
 * Four statuses numbered 0 to 3, and SiEConfigFileStatus_NONE is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEConfigFileStatus
    {
        SiEConfigFileStatus_NONE,
        SiEConfigFileStatus_OK,
        SiEConfigFileStatus_FILE_MISSING,
        SiEConfigFileStatus_CHANGED_PARAMS
    }
}
