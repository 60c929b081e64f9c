using System;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Interaction logic for SiCStatusBarControl.xaml
    /// </summary>
    public partial class SiCStatusBarControl : UserControl
    {
        /// <summary>
        /// String property with default "". AffectsParentArrange triggers a re-arrange of the
        /// parent whenever the text changes.
        /// </summary>
        public static readonly DependencyProperty StatusTextProperty;
        public static FrameworkPropertyMetadata StatusTextFpm;

        static SiCStatusBarControl()
        {
         
            // Metadata created for the Dependency Property.
            StatusTextFpm = new FrameworkPropertyMetadata("",
                (FrameworkPropertyMetadataOptions.AffectsParentArrange),
                // Property changed callback.                           
                new PropertyChangedCallback(StatusTextPropertyChanged),
                // Coerce value callback.                             
                null,
                // Animation prohibited.                   
                true,
                // Default UpdateSourceTrigger value.                       
                System.Windows.Data.UpdateSourceTrigger.PropertyChanged);

            // Register the Dependency Property.
            StatusTextProperty =
                DependencyProperty.Register("StatusText",
                    typeof(String), typeof(SiCStatusBarControl),
                    StatusTextFpm);
        }

        #region StatusText
        /// <summary>
        /// Gets or sets the StatusText property. This dependency property 
        /// indicates StatusText.
        /// </summary>
        [System.ComponentModel.Category("Status"), System.ComponentModel.Description("Text")]
        public String StatusText
        {
            get { return (String)GetValue(StatusTextProperty); }
            set { SetValue(StatusTextProperty, value); }
        }
        #endregion

        #region StatusTextPropertyChanged
        /// <summary>
        /// Handles changes to the StatusText property.
        /// </summary>
        private static void StatusTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
        }
        #endregion

        public SiCStatusBarControl()
        {
            this.InitializeComponent();
        }
    }
}
