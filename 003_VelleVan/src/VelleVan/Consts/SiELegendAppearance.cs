/*
 * Legend appearance codes; Bordered, Prepcheck and E_LEGEND_APPEARANCE_VERTICAL continue as 3, 4
 * and 5, and the ELA_ names alias the first three.
 */
namespace VelleVan.Consts
{
    /// <summary>
    /// Appearance info
    /// </summary>
    public enum SiELegendAppearance
    {
        eLA_Ignore = 0,
        eLA_Little = 1,
        eLA_Large = 2,
        Bordered,
        Prepcheck,
        E_LEGEND_APPEARANCE_VERTICAL,
        ELA_UNSPECIFIED = eLA_Ignore,
        ELA_LITTLE = eLA_Little,
        ELA_LARGE = eLA_Large
    }
}
