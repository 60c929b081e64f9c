/*
 * Device-detail defaults: camera auto-start is off and 3D printer settings are available.
 */
namespace SiCommonGUI.Configuration {
  public class SiCDeviceDetailConfigurationDefault : SiIDeviceDetailConfiguration {

    public virtual bool IsCameraDeviceDetailAutoStartEnabled => false;

    public virtual bool Is3DPrinterSettingsAvailable => true;
  }
}
