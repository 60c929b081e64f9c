/*
 * Tooltip values run from 0 to 5; eToolTip_Ignore is the default 0, and None is 2.
 */
namespace VelleVan.Consts
{
    public enum SiEToolTip
    {
        eToolTip_Ignore,
        eToolTip_Undefined,
        None,
        DontCare,
        eTT_None,
        eTT_Invalid,
    }
}
