namespace SiCommonGUI.Configuration {

  using System;

  using VelleVan;

  /// <summary> Factory, um die Producktkonfiguration zu bestimmen.
  /// </summary>
  public class SiCConfigurationFactory {

    /// <summary>
    /// Picks the product configuration from the running executable's file name. An unknown name
    /// falls back to the default configuration, so this never returns null.
    /// </summary>
    public static SiIConfiguration GetProductConfiguration() {

      SiIConfiguration Config;
      string ExePath = System.Windows.Forms.Application.ExecutablePath;
      // Keeps only the part after the last backslash, for example "C:\Apps\CerecSW4.exe" gives
      // "CerecSW4.exe". A path with no backslash is used whole.
      string ExeName = ExePath.Split('\\')[ExePath.Split('\\').Length - 1];
      // making this method work for build server debug applications...remove superfluous characters here
      ExeName = ExeName.ToUpper().Replace(".EXE", "").Replace("WIN10", "").Replace("SW4", "").Replace("SW", "");

      // Writes the normalised name to the console, so you can see which case was hit.
      Console.WriteLine(ExeName);

      // Cases compare against the upper-cased, stripped name, so every new label must be upper
      // case with no ".EXE".
      switch (ExeName) {
        case "CEREC":
          Config = new SiCConfigurationCerec();
          break;
        // at the moment no debug exe is available and therefore the configuration needs
        // to reflect, that some new exe names are to be handled
        case "CEREC CAM":
        case "CERECCAM":
          Config = new SiCConfigurationCerecPremiumStack();
          break;
        case "CEREC ORTHO":
          Config = new SiCConfigurationOrtho();
          break;
        case "CONNECT":
          Config = new SiCConfigurationCerecConnect();
          break;
        // at the moment no debug exe is available and therefore the configuration needs
        // to reflect, that some new exe names are to be handled
        case "INLAB CAM":
        case "INLABCAM":
          Config = new SiCConfigurationInLabStack();
          break;
        case "INLAB":
          Config = new SiCConfigurationInLab();
          break;
        // Any name not listed, including an empty one, gets the default configuration.
        default:
          Config = new SiCConfigurationDefault();
          break;
      }

      return Config;
    }
  }
}
