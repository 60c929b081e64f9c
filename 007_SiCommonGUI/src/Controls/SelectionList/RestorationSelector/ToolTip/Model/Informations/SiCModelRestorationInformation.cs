/*
 * Tooltip entry for a model with no data of its own, ranked 5 and ordered by priority difference
 * alone, so it never looks at tooth numbers.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public class SiCModelRestorationInformation : SiCRestorationInformationBase {
        public override int SortPriority {
            get {
                return 5;
            }
        }
        public override int CompareTo(object obj) {
            int o_sort_prio = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - o_sort_prio;
        }
    }
}
