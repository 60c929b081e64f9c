/*
 * Sound settings for milling notifications, as two parallel sets for completed and error: a
 * registry key name, an initial activation flag and whether to play even when deactivated. Two
 * further flags cover the message box default button and extra export info.
 */
namespace SiCommonGUI.Configuration;
using VelleVan.Consts;

public interface SiIUserNotificationConfiguration
{
    string IsMillingCompletedSoundActivatedKeyName { get; }
    bool IsMillingCompletedSoundInitialActivated { get; }
    bool PlaySoundWhenMillingCompletedSoundIsDeactivated { get; }
    string IsMillingErrorSoundActivatedKeyName { get; }
    bool IsMillingErrorSoundInitialActivated { get; }
    bool PlaySoundWhenMillingErrorSoundIsDeactivated { get; }
    bool IsSingleButtonInMessageBoxDefault { get; }
    bool IsAdditionalExportInfoAvailable { get; }
}
