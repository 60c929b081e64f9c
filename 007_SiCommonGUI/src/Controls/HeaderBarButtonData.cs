/*
 * Holds bindable data for one header bar button as dependency properties: the icon, the text and
 * the subsystem the button stands for. A static class exposes component resource keys for the
 * header bar styles, and the active style key is read from configuration. All keys use the same
 * owner type and differ only by name.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using VelleVan.Consts;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Deriving from DependencyObject lets XAML bind and style these values directly.
    /// </summary>
    public class HeaderBarButtonData : DependencyObject
    {
        public BitmapImage ButtonIcon
        {
            get { return (BitmapImage)GetValue(ButtonIconProperty); }
            set { SetValue(ButtonIconProperty, value); }
        }

        /// <summary>
        /// The default is null, so a button shows no icon until one is assigned.
        /// </summary>
        public static readonly DependencyProperty ButtonIconProperty = DependencyProperty.Register("ButtonIcon", typeof(BitmapImage), typeof(HeaderBarButtonData), new FrameworkPropertyMetadata(null));

        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.Register("ButtonText", typeof(string), typeof(HeaderBarButtonData), new FrameworkPropertyMetadata(null));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt das Subsystem (also den Tab) an, der von diesem Button repräsentiert wird.")]
        public ESubsystemMap Subsystem
        {
            get { return (ESubsystemMap)GetValue(SubsystemProperty); }
            set { SetValue(SubsystemProperty, value); }
        }

        /// <summary>
        /// The default is Undefined until the button is assigned a subsystem.
        /// </summary>
        public static readonly DependencyProperty SubsystemProperty = DependencyProperty.Register("Subsystem", typeof(ESubsystemMap), typeof(HeaderBarButtonData), new FrameworkPropertyMetadata(ESubsystemMap.Undefined));
    }

    public class HeaderBarButtonStyleManager
    {
        public static System.Windows.ComponentResourceKey HeaderBarButtonStyle
        {
            get
            {
                // Evaluated on every read instead of being cached, so callers always get the key
                // the current configuration names.
                return SiCommonGUI.Managers.SiCConfigurationManager.Instance.Configuration.HeaderBarConfiguration.HeaderBarButtonStyle;
            }
        }

        /// <summary>
        /// Each key pairs typeof(Control) with a name, so a lookup succeeds only if a resource
        /// dictionary defines a style under that exact key.
        /// </summary>
        public static System.Windows.ComponentResourceKey CerecConnectHeaderBarStyle = new ComponentResourceKey(typeof(Control), "SiRCerecConnectHeaderBarStyle");
        public static System.Windows.ComponentResourceKey InLabStackHeaderBarStyle = new ComponentResourceKey(typeof(Control), "SiRInLabStackHeaderBarStyle");
        public static System.Windows.ComponentResourceKey CerecOrthoHeaderBarStyle = new ComponentResourceKey(typeof(Control), "SiRCerecOrthoHeaderBarStyle");
        public static System.Windows.ComponentResourceKey CerecHeaderBarStyle = new ComponentResourceKey(typeof(Control), "SiRCerecHeaderBarStyle");
        public static System.Windows.ComponentResourceKey CommonHeaderBarStyle = new ComponentResourceKey(typeof(Control), "SiRCommonHeaderBarStyle");
        public static System.Windows.ComponentResourceKey PrepCheckHeaderBarStyle = new ComponentResourceKey(typeof(Control), "SiRPrepCheckHeaderBarStyle");
    }
}
