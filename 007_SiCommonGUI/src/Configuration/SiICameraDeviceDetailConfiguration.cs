namespace SiCommonGUI.Configuration;

/// <summary>
/// Settings for the camera device details; each product supplies its own values.
/// </summary>
public interface SiICameraDeviceDetailConfiguration
{
    bool IsCameraDeviceDetailAutoStartEnabled { get; }
}
