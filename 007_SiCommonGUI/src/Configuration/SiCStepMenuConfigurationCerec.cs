/*
 * Turns on CEREC step menu behaviour over the defaults: optional steps use a hyperlink expander
 * whose expand state may use the registry, together with aligning, label and disabled-tooltip
 * flags.
 */
using FenraNo.StepMenu;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configuration class for cerec.
    /// </summary>
    internal class SiCStepMenuConfigurationCerec : SiCStepMenuConfigurationDefault
    {
        ///<inheritdoc/>
        public override bool AllowLoadingOptionalsExpandStateFromRegistry
        {
            // Constant true; loading the expand state from the registry and using the registry are
            // separate settings, and both are on here.
            get { return true; }
        }

        /// <inheritdoc/>
        public override bool IsNupsiAligning => true;

        ///<inheritdoc/>
        public override bool UseRegistryForAreOptionalsExpanded
        {
            get { return true; }
        }

        ///<inheritdoc/>
        public override SiEOptionalsExpanderType OptionalsExpanderType => SiEOptionalsExpanderType.Hyperlink;

        ///<inheritdoc/>
        public override bool ShowTextOnlyOnActiveStepWhenOptionalsAreExpanded
        {
            get { return true; }
        }

        ///<inheritdoc/>
        public override bool ShowConfigCloseTextLabelWhenNoOtherStepIsVisible => true;

        ///<inheritdoc/>
        public override bool ShowDisabledToolTips => true;
    }
}
