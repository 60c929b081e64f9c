/*
 * A user control whose code-behind only defines the bool dependency property IsProgressShown,
 * false by default, and loads its markup in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Interaction logic for SiCLockLoopControl.xaml
    /// </summary>
    public partial class SiCLockLoopControl : UserControl
    {
        /// <summary>
        /// No change callback is registered, so setting the value only stores it; anything that
        /// should react has to bind to it.
        /// </summary>
        public static readonly DependencyProperty IsProgressShownProperty =
            DependencyProperty.Register(nameof(IsProgressShown), typeof(bool), typeof(SiCLockLoopControl),
                new FrameworkPropertyMetadata(false));
        
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description(
            "Gibt zurück oder setzt einen Wert, der festlegt, ob ein ProgressIndicator angezeigt werden soll oder nicht. ")]
        public bool IsProgressShown
        {
            // The wrapper holds no extra logic, so bindings that set the property directly behave
            // the same as this setter.
            get { return (bool)GetValue(IsProgressShownProperty); }
            set { SetValue(IsProgressShownProperty, value); }
        }
        
        public SiCLockLoopControl()
        {
            InitializeComponent();
        }
    }
}
