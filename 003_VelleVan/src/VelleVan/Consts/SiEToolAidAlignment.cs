/*
 * Alignments run from 0 to 3; Horizontal (0) and eToolAidAlignment_Horizontal (2) are distinct
 * values.
 */
namespace VelleVan.Consts
{
    public enum SiEToolAidAlignment
    {
        Horizontal,
        Vertical,
        eToolAidAlignment_Horizontal,
        eToolAidAlignment_Vertical
    }
}
