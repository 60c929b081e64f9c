/*
 * Control that offers a stop command for a running step, tagged with a menu key. The command is
 * bound while the control is loaded; executing it sends a menu selection message with the stop
 * function, the reset command and MenuKey to the step menu manager. CanDoStop always allows
 * stopping.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelleVan.Consts;
using FenraNo.StepMenu;

// ReSharper disable once CheckNamespace
namespace SiCommonGUI.Controls.StepMenu
{
    public class SiCStepMenuExternalProgressIndicator : Control
    {
        #region dependency properties

        /// <summary>
        /// Registered under the name MenuKey, which the MenuKey property reads and writes; the
        /// default is null.
        /// </summary>
        public static readonly DependencyProperty ItemKeyProperty = DependencyProperty.Register(nameof(MenuKey), typeof(SiCMenuKey), typeof(SiCStepMenuExternalProgressIndicator), new FrameworkPropertyMetadata(null));

        #endregion

        #region properties

        public RoutedUICommand StopCommand => _stopCommand;

        /// <summary>
        /// Gets or sets the key used to identify an item.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("MenuKey für Nachrichten an den Kern")]
        public SiCMenuKey MenuKey
        {
            get { return (SiCMenuKey)GetValue(ItemKeyProperty); }
            set { SetValue(ItemKeyProperty, value); }
        }

        #endregion

        #region instance members

        /// <summary>
        /// Created per instance, so each indicator has its own command; templates reach it through
        /// StopCommand.
        /// </summary>
        private readonly RoutedUICommand _stopCommand = new RoutedUICommand("CloseCommand", "CloseCommand", typeof(SiCStepMenuExternalProgressIndicator));

        #endregion

        #region ctor

        static SiCStepMenuExternalProgressIndicator()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStepMenuExternalProgressIndicator), new FrameworkPropertyMetadata(typeof(SiCStepMenuExternalProgressIndicator)));
        }

        public SiCStepMenuExternalProgressIndicator()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #endregion

        #region event handlers

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The binding is added again on every Loaded event.
            this.CommandBindings.Add(new CommandBinding(StopCommand, DoStop, CanDoStop));
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Remove(new CommandBinding(StopCommand, DoStop, CanDoStop));
        }

        #endregion

        #region command handlers

        private void CanDoStop(object sender, CanExecuteRoutedEventArgs e)
        {
            // No condition is checked, so the stop command is enabled whenever the binding is in
            // place.
            e.CanExecute = true;
        }

        private void DoStop(object sender, ExecutedRoutedEventArgs e)
        {
            var menuSelectedData = new SiSMessageWFAMenuSelectedData();

            menuSelectedData.eMenuItemFunction = SiEMenuItemFunction.SIC_MENUFUNCTION_STOP;
            menuSelectedData.eMenuItemCommand  = SiEMenuItemCommand.SIC_MENU_RESET;

            // MenuKey is read at execution time, so the current value is sent; it is null if never
            // set.
            menuSelectedData.menuKey           = MenuKey;

            SiCStepMenuManager.Instance.Send(menuSelectedData);
        }

        #endregion
    }
}
