/*
 * A separate tool tip row type that holds only the two inherited columns.
 */
namespace FenraNo.CustomControls.ToothSelector.ToolTips.Informations
{
    public class SiCToothSelectorToolTipItemInformation : SiCToothSelectorToolTipInformationBase
    {
    }
}
