/*
 * Another tool tip row type; it carries only the base's two column strings.
 */
namespace FenraNo.CustomControls.ToothSelector.ToolTips.Informations
{
    public class SiCToothSelectorToolTipLayerHeaderInformation : SiCToothSelectorToolTipInformationBase
    {
    }
}
