/*
 * Tooltip values run from 0 to 3, with eSidePanelItemToolTip_Undefined as the default 0.
 */
namespace VelleVan.Consts
{
    public enum SiESidePanelItemToolTip
    {
        eSidePanelItemToolTip_Undefined,
        eSidePanelItemToolTip_Ignore,
        SiSPITTT_NONE,
        SiSPITTT_UNKNOWN
    }
}
