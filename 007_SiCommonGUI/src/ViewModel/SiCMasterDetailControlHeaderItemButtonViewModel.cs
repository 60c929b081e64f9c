/*
 * Header item shown as a button. It exposes a bindable command and a content geometry as
 * dependency properties. Both default to null because they are registered without metadata.
 */
namespace SiCommonGUI.ViewModel
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    using FenraNo.CustomControls;

    public class SiCMasterDetailControlHeaderItemButtonViewModel : 
        SiCMasterDetailControlHeaderItemViewModel,
        SiIMasterDetailControlHeaderItemButton
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(SiCMasterDetailControlHeaderItemButtonViewModel));
        /// <summary>
        /// Browsable(false) hides the property from design-time property grids, while leaving it
        /// bindable.
        /// </summary>
        [Browsable(false)]
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty ContentGeometryProperty =
            DependencyProperty.Register("ContentGeometry", typeof(Geometry), typeof(SiCMasterDetailControlHeaderItemButtonViewModel));
        [Browsable(false)]
        public Geometry ContentGeometry
        {
            get { return (Geometry)GetValue(ContentGeometryProperty); }
            set { SetValue(ContentGeometryProperty, value); }
        }
    }
}
