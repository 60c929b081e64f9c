/*
 * InLab system-menu settings, stating that a system menu exists.
 */
namespace SiCommonGUI.Configuration {

  internal class SiCSystemMenuConfigurationInLab : SiCSystemMenuConfigurationDefault {

    public override bool HasSystemMenu { get { return true; } }
  }
}
