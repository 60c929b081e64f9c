/*
 * Tooltip entry for a guide spanning teeth StartTooth to StopTooth. It orders by priority 5 plus a
 * comparison of its encoded tooth range.
 */
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    public class SiCGuideRestorationInformation : SiCRestorationInformationBase, SiIIntermediateInformation
    {
        public int StartTooth { get; set; }
        public int StopTooth { get; set; }
        public Visibility RangeVisibility { get; set; }

        public override int SortPriority => 5;

        public override int CompareTo(object obj)
        {
            int toothDiff = 0;
            if (obj is SiIToothElementInformation tObj)
            {
                // The range is encoded as StartTooth * 100 + StopTooth; for example, teeth 14 to
                // 17 give 1417. An object implementing both interfaces gets the second comparison.
                toothDiff = SmartiesComparer.Compare(StartTooth * 100 + StopTooth, tObj.ToothNumber);
            }
            if (obj is SiIIntermediateInformation iObj)
            {
                toothDiff = SmartiesComparer.Compare(StartTooth * 100 + StopTooth, iObj.StartTooth * 100 + iObj.StopTooth);
            }
            int objectPriority = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - objectPriority + toothDiff;
        }
    }
}
