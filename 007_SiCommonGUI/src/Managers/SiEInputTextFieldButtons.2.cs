/*
 * Two input text field button results: eITFB_Ok is 0 and eITFB_Cancel is 1.
 */
using System.Windows;

namespace SiCommonGUI.Managers
{
    #region Enums

#pragma warning disable 1591
    public enum SiEInputTextFieldButtons
    {
             eITFB_Ok,
             eITFB_Cancel
    }
#pragma warning restore 1591

    #endregion
}
