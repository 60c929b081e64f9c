/*
 * Bundles the per-area configuration objects for this product variant. Each of the sixteen
 * overrides replaces the default class's member with a variant-specific configuration. Any area
 * not overridden here keeps what SiCConfigurationDefault provides.
 */
using VelleVan;

namespace SiCommonGUI.Configuration
{
    internal class SiCConfigurationCerec : SiCConfigurationDefault
    {
        #region ConfigurationClasses

        /// <summary>
        /// Get-only auto-properties with initializers create each configuration object once, when
        /// this configuration object is constructed. The same instance is returned on every later
        /// get, so state held inside one of them lives as long as this object.
        /// </summary>
        public override SiIHeaderBarConfiguration HeaderBarConfiguration { get; } = new SiCHeaderBarConfigurationCerec();
        public override SiISidePanelConfiguration SidePanelConfiguration { get; } = new SiCSidePanelConfigurationCerec();
        public override SiIToothSelectorConfiguration ToothSelectorConfiguration { get; } = new SiCToothSelectorConfigurationCerec();
        public override SiIRegistryManagementConfiguration RegistryManagementConfiguration { get; } = new SiCRegistryManagementConfigurationCerec();
        public override SiIStepMenuConfiguration StepMenuConfiguration { get; } = new SiCStepMenuConfigurationCerec();
        public override SiIParameterConfiguration ParameterConfiguration { get; } = new SiCParameterConfigurationCerec();
        public override SiIPatientDataConfiguration PatientDataConfiguration { get; } = new SiCPatientDataConfigurationCerec();
        public override SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationCerec();
        /// <summary>
        /// The active-corner and about-screen entries point at the variant classes that set the
        /// product menu commands and the hyperlink and revision flag.
        /// </summary>
        public override SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationCerec();
        public override SiIStartScreenConfiguration StartScreenConfiguration { get; } = new SiCStartScreenConfigurationCerec();
        public override SiIDeviceDetailConfiguration DeviceDetailConfiguration { get; } = new SiCDeviceDetailConfigurationCerec();
        public override SiIFirstStartDialogConfiguration FirstStartDialogConfiguration { get; } = new SiCFirstStartDialogConfigurationCerec();
        public override SiIUserNotificationConfiguration UserNotificationConfiguration { get; } = new SiCUserNotificationConfigurationCerec();
        public override SiIFeatureHintsConfiguration FeatureHintsConfiguration { get; } = new SiCFeatureHintsConfigurationCerec();
        public override SiIRestorationsConfiguration RestorationsConfiguration { get; } = new SiCRestorationsConfigurationCerec();
        public override SiIAboutScreenConfiguration AboutScreenConfiguration { get; } = new SiCAboutScreenConfigurationCerec();
        #endregion ConfigurationClasses
    }
}
