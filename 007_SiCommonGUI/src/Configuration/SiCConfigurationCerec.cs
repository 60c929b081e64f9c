/*
 * Bundles this variant's sub-configurations by overriding each configuration property of the
 * default aggregate with a matching variant-specific instance. Each property is get-only and is
 * initialized once when this object is constructed, so every read returns the same instance for
 * the object's lifetime. Any configuration area not overridden here keeps what the default
 * aggregate provides.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCConfigurationCerec : SiCConfigurationDefault
    {
        /// <summary>
        /// An overriding get-only auto-property with an initializer has its own backing field in
        /// this class. C# assigns it before the base constructor runs, so a virtual read from the
        /// base constructor already sees this instance rather than null.
        /// </summary>
        public override SiIHeaderBarConfiguration HeaderBarConfiguration { get; } = new SiCHeaderBarConfigurationCerec();

        public override SiISidePanelConfiguration SidePanelConfiguration { get; } = new SiCSidePanelConfigurationCerec();

        public override SiIToothSelectorConfiguration ToothSelectorConfiguration { get; } = new SiCToothSelectorConfigurationCerec();

        public override SiIRegistryManagementConfiguration RegistryManagementConfiguration { get; } = new SiCRegistryManagementConfigurationCerec();

        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationCerec();

        public override SiIParameterConfiguration ParameterConfiguration { get; } = new SiCParameterConfigurationCerec();

        public override SiIPatientDataConfiguration PatientDataConfiguration { get; } = new SiCPatientDataConfigurationCerec();

        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationCerec();

        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationCerec();

        public override SiIStartScreenConfiguration StartScreenConfiguration { get; } = new SiCStartScreenConfigurationCerec();

        public override SiIDeviceDetailConfiguration DeviceDetailConfiguration { get; } = new SiCDeviceDetailConfigurationCerec();

        public override SiIFirstStartDialogConfiguration FirstStartDialogConfiguration { get; } = new SiCFirstStartDialogConfigurationCerec();

        public override SiIUserNotificationConfiguration UserNotificationConfiguration { get; } = new SiCUserNotificationConfigurationCerec();

        public override SiIFeatureHintsConfiguration FeatureHintsConfiguration { get; } = new SiCFeatureHintsConfigurationCerec();

        public override SiIRestorationsConfiguration RestorationsConfiguration { get; } = new SiCRestorationsConfigurationCerec();

        public override SiIAboutScreenConfiguration AboutScreenConfiguration { get; } = new SiCAboutScreenConfigurationCerec();

        public override SiIUiLockConfiguration UiLockConfiguration { get; } = new SiCUiLockConfigurationCerec();
    }
}
