/*
 * One member, which is 0 and therefore the default.
 */
namespace VelleVan.Consts
{
    public enum SiEMCXLAction
    {
        SiE_MCXL_ACTION_FIRMWARE_DOWNLOAD
    }
}
