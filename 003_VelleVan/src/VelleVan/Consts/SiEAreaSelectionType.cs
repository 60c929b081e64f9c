/*
 * Ten values, 0 to 9; Copy, eACT_Copy and eAST_Copy are three different values.
 */
namespace VelleVan.Consts
{
    public enum SiEAreaSelectionType
    {
        Delete,
        Copy,
        Move,
        Click,
        CopyThumbnail,
        Select,
        eACT_Copy,
        eACT_Move,
        eAST_Copy,
        eAST_Move
    }
}
