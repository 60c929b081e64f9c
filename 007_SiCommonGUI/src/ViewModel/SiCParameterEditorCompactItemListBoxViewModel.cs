using VelleVan.Consts;

namespace SiCommonGUI.ViewModel
{
    /// <summary>
    /// Compact parameter shown as a list box of its values (the margin thickness of the DI and VE
    /// parameter groups).
    /// </summary>
    public class SiCParameterEditorCompactItemListBoxViewModel : SiCParameterEditorCompactItemViewModel
    {
        public SiCParameterEditorCompactItemListBoxViewModel(SiSParameterValueCompactInfo originalValue, SiEParameterGroup parameterGroup) : base(originalValue)
        {
        }
    }
}
