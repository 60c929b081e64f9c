/*
 * Per-product rules for the parameter editor. Most members are lookups keyed by
 * SiEConfigParameters, and some also take a SiEParameterGroup, returning unit, precision, tick
 * frequency, lockability, sort index and qualitative slider labels, while GetParameterViewModel
 * builds the compact item view model for one parameter.
 */
namespace SiCommonGUI.Configuration;

using System.Windows;

using VelleVan.Consts;

using SiCommonGUI.ViewModel;

public interface SiIParameterConfiguration
{
    SiCParameterEditorCompactItemViewModel GetParameterViewModel(SiSParameterValueCompactInfo parameter, SiEParameterGroup parameterGroup);

    SiEParameterUnit GetUnit(SiEConfigParameters parameter);

    int GetPrecision(SiEConfigParameters parameter);

    bool GetIsLockable(SiEConfigParameters parameter, SiEParameterGroup parameterGroup);

    double GetTickFrequency(SiEConfigParameters parameter);

    /// <summary>
    /// Visibility is decided from five inputs at once, so a caller must pass the current config
    /// mode, license state and split state together with the parameter and its group.
    /// </summary>
    bool GetIsVisible(SiEConfigParameters parameter, SiEParameterGroup parameterGroup, bool isInConfig, bool hasExtendedLicense, bool isSplitted);

    int GetSortingIndex(SiEConfigParameters parameter);

    bool CanUseCompactParameters();

    bool GetIsQualitativeSlider(SiEConfigParameters parameter);

    string GetQualitativeMinimum(SiEConfigParameters parameter);

    string GetQualitativeMaximum(SiEConfigParameters parameter);

    bool SupportsUserPresets { get; }

    bool GetShowExpandButtonText(SiEConfigParameters parameter);

    /// <summary>
    /// These four ComponentResourceKey values let views look up product-specific styles for the
    /// named thickness and undercut editors.
    /// </summary>
    ComponentResourceKey CrownAnatomic_MarginThickness_StyleResourceKey { get; }

    ComponentResourceKey Inlay_MarginThickness_StyleResourceKey { get; }

    ComponentResourceKey Inlay_BlockUndercut_StyleResourceKey { get; }

    ComponentResourceKey Veneer_MarginThickness_StyleResourceKey { get; }
}
