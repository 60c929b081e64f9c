/*
 * Decides whether the dock bar is shown as the AND of two flags: a per-tab flag computed from the
 * visible subsystem, product and live view, and a flag set by dock bar messages. Messages from the
 * API message manager are passed to the base command queue through Enqueue and applied later in
 * OnProcessCommand. Each flag change raises PropertyChanged for the flag and for IsDockbarVisible,
 * plus the static IsDockbarVisibleChanged event. The shared instance is created and registered on
 * first access.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Helpers;
using FenraNo;
using FenraNo.Commands;
using FenraNo.Base;
using Vector = System.Windows.Vector;

namespace SiCommonGUI.Managers
{
    [SiCLuaAutoRegister("cadcam.gui.dockbar")]
    public class SiCDockbarManager : FenraNo.Base.SiCCommandQueue<SiSMessageGUIDockbarMenuData>, INotifyPropertyChanged
    {
        private static SiCDockbarManager _instance;

        private bool _isDockbarVisibleInCurrentTab = true;
        public bool IsDockbarVisibleInCurrentTab
        {
            get
            {
                return _isDockbarVisibleInCurrentTab;
            }
            // No equality check, so every assignment notifies even when the value is unchanged,
            // unlike IsDockbarSetAsVisible.
            private set
            {
                _isDockbarVisibleInCurrentTab = value;
                OnPropertyChanged("IsDockbarVisible");
                OnPropertyChanged("IsDockbarVisibleInCurrentTab");
                IsDockbarVisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        private bool _isDockbarSetAsVisible = true;
        public bool IsDockbarSetAsVisible
        {
            get
            {
                return _isDockbarSetAsVisible;
            }
            private set
            {
                if (_isDockbarSetAsVisible != value)
                {
                    _isDockbarSetAsVisible = value;
                    OnPropertyChanged("IsDockbarVisible");
                    OnPropertyChanged("IsDockbarSetAsVisible");
                    IsDockbarVisibleChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Static, so subscribers do not need the instance; it is raised with the instance as
        /// sender.
        /// </summary>
        public static event EventHandler IsDockbarVisibleChanged;

        /// <summary>
        /// True if the Dockbar should be visible in the UI
        /// </summary>
        public bool IsDockbarVisible
        {
            get { return IsDockbarVisibleInCurrentTab && IsDockbarSetAsVisible; }
        }

        public static SiCDockbarManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        internal static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCDockbarManager();
                // Both flags already default to true; this first assignment still raises the
                // static event because the per-tab setter always notifies, while the next line
                // notifies nothing since its value is unchanged.
                _instance.IsDockbarVisibleInCurrentTab = true;
                _instance.IsDockbarSetAsVisible = true;
                _instance.Register();
            }
        }

        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIDockbarMenu)).Register(new SiCAPIMessageHandler<SiSMessageGUIDockbarMenuData>.MsgDelegate(Enqueue));
        }
        
        private void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIDockbarMenu)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIDockbarMenuData>.MsgDelegate(Enqueue));
        }

        protected override void OnProcessCommand(SiCHandledEventArgs<SiSMessageGUIDockbarMenuData> args)
        {
            var cmd = args.Data;

            // A null message or a message without an active flag leaves the visibility unchanged.
            if (cmd != null && cmd.m_tsIsDockbarActive != null)
            {
                IsDockbarSetAsVisible = cmd.m_tsIsDockbarActive.Value;
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public void SetDockbarVisiblityInCurrentTab()
        {
            // Example: Start subsystem visible, product ECTS and live mode shown gives true, so
            // the dock bar is hidden in this tab; any other subsystem or product shows it.
            bool isLiveViewInStartSubsystem = (SiCWFLevel1States.Instance.VisibleSubsystem == ESubsystemMap.ESubsystemStart)
                && ((SiCApplicationInformationManager.Instance.Product == EProduct.ECTS)
                    || (SiCApplicationInformationManager.Instance.Product == EProduct.ECTDS))
                && (SiCScanLiveViewManager.Instance.ShowLiveModeAndObjectList);

            IsDockbarVisibleInCurrentTab = !isLiveViewInStartSubsystem;
        }
    }
}
