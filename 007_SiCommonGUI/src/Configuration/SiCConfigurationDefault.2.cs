using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using VelleVan.Consts;
using SiCommonGUI.Controls.Maps;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SidePanels;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel;
using System.Windows.Threading;
using System.Windows.Resources;
using VelleVan;
using SiCommonGUI.Views;
using System.Windows.Input.StylusPlugIns;
using SiCommonGUI.Effects;
using BackDragonTools;
using SiCommonGUI.ServiceHashAccess;
using FenraNo;
using VelleVan.Enums;
using SiCommonGUI.Content;
using SiCommonSysResources.Research;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Act as the default configuration and interface defining every possible configuration parameter.
    /// This is our inheritance base class. Every configuration interface only contains getter methods. In order to change a configuration in an inherited class the method must be overridden.
    /// </summary>
    public class SiCConfigurationDefault : SiIConfiguration
    {
        /// <summary>
        /// Each sub-configuration is created once, when this object is constructed, and cannot be
        /// replaced because the properties have no setter. A derived class overriding one of them
        /// still constructs the default instance, since base initializers always run. To change a
        /// single value, derive from the matching Default class and return that instance from the
        /// override.
        /// </summary>
        public virtual SiISystemMenuConfiguration SystemMenuConfiguration { get; } = new SiCSystemMenuConfigurationDefault();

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

        public virtual SiILoggingConfiguration LoggingConfiguration { get; } = new SiCLoggingConfigurationDefault();

        public virtual SiIActiveCornerConfiguration ActiveCornerConfiguration { get; } = new SiCActiveCornerConfigurationDefault();

        public virtual SiIStartScreenConfiguration StartScreenConfiguration { get; } = new SiCStartScreenConfigurationDefault();

        public virtual SiICameraDeviceDetailConfiguration CameraDeviceDetailConfiguration { get; } = new SiCCameraDeviceDetailConfigurationDefault();
        public virtual SiIFirstStartDialogConfiguration FirstStartDialogConfiguration { get; } = new SiCFirstStartDialogConfigurationDefault();

        public virtual SiIUserNotificationConfiguration UserNotificationConfiguration { get; } = new SiCUserNotificationConfigurationDefault();

        public virtual SiIFeatureHintsConfiguration FeatureHintsConfiguration { get; } = new SiCFeatureHintsConfigurationDefault();
    }
}
