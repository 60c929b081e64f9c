/*
 * InLab patient-data settings: hides the date selector and the whole selection bar, turns off
 * starting with upper case, and shows mandatory-field indicators.
 */
namespace SiCommonGUI.Configuration {

  internal class SiCPatientDataConfigurationInLab : SiCPatientDataConfigurationDefault {

    public override bool IsDateSelectorVisible { get { return false; } }

    public override bool StartWithUpperCase { get { return false; } }

    public override bool ShowMandatoryIndicators { get { return true; } }

    public override bool ShowWholeSelectionBar { get { return false; } }

  }
}
