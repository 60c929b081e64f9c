using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// SiCTimeHourButton control represents a clock time
    /// </summary>
    public class SiCTimeHourButton : Button
    {
        /// <summary>
        /// Identifies the SelectedProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty
            = DependencyProperty.Register("IsSelected", typeof(bool), typeof(SiCTimeHourButton),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gibt zurück oder setzt, ob das SiCTimeHourButton selektiert oder deselektiert werden sollte.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt, ob das SiCTimeHourButton selektiert oder deselektiert werden sollte.")]
        public bool IsSelected
        {
            // Defaults to false. SiCTimePicker sets this with SetCurrentValue and clears it on
            // every other button of the same grid, so at most one hour button and one quarter
            // button are selected.
            get { return (bool) GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
    }
}
