/*
 * Element entry variant whose sort priority is 0, the lowest shown.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    public class SiCLayerHeaderRestorationInformation : SiCElementRestorationInformation
    {
        public override int SortPriority => 0;
    }
}
