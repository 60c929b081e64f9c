/*
 * Default side panel settings: mostly fixed flags, plus the legend type, the dock area width, the
 * minimize button visibility and the positioner factory.
 */
using System;
using System.Windows;
using FenraNo;
using SiCommonGUI.ViewModel;
using SiCommonGUI.Controls.SidePanels;
using System.Windows.Threading;
using SiCommonGUI.PresentationLogic;
using BackDragonTools;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.Managers;
using SiCommonGUI.Managers;
using SiCommonGUI.Analytics;
using System.Security.Policy;
using SiCommonGUI.ViewModel.SidePanel;
using SiCommonResources.Properties;
using SiCommonGUI.ViewModel.HelpMenu;
using System.Windows.Controls;
using SiCommonGUI.Controls.SidePanels.Assists;

namespace SiCommonGUI.Configuration
{
    public class SiCSidePanelConfigurationDefault : SiISidePanelConfiguration
    {
        public virtual SiELegendType LegendInfo_LegendType { get { return SiELegendType.Arch_Mark2; } }

        public virtual bool LegendInfo_AddColor { get { return false; } }

        public virtual bool UseCollapsingGroupsInIndications { get { return false; } }

        /// <summary>
        /// Returned as a double, so an override may use a fractional width; the default is the
        /// whole number 285.
        /// </summary>
        public virtual Double DockAreaWidth { get { return 285; } }

        /// <summary>
        /// All three arguments are ignored, so the minimize button is visible in every state; an
        /// override can use them to hide it.
        /// </summary>
        public virtual Visibility MinimizeButtonVisibility(bool CanBeMinimized, bool isBagelToolsInManualCorrelation, Boolean isExportNextSteps) { return Visibility.Visible; }

        public virtual Boolean HasBlurredBackground { get { return true; } }

        /// <summary>
        /// Builds a new positioner from the given options and selection target on every call;
        /// nothing is cached or shared between calls.
        /// </summary>
        public virtual SiCSidePanelPositioner GetPositioner(SiSSidePanelOptions options, SiESelectionTarget selectionTarget) { return new SiCSidePanelPositioner(options, selectionTarget); }

        public virtual bool AutomaticFoldOrUnfoldBridgesInCaseDetails { get { return true; } }

        public virtual bool OpenViewOptionsInCompactMode { get { return false; } }

        public virtual bool AreAbutmentsAndImplantsAllBasedOnTiBase { get { return false; } }
    }
}
