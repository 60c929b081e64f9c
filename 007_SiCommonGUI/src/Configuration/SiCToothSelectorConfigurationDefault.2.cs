/*
 * Default tooth selector setting: connectors are not forced visible for every restoration type; a
 * derived configuration overrides this getter to force them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using SiCommonGUI.Controls.Common.Tooth;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel;
using VelleVan.Consts;
using VelleVan;

namespace SiCommonGUI.Configuration
{
    public class SiCToothSelectorConfigurationDefault : SiIToothSelectorConfiguration
    {
        public virtual bool AreConnectorsVisibleRegardlessOfRestorationType { get { return false; } }
    }
}
