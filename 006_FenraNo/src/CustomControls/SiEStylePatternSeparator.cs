/*
 * Lists the style patterns a separator can use; there is one.
 */
namespace FenraNo.CustomControls
{
    public enum SiEStylePatternSeparator
    {
        eSPS_IconListVerticalDifferentBackground
    }
}
