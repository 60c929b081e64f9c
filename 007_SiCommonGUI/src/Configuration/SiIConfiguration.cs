/*
 * Root configuration contract that groups 23 read-only sections, one per UI area such as the
 * header bar, side panel, step menu and parameters. A consumer first reads the section for its
 * area and then queries that section's own settings, so each area depends only on its section
 * interface. Adding a setting means extending a section interface and every implementation of it,
 * not this root.
 */
namespace SiCommonGUI.Configuration;

public interface SiIConfiguration
{
    /// <summary>
    /// Every member is get-only, and nothing here fixes whether a section is one shared instance or
    /// built on each read, so callers should not rely on reference identity.
    /// </summary>
    SiISystemMenuConfiguration SystemMenuConfiguration { get; }
    SiIAcquireControlConfiguration AcquireControlConfiguration { get; }
    SiIHeaderBarConfiguration HeaderBarConfiguration { get; }
    SiISidePanelConfiguration SidePanelConfiguration { get; }
    SiIOrderSelectionConfiguration OrderSelectionConfiguration { get; }
    SiIDockIconPresenterConfiguration DockIconPresenterConfiguration { get; }
    SiIStackDataConfiguration StackDataConfiguration { get; }
    SiIToothSelectorConfiguration ToothSelectorConfiguration { get; }
    SiIRegistryManagementConfiguration RegistryManagementConfiguration { get; }
    SiIStepMenuConfiguration StepMenuConfiguration { get; }
    SiIPatientDataConfiguration PatientDataConfiguration { get; }
    SiIParameterConfiguration ParameterConfiguration { get; }
    SiILoggingConfiguration LoggingConfiguration { get; }
    SiIActiveCornerConfiguration ActiveCornerConfiguration { get; }
    SiIStartScreenConfiguration StartScreenConfiguration { get; }
    SiIDeviceDetailConfiguration DeviceDetailConfiguration { get; }
    SiIFirstStartDialogConfiguration FirstStartDialogConfiguration { get; }
    SiIUserNotificationConfiguration UserNotificationConfiguration { get; }
    SiIFeatureHintsConfiguration FeatureHintsConfiguration { get; }
    SiIContextBarConfiguration ContextBarConfiguration { get; }
    SiIRestorationsConfiguration RestorationsConfiguration { get; }
    SiIAboutScreenConfiguration AboutScreenConfiguration { get; }
    SiIUiLockConfiguration UiLockConfiguration { get; }
}
