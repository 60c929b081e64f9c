/*
 * Buttons of an input text field; eITFB_Ok is the default value zero.
 */
namespace SiCommonGUI.Managers
{
    public enum SiEInputTextFieldButtons
    {
        eITFB_Ok,

        eITFB_Cancel,
    }
}
