using VelleVan.Consts;
using FenraNo.CustomControls;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// Window that shows the stack legend (the history) of one blank.
    /// </summary>
    public class SiCStackLegendPopup : SiCModalWindow
    {
        public SiCStackLegendPopup(SiSStackLegendInfo legendInfo)
        {
            SiCStackLegendControl control = new SiCStackLegendControl();
            control.AddItem(legendInfo);
            Content = control;
            StylePattern = SiEStylePatternModalWindow.Attached;
        }
    }
}
