/*
 * Contract exposing a settable pair of start and stop tooth numbers.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    public interface SiIIntermediateInformation
    {
        int StartTooth { get; set; }
        int StopTooth { get; set; }
    }
}
