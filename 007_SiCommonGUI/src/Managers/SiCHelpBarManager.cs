/*
 * Keeps a side help bar in the adorner layer in step with help messages and user actions. Messages
 * raised by SiCHelpManager.HelpBarMessageArrived go into a command queue, and the queue's handler
 * adds, replaces or removes item view models whose texts come from resource strings. After each
 * add or replace message, the item whose stored "isOpen" flag reads true is selected and the bar
 * is shown. The bar is hidden when the step menu selection or the active subsystem changes, when
 * the 3D scene is clicked, on the close command, or when a toggle button for the selected item is
 * clicked. Several of these paths write the per-item "isOpen" flag to global configuration.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.ViewModel.Help;
using SiConfiguration;
using FenraNo;
using FenraNo.Base;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Automation;
using System.Resources;
using SiCommonGUI.Controls.StepMenu;
using NLogExt;
using SiCommonGUI.Controls.Help;
using FenraNo.Commands;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Lazily created singleton that owns one help bar control, its content view model and the
    /// active flag, and reports changes through PropertyChanged and HelpBarViewModelUpdated.
    /// </summary>
    public class SiCHelpBarManager : INotifyPropertyChanged
    {
        #region === data ===

        /// <summary>
        /// Handles help bar messages one at a time through OnHelpBarMessageQueue_ProcessCommand,
        /// which the constructor attaches before any message can be enqueued.
        /// </summary>
        private SiCCommandQueue<SiSMessageGUIHelpData> messageQueueHelpBarMsgData;

        /// <summary>
        /// Built in ActivateHelpBar the first time the bar is shown, and set back to null by a
        /// REMOVE message so the next activation builds a new control.
        /// </summary>
        private SiCHelpBarControl _helpBarView = null;
        private SiCHelpBarContentViewModel _helpBarViewModel = null;
        /// <summary>
        /// True from ActivateHelpBar until DeactivateHelpBar; the step, subsystem and scene
        /// handlers only hide the bar while it is set.
        /// </summary>
        private bool _isHelpBarActive = false;

        /// <summary>
        /// Can be used to inform detached manager about updates from this manager
        /// </summary>
        public event System.Action HelpBarViewModelUpdated;

        /// <summary>
        /// Notifies about finished restructuring of shown help bar
        /// </summary>
        protected virtual void OnHelpBarViewModelUpdated()
        {
            HelpBarViewModelUpdated?.Invoke();
        }

        public SiCHelpBarContentViewModel HelpBarViewModel
        {
            get { return _helpBarViewModel; }
            set
            {
                // Raises PropertyChanged on every assignment, including null and the same
                // instance, with no equality check.
                _helpBarViewModel = value;
                InvokePropertyChanged(new PropertyChangedEventArgs(nameof(HelpBarViewModel)));
            }
        }

        #endregion Member data

        #region === init ===

        private SiCHelpBarManager()
        {
            _isHelpBarActive = false;
            messageQueueHelpBarMsgData = new SiCCommandQueue<SiSMessageGUIHelpData>();
            // The queue calls this handler for each item taken off the queue, so message handling
            // happens there rather than in OnMessageArrived.
            messageQueueHelpBarMsgData.ProcessCommand += OnHelpBarMessageQueue_ProcessCommand;
        }

        /// <summary>
        /// Gets the constant instance of the manager.
        /// </summary>
        public static SiCHelpBarManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        /// <summary>
        /// Initiates the singleton instance.
        /// </summary>
        public static void InitInstance()
        {
            if (_instance == null)
            {
                // _instance is assigned before RegisterMessages runs. That call reaches
                // SiCHelpManager.Instance, and SiCHelpManager.InitInstance calls back into this
                // method, which then finds _instance set and does not build a second manager.
                _instance = new SiCHelpBarManager();
                _instance.RegisterMessages();
            }
        }

        private void RegisterMessages()
        {
            SiCHelpManager.Instance.HelpBarMessageArrived += OnMessageArrived;
            SiCStepMenuManager.Instance.SelectedStepMenuItemChanged += HandleStepChanged;

            // Watches ActiveSubsystemProperty on the SiCWFLevel1States singleton so any change of
            // the active subsystem calls HandleSubsystemChanged.
            DependencyPropertyDescriptor dependencyPropertyDescriptor =
                DependencyPropertyDescriptor.FromProperty(SiCWFLevel1States.ActiveSubsystemProperty, typeof(SiCWFLevel1States));

            dependencyPropertyDescriptor.AddValueChanged(SiCWFLevel1States.Instance, new EventHandler(HandleSubsystemChanged));
            // The 3D scene mouse handler can only be attached once the main window has loaded. If
            // there is no main window yet, or it is not a SiCCommonMainWindow, no scene click
            // handler is attached.
            if (Application.Current?.MainWindow != null && Application.Current.MainWindow is SiCCommonMainWindow)
            {
                ((SiCCommonMainWindow)Application.Current.MainWindow).Loaded += OnMainWindowLoaded;
            }

        }

        private void Unregister()
        {
            SiCHelpManager.Instance.HelpBarMessageArrived -= OnMessageArrived;
            SiCStepMenuManager.Instance.SelectedStepMenuItemChanged -= HandleStepChanged;
            DependencyPropertyDescriptor dependencyPropertyDescriptor =
                DependencyPropertyDescriptor.FromProperty(SiCWFLevel1States.ActiveSubsystemProperty, typeof(SiCWFLevel1States));
            // A new delegate for the same target and method compares equal to the one added, so
            // this removes the registration made in RegisterMessages.
            dependencyPropertyDescriptor.RemoveValueChanged(SiCWFLevel1States.Instance, new EventHandler(HandleSubsystemChanged));


            if (Application.Current?.MainWindow != null)
            {
                ((SiCCommonMainWindow)Application.Current.MainWindow).MainSceneInstance.MouseDown -= On3DSceneMouseDown;
            }
        }

        #endregion init

        #region === message processing ===
        /// <summary>
        /// Processes gui help messages. 
        /// </summary>
        /// <param name="data">The data which describes, which web pages to show in which mode</param>
        private void OnMessageArrived(SiSMessageGUIHelpData data)
        {
            // Only enqueues the message. The bar is changed when the queue hands the message to
            // OnHelpBarMessageQueue_ProcessCommand.
            messageQueueHelpBarMsgData.Enqueue(data);
        }

        private void OnHelpBarMessageQueue_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUIHelpData> args)
        {
            SiSMessageGUIHelpData data = args.Data;
            if (data != null)
            {
                // if add 
                if ((data.eMsgAction == SiEMessageAction.ADD) || (data.eMsgAction == SiEMessageAction.REPLACE))
                {
                    {
                        if (HelpBarViewModel == null)
                            HelpBarViewModel = new SiCHelpBarContentViewModel();

                        // ListUpdateStarted and ListUpdateCompleted wrap all three range updates,
                        // so the add, update and remove steps form a single batch on the view
                        // model.
                        HelpBarViewModel.ListUpdateStarted();
                        HelpBarViewModel.AddRange(LoadHelpBarContentFromResources(data.m_aHelpBarItemInfoList.Where(x => x.eMsgAction == SiEMessageAction.ADD).ToList()));
                        HelpBarViewModel.UpdateRange(LoadHelpBarContentFromResources(data.m_aHelpBarItemInfoList.Where(x => x.eMsgAction == SiEMessageAction.REPLACE).ToList()));
                        HelpBarViewModel.RemoveRange(LoadHelpBarContentFromResources(data.m_aHelpBarItemInfoList.Where(x => x.eMsgAction == SiEMessageAction.REMOVE).ToList()));
                        HelpBarViewModel.ListUpdateCompleted();
                        // Stops at the first item in source collection order whose stored "isOpen"
                        // flag reads true, then selects it. Because the flag is assigned inside
                        // the condition, the variable stays false if the loop ends without a
                        // break.
                        bool wasOpenedAtLastRun = false;
                        foreach (SiCHelpBarItemViewModel item in HelpBarViewModel.HelpItemsView.SourceCollection)
                        {
                            string id = item.ItemID;
                            if ((wasOpenedAtLastRun = SiCConfigurationManager.Instance.GetConfigBool(SiEConfigScope.GLOBAL, SiEConfigSection.TFCONFIG_STORE_SIDEPANEL_EXPAND_ITEMS, id, "isOpen", true)))
                            {
                                HelpBarViewModel.SetSelectionByID(id);
                                break;
                            }
                        }

                        // When no flag reads true, nothing is deactivated, so a bar that was
                        // already shown stays visible.
                        if (wasOpenedAtLastRun)
                        {
                            ActivateHelpBar();
                        }
                    }
                }
                // if reset -> remove all and collapse the pageview
                else if (data.eMsgAction == SiEMessageAction.REMOVE)
                {
                    // Deactivating first clears the selection and takes the control off the
                    // adorner layer while the view model still exists. After that the items are
                    // cleared and both references are dropped.
                    DeactivateHelpBar();
                    if (HelpBarViewModel != null)
                    {
                        HelpBarViewModel.ClearItems();
                        HelpBarViewModel = null;
                    }
                    _helpBarView = null;
                }

                // notify detached owner about updated view - maybe changed available items or collapsed-flag
                OnHelpBarViewModelUpdated();

            }
        }

        /// <summary>
        /// Turns message items into view models. Items without a valid ID are skipped. For an ID X,
        /// the caption is translated from "IDS_HelpBar_X_Caption" and the title from
        /// "IDS_HelpBar_X". A null isSelected counts as false.
        /// </summary>
        private List<SiCHelpBarItemViewModel> LoadHelpBarContentFromResources(List<SiSHelpBarItemInfo> itemList)
        {
            var result = new List<SiCHelpBarItemViewModel>();

            foreach (SiSHelpBarItemInfo itemDataFromAPI in itemList)
            {
                if (GenerateHelpBarItemID(itemDataFromAPI, out var itemID))
                {
                    SiCHelpBarItemViewModel data = new SiCHelpBarItemViewModel(itemID,
                                                                       itemCaption: SiCLanguageManager.TranslateString(string.Format(_helpBarItemCaptionResFormatString, itemID), ""),
                                                                       itemTitle: SiCLanguageManager.TranslateString(string.Format(_helpBarItemTextResFormatString, itemID), ""),
                                                                       itemIsSelectedByDefault: itemDataFromAPI.isSelected.HasValue ? itemDataFromAPI.isSelected.Value : false);

                    result.Add(data);
                }
            }

            return result;
        }

        /// <summary>
        /// Only the WORKFLOW_STEP_MENU_ITEM context produces an ID: the numeric m_nHelpInfoID must
        /// be a defined SiESidePanelItemType value, and the ID is that member's name. Every other
        /// context returns false with an empty ID.
        /// </summary>
        private bool GenerateHelpBarItemID(SiSHelpBarItemInfo info, out string sID)
        {
            sID = string.Empty;
            bool success = false;

            switch (info.m_eHelpItemContext)
            {
                case SiEHelpContext.WORKFLOW_STEP_MENU_ITEM:
                    success = Enum.IsDefined(typeof(SiESidePanelItemType), info.m_nHelpInfoID);
                    if (success)
                        sID = ((SiESidePanelItemType)info.m_nHelpInfoID).ToString();
                    else
                    {
                        sID = string.Empty;
                        success = false;
                    }

                    break;

                default:
                    sID = string.Empty;
                    success = false;
                    break;
            }

            return success;
        }

        #endregion message processing

        #region === logic part ===
        /// <summary>
        /// Both config writes use whatever item is selected when this is called. Callers set the
        /// selection first, so the later write to true is the one that remains, and that is the
        /// flag the restore loop reads.
        /// </summary>
        private void ActivateHelpBar()
        {
            if (_helpBarView == null)
            {
                _helpBarView = new SiCHelpBarControl();
                _helpBarView.SetValue(AutomationProperties.AutomationIdProperty, "SiCHelpBarView");
            }
            else
            {
                // save last selected item as collapsed
                var itemID = _helpBarViewModel.GetSelectedItemID();
                if (itemID != null)
                    SiCConfigurationManager.Instance.SetConfigBool(SiEConfigScope.GLOBAL, SiEConfigSection.TFCONFIG_STORE_SIDEPANEL_EXPAND_ITEMS, itemID, "isOpen", false);
            }

            // The Contains check keeps the control from being added to the adorner layer twice
            // when the bar is activated while already shown.
            if (!(SiCAdornerLayerItemsManager.Instance.Contains(_helpBarView)))
            {
                SiCAdornerLayerItemsManager.Instance.Add(_helpBarView);
            }
            _isHelpBarActive = true;

            // save as expanded
            string itemIDExpanded = _helpBarViewModel.GetSelectedItemID();
            SiCConfigurationManager.Instance.SetConfigBool(SiEConfigScope.GLOBAL, SiEConfigSection.TFCONFIG_STORE_SIDEPANEL_EXPAND_ITEMS, itemIDExpanded, "isOpen", true);
        }

        /// <summary>
        /// Clears the selection and notifies listeners, then removes the control from the adorner
        /// layer. Each step is skipped when its object is null.
        /// </summary>
        private void DeactivateHelpBar()
        {
            if (HelpBarViewModel != null)
            {
                HelpBarViewModel.RemoveSelection();

                OnHelpBarViewModelUpdated();
            }

            if ((_helpBarView != null) && (SiCAdornerLayerItemsManager.Instance.Contains(_helpBarView)))
            {
                SiCAdornerLayerItemsManager.Instance.Remove(_helpBarView);
            }
            _isHelpBarActive = false;
        }

        /// <summary>
        /// Hides the bar without writing a config flag, so the selected item keeps "isOpen" true
        /// and is restored by the next add or replace message.
        /// </summary>
        private void HandleStepChanged(object sender, EventArgs e)
        {
            if (_isHelpBarActive)
            {
                DeactivateHelpBar();
            }
        }

        private void HandleSubsystemChanged(object sender, EventArgs e)
        {
            if (_isHelpBarActive)
                DeactivateHelpBar();
        }

        /// <summary>
        /// Detaches itself after attaching the scene handler, so the handler is attached only once.
        /// </summary>
        private void OnMainWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current?.MainWindow != null)
            {
                ((SiCCommonMainWindow)Application.Current.MainWindow).MainSceneInstance.MouseDown += On3DSceneMouseDown;
                ((SiCCommonMainWindow)Application.Current.MainWindow).Loaded -= OnMainWindowLoaded;
            }
        }

        /// <summary>
        /// A click in the 3D scene records the selected item as closed before hiding the bar, so
        /// that item is not restored later.
        /// </summary>
        private void On3DSceneMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_isHelpBarActive)
            {
                // save as collapsed
                string itemIDCollapsed = _helpBarViewModel.GetSelectedItemID();
                if (itemIDCollapsed != null)
                    SiCConfigurationManager.Instance.SetConfigBool(SiEConfigScope.GLOBAL, SiEConfigSection.TFCONFIG_STORE_SIDEPANEL_EXPAND_ITEMS, itemIDCollapsed, "isOpen", false);

                DeactivateHelpBar();
            }
        }

        #endregion logic part

        /// <summary>
        /// Clicking the button of the selected item records it as closed and hides the bar.
        /// Clicking any other button selects that item and shows the bar. For example, with A
        /// selected, clicking A closes the bar, while clicking B shows B and leaves A's stored flag
        /// unchanged.
        /// </summary>
        public void HelpBarToggleButton_Click(object sender, RoutedEventArgs e)
        {
            var clickedButton = sender as SiCHelpBarButton;

            if ((clickedButton != null) && (HelpBarViewModel != null))
            {
                var itemID = HelpBarViewModel.GetSelectedItemID();
                if ((itemID != null) && (itemID.Equals(clickedButton.Identifier.ToString())))
                {
                    SiCConfigurationManager.Instance.SetConfigBool(SiEConfigScope.GLOBAL, SiEConfigSection.TFCONFIG_STORE_SIDEPANEL_EXPAND_ITEMS, itemID, "isOpen", false);

                    HelpBarViewModel.RemoveSelection();

                    DeactivateHelpBar();
                }
                else
                {
                    HelpBarViewModel.SetSelectionByID(clickedButton.Identifier.ToString());

                    ActivateHelpBar();
                }


                // DeactivateHelpBar also raises this event, so closing through the toggle notifies
                // listeners twice.
                OnHelpBarViewModelUpdated();

            }
        }

        private bool CanDoHelpBarCloseCommand(object parameter)
        {
            // Always returns true, so the close command is always enabled.
            return true;
        }

        private void DoHelpBarCloseCommand(object parameter)
        {
            // Records the selected item as closed before hiding the bar, the same way a scene
            // click does.
            var itemIDCollapsed = HelpBarViewModel.GetSelectedItemID();
            if (itemIDCollapsed != null)
                SiCConfigurationManager.Instance.SetConfigBool(SiEConfigScope.GLOBAL, SiEConfigSection.TFCONFIG_STORE_SIDEPANEL_EXPAND_ITEMS, itemIDCollapsed, "isOpen", false);

            DeactivateHelpBar();
        }
        #region === properties ===

        #region --- data members ---

        /// <summary>
        /// The command to close the help bar.
        /// </summary>
        private ICommand _closeHelpBarCommand = null;

        static private SiCHelpBarManager _instance;

        #endregion data members

        /// <summary>
        /// Gets the command to close the help bar.
        /// </summary>
        public ICommand HelpBarCloseCommand
        {
            get
            {
                if (_closeHelpBarCommand == null)
                {
                    // Created on first access and then reused, so every binding gets the same
                    // command instance.
                    _closeHelpBarCommand = new SiCRelayCommand(DoHelpBarCloseCommand, CanDoHelpBarCloseCommand);
                }
                return _closeHelpBarCommand;
            }
        }

        #endregion properties



        #region === attributes and members ===
        /// <summary>
        /// The item ID fills {0}, which gives the resource key for the item's title text; the key
        /// below adds "_Caption" for the caption.
        /// </summary>
        private static readonly string _helpBarItemTextResFormatString = @"IDS_HelpBar_{0}";
        private static readonly string _helpBarItemCaptionResFormatString = @"IDS_HelpBar_{0}_Caption";
        #endregion attributes and members

        #region === INotifyPropertyChanged handling ===

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so code outside the class can raise PropertyChanged on this manager.
        /// </summary>
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        #endregion INotifyPropertyChanged handling

    }
}
