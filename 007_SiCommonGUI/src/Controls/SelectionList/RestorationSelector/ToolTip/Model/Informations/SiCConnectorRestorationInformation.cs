/*
 * Carries a connector between teeth for the restoration tooltip: start and stop tooth plus a
 * design mode combination, each a WPF dependency property. Tooltip entries are ordered through
 * CompareTo, which subtracts SortPriority values and adds a tooth-position comparison. Update
 * first lets the base class copy its part, then adopts the range of another connector entry.
 */
using System.Windows;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCConnectorRestorationInformation : SiCRestorationInformationBase, SiIIntermediateInformation {
        /// <summary>
        /// Konstruktionstyp wie Zahnmodus
        /// </summary>
        public static readonly DependencyProperty RestorationTypeDesignModeCombinationProperty = DependencyProperty.Register("RestorationTypeDesignModeCombination", typeof(SiERestorationTypeDesignModeCombination), typeof(SiCConnectorRestorationInformation), new FrameworkPropertyMetadata(SiERestorationTypeDesignModeCombination.Invalid));
        public SiERestorationTypeDesignModeCombination RestorationTypeDesignModeCombination {
            get {
                return (SiERestorationTypeDesignModeCombination)GetValue(RestorationTypeDesignModeCombinationProperty);
            }

            set {
                SetValue(RestorationTypeDesignModeCombinationProperty, value);
            }
        }

        /// <summary>
        /// Start Zahn
        /// </summary>
        public static readonly DependencyProperty StartToothProperty = DependencyProperty.Register("StartTooth", typeof(int), typeof(SiCConnectorRestorationInformation), new FrameworkPropertyMetadata(0));
        public int StartTooth {
            get {
                return (int)GetValue(StartToothProperty);
            }
            set {
                SetValue(StartToothProperty, value);
            }
        }

        /// <summary>
        /// End Zahn
        /// </summary>
        public static readonly DependencyProperty StopToothProperty = DependencyProperty.Register("StopTooth", typeof(int), typeof(SiCConnectorRestorationInformation), new FrameworkPropertyMetadata(0));
        public int StopTooth {
            get {
                return (int)GetValue(StopToothProperty);
            }
            set {
                SetValue(StopToothProperty, value);
            }
        }
        /// <summary>
        /// Same rank 10 as element, bar and attachment entries.
        /// </summary>
        public override int SortPriority {
            get {
                return 10;
            }
        }
        public override int CompareTo(object obj) {
            // Stays 0 unless obj carries tooth data, so against progress or notification entries
            // only the priorities count.
            int tooth_addon = 0;
            // Zahnabhängige  Infos (Info möglichst links im Tooltip)
            if(obj is SiIToothElementInformation) {
                // Range key is StartTooth * 100 + StopTooth; a connector from 11 to 21 gives 1121,
                // compared with a single ToothNumber on the other side.
                int east = StartTooth * 100 + StopTooth;
                int west = ((SiIToothElementInformation)obj).ToothNumber;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }
            // Comes after the single-tooth branch, so it wins when obj implements both interfaces.
            if(obj is SiIIntermediateInformation) {
                int east = StartTooth * 100 + StopTooth;
                int west = ((SiIIntermediateInformation)obj).StartTooth * 100 + ((SiIIntermediateInformation)obj).StopTooth;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }

            // A null or foreign obj throws on this cast or read. Against a notification entry at
            // 20 the result is 10 - 20 = -10.
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio + tooth_addon;
        }

        #region Updates
        public override void Update(SiCRestorationInformationBase info) {
            base.Update(info);
            // Null for other classes, in which case only the base update has taken effect.
            SiCConnectorRestorationInformation intermediate_info = info as SiCConnectorRestorationInformation;
            if(intermediate_info != null) {
                StartTooth = intermediate_info.StartTooth;
                StopTooth = intermediate_info.StopTooth;
            }
        }
        #endregion
    }
}
