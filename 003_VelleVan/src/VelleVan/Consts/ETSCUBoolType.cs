/*
 * SICommon_SiE_TSCU_Do_Not_Change is 0, the default, and SICommon_SiE_TSCU_True is 1.
 */
namespace VelleVan.Consts
{
    public enum ETSCUBoolType
    {
        SICommon_SiE_TSCU_Do_Not_Change,
        SICommon_SiE_TSCU_True
    }
}
