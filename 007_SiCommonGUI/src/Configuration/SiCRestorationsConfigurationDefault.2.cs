/*
 * Default restorations settings: ShowMillingProgessOnParentResotration is false unless a subclass
 * overrides it.
 */
namespace SiCommonGUI.Configuration {
  public class SiCRestorationsConfigurationDefault : SiIRestorationsConfiguration {
    public virtual bool ShowMillingProgessOnParentResotration => false;
  }
}
