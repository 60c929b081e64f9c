using System.Windows;
using FenraNo.CustomControls;
using System.ComponentModel;
using System.Windows.Controls;


namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Specialies the SiCSlider for CEREC by brining the option to add a description for the axis with a textbox to enter a precise value.
    /// </summary>
    public class SiCSliderWithTextBox : SiCSlider
    {
        /// <summary>
        /// Dependency property for displaying a description of the axis.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description",
                                        typeof(string),
                                        typeof(SiCSliderWithTextBox),
                                        new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the description for the axis displayed besides the slider.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibung der Achse")]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        #region Constructors

        /// <summary>
        /// Static ctor.
        /// </summary>
        static SiCSliderWithTextBox()
        {
            // Without this override the control would keep using the SiCSlider style and the
            // description would never be shown.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSliderWithTextBox),
                                                    new FrameworkPropertyMetadata(
                                                    typeof(SiCSliderWithTextBox)));
        }

        /// <summary>
        /// Contructor
         /// </summary>
        public SiCSliderWithTextBox()
        {
        }
        #endregion

    }
}
