/*
 * Fixes the header bar to the narrow style pattern with right-aligned right partitions and no
 * help. It splits the bar's width among three star-sized grid lengths.
 */
namespace SiCommonGUI.Configuration
{
    using System.Windows;

    using SiCommonGUI.Controls.CrystalLayer;

    internal class SiCHeaderBarConfigurationCerec : SiCHeaderBarConfigurationDefault
    {
        public override SiCCrystalHeaderBar.SiEStylePatternHeaderBar StylePatternHeaderBar
        {
            get
            {
                return SiCCrystalHeaderBar.SiEStylePatternHeaderBar.Narrow;
            }
        }

        public override HorizontalAlignment HeaderBarRightPartitionsAlignment
        {
            get
            {
                return HorizontalAlignment.Right;
            }
        }

        public override GridLength PatientDataWidthPercentage
        {
            get
            {
                // The star values 12, 74 and 14 sum to 100, so each acts as a percentage when they
                // size sibling columns. For example, on a 1000-unit-wide bar the three columns get
                // 120, 740 and 140 units.
                return new GridLength(12, GridUnitType.Star);
            }
        }

        public override GridLength HeaderBarArrowTabWidthPercentage
        {
            get
            {
                return new GridLength(74, GridUnitType.Star);
            }
        }

        public override GridLength HeaderBarRightWidthPercentage
        {
            get
            {
                return new GridLength(14, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Help is reported as unavailable for this variant.
        /// </summary>
        public override bool IsHelpAvailable
        {
            get
            {
                return false;
            }
        }
    }
}
