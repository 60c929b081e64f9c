/*
 * Supplies the background gradient image for the color scheme active when XAML evaluates this
 * markup extension, returning a new BitmapImage loaded from a pack URI into this assembly's
 * resources.
 */
using System;
using System.Windows.Markup;

using FenraNo;
using System.Windows.Media.Imaging;

namespace SiCommonGUI.Resources.ColorSchemes
{
    public class SiCColorSchemeBackgroundImageSelector : MarkupExtension
    {
        /// <summary>
        /// Each scheme has its own folder holding an image with the same file name; only the folder
        /// differs.
        /// </summary>
        private const string _darkBackgroundImage    = @"pack://application:,,,/SiCommonGUI;component/Resources/ColorSchemes/Dark/Images/SiRBackgroundGradient.png";
        private const string _mintBackgroundImage    = @"pack://application:,,,/SiCommonGUI;component/Resources/ColorSchemes/Mint/Images/SiRBackgroundGradient.png";
        private const string _defaultBackgroundImage = @"pack://application:,,,/SiCommonGUI;component/Resources/ColorSchemes/Default/Images/SiRBackgroundGradient.png";

        /// <summary>
        /// Constructor
        /// </summary>
        public SiCColorSchemeBackgroundImageSelector() : base()
        {
        }

        /// <summary>
        /// Returns an object that is provided by the implementing class.
        /// </summary>
        /// <param name="serviceProvider">A class providing services for the markup extension</param>
        /// <returns>A provided object</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            BitmapImage result;

            // The scheme is read on each ProvideValue call, so the image matches the scheme
            // current when the XAML is loaded.
            switch (SiCControlsColorSchemeSelector.CurrentColorScheme)
            {
                case SiCControlsColorSchemeSelector.EColorSchemes.Dark:
                    result = new BitmapImage(new Uri(_darkBackgroundImage));
                    break;

                case SiCControlsColorSchemeSelector.EColorSchemes.Mint:
                    result = new BitmapImage(new Uri(_mintBackgroundImage));
                    break;

                case SiCControlsColorSchemeSelector.EColorSchemes.Default:
                // Any scheme value without its own case falls back to the default image.
                default:
                    result = new BitmapImage(new Uri(_defaultBackgroundImage));
                    break;
            }

            return result;
        }                
    }
}
