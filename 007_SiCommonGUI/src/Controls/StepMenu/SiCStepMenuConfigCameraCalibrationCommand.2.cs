/*
 * Step menu command for the camera calibration configuration: when executed, it builds a CAI
 * set-value response for the camera calibration data object and posts it through the API message
 * manager. For SIC_MENU_SENDSTRINGVALUE the value carries the item's ExtraData as a string with
 * data type code 2u; for any other command an empty value data object is posted.
 */
using VelleVan;
using VelleVan.Consts;
using FenraNo.StepMenu;

// ReSharper disable once CheckNamespace

namespace SiCommonGUI.Controls.StepMenu
{
    public class SiCStepMenuConfigCameraCalibrationCommand : SiCStepMenuCommandBase
    {
        internal SiCStepMenuConfigCameraCalibrationCommand(object targetObject, System.Windows.DependencyProperty targetProperty, SiEMenuItemCommand itemCommand)
            : base(targetObject, targetProperty, itemCommand)
        {
        }

        /// <summary>
        /// Builds the command from a menu item proxy with no target property; itemCommand defaults
        /// to 0.
        /// </summary>
        internal SiCStepMenuConfigCameraCalibrationCommand(SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand = 0)
            : base(item, null, itemCommand)
        {
        }

        protected override void OnExecute(SiCMenuKey key, SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand, SiEMenuItemFunction itemFunction)
        {
            SiSCAISetValueResponse msgSetValueResponse = new SiSCAISetValueResponse();
            SiSCAIValueData valueData = new SiSCAIValueData();

            if (itemCommand == SiEMenuItemCommand.SIC_MENU_SENDSTRINGVALUE)
            {
                valueData.uiDataTypes = 2u;
                valueData.sVal        = item.ExtraData;
            }

            msgSetValueResponse.eDataObject = ECAIValueDataObject.SIC_CAI_VALUE_DATA_OBJECT_CONFIG_CAMERA_CALIBRATION;
            msgSetValueResponse.ValueData   = valueData;

			SiCAPIMessageManager.Instance.Post(new SiCAPIMessageGUICAISetValueResponseLevel3(msgSetValueResponse));
		}
    }
}
