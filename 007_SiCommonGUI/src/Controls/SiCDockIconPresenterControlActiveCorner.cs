/*
 * A dock icon presenter for the active corners. It applies a dedicated DockIcon style when that
 * resource is found. A click on an enabled icon activates the None active corner menu on the main
 * window's header bar.
 */
using SiCommonGUI.Region;
using System.Windows;

namespace SiCommonGUI.Controls
{
    public class SiCDockIconPresenterControlActiveCorner : SiCDockIconPresenterControl
    {
        public SiCDockIconPresenterControlActiveCorner()
        {
            var iconStyle = this.TryFindResource("SiRDockIconPresenterActiveCornerTemplate") as Style;
            if (iconStyle != null)
            {
                DockIcon.Style = iconStyle;
            }
        }

        protected override void OnIconClicked(object sender, RoutedEventArgs e)
        {
            SiCDockIconPresenterControlActiveCorner dockIconPresenter = sender as SiCDockIconPresenterControlActiveCorner;
            // A direct cast, so it throws if the main window is not a SiCCommonMainWindow.
            var mainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;
            var headerbar = mainWindow.HeaderBarCtrlInstance;

            if (headerbar != null && dockIconPresenter != null && dockIconPresenter.DockIcon.IsEnabled)
            {
                headerbar.ActivateMenu(Controls.CrystalLayer.SiCCrystalHeaderBar.SiEActiveCornerMenu.None);
            }
        }
    }
}
