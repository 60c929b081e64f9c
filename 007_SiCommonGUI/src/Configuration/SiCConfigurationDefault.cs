/*
 * Root configuration that bundles one settings object per GUI area, each of that area's default
 * type. Consumers reach a section through SiIConfiguration. Product configurations derive from
 * this class and override single virtual properties to supply their own section objects. Each
 * property is a get-only auto-property set once per instance, so repeated reads return the same
 * section object.
 */
namespace SiCommonGUI.Configuration
{
    public partial class SiCConfigurationDefault : SiIConfiguration
    {
        /// <summary>
        /// Property initializers run while the base class is constructed, even when a subclass
        /// overrides the property. A derived configuration therefore still creates every default
        /// section object, and the overriding getter decides which object callers get.
        /// </summary>
        public virtual SiIAcquireControlConfiguration AcquireControlConfiguration { get; } = new SiCAcquireControlConfigurationDefault();

        public virtual SiIHeaderBarConfiguration HeaderBarConfiguration { get; } = new SiCHeaderBarConfigurationDefault();

        public virtual SiISidePanelConfiguration SidePanelConfiguration { get; } = new SiCSidePanelConfigurationDefault();

        public virtual SiIOrderSelectionConfiguration OrderSelectionConfiguration { get; } = new SiCOrderSelectionConfigurationDefault();

        public virtual SiIDockIconPresenterConfiguration DockIconPresenterConfiguration { get; } = new SiCDockIconPresenterConfigurationDefault();

        public virtual SiIStackDataConfiguration StackDataConfiguration { get; } = new SiCStackDataConfigurationDefault();

        public virtual SiIToothSelectorConfiguration ToothSelectorConfiguration { get; } = new SiCToothSelectorConfigurationDefault();

        public virtual SiIRegistryManagementConfiguration RegistryManagementConfiguration { get; } = new SiCRegistryManagementConfigurationDefault();

        public virtual SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationDefault();

        public virtual SiIPatientDataConfiguration PatientDataConfiguration { get; } = new SiCPatientDataConfigurationDefault();

        public virtual SiIParameterConfiguration ParameterConfiguration { get; } = new SiCParameterConfigurationDefault();

        /// <summary>
        /// The default logging section reads its product name from
        /// SiCApplicationInformationManager.Instance each time ProductNameForProductLogger is read,
        /// not when this object is built.
        /// </summary>
        public virtual SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationDefault();

        public virtual SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationDefault();

        public virtual SiIStartScreenConfiguration StartScreenConfiguration { get; } = new SiCStartScreenConfigurationDefault();

        public virtual SiIDeviceDetailConfiguration DeviceDetailConfiguration { get; } = new SiCDeviceDetailConfigurationDefault();

        public virtual SiIFirstStartDialogConfiguration FirstStartDialogConfiguration { get; } = new SiCFirstStartDialogConfigurationDefault();

        public virtual SiIUserNotificationConfiguration UserNotificationConfiguration { get; } = new SiCUserNotificationConfigurationDefault();

        public virtual SiIFeatureHintsConfiguration FeatureHintsConfiguration { get; } = new SiCFeatureHintsConfigurationDefault();

        public virtual SiIContextBarConfiguration ContextBarConfiguration { get; } = new SiCContextBarConfigurationDefault();

        public virtual SiIRestorationsConfiguration RestorationsConfiguration { get; } = new SiCRestorationsConfigurationDefault();

        public virtual SiIAboutScreenConfiguration AboutScreenConfiguration { get; } = new SiCAboutScreenConfigurationDefault();

        public virtual SiIUiLockConfiguration UiLockConfiguration { get; } = new SiCUiLockConfigurationDefault();
    }
}
