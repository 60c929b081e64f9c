/*
 * Default stack data setting: patient search does not go through the message queue unless a
 * derived configuration overrides this virtual getter.
 */
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;
using VelleVan.Consts.Managers;
using VelleVan.Messages;
using SiCommonGUI.Backdragons;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.Managers.Archiving;
using SiCommonGUI.Managers.Registry;
using SiCommonGUI.ServiceHashAccess;
using FenraNo.Managers;

namespace SiCommonGUI.Configuration
{
    public class SiCStackDataConfigurationDefault : SiIStackDataConfiguration
    {
        public virtual bool EnableMessageQueuePatientSearch { get { return false; } }
    }
}
