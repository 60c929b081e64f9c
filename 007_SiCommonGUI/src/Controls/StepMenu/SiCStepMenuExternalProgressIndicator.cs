/*
 * Gives a template two routed commands, stop and skip heating. Each command becomes a
 * menu-selected message sent through the step menu manager. The MenuKey dependency property is
 * copied into each message. Command bindings are set up in the Loaded handler and handled again in
 * the Unloaded handler. Both commands can always execute.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelleVan.Consts;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.StepMenu
{
    public class SiCStepMenuExternalProgressIndicator : Control
    {
        static SiCStepMenuExternalProgressIndicator()
        {
            // The property is registered under the name MenuKey, not ItemKey, and XAML and
            // bindings refer to it by that registered name.
            ItemKeyProperty =
                DependencyProperty.Register("MenuKey", typeof(SiCMenuKey),
                typeof(SiCStepMenuExternalProgressIndicator), new FrameworkPropertyMetadata(null));

            // Overriding the default style key makes WPF take this control's template from the
            // theme style keyed by its own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStepMenuExternalProgressIndicator),
                new FrameworkPropertyMetadata(typeof(SiCStepMenuExternalProgressIndicator)));
        }
        public static readonly DependencyProperty ItemKeyProperty;

        /// <summary>
        /// These are instance fields, so each control creates its own command objects, and a
        /// template must reach them through the StopCommand and SkipHeatingCommand properties.
        /// </summary>
        private readonly RoutedUICommand _stopCommand = new RoutedUICommand("CloseCommand", "CloseCommand", typeof(SiCStepMenuExternalProgressIndicator));
        private readonly RoutedUICommand _skipHeatingCommand = new RoutedUICommand("SkipHeatingCommand", "SkipHeatingCommand", typeof(SiCStepMenuExternalProgressIndicator));

        public RoutedUICommand StopCommand
        {
            get { return _stopCommand; }
        }

        public RoutedUICommand SkipHeatingCommand
        {
            get { return _skipHeatingCommand; }
        }



        /// <summary>
        /// Gets or sets the menu key.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("MenuKey für Nachrichten an den Kern")]
        public SiCMenuKey MenuKey
        {
            get { return (SiCMenuKey)GetValue(ItemKeyProperty); }
            set { SetValue(ItemKeyProperty, value); }
        }

        public SiCStepMenuExternalProgressIndicator()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Handlers are attached only once the control is loaded, so before that the commands
            // find no binding on this control.
            CommandBindings.Add(new CommandBinding(StopCommand, DoStop, CanDoStop));
            CommandBindings.Add(new CommandBinding(SkipHeatingCommand, DoSkipHeating, CanDoSkipHeating));
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Remove(new CommandBinding(StopCommand, DoStop, CanDoStop));
            CommandBindings.Remove(new CommandBinding(SkipHeatingCommand, DoSkipHeating, CanDoSkipHeating));
        }

        private void CanDoStop(object sender, CanExecuteRoutedEventArgs e)
        {
            // There is no condition here that disables stop or skip heating.
            e.CanExecute = true;
        }

        private void CanDoSkipHeating(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DoStop(object sender, ExecutedRoutedEventArgs e)
        {
            SiSMessageWFAMenuSelectedData message = new SiSMessageWFAMenuSelectedData();

            // Stop is reported as function STEP_STOP with command LEAVE_FURTHER_MAIN_MENU, and the
            // message carries the MenuKey value read at the moment of execution.
            message.eMenuItemFunction = SiEMenuItemFunction.STEP_STOP;
            message.eMenuItemCommand = SiEMenuItemCommand.LEAVE_FURTHER_MAIN_MENU;
            message.menuKey = MenuKey;

            SiCStepMenuManager.Instance.Send(message);
        }

        private void DoSkipHeating(object sender, ExecutedRoutedEventArgs e)
        {
            SiSMessageWFAMenuSelectedData message = new SiSMessageWFAMenuSelectedData();

            // This is the same message as in DoStop except that the function is STEP_SKIP_HEATING.
            message.eMenuItemFunction = SiEMenuItemFunction.STEP_SKIP_HEATING;
            message.eMenuItemCommand = SiEMenuItemCommand.LEAVE_FURTHER_MAIN_MENU;
            message.menuKey = MenuKey;

            SiCStepMenuManager.Instance.Send(message);
        }
    }
}
