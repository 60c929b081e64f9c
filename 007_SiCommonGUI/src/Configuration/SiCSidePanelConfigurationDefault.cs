/*
 * Supplies default side-panel settings as virtual members that each return a fixed value. A
 * project derives from the class and overrides only the settings it changes.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel;

namespace SiCommonGUI.Configuration {
    /// <summary>
    /// This default implementation 'knows' what is supported in this project.
    /// </summary>
    public class SiCSidePanelConfigurationDefault : SiISidePanelConfiguration {
        /// <summary>
        /// The defaults pick the Selected legend type and add no colour to the legend.
        /// </summary>
        public virtual SiELegendType          LegendInfo_LegendType                  { get => SiELegendType.Selected; }
        public virtual bool                   LegendInfo_AddColor                    { get => false;                  }
        public virtual bool                   UseCollapsingGroupsInIndications       { get => false;                  }

        public virtual double                 DockAreaWidth                          { get => 285;                          }
        /// <summary>
        /// All three arguments are ignored, so the minimise button is visible in every case. An
        /// override can use them to hide it.
        /// </summary>
        public virtual Visibility             MinimizeButtonVisibility(bool CanBeMinimized, bool isBagelToolsInManualCorrelation, bool isExportNextSteps) => Visibility.Visible; 
        public virtual bool                   HasBlurredBackground                   { get => true;                         }

        /// <summary>
        /// A new SiCSidePanelPositioner is built from options and selectionTarget on every call, so
        /// callers don't share a positioner through this method.
        /// </summary>
        public virtual SiCSidePanelPositioner GetPositioner(SiSSidePanelOptions options, SiESelectionTarget selectionTarget) => new SiCSidePanelPositioner(options, selectionTarget); 

        public virtual bool                   AutomaticFoldOrUnfoldBridgesInCaseDetails { get => true;  }
        public virtual bool                   OpenViewOptionsInCompactMode              { get => false; }
        public virtual bool                   IsScanbodyTypeForTiBaseNeededInCaseDetails    { get => true;  }

        public virtual bool                   ShowManufacturingDevicesAsStatusRadioButtons  { get => false; }
        public virtual bool                   AreAbutmentsAndImplantsAllBasedOnTiBase       { get => false; }

        /// <summary>
        /// Bordered is the default legend appearance, and AdjustLegendForSmallResolution stays off.
        /// </summary>
        public virtual SiELegendAppearance    DefaultLegendAppearance                   { get => SiELegendAppearance.Bordered; }
        public virtual bool                   AdjustLegendForSmallResolution            { get => false; }

        public virtual bool                   CollapseDisabledSidePanelCloseButtons     { get => false; }


        public virtual bool                   HideArticulatorLegendCheckBoxes           { get => false; }

        public virtual bool                   AreMillExportElementsAsTextOnlyRadioButtons    { get => true; }
        public virtual bool                   IsVerticalScrollbarVisibilityThresholdEnabled  { get => false; }
        public virtual bool                   UseMoreSpaceInLegendSidePanel                  { get => false; }
    }
}
