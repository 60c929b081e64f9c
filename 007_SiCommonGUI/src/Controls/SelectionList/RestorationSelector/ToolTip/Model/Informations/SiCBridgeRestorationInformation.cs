/*
 * Bridge entry for the restoration tooltip that keeps its tooth range in plain auto-properties
 * rather than dependency properties and ranks at 5. There is no Update override, so updating is
 * left to the base class.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCBridgeRestorationInformation : SiCRestorationInformationBase, SiIIntermediateInformation {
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
                // Packed key StartTooth * 100 + StopTooth: a bridge from 13 to 16 gives 1316.
                int east = StartTooth * 100 + StopTooth;
                int west = ((SiIToothElementInformation)obj).ToothNumber;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }
            if(obj is SiIIntermediateInformation) {
                int east = StartTooth * 100 + StopTooth;
                int west = ((SiIIntermediateInformation)obj).StartTooth * 100 + ((SiIIntermediateInformation)obj).StopTooth;
                tooth_addon = SmartiesComparer.Compare(east, west);
            }

            // Against an element entry at 10 this gives 5 - 10 = -5 plus the tooth result. A null
            // or foreign obj throws on this cast or read.
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio + tooth_addon;
        }
    }
}
