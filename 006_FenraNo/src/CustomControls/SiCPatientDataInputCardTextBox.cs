using System.Windows;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a text box of the patient data input card.
    /// </summary>
    public class SiCPatientDataInputCardTextBox : SiCTextBox
    {
        static SiCPatientDataInputCardTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCPatientDataInputCardTextBox), new FrameworkPropertyMetadata(typeof(SiCPatientDataInputCardTextBox)));
        }
    }
}
