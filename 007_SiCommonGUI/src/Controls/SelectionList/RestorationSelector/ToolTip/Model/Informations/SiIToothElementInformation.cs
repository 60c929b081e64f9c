/*
 * Contract exposing one settable tooth number for a single element.
 */
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    public interface SiIToothElementInformation
    {
        int ToothNumber { get; set; }
    }
}
