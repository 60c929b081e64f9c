/*
 * Default camera device detail setting: auto start is off unless a derived configuration overrides
 * this virtual getter.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Content;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel;
using System.Windows;
using System.Windows.Controls;
using FenraNo.Common;

namespace SiCommonGUI.Configuration
{
    public class SiCCameraDeviceDetailConfigurationDefault : SiICameraDeviceDetailConfiguration
    {
        public virtual bool IsCameraDeviceDetailAutoStartEnabled { get { return false; } }
    }
}
