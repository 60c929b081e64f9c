namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    /// <summary>
    /// Progress-style indicator entry that only fixes its priority at 31, just after progress at
    /// 30. It compares by priority, like the progress entry; update comes from the base.
    /// </summary>
    public class SiCWorkindicatorRestorationInformation : SiCRestorationInformationBase {
        public override int SortPriority {
            get {
                return 31;
            }
        }

        public override int CompareTo(object obj) {
            return SortPriority - ((SiCRestorationInformationBase)obj).SortPriority;
        }
    }
}
