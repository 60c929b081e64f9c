/*
 * Overrides only the header bar button style, taking the stack style key from the style manager;
 * all other header bar settings keep their defaults.
 */
using System.Windows;

using VelleVan.Consts;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Managers;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Configuration
{
    internal class SiCHeaderBarConfigurationPremiumStack : SiCHeaderBarConfigurationDefault
    {
        #region properties

        public override ComponentResourceKey HeaderBarButtonStyle
        {
            get { return HeaderBarButtonStyleManager.InLabStackHeaderBarStyle; }
        }

        #endregion properties
    }
}
