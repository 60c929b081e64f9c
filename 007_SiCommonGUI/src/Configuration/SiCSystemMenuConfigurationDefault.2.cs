/*
 * Default system menu setting: no system menu is present unless a derived configuration overrides
 * HasSystemMenu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using SiCommonGUI.Effects;
using SiCommonGUI.Views;
using FenraNo;
using VelleVan.Consts;
using VelleVan;
using SiCommonGUI.ViewModel;
using SiCommonGUI.Controls.CrystalLayer;

namespace SiCommonGUI.Configuration
{
    public class SiCSystemMenuConfigurationDefault : SiISystemMenuConfiguration
    {
        public virtual Boolean HasSystemMenu { get { return false; } }
    }
}
