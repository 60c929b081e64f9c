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
    public partial class SiCConfigurationDefault : SiIConfiguration
    {
        /// <summary>
        /// Each sub-configuration is created once, when this object is constructed, and cannot be
        /// replaced because the properties have no setter. A derived class overriding one of them
        /// still constructs the default instance, since base initializers always run. To change a
        /// single value, derive from the matching Default class and return that instance from the
        /// override.
        /// </summary>
        public virtual SiISystemMenuConfiguration SystemMenuConfiguration { get; } = new SiCSystemMenuConfigurationDefault();

        public virtual SiICameraDeviceDetailConfiguration CameraDeviceDetailConfiguration { get; } = new SiCCameraDeviceDetailConfigurationDefault();
    }
}
