/*
 * Keeps the default header bar except for the button style, which comes from
 * HeaderBarButtonStyleManager.InLabStackHeaderBarStyle.
 */
using SiCommonGUI.Controls.CrystalLayer;
using System.Windows;

namespace SiCommonGUI.Configuration
{
    internal class SiCHeaderBarConfigurationInLabStack : SiCHeaderBarConfigurationDefault
    {
        public override ComponentResourceKey HeaderBarButtonStyle => 
            HeaderBarButtonStyleManager.InLabStackHeaderBarStyle;
    }
}
