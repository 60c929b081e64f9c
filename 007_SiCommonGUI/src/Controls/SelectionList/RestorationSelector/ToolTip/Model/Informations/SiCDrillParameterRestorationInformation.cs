/*
 * Carries the drill bushing configuration shown in the restoration tooltip: its name plus the
 * bushing height, diameter and hole thickness. All four are string dependency properties that
 * default to empty, so no numeric parsing or unit handling happens here. The Browsable, Category
 * and Description attributes expose them together in a property grid. Ordering uses only the fixed
 * priority 310. There is no Update override, so replacements fall back to whatever the base class
 * Update does.
 */
using System.ComponentModel;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    public class SiCDrillParameterRestorationInformation : SiCRestorationInformationBase
    {
        public static readonly DependencyProperty DrillParameterNameProperty = DependencyProperty.Register(
            "DrillParameterName", typeof(string), typeof(SiCDrillParameterRestorationInformation), new FrameworkPropertyMetadata(string.Empty));

        [Browsable(true), Category("Evvovik"), Description("Name der Bohrhülsen-Konfiguration")]
        public string DrillParameterName
        {
            get { return (string)GetValue(DrillParameterNameProperty); }
            set { SetValue(DrillParameterNameProperty, value); }
        }

        /// <summary>
        /// The height is held as text exactly as it was set, like the other dimensions below.
        /// </summary>
        public static readonly DependencyProperty DrillParameterBushingHeightProperty = DependencyProperty.Register(
            "DrillParameterBushingHeight", typeof(string), typeof(SiCDrillParameterRestorationInformation), new FrameworkPropertyMetadata(string.Empty));

        [Browsable(true), Category("Evvovik"), Description("Bushing-Height für Bohrhülsen-Konfiguration")]
        public string DrillParameterBushingHeight
        {
            get { return (string)GetValue(DrillParameterBushingHeightProperty); }
            set { SetValue(DrillParameterBushingHeightProperty, value); }
        }

        public static readonly DependencyProperty DrillParameterBushingDiameterProperty = DependencyProperty.Register(
            "DrillParameterBushingDiameter", typeof(string), typeof(SiCDrillParameterRestorationInformation), new FrameworkPropertyMetadata(string.Empty));

        [Browsable(true), Category("Evvovik"), Description("Bushing-Diameter für Bohrhülsen-Konfiguration")]
        public string DrillParameterBushingDiameter
        {
            get { return (string)GetValue(DrillParameterBushingDiameterProperty); }
            set { SetValue(DrillParameterBushingDiameterProperty, value); }
        }

        public static readonly DependencyProperty DrillParameterBushingHoleThicknessProperty = DependencyProperty.Register(
            "DrillParameterBushingHoleThickness", typeof(string), typeof(SiCDrillParameterRestorationInformation), new FrameworkPropertyMetadata(string.Empty));

        [Browsable(true), Category("Evvovik"), Description("BushingHoleThickness für Bohrhülsen-Konfiguration")]
        public string DrillParameterBushingHoleThickness
        {
            get { return (string)GetValue(DrillParameterBushingHoleThicknessProperty); }
            set { SetValue(DrillParameterBushingHoleThicknessProperty, value); }
        }

        /// <summary>
        /// This is the largest priority among the entries shown here, so these entries sort after
        /// blank (10), guide (5) and layer header (0) entries.
        /// </summary>
        public override int SortPriority => 310;

        public override int CompareTo(object obj)
        {
            // A null argument or one of another type throws on the cast. Two drill parameter
            // entries compare as 310 - 310 = 0.
            int objectPriority = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - objectPriority;
        }
    }
}
