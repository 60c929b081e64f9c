/*
 * Serves as a step-menu text input for a calibration number. Each text change copies the current
 * text into the step menu item's ExtraData. SendMessage packs a given string as a character value
 * for the calibration-ID data object in a set-value response and posts it through the shared
 * message manager instance.
 */
using System.Windows;
using System.Windows.Controls;

using VelleVan;
using VelleVan.Consts;

using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.Acquire
{
    /// <summary>
    ///  Designed for calibration number input
    /// </summary>
    public class SiCStepMenuTextInputCalibrationNumber : SiCommonGUI.Controls.StepMenu.SiCStepMenuTextInputBase
    {
        static SiCStepMenuTextInputCalibrationNumber()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStepMenuTextInputCalibrationNumber),
                new FrameworkPropertyMetadata(typeof(SiCStepMenuTextInputCalibrationNumber)));
        }

        protected override void SendMessage(string content)
        {
            SCAISetValueResponse response = new SCAISetValueResponse();
            SCAIValueData valueData = new SCAIValueData();
            // The data type flag marks sVal as the field that holds the value; the content string
            // goes in unchanged, with no parsing or check.
            valueData.uiDataTypes = (uint)ECAIValue_dataTypes.CAIVALUE_DATATYPE_CHAR;
            valueData.sVal = content;

            response.eDataObject = ECAIValueDataObject.CAI_CALIBRATIONID;
            response.ValueData = valueData;

            VelleVan.SiCAPIMessageManager.Instance.Post(new VelleVan.SiCAPIMessageGUICAISetValueResponseLevel3(response));
        }

        // Keeps the step menu item's extra data in sync with the input text
        protected override void OnInputTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on each edit, so ExtraData follows the text as it is typed.
            _item.ExtraData = InputText;
        }
    }
}
