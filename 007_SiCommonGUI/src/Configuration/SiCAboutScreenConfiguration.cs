/*
 * Interface and default for about-screen settings: a link target, its label, and two flags for
 * adding version details. The default supplies a fixed link and label and turns both flags off;
 * all members are virtual.
 */
namespace SiCommonGUI.Configuration {
  public interface SiIAboutScreenConfiguration {
    string HyperLinkUri { get; }

    bool AddVersionNumberToUri { get; }

    string HyperLinkLabel { get; }

    bool AddVersionRevisionToExtendedInformation { get; }
  }

  public class SiCAboutScreenConfigurationDefault : SiIAboutScreenConfiguration {

    public virtual string HyperLinkUri { get { return "http://www.vendor-site.example"; } }

    public virtual bool AddVersionNumberToUri { get { return false; } }

    public virtual string HyperLinkLabel { get { return "www.vendor-site.example"; } }

    public virtual bool AddVersionRevisionToExtendedInformation { get { return false; } }
  }
}
