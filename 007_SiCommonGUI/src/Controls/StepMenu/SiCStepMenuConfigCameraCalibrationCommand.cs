namespace SiCommonGUI.Controls.StepMenu
{   
    /// <summary>
    /// 
    /// Kamerakalibrierung starten
    /// 
    /// </summary>
    public class SiCStepMenuConfigCameraCalibrationCommand : SiCStepMenuCommandBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="targetObject"></param>
        /// <param name="targetProperty"></param>
        /// <param name="itemCommand"></param>
        internal SiCStepMenuConfigCameraCalibrationCommand(object targetObject, System.Windows.DependencyProperty targetProperty, VelleVan.Consts.SiEMenuItemCommand itemCommand)
                : base(targetObject, targetProperty, itemCommand)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item"></param>
        /// <param name="itemCommand"></param>
        internal SiCStepMenuConfigCameraCalibrationCommand(FenraNo.StepMenu.SiCStepMenuItemProxy<VelleVan.Consts.SiEMenuItemFunction> item, VelleVan.Consts.SiEMenuItemCommand itemCommand = VelleVan.Consts.SiEMenuItemCommand.DEFAULT)
                : base(item, null, itemCommand)
        {
        }

        /// <param name="key">Parent menu key</param>
        /// <param name="item">Associated menu item</param>
        /// <param name="itemCommand">Menu item command</param>
        /// <param name="itemFunction">Menu item function</param>
        protected override void OnExecute(VelleVan.Consts.SiCMenuKey key, FenraNo.StepMenu.SiCStepMenuItemProxy<VelleVan.Consts.SiEMenuItemFunction> item, VelleVan.Consts.SiEMenuItemCommand itemCommand, VelleVan.Consts.SiEMenuItemFunction itemFunction)
        {
            // Create value object for response GUICAI 1.2.3 Level 3
            VelleVan.Consts.SCAISetValueResponse response = new VelleVan.Consts.SCAISetValueResponse();
            VelleVan.Consts.SCAIValueData data = new VelleVan.Consts.SCAIValueData();

            // Only SET_VALUE copies the item's extra data into the value as a string type; every
            // other command still sends a response, carrying the value object with its default
            // fields.
            if (itemCommand == VelleVan.Consts.SiEMenuItemCommand.SET_VALUE)
            {
                // EXTRA_DATA is passed to cerec via TCPIP2COREInterface
                data.uiDataTypes = (uint)VelleVan.Consts.ECAIValueTypes.STRING;
                // ExtraData is passed through unchanged; no check for null or empty is made here.
                data.sVal = item.ExtraData;
            }

            // Do callback to Cerec
            response.eDataObject = VelleVan.Consts.ECAIValueDataObject.SIC_CAI_VALUE_DATA_OBJECT_CONFIG_CAMERA_CALIBRATION;
            // The data object is always the camera calibration one, regardless of command, key or function.
            response.ValueData = data;

            // A response is posted on every execution, so each menu trigger sends exactly one
            // message.
            VelleVan.SiCAPIMessageManager.Instance.Post(new VelleVan.SiCAPIMessageGUICAISetValueResponseLevel3(response));

            
        }

    }
}
