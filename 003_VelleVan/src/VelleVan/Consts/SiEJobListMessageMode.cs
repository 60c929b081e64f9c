/*
 * Two modes: JLMM_JOBLIST is the default 0 and NoData is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEJobListMessageMode
    {
        JLMM_JOBLIST,
        NoData
    }
}
