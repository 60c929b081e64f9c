using System.Windows.Controls;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Controls.CrystalLayer
{
    /// <summary>
    /// Tooltip of the patient and case grid: the patient as the header bar shows it.
    /// </summary>
    public class SiCCaseInfoToolTip : ToolTip
    {
        public SiCCaseInfoToolTip(SiSPatient patient)
        {
            Content = SiCPatientHelper.GetPatientInfoToDisplay(patient);
        }
    }
}
