/*
 * Sets the header bar for this variant to the narrow style pattern, right-aligns the right
 * partitions, hides help and divides the width by star sizes.
 */
using System.Windows;

using SiCommonGUI.Controls.CrystalLayer;

namespace SiCommonGUI.Configuration
{
    internal class SiCHeaderBarConfigurationCerec : SiCHeaderBarConfigurationDefault
    {
        #region properties

        public override SiCCrystalHeaderBar.SiEStylePatternHeaderBar StylePatternHeaderBar
        {
            get
            {
                return SiCCrystalHeaderBar.SiEStylePatternHeaderBar.Narrow;
            }
        }

        public override HorizontalAlignment HeaderBarRightPartitionsAlignment
        {
            get { return HorizontalAlignment.Right; }
        }

        public override GridLength PatientDataWidthPercentage 
        {
            get
            {
                // The three star widths 12, 74 and 14 sum to 100. If these columns share a grid
                // with no others, each is its percentage of the width: at 1000 pixels the parts
                // get 120, 740 and 140.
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

        public override bool IsHelpAvailable
        {
            get { return false; }
        }

        #endregion properties
    }
}
