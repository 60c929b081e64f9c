/*
 * Turns on automatic start of the camera device detail for this variant; every other device detail
 * setting stays at its default.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;


namespace SiCommonGUI.Configuration
{
    internal class SiCDeviceDetailConfigurationCerec : SiCDeviceDetailConfigurationDefault
    {
        #region properties

        public override bool IsCameraDeviceDetailAutoStartEnabled
        {
            get
            {
                return true;
            }
        }

        #endregion properties
    }
}
