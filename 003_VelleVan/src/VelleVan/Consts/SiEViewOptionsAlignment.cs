/*
 * Alignments run from 0 to 3; eSViA_Horizontal (0) and SiVOA_HORIZONTAL (2) are distinct values.
 */
namespace VelleVan.Consts
{
    public enum SiEViewOptionsAlignment
    {
        eSViA_Horizontal,
        eSViA_Vertical,
        SiVOA_HORIZONTAL,
        SiVOA_VERTICAL
    }
}
