/*
 * Turns on auto-start for the camera device detail and keeps every other device-detail setting at
 * its default.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCDeviceDetailConfigurationCerec : SiCDeviceDetailConfigurationDefault
    {
        public override bool IsCameraDeviceDetailAutoStartEnabled => true;
    }
}
