/*
 * Text alignments run from 0 to 5; LeftAligned (0) and eToolAidTextAlignment_Left (3) are distinct
 * values.
 */
namespace VelleVan.Consts
{
    public enum SiEToolAidTextAlignment
    {
        LeftAligned,
        RightAligned,
        Centered,
        eToolAidTextAlignment_Left,
        eToolAidTextAlignment_Right,
        eToolAidTextAlignment_Center
    }
}
