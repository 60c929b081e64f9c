using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FenraNo;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Button with border, background and logo. 
    /// </summary>
    /// <remarks>
    /// Logo changes dynamically with available width.
    /// </remarks>
    public class SiCDynamicLogoButton : Button
    {
        #region Dependency-Properties

        public static readonly DependencyProperty LogoThresholdProperty;
        public static readonly DependencyProperty LogoImageSourceProperty;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets LogoThreshold
        /// </summary>
        /// <remarks>
        /// If available width is greater or equal to this threshold then display logo 2. Otherwise display logo 1.
        /// </remarks>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("LogoThreshold")]
        public double LogoThreshold
        {
            get { return (double)GetValue(LogoThresholdProperty); }
            set { SetValue(LogoThresholdProperty, value); }
        }

        /// <summary>
        /// LogoImageSource
        /// </summary>
        /// <remarks>
        /// Path to custom logo. If not set, use default logo. If default logo is not available then show nothing.
        /// </remarks>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("LogoImageSource")]
        public ImageSource LogoImageSource
        {
            get { return (ImageSource)GetValue(LogoImageSourceProperty); }
            set { SetValue(LogoImageSourceProperty, value); }
        }

        #endregion

        #region CTOR

        static SiCDynamicLogoButton()
        {
            // Registered in the static constructor, so both properties exist before the default
            // style key is overridden below.
            LogoThresholdProperty = DependencyProperty.Register("LogoThreshold", typeof(double), typeof(SiCDynamicLogoButton), new FrameworkPropertyMetadata(0.0));
            LogoImageSourceProperty = DependencyProperty.Register("LogoImageSource", typeof(ImageSource), typeof(SiCDynamicLogoButton), new FrameworkPropertyMetadata(null));

            // Points WPF at the implicit style keyed by this type instead of the plain Button
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDynamicLogoButton), new FrameworkPropertyMetadata(typeof(SiCDynamicLogoButton)));
        }

        /// <summary>
        /// C'tor
        /// </summary>
        /// <remarks>
        /// Set the default logo.
        /// </remarks>
        public SiCDynamicLogoButton()
        {
            ImageSource logoImageSource;
            // Tries the theme-specific key first, "ApplicationLogo_" followed by the current
            // control style, then plain "ApplicationLogo". If neither exists, both properties keep
            // their defaults: null and 0.
            string imageRessourceString = string.Format("{0}_{1}", "ApplicationLogo", SiCThemeSettings.CurrentControlStyle);
            logoImageSource = System.Windows.Application.Current.TryFindResource(imageRessourceString) as ImageSource;
            if (logoImageSource == null)
            {
                logoImageSource = System.Windows.Application.Current.TryFindResource("ApplicationLogo") as ImageSource;
            }
            if (logoImageSource != null)
            {
                // SetCurrentValue changes the value without replacing a binding or style setter,
                // and a local value set later still overrides it.
                SetCurrentValue(LogoImageSourceProperty, logoImageSource);
                // The threshold is the logo width capped at 165. A logo 200 wide gives 165; a logo
                // 120 wide gives 120.
                SetCurrentValue(LogoThresholdProperty, Math.Min(logoImageSource.Width, 165));
            }
        }

        #endregion

    }
}
