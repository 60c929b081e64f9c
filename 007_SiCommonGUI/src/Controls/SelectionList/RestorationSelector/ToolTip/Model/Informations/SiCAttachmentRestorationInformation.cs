/*
 * Describes an attachment in the restoration tooltip by a tooth range and a design mode
 * combination. Both are kept as WPF dependency properties, so bound views follow changes.
 * CompareTo orders it among the other tooltip entries by SortPriority plus a tooth-position
 * result. Update then takes the range over from another attachment entry after the base class has
 * run.
 */
using System.Windows;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCAttachmentRestorationInformation : SiCRestorationInformationBase, SiIIntermediateInformation {
        /// <summary>
        /// Konstruktionstyp wie Zahnmodus
        /// </summary>
        public static readonly DependencyProperty RestorationTypeDesignModeCombinationProperty = DependencyProperty.Register("RestorationTypeDesignModeCombination", typeof(SiERestorationTypeDesignModeCombination), typeof(SiCAttachmentRestorationInformation), new FrameworkPropertyMetadata(SiERestorationTypeDesignModeCombination.Invalid));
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
        public static readonly DependencyProperty StartToothProperty = DependencyProperty.Register("StartTooth", typeof(int), typeof(SiCAttachmentRestorationInformation), new FrameworkPropertyMetadata(0));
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
        public static readonly DependencyProperty StopToothProperty = DependencyProperty.Register("StopTooth", typeof(int), typeof(SiCAttachmentRestorationInformation), new FrameworkPropertyMetadata(0));
        public int StopTooth {
            get {
                return (int)GetValue(StopToothProperty);
            }
            set {
                SetValue(StopToothProperty, value);
            }
        }
        /// <summary>
        /// Rank 10 is shared with element, bar and connector entries, so between these the tooth
        /// result in CompareTo alone sets the order.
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
                // Start and stop are packed as start times 100 plus stop: teeth 13 to 15 give
                // 1315, which is then weighed against the other entry's single tooth number.
                int east = StartTooth * 100 + StopTooth;
                int west = ((SiIToothElementInformation)obj).ToothNumber;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }
            // This check runs last, so an object implementing both interfaces is compared range to
            // range.
            if(obj is SiIIntermediateInformation) {
                int east = StartTooth * 100 + StopTooth;
                int west = ((SiIIntermediateInformation)obj).StartTooth * 100 + ((SiIIntermediateInformation)obj).StopTooth;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }

            // A null obj, or one outside SiCRestorationInformationBase, throws here. The tooth
            // result is added to the priority gap; against a bridge at 5 the gap is 10 - 5 = 5.
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio + tooth_addon;
        }

        #region
        public override void Update(SiCRestorationInformationBase info) {
            base.Update(info);
            // For any other class, as gives null and only the base update applies.
            SiCAttachmentRestorationInformation intermediate_info = info as SiCAttachmentRestorationInformation;
            if(intermediate_info != null) {
                StartTooth = intermediate_info.StartTooth;
                StopTooth = intermediate_info.StopTooth;
            }
        }
        #endregion
    }
}
