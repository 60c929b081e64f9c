/*
 * Default context-bar settings. The next-with-label list holds only t_logo2dEnd and is rebuilt on
 * every read, so a caller's changes are not seen by later reads.
 */
namespace SiCommonGUI.Configuration {

  using System.Collections.Generic;

  using VelleVan.Consts;

  public class SiCContextBarConfigurationDefault : SiIContextBarConfiguration {

    public virtual List<SiEMenuItemFunction> NextWithLabelMenuItemFunctions {
      get {
        List<SiEMenuItemFunction> Res = new List<SiEMenuItemFunction>();
        Res.Add(SiEMenuItemFunction.t_logo2dEnd);
        return Res;
      }
    }
  }
}
