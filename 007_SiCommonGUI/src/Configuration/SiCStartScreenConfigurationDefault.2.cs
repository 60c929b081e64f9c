/*
 * Default start screen setting: the hyperlink is hidden unless a derived configuration overrides
 * it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
namespace SiCommonGUI.Configuration
{
    public class SiCStartScreenConfigurationDefault : SiIStartScreenConfiguration
    {
        public virtual Boolean IsHyperlinkVisible { get { return false; } }
    }
}
