/*
 * Gives a tool tip row its own type; it adds nothing to the two columns.
 */
namespace FenraNo.CustomControls.ToothSelector.ToolTips.Informations
{
    public class SiCToothSelectorToolTipHeaderInformation : SiCToothSelectorToolTipInformationBase
    {
    }
}
