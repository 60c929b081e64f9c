/*
 * Default header bar settings: the common button style, the default style pattern, right-aligned
 * right partitions, star column widths, a full-size logo button, help and the patient data button
 * available, and the chat icon hidden. The Ortho variant overrides the button style and help.
 */
using SiCommonGUI.Controls.CrystalLayer;
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Configuration
{
    public class SiCHeaderBarConfigurationDefault : SiIHeaderBarConfiguration
    {
        public virtual ComponentResourceKey HeaderBarButtonStyle => HeaderBarButtonStyleManager.CommonHeaderBarStyle;

        public virtual SiCCrystalHeaderBar.SiEStylePatternHeaderBar StylePatternHeaderBar => SiCCrystalHeaderBar.SiEStylePatternHeaderBar.Default;

        public virtual HorizontalAlignment HeaderBarRightPartitionsAlignment => HorizontalAlignment.Right;

        /// <summary>
        /// Star widths 12, 76 and 12 add up to 100. If these three columns share one grid, they
        /// split its width into 12%, 76% and 12%.
        /// </summary>
        public virtual GridLength PatientDataWidthPercentage => new GridLength(12, GridUnitType.Star);

        public virtual GridLength HeaderBarArrowTabWidthPercentage => new GridLength(76, GridUnitType.Star);

        public virtual GridLength HeaderBarRightWidthPercentage => new GridLength(12, GridUnitType.Star);

        public virtual bool ShrinkLogoButton => false;

        public virtual bool IsHelpAvailable => true;

        public virtual bool IsChatIconVisibleInHeaderBar => false;

        public virtual bool EnablePatientDataButton => true;
    }
}
