/*
 * Read-only flags for the dock icon presenter: clickability, disabling and hiding conditions.
 */
namespace SiCommonGUI.Configuration;

public interface SiIDockIconPresenterConfiguration
{
    bool ForceIconToBeClickable { get; }
    bool DisableOnActivePortalClient { get; }
    bool HideIconOnConfigDeviceSelected { get; }
}
