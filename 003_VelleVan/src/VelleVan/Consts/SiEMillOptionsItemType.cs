/*
 * Two types: CheckBoxItem is 0 and CheckBox is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEMillOptionsItemType
    {
        CheckBoxItem,
        CheckBox
    }
}
