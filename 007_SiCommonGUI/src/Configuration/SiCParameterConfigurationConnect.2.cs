/*
 * Points the margin thickness editor styles for anatomic crowns, inlays and veneers at the CEREC
 * parameter groups. Each read creates a new ComponentResourceKey, but WPF compares these keys by
 * type and resource id, so every instance resolves to the same style resource.
 */
using System.Windows;
using SiCommonGUI.ViewModel;
using SiCommonResources.Resources.Design;

namespace SiCommonGUI.Configuration
{
    internal class SiCParameterConfigurationConnect : SiCParameterConfigurationDefault
    {
        public override ComponentResourceKey CrownAnatomic_MarginThickness_StyleResourceKey =>
            new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel),
                SiEParameterGroupType.CrownMarginThicknessCEREC);

        public override ComponentResourceKey Inlay_MarginThickness_StyleResourceKey => new ComponentResourceKey(
            typeof(SiCParameterEditorItemViewModel),
            SiEParameterGroupType.InlayMarginThicknessCEREC);

        public override ComponentResourceKey Veneer_MarginThickness_StyleResourceKey => new ComponentResourceKey(
            typeof(SiCParameterEditorItemViewModel),
            SiEParameterGroupType.VeneerMarginThicknessCEREC);
    }
}
