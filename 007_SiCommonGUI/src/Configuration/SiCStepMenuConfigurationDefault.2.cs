/*
 * Default step menu settings: narrow states, registry-loaded optional expansion, delayed core
 * messages and disabled tooltips are off, optionals may collapse, the state bar starts collapsed
 * and the optionals expander uses bullets.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using FenraNo.StepMenu;
using VelleVan.Consts;
using VelleVan;
using SiCommonGUI.ViewModel;
using SiCommonGUI.Effects;
using SiCommonGUI.Managers;
using BackDragonTools;
using SiCommonGUI.PresentationLogic;
using FenraNo.Manager;
using System.Resources;
using VelleVan.Consts.Registry;
using SiCommonGUI.Helpers;
using FenraNo;

namespace SiCommonGUI.Configuration
{
    public class SiCStepMenuConfigurationDefault : SiIStepMenuConfiguration
    {
        public virtual Boolean AllowNarrowStates { get { return false; } }
        public virtual Boolean CanOptionalsCollapse { get { return true; } }

        /// <summary>
        /// This and UseRegistryForAreOptionalsExpanded are separate registry flags; both are false
        /// here, and overriding one leaves the other false.
        /// </summary>
        public virtual Boolean AllowLoadingOptionalsExpandStateFromRegistry { get { return false; } }

        public virtual Boolean DelayMessageToCore { get { return false; } }

        public virtual Boolean ForceStatebarNotVisibile { get { return false; } }

        /// <summary>
        /// The state bar starts collapsed; ForceStatebarNotVisibile above is a separate flag, false
        /// by default.
        /// </summary>
        public virtual SiEStatebarStates StatebarOnCreate { get { return SiEStatebarStates.Collapsed; } }

        public virtual bool IsNupsiAligning { get { return false; } }

        public virtual bool ShowBackLabelsAndNextLabels { get { return true; } }

        public virtual bool ShowConfigCloseTextLabelWhenNoOtherStepIsVisible { get { return false; } }

        public virtual bool ShowDisabledToolTips { get { return false; } }

        public virtual Boolean ShowTextOnlyOnActiveStepWhenOptionalsAreExpanded { get { return false; } }

        public virtual Boolean UseRegistryForAreOptionalsExpanded { get { return false; } }

        /// <summary>
        /// Returns false for every menu item function, so by default no proxy update is aborted; an
        /// override can abort updates for chosen functions.
        /// </summary>
        public virtual Boolean AbortItemProxyUpdate(SiEMenuItemFunction menuItemFunction) { return false; }

        public virtual SiEOptionalsExpanderType OptionalsExpanderType { get { return SiEOptionalsExpanderType.Bullets; } }

        public virtual bool ShowToolBarArrowOnlyWhenToolbar { get { return false; } }
    }
}
