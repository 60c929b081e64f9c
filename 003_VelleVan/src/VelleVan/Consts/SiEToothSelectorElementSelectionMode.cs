/*
 * Selection modes run from 0 to 9. TSSM_NONE is the default, and TSSM_SELECTED (4) and
 * SI_SELECTOR_SELECTED (8) are distinct values.
 */
namespace VelleVan.Consts
{
    public enum SiEToothSelectorElementSelectionMode
    {
        TSSM_NONE,
        TSSM_DEFAULT,
        TSSM_MARKED,
        TSSM_FOCUSED,
        TSSM_SELECTED,
        SI_SELECTOR_UNKNOW,
        SI_SELECTOR_DESELECTED,
        SI_SELECTOR_PRIMARY,
        SI_SELECTOR_SELECTED,
        SI_SELECTOR_READY_FOR_DELETE,
    }
}
