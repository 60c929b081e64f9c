/*
 * Read-only behaviour settings for the step menu: narrow states, how optionals collapse and
 * whether their expanded state comes from the registry, statebar visibility and initial state, and
 * which labels and tooltips are shown.
 */
namespace SiCommonGUI.Configuration;

using global::VelleVan.Consts;
using global::FenraNo.StepMenu;

public interface SiIStepMenuConfiguration
{
    bool AllowNarrowStates { get; }

    bool CanOptionalsCollapse { get; }

    bool AllowLoadingOptionalsExpandStateFromRegistry { get; }

    SiEOptionalsExpanderType OptionalsExpanderType { get; }

    bool DelayMessageToCore { get; }

    bool ForceStatebarNotVisibile { get; }

    SiEStatebarStates StatebarOnCreate { get; }

    bool IsNupsiAligning { get; }

    bool ShowBackLabelsAndNextLabels { get; }

    bool ShowConfigCloseTextLabelWhenNoOtherStepIsVisible { get; }

    bool ShowDisabledToolTips { get; }

    bool ShowTextOnlyOnActiveStepWhenOptionalsAreExpanded { get; }

    bool ShowToolBarArrowOnlyWhenToolbar { get; }

    bool UseRegistryForAreOptionalsExpanded { get; }

    bool AdjustStepsForSmallResolution { get; }

    /// <summary>
    /// Answers per SiEMenuItemFunction, so an implementation can stop the item proxy update for
    /// some functions and let others through.
    /// </summary>
    bool AbortItemProxyUpdate(SiEMenuItemFunction menuItemFunction);
}
