/*
 * Four values; Dimensions is 1 and Dimension 3, so they differ.
 */
namespace VelleVan.Consts
{
    public enum SiEDialogTextType
    {
        Barcode,
        Dimensions,
        BlowFactor,
        Dimension
    }
}
