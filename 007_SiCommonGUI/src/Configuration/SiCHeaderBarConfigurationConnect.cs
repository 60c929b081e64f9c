/*
 * Adjusts the default header bar for Connect: its own button style, a stretched right partition, a
 * visible chat icon and star-sized widths for the patient data, arrow tab and right areas.
 */
using System.Windows;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configuration implementation specific for Connect.
    /// </summary>
    internal class SiCHeaderBarConfigurationConnect : SiCHeaderBarConfigurationDefault
    {
        /// <inheritdoc/>
        public override ComponentResourceKey HeaderBarButtonStyle => HeaderBarButtonStyleManager.CerecConnectHeaderBarStyle;

        /// <inheritdoc/>
        public override HorizontalAlignment HeaderBarRightPartitionsAlignment
        {
            get { return HorizontalAlignment.Stretch; }
        }

        /// <inheritdoc/>
        public override GridLength PatientDataWidthPercentage
        {
            // Star units share space by ratio; if these three widths sit in one grid, 20, 60 and
            // 20 give a fifth, three fifths and a fifth, e.g. 200, 600 and 200 of 1000 pixels, and
            // changing one value shifts all three shares.
            get { return new GridLength(20, GridUnitType.Star); }
        }

        /// <inheritdoc/>
        public override GridLength HeaderBarArrowTabWidthPercentage
        {
            get { return new GridLength(60, GridUnitType.Star); }
        }

        /// <inheritdoc/>
        public override GridLength HeaderBarRightWidthPercentage
        {
            get { return new GridLength(20, GridUnitType.Star); }
        }

        /// <inheritdoc/>
        public override bool IsChatIconVisibleInHeaderBar => true;
    }
}
