/*
 * Thumbnail selection events run from 0 to 9. Unhover is the default, and Delete (5) and Remove
 * (9) differ.
 */
namespace VelleVan.Consts
{
    public enum SiEThumbnailSelectionType
    {
        Unhover,
        Hover,
        AddToSelection,
        RemoveFromSelection,
        DoubleClick,
        Delete,
        WhiteArea,
        Move,
        Copy,
        Remove,
    }
}
