/*
 * Contracts for tooth information: a single tooth number, or a start and stop tooth.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    public interface SiIToothElementInformation
    {
        int ToothNumber { get; set; }
    }
    public interface SiIIntermediateInformation
    {
        /// <summary>
        /// No order between StartTooth and StopTooth is required by this interface.
        /// </summary>
        int StartTooth { get; set; }
        int StopTooth { get; set; }
    }
}
