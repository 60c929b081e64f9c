/*
 * Default registry settings: values are not kept per version, and a fixed string is returned as
 * the company key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using VelleVan.Consts;
using SiCommonGUI.FrameworkElements;
using SiCommonGUI.Managers;
using FenraNo.Managers;

namespace SiCommonGUI.Configuration
{
    public class SiCRegistryManagementConfigurationDefault : SiIRegistryManagementConfiguration
    {
        public virtual bool UseVersionSpecificRegistrySettings { get { return false; } }
        public virtual String CompanyKey { get { return "EVVOVIK Dental Systems"; } }
    }
}
