/*
 * Four actions numbered 0 to 3, with SI_BLANKACTION_UPDATE as the default.
 */
namespace VelleVan.Consts
{
    public enum SiEBlankAction
    {
        SI_BLANKACTION_UPDATE,
        SI_BLANKACTION_INSERT,
        NewRow,
        ScanBlock
    }
}
