/*
 * Jaw codes with eJI_Ignore at -1; SINGLE and Undefined become 3 and 4, and the later names alias
 * existing values.
 */
namespace VelleVan.Consts
{
    /// <summary>
    /// Jaw determination
    /// </summary>
    public enum SiEJawInfo
    {
        eJI_Ignore = -1,
        eJI_None = 0,
        eJI_LowerJaw = 1,
        eJI_UpperJaw = 2,
        SINGLE,
        Undefined,
        EJI_NONE = eJI_None,
        Lower = eJI_LowerJaw,
        Upper = eJI_UpperJaw,
        None = eJI_None
    }
}
