/*
 * Describes a single tooth for the restoration tooltip by its number and a design mode
 * combination, both WPF dependency properties. CompareTo orders it by SortPriority and then by
 * tooth position against other tooth-bound entries. Update copies the tooth number and combination
 * from another element entry, and SiCLayerRestorationInformation builds on this class.
 */
using System.Windows;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCElementRestorationInformation : SiCRestorationInformationBase, SiIToothElementInformation {
        /// <summary>
        /// Zahnnummer
        /// </summary>
        public static readonly DependencyProperty ToothNumberProperty = DependencyProperty.Register("ToothNumber", typeof(int), typeof(SiCElementRestorationInformation), new FrameworkPropertyMetadata(0));
        public int ToothNumber {
            get {
                return (int)GetValue(ToothNumberProperty);
            }

            set {
                SetValue(ToothNumberProperty, value);
            }
        }
        /// <summary>
        /// Konstruktionstyp wie Zahnmodus
        /// </summary>
        public static readonly DependencyProperty RestorationTypeDesignModeCombinationProperty = DependencyProperty.Register("RestorationTypeDesignModeCombination", typeof(SiERestorationTypeDesignModeCombination), typeof(SiCElementRestorationInformation), new FrameworkPropertyMetadata(SiERestorationTypeDesignModeCombination.Invalid));
        public SiERestorationTypeDesignModeCombination RestorationTypeDesignModeCombination {
            get {
                return (SiERestorationTypeDesignModeCombination)GetValue(RestorationTypeDesignModeCombinationProperty);
            }

            set {
                SetValue(RestorationTypeDesignModeCombinationProperty, value);
            }
        }

        /// <summary>
        /// Rank 10 matches bar, attachment and connector entries; subclasses may return another
        /// rank, and CompareTo uses the overridden value.
        /// </summary>
        public override int SortPriority {
            get {
                return 10;
            }
        }
        public override int CompareTo(object obj) {
            int tooth_addon = 0;
            // Zahnabhängige  Infos (Info möglichst links im Tooltip)
            if(obj is SiIToothElementInformation) {
                // Single tooth against single tooth: 14 against 21 compares 14 with 21 directly.
                int east = ToothNumber;
                int west = ((SiIToothElementInformation)obj).ToothNumber;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }
            // Checked after the single-tooth test, so it decides when obj implements both
            // interfaces.
            if(obj is SiIIntermediateInformation) {
                // Against a range, the plain number meets the packed key: tooth 14 against a range
                // from 13 to 15 compares 14 with 1315.
                int east = ToothNumber;
                int west = ((SiIIntermediateInformation)obj).StartTooth * 100 + ((SiIIntermediateInformation)obj).StopTooth;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }

            // Throws for a null obj or one outside SiCRestorationInformationBase. The tooth result
            // is added to the priority gap, which is 0 between two plain element entries.
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio + tooth_addon;
        }

        #region Updates
        /// <summary>
        /// The tooth number and the design mode combination are copied.
        /// </summary>
        public override void Update(SiCRestorationInformationBase info) {
            base.Update(info);
            SiCElementRestorationInformation tooth_info = info as SiCElementRestorationInformation;
            if(tooth_info != null) {
                ToothNumber = tooth_info.ToothNumber;
                RestorationTypeDesignModeCombination = tooth_info.RestorationTypeDesignModeCombination;
            }
        }
        #endregion
    }
}
