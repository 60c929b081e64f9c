/*
 * Five types; ComboBox is 0 and Combobox 3, two separate values.
 */
namespace VelleVan.Consts
{
    public enum SiEListType
    {
        ComboBox,
        SegmentedControl,
        RadioButton,
        Combobox,
        List
    }
}
