/*
 * Three control kinds numbered 0 to 2; eCT_PushButton is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEControlType
    {
        eCT_PushButton,
        eCT_RadioButton,
        eCT_CheckBox
    }
}
