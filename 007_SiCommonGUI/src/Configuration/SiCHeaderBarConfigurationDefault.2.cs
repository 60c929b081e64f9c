/*
 * Default header bar layout: the shared button style key, the default style pattern, right-aligned
 * right partitions, three star-sized column widths and help reported as available.
 */
using System.Windows;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;
using FenraNo;
using SiCommonGUI.ViewModel;
using SiCommonGUI.Effects;
using System.Windows.Threading;
using VelleVan.Helpers;
using FenraNo.Managers;
using System.Windows.Interop;
using SiCommonGUI.Controls.CrystalLayer;

namespace SiCommonGUI.Configuration
{
    public class SiCHeaderBarConfigurationDefault : SiIHeaderBarConfiguration
    {
        public virtual ComponentResourceKey HeaderBarButtonStyle { get { return HeaderBarButtonStyleManager.CommonHeaderBarStyle; } }

        public virtual SiCCrystalHeaderBar.SiEStylePatternHeaderBar StylePatternHeaderBar { get { return SiCCrystalHeaderBar.SiEStylePatternHeaderBar.Default; } }

        public virtual HorizontalAlignment HeaderBarRightPartitionsAlignment { get { return HorizontalAlignment.Right; } }

        /// <summary>
        /// The three star values 12, 76 and 12 add up to 100, so where they share one grid they
        /// split its width as percentages, for example 120, 760 and 120 pixels of 1000.
        /// </summary>
        public virtual GridLength PatientDataWidthPercentage { get { return new GridLength(12, GridUnitType.Star); } }
        public virtual GridLength HeaderBarArrowTabWidthPercentage { get { return new GridLength(76, GridUnitType.Star); } }
        public virtual GridLength HeaderBarRightWidthPercentage { get { return new GridLength(12, GridUnitType.Star); } }

        public virtual bool IsHelpAvailable { get { return true; } }
    }
}
