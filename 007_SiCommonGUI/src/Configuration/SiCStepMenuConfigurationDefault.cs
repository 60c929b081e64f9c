/*
 * Default step-menu settings, given as fixed virtual values that derived configurations override
 * one by one. By default the registry isn't used for the optionals' expand state, optionals may
 * collapse, and the statebar starts fully shown.
 */
using VelleVan.Consts;
using FenraNo.StepMenu;

namespace SiCommonGUI.Configuration {
    /// <summary>
    /// This default implementation 'knows' what is supported in this project. 
    /// </summary>
    public class SiCStepMenuConfigurationDefault : SiIStepMenuConfiguration {
        public virtual bool                 AllowNarrowStates                       { get => false; }
        public virtual bool                 CanOptionalsCollapse                    { get => true;  }
        /// <summary>
        /// Both registry switches, this one and UseRegistryForAreOptionalsExpanded, default to
        /// false.
        /// </summary>
        public virtual bool                 AllowLoadingOptionalsExpandStateFromRegistry { get => false; }
        public virtual bool                 DelayMessageToCore                      { get => false; } 
        public virtual bool                 ForceStatebarNotVisibile                { get => false; } 
        /// <summary>
        /// ShowFull is the statebar state on create, and ForceStatebarNotVisibile stays false.
        /// </summary>
        public virtual SiEStatebarStates    StatebarOnCreate                        { get => SiEStatebarStates.ShowFull; } 
        public virtual bool                 IsNupsiAligning                         { get => false; }
        public virtual bool                 ShowBackLabelsAndNextLabels             { get => true;  }
        public virtual bool                 ShowConfigCloseTextLabelWhenNoOtherStepIsVisible { get => false; }
        public virtual bool                 ShowDisabledToolTips                    { get => false; }
        public virtual bool                 ShowTextOnlyOnActiveStepWhenOptionalsAreExpanded { get => false; }
        public virtual bool                 UseRegistryForAreOptionalsExpanded      { get => false; }
        
        /// <summary>
        /// Ignores menuItemFunction and returns false for every function; override it to abort
        /// proxy updates for chosen functions.
        /// </summary>
        public virtual bool                 AbortItemProxyUpdate(SiEMenuItemFunction menuItemFunction) => false;


        /// <summary>
        /// Standard is the default expander type for optionals.
        /// </summary>
        public virtual SiEOptionalsExpanderType OptionalsExpanderType             { get => SiEOptionalsExpanderType.Standard; 
        }

        public virtual bool ShowToolBarArrowOnlyWhenToolbar { get => false; }

        public virtual bool AdjustStepsForSmallResolution { get => false; }
    }
}
