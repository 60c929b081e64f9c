/*
 * Twelve tasks with the values 0 to 11 in declaration order.
 */
namespace VelleVan.Consts
{
    public enum SiEConfigParameterTask
    {
        /// <summary>
        /// DependencyCheck is 0 and the default; DependencyCheckResult is the separate value 4.
        /// </summary>
        DependencyCheck,
        ParameterValuesChanged,
        ShowParameters,
        ClosePopup,
        DependencyCheckResult,
        SetPresetAsDefault,
        ImportParameterPresets,
        ImportParameterPresetsWithJaw,
        AddParameterPreset,
        DeletePreset,
        RenamePreset,
        ResetPresetToDefault
    }
}
