/*
 * Selection levels run from 0 to 8; lower-case none is the default 0, and INVALID is last at 8.
 */
namespace VelleVan.Consts
{
    public enum SiESelectionLevel
    {
        none,
        simple,
        grouped,
        RestorationElement,
        MasterBridge,
        Bridge,
        SEL_LEVEL_UNDEFINED,
        SEL_LEVEL_ELEMENT,
        INVALID
    }
}
