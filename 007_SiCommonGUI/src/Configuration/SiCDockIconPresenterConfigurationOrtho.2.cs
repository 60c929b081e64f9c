/*
 * Dock-icon settings for Ortho, forcing the icon to be clickable.
 */
namespace SiCommonGUI.Configuration {
  internal class SiCDockIconPresenterConfigurationOrtho : SiCDockIconPresenterConfigurationDefault {

    public override bool ForceIconToBeClickable { get { return true; } }

  }
}
