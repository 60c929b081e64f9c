/*
 * Keeps a help bar in step with incoming help messages. SiCHelpManager forwards the messages, and
 * they are queued and handled one at a time. Each message builds, updates or drops a content view
 * model whose items get translated captions and texts. ActivateHelpBar and DeactivateHelpBar show
 * or hide a control in the adorner layer, and they share _isHelpBarActive, _helpBarView and the
 * view model. The toggle buttons, the close command, 3D scene clicks and step and subsystem
 * changes all route through these two methods. A per-item "isOpen" user setting records whether
 * the bar was left open on that item, so a later message can reopen it. Registration casts
 * Application.Current.MainWindow to SiCCommonMainWindow and uses it, so InitInstance has to run
 * once that window exists.
 */
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Controls;
using SiCommonGUI.Controls.Help;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.ViewModel.Help;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Singleton that raises PropertyChanged for HelpBarViewModel and HelpBarViewModelUpdated after
    /// changes, so bound views and listeners can refresh.
    /// </summary>
    public class SiCHelpBarManager : INotifyPropertyChanged
    {
        #region private

        /// <summary>
        /// Resource keys are built by inserting an item ID, so an ID Foo gives text key
        /// IDS_HelpBar_Foo and caption key IDS_HelpBar_Foo_Caption.
        /// </summary>
        private static readonly string _helpBarItemTextResFormatString = "IDS_HelpBar_{0}";
        private static readonly string _helpBarItemCaptionResFormatString = "IDS_HelpBar_{0}_Caption";

        // Message Queue zum Abarbeiten einzelner Messages zum HelpBar.
        private SiCCommandQueue<SiSMessageGUIHelpData> messageQueueHelpBarMsgData;

        // Referenz auf das zu verwaltende HelpBarView-Control
        private SiCHelpBarControl _helpBarView;

        // Referenz auf das zu verwaltende ViewModel vom HelpBarView-Control
        private SiCHelpBarContentViewModel _helpBarViewModel;

        // Bool, dass angibt ob das HelpBar-Element aktuell angezeigt wird oder nicht
        private bool _isHelpBarActive;

        // Command-Referenz für Command zum Schließen der aktiven HelpBar.
        private ICommand _closeHelpBarCommand;

        #endregion private

        #region constructor

        /// <summary>
        /// The queue handler is hooked up here, before RegisterMessages runs in InitInstance, so
        /// the queue already has its handler when the first message can arrive.
        /// </summary>
        private SiCHelpBarManager()
        {
            _isHelpBarActive = false;

            messageQueueHelpBarMsgData = new SiCCommandQueue<SiSMessageGUIHelpData>();
            messageQueueHelpBarMsgData.ProcessCommand += OnHelpBarMessageQueue_ProcessCommand;
        }

        #endregion constructor

        #region public instance access

        private static SiCHelpBarManager _instance;

        /// <summary>
        /// Every read goes through InitInstance, so the first access creates and registers the
        /// manager.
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
        /// Only the first call creates and registers the instance; later calls leave the existing
        /// one untouched.
        /// </summary>
        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCHelpBarManager();
                _instance.RegisterMessages();
            }
        }

        #endregion public instance access

        #region public properties

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including the null assignment
        /// made when a REMOVE message tears the bar down.
        /// </summary>
        public SiCHelpBarContentViewModel HelpBarViewModel
        {
            get
            {
                return _helpBarViewModel;
            }
            set
            {
                _helpBarViewModel = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("HelpBarViewModel"));
            }
        }

        /// <summary>
        /// Command zum Schließen einer HelpBar
        /// </summary>
        public ICommand HelpBarCloseCommand
        {
            get
            {
                if (_closeHelpBarCommand == null)
                {
                    // The relay command is created once and cached; its CanExecute always answers
                    // true.
                    _closeHelpBarCommand = new SiCRelayCommand(param => this.DoHelpBarCloseCommand(param), param => this.CanDoHelpBarCloseCommand(param));
                }

                return _closeHelpBarCommand;
            }
        }

        #endregion public properties

        #region Helper

        /// <summary>
        /// Subscribes to help messages, step menu selection changes and ActiveSubsystemProperty
        /// changes on the SiCWFLevel1States instance, plus the main window's Loaded event, where
        /// the 3D scene mouse handler is attached later.
        /// </summary>
        private void RegisterMessages()
        {
            SiCHelpManager.Instance.HelpBarMessageArrived += OnMessageArrived;

            SiCStepMenuManager.Instance.SelectedStepMenuItemChanged += HandleStepChanged;
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(SiCWFLevel1States.ActiveSubsystemProperty, typeof(SiCWFLevel1States));
            dpd.AddValueChanged(SiCWFLevel1States.Instance, HandleSubsystemChanged);

            (Application.Current.MainWindow as SiCCommonMainWindow).Loaded += OnMainWindowLoaded;
        }

        /// <summary>
        /// Reverses RegisterMessages, but detaches the 3D scene mouse handler instead of the Loaded
        /// handler, because OnMainWindowLoaded already removed that one itself.
        /// </summary>
        private void Unregister()
        {
            SiCHelpManager.Instance.HelpBarMessageArrived -= OnMessageArrived;

            SiCStepMenuManager.Instance.SelectedStepMenuItemChanged -= HandleStepChanged;
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(SiCWFLevel1States.ActiveSubsystemProperty, typeof(SiCWFLevel1States));
            dpd.RemoveValueChanged(SiCWFLevel1States.Instance, HandleSubsystemChanged);

            (Application.Current.MainWindow as SiCCommonMainWindow).MainSceneInstance.MouseDown -= On3DSceneMouseDown;
        }

        // Setzt bei Empfang einer Message zum HelpBar Element deren Message
        // in Eine Queue zum abarbeiten.
        private void OnMessageArrived(SiSMessageGUIHelpData data)
        {
            // Enqueueing defers the work to OnHelpBarMessageQueue_ProcessCommand, so messages are
            // applied in arrival order, one after another.
            messageQueueHelpBarMsgData.Enqueue(data);
        }

        // verarbeitet Message für HelpBarView in der MessageQueue
        private void OnHelpBarMessageQueue_ProcessCommand(object sender, FenraNo.SiCHandledEventArgs<SiSMessageGUIHelpData> args)
        {
            // A null payload is skipped entirely, and HelpBarViewModelUpdated is not raised for
            // it.
            SiSMessageGUIHelpData data = args.Data;
            if (data != null)
            {
                // neue Elemente hinzufügen
                if (data.eMsgAction == SiEMessageAction.ADD || data.eMsgAction == SiEMessageAction.UPDATE)
                {
                    // existiert kein ViewModel, wird eines angelegt
                    if (HelpBarViewModel == null)
                    {
                        // The first ADD or UPDATE message creates the view model; later messages
                        // reuse it until a REMOVE message drops it.
                        HelpBarViewModel = new SiCHelpBarContentViewModel();
                    }

                    // The add, update and remove batches run between ListUpdateStarted and
                    // ListUpdateCompleted, so the view model sees them as one update.
                    HelpBarViewModel.ListUpdateStarted();

                    // neue Liste im Rohformat (SiSHelpBarItemInfo)
                    List<SiSHelpBarItemInfo> listOfHelpbarItemViewModelInfos = data.m_aHelpBarItemInfoList.Where(x => x.eMsgAction == SiEMessageAction.ADD).ToList();
                    // Whether the message is ADD or UPDATE, each listed item carries its own
                    // action, so one message can add, update and remove items at once; items whose
                    // ID cannot be generated are dropped.
                    HelpBarViewModel.AddRange(LoadHelpBarContentFromResources(listOfHelpbarItemViewModelInfos));

                    List<SiSHelpBarItemInfo> listOfHelpbarItemViewModelInfosForUpdate = data.m_aHelpBarItemInfoList.Where(x => x.eMsgAction == SiEMessageAction.UPDATE).ToList();
                    HelpBarViewModel.UpdateRange(LoadHelpBarContentFromResources(listOfHelpbarItemViewModelInfosForUpdate));

                    // liste entfärnen
                    List<SiSHelpBarItemInfo> listOfHelpbarItemViewModelInfosForRemove = data.m_aHelpBarItemInfoList.Where(x => x.eMsgAction == SiEMessageAction.REMOVE).ToList();
                    // Items to remove are built as full item view models too, through the same
                    // resource lookup as added ones.
                    HelpBarViewModel.RemoveRange(LoadHelpBarContentFromResources(listOfHelpbarItemViewModelInfosForRemove));

                    HelpBarViewModel.ListUpdateCompleted();

                    // HelfBar kann nach Schritt-/Subsystemwechsel wieder offen sein
                    bool bOpen = false;
                    // The first item whose stored flag is set gets SetSelectionByID, and the bar
                    // is then activated. With an empty collection bOpen stays false.
                    foreach (SiCHelpBarItemViewModel itemViewModel in HelpBarViewModel.HelpItemsView.SourceCollection)
                    {
                        string sHelpBarItem = itemViewModel.ItemID;
                        bOpen = SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.HelpBar, sHelpBarItem, "isOpen", true, true);
                        if (bOpen)
                        {
                            HelpBarViewModel.SetSelectionByID(sHelpBarItem);
                            break;
                        }
                    }
                    // bOpen can only be true here when the loop stopped on a stored flag, because
                    // a finished loop leaves the last item's false value.
                    if (bOpen)
                    {
                        ActivateHelpBar();
                    }
                }
                else if (data.eMsgAction == SiEMessageAction.REMOVE)
                {
                    // Deactivation runs first because it still uses the view model to clear the
                    // selection. The control is dropped as well, so the next ADD creates a fresh
                    // one.
                    DeactivateHelpBar();
                    if (HelpBarViewModel != null)
                    {
                        HelpBarViewModel.ClearItems();
                        HelpBarViewModel = null;
                    }

                    _helpBarView = null;
                }

                // Raised after every non-null message, including one whose action is neither ADD,
                // UPDATE nor REMOVE.
                OnHelpBarViewModelUpdated();
            }
        }

        // Gibt HelpBar Elemente anhand einer Übergebenen Liste von Keys zur Verwendung in View zurück
        private List<SiCHelpBarItemViewModel> LoadHelpBarContentFromResources(List<SiSHelpBarItemInfo> itemList)
        {
            // Produces one item view model for each info whose ID resolves, in input order. An
            // empty list yields an empty result, and a null isSelected counts as false.
            List<SiCHelpBarItemViewModel> updatedItemResourceList = new List<SiCHelpBarItemViewModel>();

            foreach (SiSHelpBarItemInfo info in itemList)
            {
                string sHelpItemID;

                if (GenerateHelpBarItemID(info, out sHelpItemID))
                {
                    SiCHelpBarItemViewModel viewModel = new SiCHelpBarItemViewModel(sHelpItemID,
                        SiCLanguageManager.TranslateString(string.Format(_helpBarItemCaptionResFormatString, sHelpItemID), ""),
                        SiCLanguageManager.TranslateString(string.Format(_helpBarItemTextResFormatString, sHelpItemID), ""),
                        info.isSelected.HasValue ? info.isSelected.Value : false);

                    updatedItemResourceList.Add(viewModel);
                }
            }

            return updatedItemResourceList;
        }

        // versucht eine HelpBarItem-ID anhand der Message-Info zu generieren
        // kann die ID nicht im SiCHelpBar-Kontext gefunden werden, wird false zurückgegeben
        private bool GenerateHelpBarItemID(SiSHelpBarItemInfo info, out string sID)
        {
            // Only the SIDEPANEL context yields an ID. There, m_nHelpInfoID must be a defined
            // SiESidePanelItemType value, and the ID is that member's name; an undefined number
            // returns false with an empty ID.
            sID = string.Empty;
            bool bItemFound;

            switch (info.m_eHelpItemContext)
            {
                case SiEHelpContext.SIDEPANEL:
                    bItemFound = Enum.IsDefined(typeof(SiESidePanelItemType), info.m_nHelpInfoID);
                    if (bItemFound)
                    {
                        sID = ((SiESidePanelItemType)info.m_nHelpInfoID).ToString();
                    }
                    break;

                default:
                    sID = string.Empty;
                    bItemFound = false;
                    break;
            }

            return bItemFound;
        }

        // aktiviert die HelpBar und fügt diese dem AdornerLayer zur Anzeige hinzu
        private void ActivateHelpBar()
        {
            // The first activation creates the control and gives it an automation ID. When the
            // control already exists, the currently selected item's flag is written false first,
            // and the final step then writes true for the selection read again.
            string sHelpBarItemToSave;
            if (_helpBarView == null)
            {
                _helpBarView = new SiCHelpBarControl();
                AutomationProperties.SetAutomationId(_helpBarView, "SiCHelpBarView");
            }
            else
            {
                sHelpBarItemToSave = HelpBarViewModel.GetSelectedItemID();
                if (sHelpBarItemToSave != null)
                {
                    SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.HelpBar, sHelpBarItemToSave, "isOpen", false);
                }
            }

            // The Contains check stops the control from being added to the adorner layer twice
            // when activation repeats while the bar is shown.
            if (!SiCAdornerLayerItemsManager.Instance.Contains(_helpBarView))
            {
                SiCAdornerLayerItemsManager.Instance.Add(_helpBarView);
            }

            _isHelpBarActive = true;

            sHelpBarItemToSave = HelpBarViewModel.GetSelectedItemID();
            SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.HelpBar, sHelpBarItemToSave, "isOpen", true);
        }

        // deaktiviert die HelpBar und entfernt diese aus dem AdornerLayer
        private void DeactivateHelpBar()
        {
            // Clears the selection and hides the control but keeps both the control and the view
            // model for reuse. "isOpen" flags are not touched here, so a bar closed by a step or
            // subsystem change can reopen on the next ADD or UPDATE message.
            if (HelpBarViewModel != null)
            {
                HelpBarViewModel.RemoveSelection();
                OnHelpBarViewModelUpdated();
            }

            if (_helpBarView != null && SiCAdornerLayerItemsManager.Instance.Contains(_helpBarView))
            {
                SiCAdornerLayerItemsManager.Instance.Remove(_helpBarView);
            }

            _isHelpBarActive = false;
        }
        #endregion Helper

        #region EventHandler

        /// <summary>
        /// Raised after each processed message, after each handled toggle click and whenever
        /// deactivation finds a view model.
        /// </summary>
        public event Action HelpBarViewModelUpdated;

        protected virtual void OnHelpBarViewModelUpdated()
        {
            HelpBarViewModelUpdated?.Invoke();
        }

        // beobachtet und verarbeitet StepChanges
        // bei StepChange wird die HelpBar deaktiviert
        private void HandleStepChanged(object sender, EventArgs e)
        {
            // Only hides the bar; the stored "isOpen" flag stays set, unlike a close through a
            // scene click or the close command.
            if (_isHelpBarActive)
            {
                DeactivateHelpBar();
            }
        }

        // beobachtet und verarbeitet SubsystemChanges
        // bei SubsystemChange wird die HelpBar deaktiviert
        private void HandleSubsystemChanged(object sender, EventArgs e)
        {
            // Same handling as a step change: the bar is hidden but its stored flag is kept.
            if (_isHelpBarActive)
            {
                DeactivateHelpBar();
            }
        }

        // wird bei Laden des Main-Windows ausgeführt
        private void OnMainWindowLoaded(object sender, RoutedEventArgs e)
        {
            (Application.Current.MainWindow as SiCCommonMainWindow).MainSceneInstance.MouseDown += On3DSceneMouseDown;
            (Application.Current.MainWindow as SiCCommonMainWindow).Loaded -= OnMainWindowLoaded;
        }

        // wird bei 3D-Szenen MouseClick ausgeführt
        private void On3DSceneMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A click in the 3D scene closes the bar for good: the selected item's flag is cleared
            // before deactivating.
            if (_isHelpBarActive)
            {
                // HelpBar wird dauerhaft geschlossen
                string sHelpBarItemToSave = HelpBarViewModel.GetSelectedItemID();
                if (sHelpBarItemToSave != null)
                {
                    SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.HelpBar, sHelpBarItemToSave, "isOpen", false);
                }
                DeactivateHelpBar();
            }
        }

        #endregion EventHandler

        #region public Methods

        /// <summary>
        /// If the clicked button's Identifier text equals the selected ID, the bar closes and that
        /// flag is cleared. Otherwise that item is selected and the bar activated. For example,
        /// with item A shown, clicking B switches to B, while clicking A closes the bar.
        /// </summary>
        public void HelpBarToggleButton_Click(object sender, RoutedEventArgs e)
        {
            SiCHelpBarButton helpBarButton = sender as SiCHelpBarButton;
            // Clicks are ignored when the sender is not a SiCHelpBarButton or before an ADD or
            // UPDATE message has created the view model.
            if (helpBarButton != null && HelpBarViewModel != null)
            {
                string currentID = HelpBarViewModel.GetSelectedItemID();

                if (currentID != null && currentID.Equals(helpBarButton.Identifier.ToString()))
                {
                    SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.HelpBar, currentID, "isOpen", false);
                    HelpBarViewModel.RemoveSelection();
                    DeactivateHelpBar();
                }
                else
                {
                    HelpBarViewModel.SetSelectionByID(helpBarButton.Identifier.ToString());
                    ActivateHelpBar();
                }

                OnHelpBarViewModelUpdated();
            }
        }

        #endregion public Methods

        #region command methods

        /// <summary>
        /// CanExecute-Handler zum schließen der HelpBar
        /// </summary>
        private bool CanDoHelpBarCloseCommand(object parameter)
        {
            // den Command könnte man auch nur für die Fälle bereitstellen wo er wirklich sinnvoll ist.
            // Einfacher ist es aber ihn eben von dieser Stelle aus immer auszuführen. Sinnlose Ausführungen
            // des Commands sind dann kein Problem.
            return true;
        }

        // HelpBar wird "dauerhaft" geschlossen
        private void DoHelpBarCloseCommand(object parameter)
        {
            // HelpBar wird dauerhaft geschlossen
            string sHelpBarItemToSave = HelpBarViewModel.GetSelectedItemID();
            // Does the same persistent close as a 3D scene click, but runs whether or not the bar
            // is active.
            if (sHelpBarItemToSave != null)
            {
                SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.HelpBar, sHelpBarItemToSave, "isOpen", false);
            }
            DeactivateHelpBar();
        }

        #endregion command methods

        #region INotifyPropertyChanged-Implementierung

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first, so the null check and the call see the same
        /// delegate.
        /// </summary>
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion INotifyPropertyChanged-Implementierung
    }
}
