/*
 * Ortho header bar: keeps every default except the button style, which becomes the CEREC Ortho
 * style, and help, which is turned off.
 */
using SiCommonGUI.Controls.CrystalLayer;
using System.Windows;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Configuration
{
    internal class SiCHeaderBarConfigurationOrtho : SiCHeaderBarConfigurationDefault
    {
        public override ComponentResourceKey HeaderBarButtonStyle => HeaderBarButtonStyleManager.CerecOrthoHeaderBarStyle;

        public override bool IsHelpAvailable => false;
    }
}
