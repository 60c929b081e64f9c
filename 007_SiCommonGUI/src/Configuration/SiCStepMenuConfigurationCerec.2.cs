/*
 * Overrides step menu settings. The expanded state of the optionals is read from the registry,
 * text and disabled tooltips show in set cases, and the optionals expander uses the minimized
 * button type.
 */
using FenraNo.ControlCustomization;
using FenraNo.StepMenu;

namespace SiCommonGUI.Configuration
{
	internal class SiCStepMenuConfigurationCerec : SiCStepMenuConfigurationDefault
	{
		#region Settings

		public override bool AllowLoadingOptionalsExpandStateFromRegistry => true;

		public override bool IsNupsiAligning => true;

		public override bool ShowConfigCloseTextLabelWhenNoOtherStepIsVisible => true;

		public override bool ShowDisabledToolTips => true;

		public override bool ShowTextOnlyOnActiveStepWhenOptionalsAreExpanded => true;

		public override bool UseRegistryForAreOptionalsExpanded => true;

		public override SiEOptionalsExpanderType OptionalsExpanderType => SiEOptionalsExpanderType.MinimizedButton;

		#endregion Settings
	}
}
