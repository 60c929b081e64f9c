/*
 * InLab step-menu settings: optional items cannot collapse, the state bar is forced hidden, and
 * back and next labels are turned off.
 */
namespace SiCommonGUI.Configuration {

  using VelleVan.Consts;

  internal class SiCStepMenuConfigurationInLab : SiCStepMenuConfigurationDefault {

    public override bool CanOptionalsCollapse { get { return false; } }

    public override bool ForceStatebarNotVisibile { get { return true; } }

    public override bool ShowBackLabelsAndNextLabels { get { return false; } }


    /// <summary>
    /// Returns true only for t_messageEnd and t_messageEndWoErrorContinue, and false for every
    /// other function.
    /// </summary>
    public override bool AbortItemProxyUpdate(SiEMenuItemFunction menuItemFunction) {
      return menuItemFunction.Equals(SiEMenuItemFunction.t_messageEnd) ||
             menuItemFunction.Equals(SiEMenuItemFunction.t_messageEndWoErrorContinue);
    }
  }
}
