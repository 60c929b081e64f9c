/*
 * Gives the Connect header bar its own button style, stretches the right partitions, and divides
 * the bar with star widths of 20, 60 and 20. If the three share one row 1000 units wide, they get
 * 200, 600 and 200.
 */
using SiCommonGUI.Controls.CrystalLayer;
using System.Windows;

namespace SiCommonGUI.Configuration
{
    internal class SiCHeaderBarConfigurationConnect : SiCHeaderBarConfigurationDefault
    {
        public override ComponentResourceKey HeaderBarButtonStyle => 
            HeaderBarButtonStyleManager.CerecConnectHeaderBarStyle;

        public override HorizontalAlignment HeaderBarRightPartitionsAlignment => 
            HorizontalAlignment.Stretch;

        public override GridLength PatientDataWidthPercentage => 
            new GridLength(20, GridUnitType.Star);

        public override GridLength HeaderBarArrowTabWidthPercentage => 
            new GridLength(60, GridUnitType.Star);

        public override GridLength HeaderBarRightWidthPercentage => 
            new GridLength(20, GridUnitType.Star);
    }
}
