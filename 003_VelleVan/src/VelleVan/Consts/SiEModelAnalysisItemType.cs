/*
 * Fourteen items with the values 0 to 13 in alphabetical declaration order;
 * FirstPremolarLeftLowerJaw is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEModelAnalysisItemType
    {
        FirstPremolarLeftLowerJaw,
        FirstPremolarLeftUpperJaw,
        FirstPremolarRightLowerJaw,
        FirstPremolarRightUpperjaw,
        FrenulumLinguae,
        /// <summary>
        /// LowerJaw is 5 and UpperJaw 13, so adding a member alphabetically renumbers those after
        /// it.
        /// </summary>
        LowerJaw,
        PapillaIncisiva,
        RaphePterygomandibularisLeft,
        RaphePterygomandibularisRight,
        TuberMaxilaeLeft,
        TuberMaxilaeRight,
        TuberculumRetromolarLeft,
        TuberculumRetromolarRight,
        UpperJaw
    }
}
