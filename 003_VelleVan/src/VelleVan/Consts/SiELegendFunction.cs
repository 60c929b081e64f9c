/*
 * Twenty functions with the values 0 to 19 in declaration order; ELF_ViewMode is the default.
 */
namespace VelleVan.Consts
{
    public enum SiELegendFunction
    {
        ELF_ViewMode,
        ELF_MillingSimulation,
        ELF_Transparency,
        ELF_SolidWireframe,
        ELF_JawModel,
        ELEGEND_TOOL_TIP_OUTPUT_BOUNDARIES,
        ELEGEND_TOOL_TIP_CANNULA_BOUNDARIES,
        ELEGEND_TOOL_TIP_BEAM_FILL_RATIO,
        ELEGEND_TOOL_TIP_APERTURE_INDICATORS,
        ELEGEND_TOOL_TIP_GANTRY_INDICATORS,
        /// <summary>
        /// Item_ suffixes do not follow values: Item_5 is 10, Item_4 11, Item_3 12, Item_1 13,
        /// Item_2 14.
        /// </summary>
        Item_5,
        Item_4,
        Item_3,
        Item_1,
        Item_2,
        E_LEGEND_FUNCTION_4P_LP,
        E_LEGEND_FUNCTION_4P_LT,
        E_LEGEND_FUNCTION_4P_MT,
        E_LEGEND_FUNCTION_4P_Occlusion,
        E_LEGEND_FUNCTION_4P_Protusion
    }
}
