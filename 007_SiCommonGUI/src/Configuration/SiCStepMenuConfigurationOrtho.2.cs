/*
 * Step-menu settings for Ortho that allow narrow states, the close label and toolbar-only arrows.
 */
namespace SiCommonGUI.Configuration {
  using System.Windows;

  using SiCommonGUI.Commands.WorkflowMessage.Level1;

  using WPFLocalizeExtension.Engine;

  internal class SiCStepMenuConfigurationOrtho : SiCStepMenuConfigurationDefault {

    public override bool AllowNarrowStates {
      get { return true; }
    }

    public override bool ShowConfigCloseTextLabelWhenNoOtherStepIsVisible {
      get { return true; }
    }

    public override bool ShowToolBarArrowOnlyWhenToolbar {
      get { return true; }
    }

    /// <summary>
    /// Evaluated on each read from the primary screen width in WPF device-independent units: 1280
    /// gives true and 1366 gives false.
    /// </summary>
    public override bool AdjustStepsForSmallResolution => SystemParameters.PrimaryScreenWidth <= 1280;
  }
}
