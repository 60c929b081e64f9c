/*
 * Read-only flags for device details: camera auto-start and availability of printer settings.
 */
namespace SiCommonGUI.Configuration;

public interface SiIDeviceDetailConfiguration
{
    bool IsCameraDeviceDetailAutoStartEnabled { get; }
    bool Is3DPrinterSettingsAvailable { get; }
}
