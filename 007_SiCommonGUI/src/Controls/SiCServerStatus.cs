/*
 * Mirrors server status messages into bindable dependency properties on a single instance, whose
 * private constructor registers the message handler. A Create or Update message sets visibility
 * and enabled state when given, maps the status type to an icon add-on, and builds a new tooltip
 * view model. A Delete message clears the tooltip and add-on and hides the status. After every
 * message, whatever its action, OnServerStatusChanged is raised. IsServerConnected simply reports
 * IsVisible.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using VelleVan;
using VelleVan.Consts;
using VelleVan.Interfaces;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Localization;
using FenraNo.CustomControls;
using FenraNo.Manager;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Class for server status information
    /// </summary>
    public class SiCServerStatus : DependencyObject, SiIServerStatus
    {
        #region CTOR

        /// <summary>
        /// C'tor; initializes a new instance of the <see cref="SiCServerStatus"/> class.
        /// </summary>
        private SiCServerStatus()
        {
            // Because the constructor is private, this registration happens once, when the static
            // _instance field is initialized.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIServerStatus)).Register(ServerStatusMessageArrived);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Singleton instance.
        /// </summary>
        public static SiCServerStatus Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// ServerStatus Tooltip
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Tooltip für den Server Status. Üblicherweise handelt es sich hierbei um ein SiCServerStatusToolTipViewModel.")]
        public DependencyObject Tooltip
        {
            get { return (DependencyObject)GetValue(TooltipProperty); }
            set { SetValue(TooltipProperty, value); }
        }

        /// <summary>ServerStatus AddOn
        /// 
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Icon AddOn für den Server Status")]
        public SiEAddOn AddOn
        {
            get { return (SiEAddOn)GetValue(AddOnProperty); }
            set { SetValue(AddOnProperty, value); }
        }

        /// <summary>
        /// Sichtbarkeit des ServerStatus
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit des ServerStatus")]
        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// Enabled-Status des ServerStatus
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Enabled-Status des ServerStatus")]
        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        /// <summary>
        /// True while the core shows a server status, that is from its creation until its deletion.
        /// </summary>
        public bool IsServerConnected
        {
            // This is derived and not stored, so it becomes false on Delete. On Create or Update
            // it changes only when the message carries isVisible.
            get { return IsVisible; }
        }

        /// <summary>
        /// Raised after each server status message has been taken over.
        /// </summary>
        public event EventHandler OnServerStatusChanged;

        /// <summary>
        /// Returns the shared HubActivate routed command, so a bound control triggers hub
        /// activation through WPF command routing.
        /// </summary>
        public RoutedUICommand ServerStatusCommand
        {
            get
            {
                return SiCWFM1Tabs.HubActivate;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Empfangsroutine; die Message (SiSServerStatusInfo) wird entgegen genommen und in der Klasse weiterverarbeitet.
        /// </summary>
        /// <param name="data">Message.</param>
        private void ServerStatusMessageArrived(SiSServerStatusInfo data)
        {
            switch (data.eMsgAction)
            {
                case SiEMessageAction.Create:
                case SiEMessageAction.Update:
                    // These flags are nullable, and null keeps the previous value. For example, a
                    // first Create without isVisible leaves IsVisible at its default of false, so
                    // IsServerConnected stays false.
                    if (data.isVisible != null) { IsVisible = data.isVisible.Value; }
                    if (data.isEnabled != null) { IsEnabled = data.isEnabled.Value; }
                    // Each listed status type maps to one add-on; any other value, including ones
                    // added later to the enum, falls back to None.
                    switch (data.m_eServerStatusType)
                    {
                        case SiEServerStatusType.Working:
                            AddOn = SiEAddOn.Inprogress;
                            break;
                        case SiEServerStatusType.Required:
                            AddOn = SiEAddOn.UpdateRequested;
                            break;
                        case SiEServerStatusType.Recommended:
                            AddOn = SiEAddOn.UpdateRecommended;
                            break;
                        case SiEServerStatusType.Impossible:
                            AddOn = SiEAddOn.Impossible;
                            break;
                        case SiEServerStatusType.Scheduled:
                            AddOn = SiEAddOn.UpdateScheduled;
                            break;
                        case SiEServerStatusType.Finished:
                            AddOn = SiEAddOn.Finished;
                            break;
                        case SiEServerStatusType.Canceled:
                            AddOn = SiEAddOn.Canceled;
                            break;
                        case SiEServerStatusType.Checking:
                            AddOn = SiEAddOn.Checking;
                            break;
                        case SiEServerStatusType.UsbStick:
                            AddOn = SiEAddOn.UsbStick;
                            break;
                        default:
                            AddOn = SiEAddOn.None;
                            break;
                    }
                    // A fresh tooltip is built per message, after the switch, so it receives the
                    // add-on just mapped.
                    Tooltip = new SiCServerStatusToolTipViewModel(data, AddOn);
                    break;
                case SiEMessageAction.Delete:
                    // Delete leaves IsEnabled at its last value; only the tooltip, add-on and
                    // visibility are reset.
                    Tooltip = null;
                    AddOn = SiEAddOn.None;
                    IsVisible = false;
                    break;
                default:
                    break;
            }

            // Raised even for actions the switch ignores, so subscribers are notified once per
            // received message.
            OnServerStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Dependency-Properties

        /// <summary>
        /// The default is null, so no tooltip exists until the first Create or Update message.
        /// </summary>
        public static readonly DependencyProperty TooltipProperty = DependencyProperty.Register("Tooltip", typeof(DependencyObject), typeof(SiCServerStatus), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// The default is None, matching the value Delete restores.
        /// </summary>
        public static readonly DependencyProperty AddOnProperty = DependencyProperty.Register("AddOn", typeof(SiEAddOn), typeof(SiCServerStatus), new FrameworkPropertyMetadata(SiEAddOn.None));
        /// <summary>
        /// The default is false, so the status and IsServerConnected start hidden or disconnected
        /// until a message says otherwise.
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(SiCServerStatus), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// The default is true, unlike IsVisible, so a status shown without an isEnabled value
        /// starts enabled.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(SiCServerStatus), new FrameworkPropertyMetadata(true));

        #endregion

        #region Fields

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static readonly SiCServerStatus _instance = new SiCServerStatus();

        #endregion
    }
}
