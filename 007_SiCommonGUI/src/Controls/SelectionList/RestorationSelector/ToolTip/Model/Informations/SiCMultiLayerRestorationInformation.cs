/*
 * Multi-layer entry spanning a tooth range, kept in plain auto-properties. It ranks 5 like the
 * bridge entry and is compared by priority plus tooth position; Update is left to the base class.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCMultiLayerRestorationInformation : SiCRestorationInformationBase, SiIIntermediateInformation {
        /// <summary>
        /// Start Zahn
        /// </summary>
        public int StartTooth { get; set; }

        /// <summary>
        /// End Zahn
        /// </summary>
        public int StopTooth { get; set; }

        public override int SortPriority {
            get {
                return 5;
            }
        }
        public override int CompareTo(object obj) {
            int tooth_addon = 0;
            // Zahnabhängige  Infos (Info möglichst links im Tooltip)
            if(obj is SiIToothElementInformation) {
                // Packed key StartTooth * 100 + StopTooth: layers from 33 to 37 give 3337.
                int east = StartTooth * 100 + StopTooth;
                int west = ((SiIToothElementInformation)obj).ToothNumber;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }
            if(obj is SiIIntermediateInformation) {
                int east = StartTooth * 100 + StopTooth;
                int west = ((SiIIntermediateInformation)obj).StartTooth * 100 + ((SiIIntermediateInformation)obj).StopTooth;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }

            // Between two entries at 5, such as this and a bridge, the priority gap is 0 and the
            // tooth result alone decides.
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio + tooth_addon;
        }
    }
}
