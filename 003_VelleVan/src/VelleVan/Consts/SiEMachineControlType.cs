/*
 * Same names as SiEListType's, but List is 1 here and 4 there.
 */
namespace VelleVan.Consts
{
    public enum SiEMachineControlType
    {
        ComboBox,
        List,
        RadioButton,
        Slider,
        TextBox
    }
}
