/*
 * Default feature hints setting: hints stay hidden. The value is fixed per class, so showing them
 * means overriding this getter in a derived configuration.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.Common;
using System.Windows.Markup;
using SiCommonGUI.Managers;
using SiCommonGUI.Views;
using SiCommonResources.Properties;

namespace SiCommonGUI.Configuration
{
    public class SiCFeatureHintsConfigurationDefault : SiIFeatureHintsConfiguration
    {
        /// <summary>
        /// Gets can use feature hints.
        /// </summary>
        public virtual Boolean CanShowFeatureHints { get { return false; } }
    }
}
