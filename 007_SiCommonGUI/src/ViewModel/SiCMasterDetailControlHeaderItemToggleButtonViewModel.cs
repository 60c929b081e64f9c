/*
 * Header item shown as a toggle button, with a bindable command, content geometry and checked
 * state. Command and geometry default to null. IsChecked has no metadata, so it defaults to false,
 * the default for bool.
 */
namespace SiCommonGUI.ViewModel
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    using FenraNo.CustomControls;

    public class SiCMasterDetailControlHeaderItemToggleButtonViewModel : 
        SiCMasterDetailControlHeaderItemViewModel,
        SiIMasterDetailControlHeaderItemToggleButton
    {
        /// <summary>
        /// The field is named CommandnProperty but registers the name "Command", which is the name
        /// that bindings and the Command wrapper use.
        /// </summary>
        public static readonly DependencyProperty CommandnProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(SiCMasterDetailControlHeaderItemToggleButtonViewModel));
        [Browsable(false)]
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandnProperty); }
            set { SetValue(CommandnProperty, value); }
        }

        public static readonly DependencyProperty ContentGeometryProperty =
            DependencyProperty.Register("ContentGeometry", typeof(Geometry), typeof(SiCMasterDetailControlHeaderItemToggleButtonViewModel));
        [Browsable(false)]
        public Geometry ContentGeometry
        {
            get { return (Geometry)GetValue(ContentGeometryProperty); }
            set { SetValue(ContentGeometryProperty, value); }
        }

        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(SiCMasterDetailControlHeaderItemToggleButtonViewModel));
        /// <summary>
        /// Browsable(false) keeps these properties out of design-time grids, and all three stay
        /// bindable.
        /// </summary>
        [Browsable(false)]
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
    }
}
