/*
 * Keeps a registry of selection-list controls, each identified by a SiCSelectionListKey, and
 * drives them from incoming GUI selection-list messages that create, update or delete a list and
 * its items. ProcessMessage is the central path: it looks up the registered lists matching the
 * message key, removes or (re)creates them through CreateSelectionList, then picks the item array
 * for the target and applies sorting, keys, optional parameters, items, enabled state and
 * visibility. New lists are placed in a container, and possibly on the configuration layer, by
 * GetContainerOf and SetContainerFor, which reuse tile-presenter bars registered per target;
 * RemoveSelectionLists undoes that placement. The singleton hooks into the message handler and
 * into subsystem changes on first access, and a subsystem change can register one shared tile bar
 * for many targets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls;
using SiCommonGUI.Controls.Bagel;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Controls.Legend;
using SiCommonGUI.Controls.Mill.Status;
using SiCommonGUI.Controls.Model;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SelectionList.Config;
using SiCommonGUI.Controls.SelectionList.DockIconPresenter;
using SiCommonGUI.Controls.SelectionList.FilterOptions;
using SiCommonGUI.Controls.SelectionList.Generic;
using SiCommonGUI.Controls.SelectionList.ModelAnalysis;
using SiCommonGUI.Controls.SelectionList.SmileDesign;
using SiCommonGUI.Controls.SelectionList.Stack;
using SiCommonGUI.Controls.SelectionList.ToothSelector;
using SiCommonGUI.Events;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel;
using SiCommonGUI.ViewModel.SidePanel;
using FenraNo;
using FenraNo.Base;
using FenraNo.Data;
using FenraNo.Diagnostics;
using ElteLix.ViewModel.SidePanel;
using SiCommonGUI.ViewModel.SelectionList.Stack;


namespace SiCommonGUI.Controls.SelectionList
{
    [SiCLuaAutoRegisterAttribute("cadcam.gui.selectionlist")]
    public class SiCSelectionListManager : SiCControlManagerBase<SiCSelectionListKey, SiSMessageGUISelectionListData, SiSMessageWFASelectionListData>
    {
        #region Dependency properties

        /// <summary>
        /// Attached property for a list's own key, defaulting to null. GetSelectionListKey and
        /// SetSelectionListKey wrap it; the lookups in this class match on the list's GuiElementKey
        /// property instead.
        /// </summary>
        public static readonly DependencyProperty SelectionListKeyProperty =
            DependencyProperty.RegisterAttached("SelectionListKey", typeof (SiCSelectionListKey),
                                                typeof (SiCSelectionListManager), new PropertyMetadata(null));

        /// <summary>
        /// Attached property for the key of the list this one is nested under. SetKeys writes it
        /// when a message carries a non-empty parent key, and GetContainerOf reads it to place the
        /// list inside the parent's container.
        /// </summary>
        public static readonly DependencyProperty ParentSelectionListKeyProperty =
            DependencyProperty.RegisterAttached("ParentSelectionListKey", typeof (SiCSelectionListKey),
                                                typeof (SiCSelectionListManager),
                                                new FrameworkPropertyMetadata(null));

        #endregion

        #region Private members

        //Dictionary for TilePresenterBars
        private readonly Dictionary<SiESelectionTarget, SiCTilePresenterContainer> dictBarForTilePresenter =
            new Dictionary<SiESelectionTarget, SiCTilePresenterContainer>();

        /// <summary>
        /// Registry of the live controls that ProcessMessage has set up. A control enters it the
        /// first time an update pass runs on it and leaves it through RemoveSelectionLists.
        /// GetSelectionLists scans it linearly for every message, and GetContainerOf scans it to
        /// find a parent list by key.
        /// </summary>
        private readonly List<SiISelectionList> selectionLists = new List<SiISelectionList>(); //columns, listcontrols,...
        /// <summary>
        /// Created once in the constructor and handed out for every eST_StackJobFilterOptions
        /// create, so deleting and recreating that target reuses the same view model; only its
        /// items are cleared by RemoveSelectionLists in between.
        /// </summary>
        private SiCFilterOptionsManagerVM _stackJobFilterOptions;

        #endregion

        #region Singleton

        /// <summary>
        /// Raised at the end of ProcessMessage for every message that completes without throwing,
        /// including eMA_None and deletes, and carries the message data as it stands after
        /// processing. A message whose processing throws raises nothing.
        /// </summary>
        public event EventHandler<SiCSelectionListChangedEventArgs> SelectionListChanged;
        /// <summary>
        /// Private so that the only instance comes from InitInstance. The container list and create
        /// buffer are built here because their readonly fields, declared near the end of the class,
        /// have no initializers.
        /// </summary>
        private SiCSelectionListManager()
        {
            _containerList = new List<SiCTilePresenterContainer>();
            _createList = new List<SiSListItemInfoBase>();
            _stackJobFilterOptions = new SiCFilterOptionsManagerVM();
        }

        #endregion

        #region ***** Public functions *****

        /// <summary>
        /// Static, so the values are shared across the whole process rather than per instance. Keys
        /// are built as "&lt;target enum name&gt;_&lt;key&gt;", which keeps the same key string
        /// under two different targets apart.
        /// </summary>
        private static Dictionary<string, string> optionalParameters = new Dictionary<string, string>();

        public SiCFilterOptionsManagerVM StackJobFilterOptions
        {
            get { return _stackJobFilterOptions; }
        }

        /// <summary>
        /// Returns the stored value or null when nothing was stored under the combined key.
        /// Example: target eST_MaterialList with key "Sort" looks up "eST_MaterialList_Sort".
        /// Because AddOptionalParameter never stores null, a null result always means the entry is
        /// absent.
        /// </summary>
        public static string GetOptionalParameter(SiESelectionTarget target, string key)
        {
            var paramKey = target.ToString() + "_" + key;
            if (optionalParameters.ContainsKey(paramKey))
            {
                return optionalParameters[paramKey];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Upsert where null means delete: an existing entry is overwritten by a non-null value or
        /// removed by null, and a missing entry is added only for a non-null value, so passing null
        /// for an absent key does nothing. This keeps every stored value non-null.
        /// </summary>
        private static void AddOptionalParameter(SiESelectionTarget target, string key, string value)
        {
            var paramKey = target.ToString() + "_" + key;

            if (optionalParameters.ContainsKey(paramKey))
            {
                if (value == null)
                {
                    optionalParameters.Remove(paramKey);
                }
                else
                {
                    optionalParameters[paramKey] = value;
                }
            }
            else
            {
                if (value != null)
                {
                    optionalParameters.Add(paramKey, value);
                }
            }
        }

        /// <summary>
        /// The first registration for a target wins; a later call with another container for the
        /// same target is silently ignored. Several targets may share one container, as
        /// SiCSubsystemManager_PropertyChanged arranges, and SetContainerFor and
        /// RemoveSelectionLists then use that container for tile-presenter lists of those targets.
        /// </summary>
        public void AddTilePresenterBarForKey(SiESelectionTarget target, SiCTilePresenterContainer container)
        {
            if (!dictBarForTilePresenter.ContainsKey(target))
            {
                dictBarForTilePresenter.Add(target, container);
            }
        }

        /// <summary>
        /// Returns the container registered for the target, or null when none is. The ContainsKey
        /// check does not change the outcome, since retVal also stays null when the key is missing.
        /// </summary>
        public SiCTilePresenterContainer GetTilePresenterBar(SiESelectionTarget target)
        {
            SiCTilePresenterContainer retVal = null;
            if (dictBarForTilePresenter.ContainsKey(target))
            {
                dictBarForTilePresenter.TryGetValue(target, out retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Lazily caches the options bar found under the name "OptionsBar" in the main window's
        /// visual tree. A failed search is not cached, so every later call searches again;
        /// CreateSelectionList throws when this returns false.
        /// </summary>
        private bool ValidateIconPresenterBarAcqLiveViewOption()
        {
            if (_iconPresenterBarAcqLiveViewOption != null)
            {
                return true;
            }
            _iconPresenterBarAcqLiveViewOption =
                SiCWpfHelper.FindVisualChild<SiCIconPresenterBarAcqLiveViewOption>(Application.Current.MainWindow as SiCCommonMainWindow, "OptionsBar");
            if (_iconPresenterBarAcqLiveViewOption != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same lazy lookup for "SubOptionsBar". The search is typed to the base bar class and then
        /// narrowed with as, so an element of that name that is not the sub-option type yields null
        /// and the method returns false.
        /// </summary>
        private bool ValidateIconPresenterBarAcqLiveViewSubOption()
        {
            if (_iconPresenterBarAcqLiveViewSubOption != null)
            {
                return true;
            }
            _iconPresenterBarAcqLiveViewSubOption =
                SiCWpfHelper.FindVisualChild<SiCIconPresenterBarAcqLiveViewOption>(Application.Current.MainWindow as SiCCommonMainWindow, "SubOptionsBar") as SiCIconPresenterBarAcqLiveViewSubOption;
            if (_iconPresenterBarAcqLiveViewSubOption != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Caches the first SiCRestorationSelectorControl found in the main window, with no name
        /// filter; while none exists it returns false and retries on each call.
        /// </summary>
        private bool ValidateRestorationSelectorControl()
        {
            if (_restorationSelectorControl != null)
            {
                return true;
            }

            _restorationSelectorControl =
                SiCWpfHelper.FindVisualChild<SiCRestorationSelectorControl>(Application.Current.MainWindow as SiCCommonMainWindow);
            if (_restorationSelectorControl != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Like ValidateRestorationSelectorControl but restricted to the element named
        /// "DockRestorationSelectionBridgeElements", so the element list and the bridge list can be
        /// cached as two different instances of the same control type.
        /// </summary>
        private bool ValidateRestorationSelectorBridgeControl()
        {
            if (_restorationSelectorBridgeControl != null)
            {
                return true;
            }
           
            _restorationSelectorBridgeControl =
                SiCWpfHelper.FindVisualChild<SiCRestorationSelectorControl>(Application.Current.MainWindow as SiCCommonMainWindow,
                                                                            "DockRestorationSelectionBridgeElements");
            if (_restorationSelectorBridgeControl != null)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Every read goes through InitInstance, so the first access anywhere also performs the
        /// message-handler registration and the subsystem subscription.
        /// </summary>
        public static SiCSelectionListManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        /// <summary>
        /// Creation, Register and the subscription happen together only while _instance is null;
        /// later calls do nothing. The handler is bound to the new instance, so
        /// SiCSubsystemManager_PropertyChanged runs on this singleton for every later property
        /// change of the subsystem manager.
        /// </summary>
        internal static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCSelectionListManager();
                _instance.Register();
                SiCSubsystemManager.Instance.PropertyChanged += _instance.SiCSubsystemManager_PropertyChanged;
            }
        }

        #endregion

        #region Private helpers

        private static SiCSelectionListManager _instance;

        #endregion
        #region IMsgReceiverLevel2

        /// <summary>
        /// Hooks the inherited Enqueue method to the handler for
        /// SiCAPIMessageGUISelectionListLevel2 messages; OnProcessMessage below is the override
        /// that passes message data on to ProcessMessage.
        /// </summary>
        private void Register()
        {
            //register command handler
            SiCAPIMessageManager.Instance.GetHandler(typeof (SiCAPIMessageGUISelectionListLevel2))
                                .Register(new SiCAPIMessageHandler<SiSMessageGUISelectionListData>.MsgDelegate(Enqueue));
        }

        /// <summary>
        /// Counterpart of Register, addressing the same handler with a delegate to the same method.
        /// </summary>
        private void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof (SiCAPIMessageGUISelectionListLevel2)).
                Unregister(new SiCAPIMessageHandler<SiSMessageGUISelectionListData>.MsgDelegate(Enqueue));
        }

        #endregion // IMsgReceiverLevel2

        #region Dependency property helpers

        /// <summary>
        /// The cast yields null when the property was never set, because the registered default is
        /// null.
        /// </summary>
        public static SiCSelectionListKey GetSelectionListKey(DependencyObject obj)
        {
            return (SiCSelectionListKey) obj.GetValue(SelectionListKeyProperty);
        }

        public static void SetSelectionListKey(DependencyObject listControl, SiCSelectionListKey value)
        {
            listControl.SetValue(SelectionListKeyProperty, value);
        }

        /// <summary>
        /// Returns null for objects that never received a parent key; GetContainerOf treats both
        /// null and an empty key as having no parent list.
        /// </summary>
        public static SiCSelectionListKey GetParentSelectionListKey(DependencyObject obj)
        {
            return (SiCSelectionListKey) obj.GetValue(ParentSelectionListKeyProperty);
        }

        public static void SetParentSelectionListKey(DependencyObject obj, SiCSelectionListKey value)
        {
            obj.SetValue(ParentSelectionListKeyProperty, value);
        }

        #endregion

        #region Selection List Management

        #region Queries

        /// <summary>
        /// Returns the list only when exactly one registered list matches; zero matches and several
        /// matches both give null, so a caller cannot tell those two cases apart. Example: two
        /// lists matching under the filter return null.
        /// </summary>
        public SiISelectionList GetSelectionList(SiCSelectionListKey selectionListKey, SiEGuiKeyFilter filter)
        {
            var lists = GetSelectionLists(selectionListKey, filter);
            var selList = lists.Length == 1 ? lists[0] : null;

            return selList;
        }

        /// <summary>
        /// True only for preset parameter editor view models whose original parameter group is
        /// sprue; every other list, and a null argument, gives false.
        /// </summary>
        private bool IsInitialSprueOption(SiISelectionList sel)
        {
            SiCPresetParameterEditorViewModel editor = sel as SiCPresetParameterEditorViewModel;
            if (editor != null)
            {
                if (editor.OriginalValue.m_eParameterGroupType == SiEParameterGroup.eGS_Sprue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shared zero-length result, so a lookup with no match returns an empty array rather than
        /// null and callers can test Length directly.
        /// </summary>
        private static readonly SiISelectionList[] emptyArray = new SiISelectionList[] {};

        // ReSharper disable once ReturnTypeCanBeEnumerable.Local
        private SiISelectionList[] GetSelectionLists(SiCSelectionListKey selectionListKey, SiEGuiKeyFilter filter)
        {
            // Every registered list is tested with MatchByFilter, so the filter decides how
            // strictly the target and the other key parts must agree. A null key returns null, not
            // the empty array; ProcessMessage rejects a null key before calling this.
            if (selectionListKey == null)
            {
                return null;
            }

            // Allocated only on the first hit, so the frequent no-match lookup returns the shared
            // emptyArray without allocating.
            List<SiISelectionList> list = null;
            foreach (object obj in selectionLists)
            {
                SiISelectionList selList = obj as SiISelectionList;

                if (selList != null
                    && selectionListKey.MatchByFilter(selList.GuiElementKey, filter))
                {
                    if (list == null)
                    {
                        list = new List<SiISelectionList>(2);
                    }

                    list.Add(selList);
                }

                // it need to be added the InitialSpruePinOption to the Sprue protocol
                if (selectionListKey.GetTarget() == SiESelectionTarget.eST_InitialSprueOption)
                {
                    // For an eST_InitialSprueOption key, sprue preset parameter editors are
                    // collected as well, whatever their own GuiElementKey is, so create, update
                    // and delete messages for that target also reach those editors.
                    if (IsInitialSprueOption(selList))
                    {
                        if (list == null)
                        {
                            list = new List<SiISelectionList>(2);
                        }

                        list.Add(selList);
                    }
                }
            }

            // Converts to a fresh array, so callers may remove lists from selectionLists while
            // iterating the result, as RemoveSelectionLists does.
            return list == null ? emptyArray : list.ToArray();
        }

        #endregion

        #region Instantiation

        /// <summary>
        /// Builds or fetches the control for a create message. Side-panel targets go to the
        /// fixed-panel or side-panel manager depending on the forced docking state. Every other
        /// target is dispatched on its enum value: some cases return shared singletons or models
        /// owned by other managers, some create a fresh instance, and some reuse a control found in
        /// the main window after clearing it. The default is a new SiCIconPresenter, and SetKeys
        /// runs on whatever was chosen.
        /// </summary>
        private SiISelectionList CreateSelectionList(SiSMessageGUISelectionListData data)
        {
            // Read once from the application information manager and used by the case-list,
            // model-list and material, shade and implant cases; the restoration element case asks
            // the main window's API handler instead.
            var product = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;

            SiISelectionList listControl = null;

            // A direct cast, so a main window of another type throws InvalidCastException here
            // before any target is examined.
            SiCCommonMainWindow mainWindow = (SiCCommonMainWindow) Application.Current.MainWindow;

            if (IsSidePanelTarget(data.selectionListKey))
            {
                // The null-conditional makes missing side-panel options fall through to the
                // ordinary side panel; only an explicit forced fixed docking state creates a fixed
                // panel. ApplySidePanelOptions makes the same choice when looking up the view
                // model later.
                if (data.sidePanelOptions?.m_eForcedDockingState == SiESidePanelDockingState.eST_ForceFixedDockingState)
                {
                    listControl = SiCFixedPanelManager.Instance.CreateFixedPanel(data.selectionListKey, data.parentSelectionListKey);
                }
                else
                {
                    listControl = SiCSidePanelManager.Instance.CreateSidePanel(data.selectionListKey, data.parentSelectionListKey);
                }
            }
            else
            {
                var key = data.selectionListKey.GetTarget();

                switch (key)
                {
                    case SiESelectionTarget.eST_ToothList:
                        // Shared singleton model: every create for this target returns the same
                        // object, and the delete branch of ProcessMessage hides it instead of
                        // discarding it.
                        listControl = SiCToothSelectorBioGenRefToothModel.Instance;
                        break;
                    case SiESelectionTarget.eST_SmileDesign:

                        listControl = SiCBagelManager.Instance;
                        break;

                    case SiESelectionTarget.eST_AcqLiveViewOptionList:
                        // The options bar is an existing control in the main window, not a new
                        // object. Its items are cleared so a repeated create starts empty, and an
                        // absent bar is an error rather than a silent fallback.
                        if (ValidateIconPresenterBarAcqLiveViewOption())
                        {
                            listControl = _iconPresenterBarAcqLiveViewOption;
                        }
                        if (listControl == null)
                        {
                            throw new ApplicationException("SiCIconPresenterAcqLiveViewOption-Object instance not found !");
                        }
                        ((SiCIconPresenterBarAcqLiveViewOption) listControl).ClearItems();
                        break;

                    case SiESelectionTarget.eST_AcqLiveViewSubOptionList:
                        if (ValidateIconPresenterBarAcqLiveViewSubOption())
                        {
                            listControl = _iconPresenterBarAcqLiveViewSubOption;
                        }
                        if (listControl == null)
                        {
                            throw new ApplicationException("SiCIconPresenterAcqLiveViewSubOption-Object instance not found !");
                        }
                        ((SiCIconPresenterBarAcqLiveViewSubOption) listControl).ClearItems();
                        break;

                    case SiESelectionTarget.eST_CaseList:
                        // For the product values listed, the case list is the shared case model of
                        // the order selection; every other product gets a new column presenter per
                        // create.
                        switch (product)
                        {
                            case EProduct.eMC_XL:
                            case EProduct.eMC_XL_30Disc:
                            case EProduct.eMC_XL_50Disc:
                            case EProduct.eMC_XL_100Disc:
                            case EProduct.eMC_X_XL_50Disc:
                            case EProduct.eMC_XL_Application:
                            case EProduct.eInlab:
                            case EProduct.eInlabMC_X5:
                                
                                listControl = SiCOrderSelection.Instance.CaseModel;
                                break;
                            default:
                                listControl = new SiCIconPresenterColumns();
                                break;
                        }
                        break;
                    case SiESelectionTarget.eST_RestorationElementList:
                        RestorationSelector.Controller.SiCRestorationSelectorController restorationSelectorCtrl;
                        SiSProductInfo productInfo = mainWindow.ApiHandler.GetProductInfo();

                        // The product is taken from the main window's API handler here. For the
                        // listed product values the shared restoration selector controller's model
                        // is used; otherwise the restoration selector control found in the main
                        // window is reused after clearing, and its absence throws.
                        if ((productInfo.eProduct == EProduct.eMC_XL ||
                             productInfo.eProduct == EProduct.eMC_X_XL_50Disc ||
                             productInfo.eProduct == EProduct.eMC_XL_Application ||
                             productInfo.eProduct == EProduct.eInlab ||
                             productInfo.eProduct == EProduct.eMC_XL_50Disc ||
                             productInfo.eProduct == EProduct.eMC_XL_30Disc ||
                             productInfo.eProduct == EProduct.eInlabMC_X5))
                        {
                            restorationSelectorCtrl = RestorationSelector.Controller.SiCRestorationSelectorController.Instance;

                            listControl = restorationSelectorCtrl.RestorationElementsModel;
                        }
                        else
                        {
                            if (ValidateRestorationSelectorControl())
                            {
                                listControl = _restorationSelectorControl;
                            }
                            if (listControl == null)
                            {
                                throw new ApplicationException("SiCRestorationSelectorControl-Object instance not found !");
                            }
                            ((SiCRestorationSelectorControl) listControl).ClearItems();
                        }
                        break;
                    case SiESelectionTarget.eST_BridgeElementList:
                        // Reuses the separately cached bridge control and clears it. It has the
                        // same type as the element-list control but is a different instance, found
                        // by name.
                        if (ValidateRestorationSelectorBridgeControl())
                        {
                            listControl = _restorationSelectorBridgeControl;
                        }
                        if (listControl == null)
                        {
                            throw new ApplicationException("SiCRestorationSelectorControl-Object instance not found !");
                        }
                        ((SiCRestorationSelectorControl) listControl).ClearItems();
                        break;

                    case SiESelectionTarget.eST_BridgeElementView:
                        listControl = new SiCIconPresenterBarBridgeElement();
                        break;

                    case SiESelectionTarget.eST_ConfigParameterList:
                        listControl = new SiCConfigParameterListItemsControl();
                        break;

                    case SiESelectionTarget.eST_SidePanelPresetParameterEditor:
                        listControl = new SiCPresetParameterEditorViewModel();
                        break;
                    case SiESelectionTarget.eST_ToothSelectorList:
                        listControl = ToothSelector.Manager.SiCToothSelectorModel.Instance;
                        break;
                    case SiESelectionTarget.eST_PropertySelectionListDentalMode:
                        listControl = new SiCDockIconPresenterItemsControl();
                        break;
                    case SiESelectionTarget.eST_FeaturePointList:
                        listControl = SiCFeaturePointModel.Instance;
                        break;
                    case SiESelectionTarget.eST_ModelAnalysisList:
                        listControl = SiCModelAnalysisModel.Instance;
                        break;
                    case SiESelectionTarget.eST_ModelListAcq:
                    case SiESelectionTarget.eST_ModelList:
                        switch (product)
                        {
                            case EProduct.eMC_XL:
                            case EProduct.eMC_XL_30Disc:
                            case EProduct.eMC_XL_50Disc:
                            case EProduct.eMC_XL_100Disc:
                            case EProduct.eMC_X_XL_50Disc:
                            case EProduct.eMC_XL_Application:
                            case EProduct.eInlab:
                            case EProduct.eInlabMC_X5:
                                
                                listControl = SiCOrderSelection.Instance.CustomerModel;
                                break;
                            default:
                                listControl = new SiCTilePresenterModel(false, true);
                                break;
                        }

                        break;
                    case SiESelectionTarget.eST_SearchPatientCard:
                        listControl = SiCPatientCardSearchListModel.Instance;
                        break;
                    case SiESelectionTarget.eST_ActionItems:
                        listControl = SiCActionItems.Instance.ActionItemsModel;
                        break;
                    case SiESelectionTarget.eST_ActionItemsPreview:
                        listControl = SiCActionItems.Instance.ActionItemPreviewModel;
                        break;
                    case SiESelectionTarget.eST_DentinBlockList:

                        // A new dentine core control is created only to obtain its DentineModel,
                        // which becomes the registered list; this class keeps no reference to the
                        // control itself. The plugin details, multi-layer bridge and ortho export
                        // cases below follow the same pattern with their own models.
                        SiCDentineCoreControl dentineControl = new SiCDentineCoreControl();
                        listControl = dentineControl.DentineModel;
                        break;
                    case SiESelectionTarget.eST_DragDropResponseList:
                        listControl = SiCDragDropFileManager.Instance.MessageAdapter;
                        break;
                    case SiESelectionTarget.eST_StackOrderInfo:
                        listControl = new SiCStackOrderControl();
                        break;
                    case SiESelectionTarget.eST_StackJobInfo:
                        listControl = new SiCStackJobControl();
                        break;
                    case SiESelectionTarget.eST_StackElement:
                        listControl = SiCStackElementModel.Instance;
                        break;
                    case SiESelectionTarget.eST_StackOrder:
                        // Models owned by the stack info controller are returned here, so the same
                        // instances come back on every create for these stack targets.
                        listControl = SiCStackInfoController.Instance.StackInfos;
                        break;
                    case SiESelectionTarget.eST_StackJob:
                        listControl = new SiCStackLegendControl();
                        break;
                    case SiESelectionTarget.eST_StackElementLegend:
                        listControl = new SiCStackLegendControl();
                        break;
                    case SiESelectionTarget.eST_ModelGenLegend:
                        listControl = new Model.SiCModelGenLegendControl();
                        break;
                    case SiESelectionTarget.eST_ConfigPluginDetails:
                        SiCConfigPluginDetail pluginControl = new SiCConfigPluginDetail();
                        listControl = pluginControl.PluginModel;
                        break;
                    case SiESelectionTarget.eST_PerspectiveLeftList:
                    case SiESelectionTarget.eST_PerspectiveBridgeList:
                    case SiESelectionTarget.eST_ThumbnailOptionsList:
                    case SiESelectionTarget.eST_ThumbnailModifyList:
                    case SiESelectionTarget.eST_ThumbnailFilterList:
                    case SiESelectionTarget.eST_ThumbnailSelectList:
                        // These thumbnail and perspective targets get a new tile model whose first
                        // constructor argument is true only for single-selection messages; the
                        // second argument is false here, while the configuration-style targets
                        // further down pass true.
                        listControl = new SiCTilePresenterModel(data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), false);
                        break;
                    case SiESelectionTarget.eST_MultiLayerBridgeDefinition:
                        listControl = new SiCMultiLayerBridgeDefinitionControl().MultiLayerBridgeModel;
                        break;

                    case SiESelectionTarget.eST_ThumbnailList:
                        listControl = new SiCThumbnailBarModel(data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), false);
                        break;
                    case SiESelectionTarget.eST_Acquisition:
                        listControl = new SiCAcqAreaImageModel(
                            data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), false);
                        break;
                    case SiESelectionTarget.eST_AcqAreaCalculationList:
                        listControl = new SiCTilePresenterModel(data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), true);
                        // Creating this list also opens the calculation flyout; the delete branch
                        // of ProcessMessage closes it again for the same target.
                        SiCAcqAreaCalculationFlyoutManager.Instance.ShowFlyout = true;
                        break;

                    case SiESelectionTarget.eST_GenericMachineConfigurationList:
                        listControl = new SiCGenericMachinesEditorViewModel();
                        break;
                    case SiESelectionTarget.eST_GenericMachineList:
                        listControl = new SiCTilePresenterModel(data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), true);
                        break;

                    case SiESelectionTarget.eST_PickPoint:
                        // Pick points and help entries get a tile model with a fixed style;
                        // SetContainerFor gives these targets matching container types with the
                        // same canvas and uniform-grid styles when no bar is registered for them.
                        var downTPModel = new SiCTilePresenterModel(
                            data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), false);
                        downTPModel.StylePattern = SiETilePresenterStyle.eTPS_Canvas;
                        listControl = downTPModel;
                        break;
                    case SiESelectionTarget.eST_HelpEntryList:
                        var helpTPModel = new SiCTilePresenterModel(
                            data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), false);
                        helpTPModel.StylePattern = SiETilePresenterStyle.eTPS_UniformGrid;
                        listControl = helpTPModel;
                        break;
                    case SiESelectionTarget.eST_DeviceList:
                    case SiESelectionTarget.eST_BlockCompanyList:
                    case SiESelectionTarget.eST_BlockColorList:
                    case SiESelectionTarget.eST_MillModeList:
                    case SiESelectionTarget.eST_MillOptionList:
                    case SiESelectionTarget.eST_ConfigList:
                    case SiESelectionTarget.eST_ConfigOptions:
                    case SiESelectionTarget.eST_ConfigDeviceList:
                    case SiESelectionTarget.eST_ConfigBlueCamList:
                    case SiESelectionTarget.eST_ConfigInEosBlueList:
                    case SiESelectionTarget.eST_ConfigCCTCamList:
                    case SiESelectionTarget.eST_ConfigQCCCamList:
                    case SiESelectionTarget.eST_ConfigOptionsAddDeviceInEosX5:
                    case SiESelectionTarget.eST_ConfigOptionsAddDeviceInEos:
                    case SiESelectionTarget.eST_ConfigOptionsAddDeviceBlueCam:
                    case SiESelectionTarget.eST_InterproxPropertySelectionList:
                    case SiESelectionTarget.eST_InitialSprueOption:
                    case SiESelectionTarget.eST_MaterialClassBasePlate:
                    case SiESelectionTarget.eST_MillingMode:
                    case SiESelectionTarget.eST_ConfigInEos2List:
                    case SiESelectionTarget.eST_ConfigInEos2MList:
                    case SiESelectionTarget.eST_ConfigPluginList:
                    case SiESelectionTarget.eST_ConfigOptionsT3:
                    case SiESelectionTarget.eST_OrderMaterial:
                    case SiESelectionTarget.eST_ArchiveSelectionList:
                        // One shared case for many configuration and selection targets, each
                        // getting a new tile model with single selection taken from the message
                        // and the second argument true.
                        listControl = new SiCTilePresenterModel(data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), true);
                        break;
                    case SiESelectionTarget.eST_MaterialClass:
                    case SiESelectionTarget.eST_Shade:
                    case SiESelectionTarget.eST_ShadeGuide:
                    case SiESelectionTarget.eST_ShadeColor:
                        
                        // For this one product value the tile model is shown as a horizontal list
                        // box; all other products keep the default style of a new tile model.
                        if (product == EProduct.eInlabMC_X5)
                        {
                            // show single item in row
                            var subviewTPModel = new SiCTilePresenterModel(
                                data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), true);
                            subviewTPModel.StylePattern = SiETilePresenterStyle.eTPS_ListBoxHorizontal;
                            listControl = subviewTPModel;
                        }
                        else
                        {
                            listControl = new SiCTilePresenterModel(
                            data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), true);
                        }
                        break;
                    case SiESelectionTarget.eST_OrthoExportList:
                        SiCOrthoExportControl orthoExportControl = new SiCOrthoExportControl();
                        listControl = orthoExportControl.Model;
                        break;
                    case SiESelectionTarget.eST_MaterialList:
                    case SiESelectionTarget.eST_BlockList:
                    case SiESelectionTarget.eST_TiBaseCompanyList:
                    case SiESelectionTarget.eST_TiBaseList:
                    case SiESelectionTarget.eST_ScanbodyType:
                    case SiESelectionTarget.eST_TiScan:
                    case SiESelectionTarget.eST_MaterialProcessing:
                    case SiESelectionTarget.eST_ScanbodyOnePiece:
                    case SiESelectionTarget.eST_ImplantConnectionList:
                    case SiESelectionTarget.eST_Implant:
                    case SiESelectionTarget.eST_MultiUnitAbutment:
                    case SiESelectionTarget.eST_AdhesiveCap:
                    case SiESelectionTarget.eST_TiBaseConnectionList:
                    case SiESelectionTarget.eST_MaterialAbutment:
                    case SiESelectionTarget.eST_PatientCardImplant:
                    case SiESelectionTarget.eST_ImplantTIBaseConnectionAdmin:
                    case SiESelectionTarget.eST_PatientCardImplantOnePiece:
                        // For the three product values listed, the style depends on the subsystem
                        // current at creation time: outside acquisition a horizontal list box, in
                        // acquisition a vertical icon list. SiCSubsystemManager_PropertyChanged
                        // applies the same rule to the shared bar on each subsystem change, but
                        // nothing in this class restyles a model after it was created here.
                        if (product == EProduct.eMC_XL_50Disc || product == EProduct.eMC_X_XL_50Disc || product == EProduct.eInlabMC_X5)
                        {
                            // show single item in row
                            var subviewTPModel = new SiCTilePresenterModel(
                                data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), true);

                            if (SiCSubsystemManager.Instance.CurrentSubSystem != ESubsystemMap.eSubS_Acquisition)
                            {
                                subviewTPModel.StylePattern = SiETilePresenterStyle.eTPS_ListBoxHorizontal;
                            }
                            else
                            {
                                // acq is not initialized on dynamic size so set to fixed width
                                subviewTPModel.StylePattern = SiETilePresenterStyle.eTPS_IconListVertical;
                            }
                            listControl = subviewTPModel;
                        }
                        else
                        {
                            listControl = new SiCTilePresenterModel(
                            data.eSelectionListType.Equals(SiESelectionListType.eSingleSelection), true);
                        }
                        break;
                    case SiESelectionTarget.eST_CerecGuideType:
                        listControl = new SiCTilePresenterModel(false, true);
                        break;
                    case SiESelectionTarget.eST_StackJobFilterOptions:
                        // Reuses the single filter-options view model held by this manager, so its
                        // state outlives delete and create cycles of this target.
                        listControl = StackJobFilterOptions;
                        break;
                    case SiESelectionTarget.eST_EquipmentInfo:
                        listControl = SiCStackInfoController.Instance.StackAdditionalInfos;
                        break;
                    case SiESelectionTarget.eST_StackBlockList:
                        listControl = new SiCStackBlockListControl();
                        break;
                    case SiESelectionTarget.eST_StackMultiblockAdapter:
                        listControl = new SiCStackMultiblockAdapterControl();
                        break;
                    case SiESelectionTarget.eST_MultiblockAdapterPreform:
                        listControl = new SiCStackMultiblockAdapterPreformControl();
                        break;
                    case SiESelectionTarget.eST_VolumeImportDialog:
                        listControl = new SiCVolumeDataImportControl();
                        break;

                    case SiESelectionTarget.eST_SystemMenuItems:
                        // The system menu manager itself acts as the list, so this target is
                        // served by a singleton like the tooth and feature point models.
                        listControl = SiCSystemMenuManager.Instance;
                        break;
                   
                    case SiESelectionTarget.eST_ArchiveDialog:
                        listControl = new SiCStackArchiveControl();
                        break;
                    default:
                        // Targets without a case, including enum values added later, get a plain
                        // icon presenter, so an unlisted target still yields a working list rather
                        // than an error.
                        listControl = new SiCIconPresenter();
                        break;
                }
            }
            // Keys are set here and again in the update pass that the create branch of
            // ProcessMessage falls through to, so both paths leave the control with the message's
            // key.
            SetKeys(listControl, data);
            return listControl;
        }

        /// <summary>
        /// GuiElementKey is always overwritten with the message key, and GetSelectionLists matches
        /// on it later. The parent key is written only to DependencyObject controls and only when
        /// non-empty, so an update without a parent key leaves an earlier parent key in place.
        /// </summary>
        private void SetKeys(SiISelectionList listControl, SiSMessageGUISelectionListData data)
        {
            listControl.GuiElementKey = data.selectionListKey;
            if (!data.parentSelectionListKey.IsEmpty() && listControl is DependencyObject)
            {
                SetParentSelectionListKey((DependencyObject) listControl, data.parentSelectionListKey);
            }
        }

        #endregion

        #region Message Processing

        /// <summary>
        /// Entry point from the base class for delivered messages; the control returned by
        /// ProcessMessage is not used here.
        /// </summary>
        protected override void OnProcessMessage(SiSMessageGUISelectionListData data)
        {
            ProcessMessage(data);
        }

        /// <summary>
        /// Handles one message and returns the affected control, or null after a delete or when no
        /// single list matches an update. The action decides the flow: eMA_None does almost
        /// nothing, delete tears matching lists down, create replaces any matching lists and then
        /// continues into update, and update applies sorting, keys, items and state to exactly one
        /// existing list.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public SiISelectionList ProcessMessage(SiSMessageGUISelectionListData data)
        {
            // A missing key is rejected before any lookup, so GetSelectionLists below never
            // returns null on this path.
            if (data.selectionListKey == null)
            {
                throw new ArgumentException("data has no selectionListKey", "data");
            }

            // Both names stay empty unless the performance probe is enabled; the SiCAPIPPAuto
            // scopes below are created with them either way.
            var cmdName = String.Empty;
            var subCmdName = String.Empty;

            // Name for performance report
            if (SiCAPIPerformanceProbe.IsPerformanceProbeEnabled)
            {
                // The name is assembled as group, target name and action part. For creates a
                // second name with the part "Create (Delete)" is derived from the same builder and
                // labels the removal of lists that already existed.
                using (var sname = new SiCPPIdAPI())
                {
                    sname
                       .Grp("SiCSelectionListManager")
                       .Id(data.selectionListKey.GetTarget().ToString());
                    switch (data.eMsgAction)
                    {
                        case SiEMessageAction.eMA_Delete:
                            sname.Part("Delete");
                            break;
                        case SiEMessageAction.eMA_Create:
                            sname.Part("Create");
                            break;
                        case SiEMessageAction.eMA_Update:
                            sname.Part("Update");
                            break;
                    }

                    cmdName = sname.ToString();

                    if (data.eMsgAction == SiEMessageAction.eMA_Create)
                    {
                        subCmdName = sname.Part("Create (Delete)", true).ToString();
                    }
                }
            }

            // Uses the message's own key filter. listControl is set only when exactly one list
            // matches; with zero or several matches it is null, which stops a plain update but not
            // a create, which replaces it.
            var ctrls = GetSelectionLists(data.selectionListKey, data.eSelectionListKeyFilter);
            var listControl = ctrls.Length == 1 ? ctrls[0] : null;

            switch (data.eMsgAction)
            {
                case SiEMessageAction.eMA_None:


                    // The only work for an eMA_None message is clearing the archive dialog, and
                    // only when exactly one such list is registered; the event at the end is still
                    // raised for any target.
                    if (data.selectionListKey.GetTarget() == SiESelectionTarget.eST_ArchiveDialog)
                    {
                        if (listControl != null)
                        {
                            listControl.ClearItems();
                        }
                    }

                    break;

                case SiEMessageAction.eMA_Delete:
                    using (var perf = new SiCAPIPPAuto(cmdName))
                    {
                        // Deleting a key with no matching list is tolerated for any real target
                        // but refused for eST_None. When nothing matched, the target-specific
                        // cleanup below still runs, so the Bagel items, flags and flyout are reset
                        // regardless.
                        if (ctrls.Length > 0)
                        {
                            RemoveSelectionLists(ctrls);
                        }
                        else if (data.selectionListKey.GetTarget() == SiESelectionTarget.eST_None)
                        {
                            throw new ArgumentException("Delete Selection-List with eST_None is not allowed");
                        }
                        // Cleared so that deletes always return null.
                        listControl = null;

                        // remove from Bagel all items which are current selectionList
                        SiCFastInteractionBagelAdapter.Instance.RemoveTargetItems(data.selectionListKey);

                        // set visibility
                        if (data.selectionListKey.GetTarget() == SiESelectionTarget.eST_ToothList)
                        {
                            // The tooth models are shared singletons that outlive their
                            // registration, so they are hidden here instead of being discarded.
                            SiCToothSelectorBioGenRefToothModel.Instance.IsVisible = false;
                        }

                        if (data.selectionListKey.GetTarget() == SiESelectionTarget.eST_ToothSelectorList)
                        {
                            ToothSelector.Manager.SiCToothSelectorModel.Instance.IsVisible = false;
                        }

                        if (data.selectionListKey.GetTarget() == SiESelectionTarget.eST_AcqAreaCalculationList)
                        {
                            SiCAcqAreaCalculationFlyoutManager.Instance.ShowFlyout = false;
                        }

                        if (data.selectionListKey.GetTarget() == SiESelectionTarget.eST_ModelList)
                        {
                            // Counterpart of the update case for eST_ModelList, which sets this
                            // flag to true every time that list receives an update.
                            SiCOrderSelection.Instance.IsInSaveAsWorkFlow = false;
                        }
                    }
                    break;
                case SiEMessageAction.eMA_Create:
                    using (new SiCAPIPPAuto(cmdName))
                    {
                        // A create for a key that already has lists first removes all of them, so
                        // the new control ends up as the only match. More than one existing match
                        // is reported as an error, with the key and count, only when development
                        // logging is on.
                        if (ctrls.Length > 0)
                        {
                            using (new SiCAPIPPAuto(subCmdName))
                            {
                                if (ctrls.Length > 1 && SiCLogger.IsDevelopmentLoggingEnabled)
                                {
                                    SiCDebugHelper.ErrorWithSource(new SiCCallSiteInfo("ProcessMessage", "C:\\BuildAgent\\work\\2d08a5d756797a11\\Sources\\Applications\\Common\\GUI\\ElteLix\\Controls\\SelectionList\\SiCSelectionListManager.cs", 903), this,
                                        "eMA_Create - {1} of the {0} elements to create were already present.",
                                        data.selectionListKey, ctrls.Length);
                                }
                                RemoveSelectionLists(ctrls);
                            }
                        }

                        // Can throw when a required existing control is missing from the main
                        // window (see the Validate helpers); by then the old lists for the key
                        // have already been removed.
                        listControl = CreateSelectionList(data);

                        // Optional parameters are handed over right after creation, and the update
                        // pass repeats the same hand-over for the same message. A duplicate m_sKey
                        // in the message makes Dictionary.Add throw ArgumentException.
                        var iOptionalInfoReceiver = listControl as SiIOptionalInfoReceiver;
                        if (iOptionalInfoReceiver != null && data.optionalParameters != null)
                        {
                            Dictionary<string, string> dict = new Dictionary<string, string>();
                            foreach (var pair in data.optionalParameters)
                            {
                                string key = pair.m_sKey;
                                string val = pair.m_sValue;
                                dict.Add(key, val);
                            }
                            iOptionalInfoReceiver.UpdateOptionalParameters(dict);
                        }
                    }
                    // Falls through so the newly created control goes through the same update
                    // steps as an existing one, with listControl now set.
                    goto case SiEMessageAction.eMA_Update;
                case SiEMessageAction.eMA_Update:
                    // Reached with null for an update whose key matched no list or more than one.
                    // Nothing is applied, and the error with the message members is logged only
                    // when development logging is on; the event is still raised.
                    if (listControl == null)
                    {
                        if (SiCLogger.IsDevelopmentLoggingEnabled)
                        {
                            SiCLogger.LogWithObjectMembers(SiELogLevel.ERROR, string.Format("eMA_Update - Trying to access a List-Control that doesn't exist. Target: {0}. Please initialize it with eMA_Create first.", data.selectionListKey.GetTarget()), data, false, SiCMessageMemberFormat.OutputVerbosity.Verbose, "ProcessMessage", "C:\\BuildAgent\\work\\2d08a5d756797a11\\Sources\\Applications\\Common\\GUI\\ElteLix\\Controls\\SelectionList\\SiCSelectionListManager.cs", 939);
                        }
                    }
                    else
                    {
                        #region SortType

                        using (new SiCAPIPPAuto(cmdName))
                        {
                            // Only sortable lists are touched. A create that leaves the sort type
                            // at eST_None is switched to ascending, writing back into data, while
                            // an update with eST_None keeps the current direction; an unknown enum
                            // value throws.
                            var sortableListControl = listControl as SiISortedSelectionList;
                            if (sortableListControl != null)
                            {
                                if (data.eMsgAction == SiEMessageAction.eMA_Create && data.eSortType == SiESelectionListSortType.eST_None)
                                {
                                    data.eSortType = SiESelectionListSortType.eST_Ascending;
                                }
                                switch (data.eSortType)
                                {
                                    case SiESelectionListSortType.eST_None:
                                        break;
                                    case SiESelectionListSortType.eST_Descending:
                                        sortableListControl.SortDirection = ListSortDirection.Descending;
                                        break;
                                    case SiESelectionListSortType.eST_Ascending:
                                        sortableListControl.SortDirection = ListSortDirection.Ascending;
                                        break;
                                    default:
                                        throw new ArgumentOutOfRangeException();
                                }
                            }
                        }

                        #endregion

                        SetKeys(listControl, data);
                        // eNone means keep the current type, so an update that omits the type does
                        // not reset a list to another selection mode.
                        if (data.eSelectionListType != SiESelectionListType.eNone)
                        {
                            listControl.SelectionListType = data.eSelectionListType;
                        }

                        // Stays null for any target without a case in the switch; then no items
                        // are added, updated or removed, and only keys, options, enabled state,
                        // registration and visibility are applied.
                        IList source = null;
                        var target = data.selectionListKey.GetTarget();

                        switch (target)
                        {
                            case SiESelectionTarget.eST_DeviceList:
                                // The device list is also handed to the mill status manager before
                                // it becomes the item source.
                                SiCMillStatusManager.Instance.UpdateDeviceList(data.aDeviceList);
                                source = data.aDeviceList;
                                break;
                            case SiESelectionTarget.eST_PropertySelectionList:
                                // Combined sources concatenate several typed arrays into one list
                                // of SiSListItemInfoBase in a fixed order. Each item keeps its own
                                // eMsgAction, so one message can create, update and delete items
                                // of different kinds in one pass.
                                source = data.aSidePanelItemList.Concat<SiSListItemInfoBase>(data.aListInfoList).Concat(data.aToolAidItemList)
                                       .Concat(data.aMillOptionsList)
                                       .Concat(data.aMillStackExportList)
                                       .Concat(data.aDeviceList)
                                       .Concat(data.aCaseDetailsRestorationOptionsList)
                                       .ToList();
                                break;
                            case SiESelectionTarget.eST_BlockCompanyList:
                                source = data.aBlockList;
                                break;
                            case SiESelectionTarget.eST_ModelList:
                                // Every update of the model list sets the save-as flag; deleting
                                // the list clears it.
                                SiCOrderSelection.Instance.IsInSaveAsWorkFlow = true;
                                source = data.aPatientList;
                                break;
                            case SiESelectionTarget.eST_ModelListAcq:
                            case SiESelectionTarget.eST_SearchPatientCard:
                                source = data.aPatientList;
                                break;

                            case SiESelectionTarget.eST_ActionItems:
                            case SiESelectionTarget.eST_ActionItemsPreview:
                                source = data.aActionItemInfoList;
                                break;

                            case SiESelectionTarget.eST_RestorationTypeList:
                                source = data.aRestorationTypeList;
                                break;
                            case SiESelectionTarget.eST_DesignModeList:
                                source = data.aDesignModeList;
                                break;
                            case SiESelectionTarget.eST_MillModeList:
                                source = data.aMillModeList;
                                break;
                            case SiESelectionTarget.eST_MillOptionList:
                                source = data.aMillOptionsList;
                                break;
                            case SiESelectionTarget.eST_MillingMode:
                                source = data.aMillStackExportList;
                                break;
                            case SiESelectionTarget.eST_MaterialList:
                            case SiESelectionTarget.eST_OrderMaterial:
                                source = data.aMaterialList;
                                break;
                            case SiESelectionTarget.eST_BlockList:
                                source = data.aBlockCompanyList;
                                break;

                            case SiESelectionTarget.eST_ThumbnailList:
                            case SiESelectionTarget.eST_AcqAreaImageList:
                                source = data.aThumbnailList;
                                break;

                            case SiESelectionTarget.eST_CaseList:
                                source = data.aCaseList;
                                break;
                            case SiESelectionTarget.eST_ToothList:
                                source = data.aToothList;
                                break;

                            case SiESelectionTarget.eST_ConfigList:
                                source = data.aConfigList;
                                break;
                            case SiESelectionTarget.eST_ConfigOptions:
                            case SiESelectionTarget.eST_ConfigOptionsT3:
                                source = data.aConfigOptionsList;
                                break;
                            case SiESelectionTarget.eST_ConfigParameterList:
                            case SiESelectionTarget.eST_PresetParameterList:
                                source = data.aParametersList;
                                break;
                            case SiESelectionTarget.eST_GenericMachineConfigurationList:
                                source = data.aConfigGenericMachinesList;
                                break;

                            case SiESelectionTarget.eST_GenericMachineList:
                                source = data.aGenericMachineList;
                                break;
                            case SiESelectionTarget.eST_SidePanelPresetParameterEditor:
                                source = data.aParameterSetDTOList;
                                break;
                            case SiESelectionTarget.eST_ConfigDeviceList:
                                source = data.aConfigDeviceList;
                                break;
                            case SiESelectionTarget.eST_ConfigBlueCamList:
                                source = data.aConfigBlueCamList;
                                break;
                            case SiESelectionTarget.eST_ConfigInEosBlueList:
                                source = data.aConfigInEosBlueList;
                                break;
                            case SiESelectionTarget.eST_ConfigCCTCamList:
                                source = data.aConfigCCTCamList;
                                break;
                            case SiESelectionTarget.eST_ConfigQCCCamList:
                                source = data.aConfigQCCCamList;
                                break;
                            case SiESelectionTarget.eST_ConfigInEos2List:
                                source = data.aConfigInEos2List;
                                break;
                            case SiESelectionTarget.eST_ConfigInEos2MList:
                                source = data.aConfigInEos2MList;
                                break;
                            case SiESelectionTarget.eST_ConfigLanguageList:
                                source = data.aConfigLanguageList;
                                break;
                            case SiESelectionTarget.eST_BlockColorList:
                                source = data.aBlockColorList;
                                break;
                            case SiESelectionTarget.eST_BridgeElementView:
                                source = data.aBridgeElementList;
                                break;

                            //need for Block-Selection 
                            case SiESelectionTarget.eST_Acquisition:
                                source = data.aAcqAreaList;
                                break;
                            case SiESelectionTarget.eST_AcqAreaCalculationList:
                                source = data.aAcqAreaCalculationList;
                                break;

                            case SiESelectionTarget.eST_AddDevice:
                                source = data.aConfigOptionsList;
                                break;
                            case SiESelectionTarget.eST_AddDeviceMultiple:
                                source = data.aConfigOptionsList;
                                break;

                            case SiESelectionTarget.eST_AcqLiveViewOptionList:
                            case SiESelectionTarget.eST_AcqLiveViewSubOptionList:
                                source = data.aAcqLiveViewOptionList;
                                break;
                            case SiESelectionTarget.eST_RestorationElementList:
                            case SiESelectionTarget.eST_BridgeElementList:
                                source = data.aRestorationElementSelectorList;
                                break;

                            case SiESelectionTarget.eST_ViewOptionList:
                            case SiESelectionTarget.eST_ViewOptionListAcq:
                                source = data.aViewOptionsItemList;
                                break;

                            case SiESelectionTarget.eST_StackInfoModel:
                            case SiESelectionTarget.eST_StackInfoModelLegend:
                            case SiESelectionTarget.eST_VirtualArticulatorLegend:
                            case SiESelectionTarget.eST_PropertySelectionList2DModeLegend:
                            case SiESelectionTarget.eST_SmileDesignFeaturePointLegend:
                            case SiESelectionTarget.eST_DockIconPresenterDentalMode:
                            case SiESelectionTarget.eST_StackLegend:
                            case SiESelectionTarget.eST_VolumeSliceView:
                                if (target == SiESelectionTarget.eST_StackLegend)
                                {
                                    // The legend adapter receives data by ref and may replace or
                                    // rewrite it before the source is built, so the concatenation
                                    // below sees the processed item arrays.
                                    SiCSidePanelLegendAdapter.Instance.ProcessItems(ref data, data.selectionListKey);
                                }

                                source =
                                    data.aSidePanelItemList.Concat<SiSListItemInfoBase>(data.aListInfoList).Concat(data.aToolAidItemList).ToList();

                                // The flag is true only when isEnabled and isVisible are both
                                // present and true; for example isEnabled true with isVisible null
                                // gives false. The adapter then receives only the side-panel items
                                // for this key, not the other concatenated arrays.
                                bool visi = false;
                                if (data.isEnabled != null && data.isEnabled.Value && data.isVisible != null &&
                                    data.isVisible.Value)
                                {
                                    visi = true;
                                }
                                SiCFastInteractionBagelAdapter.Instance.AddTargetItems(data.selectionListKey, data.aSidePanelItemList, visi);

                                break;

                            case SiESelectionTarget.eST_SidePanelScanMode:
                            case SiESelectionTarget.eST_SmileDesignFeaturePoint:
                                source = data.aToolAidItemList.Concat<SiSListItemInfoBase>(data.aLabelValueInfoList).Concat(data.aSidePanelItemList).ToList();
                                break;
                            case SiESelectionTarget.eST_InterproxOverview:
                                source =
                                    data.aToolAidItemList.Concat<SiSListItemInfoBase>(data.aTreatmentStepInfoList).ToList();
                                break;
                            case SiESelectionTarget.eST_SmileDesign:
                            case SiESelectionTarget.eST_SmileDesignTMPSpace:
                            case SiESelectionTarget.eST_SmileDesignFBTSpace:

                                // Same visibility rule as above, but here the Bagel items
                                // themselves are registered for the key; the delete branch removes
                                // all items for this key from the adapter again.
                                source = data.aBagelItemList;

                                bool visible = false;
                                if (data.isEnabled != null && data.isEnabled.Value && data.isVisible != null &&
                                    data.isVisible.Value)
                                {
                                    visible = true;
                                }
                                SiCFastInteractionBagelAdapter.Instance.AddTargetItems(data.selectionListKey, data.aBagelItemList, visible);
                                break;

                            case SiESelectionTarget.eST_InteroxSelection:
                            case SiESelectionTarget.eST_PluginCutbackSelection:
                            case SiESelectionTarget.eST_ModelAnalysis:
                            case SiESelectionTarget.eST_IntraoperativeScan:
                            case SiESelectionTarget.eST_ToolAidOverview:
                                // Tool-aid items come first and list infos after, so mixed lists
                                // present them in that order when items are added one by one.
                                source = data.aToolAidItemList.Concat<SiSListItemInfoBase>(data.aListInfoList).ToList();
                                break;
                            case SiESelectionTarget.eST_InEosToolAidItemsAdmin:
                            case SiESelectionTarget.eST_TestDeviceAdmin:
                            case SiESelectionTarget.eST_CCDCameraToolAidItemsAdmin:
                            case SiESelectionTarget.eST_ProductInfoAdmin:
                            case SiESelectionTarget.eST_FactoryInfoAdmin:
                            case SiESelectionTarget.eST_SinteringAdmin:
                            case SiESelectionTarget.eST_VitaToolAidItemsAdmin:
                                // All administration targets here share one tool-aid admin array;
                                // which items a list gets depends only on what the sender filled
                                // in for that message.
                                source = data.aToolAidAdminItemList;
                                break;
                            case SiESelectionTarget.eST_InteroxSelectionSmall:
                                source = data.aBagelItemList;
                                break;
                            
                            case SiESelectionTarget.eST_ConfigOptionsAddDeviceInEosX5:
                                source = data.aAddDeviceInfoList;
                                break;
                            case SiESelectionTarget.eST_ConfigOptionsAddDeviceBlueCam:
                                source = data.aDeviceConfigurationMCXL;
                                break;
                            case SiESelectionTarget.eST_ConfigOptionsAddDeviceInEos:
                                source = data.aDeviceConfigurationMCL;
                                break;

                            case SiESelectionTarget.eST_TiBaseCompanyList:
                                source = data.aTiBaseCompanyList;
                                break;

                            case SiESelectionTarget.eST_TiBaseList:
                                source = data.aTiBaseList;
                                break;

                            case SiESelectionTarget.eST_TiBaseConnectionList:
                            case SiESelectionTarget.eST_ImplantTIBaseConnectionAdmin:
                                source = data.aTiBaseConnectionList;
                                break;

                            case SiESelectionTarget.eST_InterproxPropertySelectionList:
                                source = data.aParameterGroup;
                                break;

                            case SiESelectionTarget.eST_InitialSprueOption:
                                source = data.aConfigOptionsList;
                                break;
                            case SiESelectionTarget.eST_PerspectiveRightList:
                            case SiESelectionTarget.eST_PerspectiveLeftList:
                            case SiESelectionTarget.eST_PerspectiveBridgeList:
                                source = data.aAddAreaList;
                                break;

                            case SiESelectionTarget.eST_ThumbnailFilterList:
                                source = data.aThumbnailFilterList;
                                break;

                            case SiESelectionTarget.eST_ThumbnailModifyList:
                                source = data.aThumbnailModifyList;
                                break;
                            case SiESelectionTarget.eST_ThumbnailOptionsList:
                                source = data.aThumbnailOptionsList;
                                break;
                            case SiESelectionTarget.eST_ThumbnailSelectList:
                                source = data.aThumbnailSelectList;
                                break;

                            case SiESelectionTarget.eST_MaterialClass:
                                source = data.aMaterialClassList;
                                break;
                            case SiESelectionTarget.eST_Shade:
                                source = data.aShadeGroupList;
                                break;
                            case SiESelectionTarget.eST_ShadeGuide:
                                source = data.aShadeGuideList;
                                break;
                            case SiESelectionTarget.eST_ShadeColor:
                                source = data.aShadeColorList;
                                break;
                            case SiESelectionTarget.eST_DentinBlockList:
                                source = data.aDentineBlockList;
                                break;

                            case SiESelectionTarget.eST_RecentFilesList:
                                source = data.aRecentFilesList;
                                break;
                            case SiESelectionTarget.eST_ToothSelectorList:
                                source = data.aToothSelectorList;
                                break;

                            case SiESelectionTarget.eST_DragDropResponseList:
                                source = data.aDragDropResponseList;
                                break;

                            case SiESelectionTarget.eST_StackOrderInfo:
                                source = data.aStackOrderList;
                                break;
                            case SiESelectionTarget.eST_StackJobInfo:
                                source = data.aStackJobList;
                                break;
                            case SiESelectionTarget.eST_StackElement:
                                source = data.aStackJobList;
                                break;
                            case SiESelectionTarget.eST_StackOrder:
                                source = data.aStackOrderList;
                                break;
                            case SiESelectionTarget.eST_StackJob:
                                source = data.aStackLegendList;
                                break;
                            case SiESelectionTarget.eST_ModelGenLegend:
                                source = data.aModelGenLegendList;
                                break;
                            case SiESelectionTarget.eST_MaterialClassBasePlate:
                                source = data.aModelGenBasePlateList;
                                break;
                            case SiESelectionTarget.eST_PropertySelectionListDentalMode:
                                source = data.aDockIconPresenterList;
                                break;
                            case SiESelectionTarget.eST_FeaturePointList:
                                source = data.aFeaturePointList;
                                break;
                            case SiESelectionTarget.eST_ModelAnalysisList:
                                source = data.aModelAnalysisItemList;
                                break;
                            case SiESelectionTarget.eST_ScanbodyType:
                                source = data.aScanbodyTypeList;
                                break;
                            case SiESelectionTarget.eST_ConfigPluginDetails:
                            case SiESelectionTarget.eST_ConfigPluginList:
                                source = data.aConfigPluginList;
                                break;
                            case SiESelectionTarget.eST_TiScan:
                                source = data.aTiScanList;
                                break;
                            case SiESelectionTarget.eST_MultiUnitAbutment:
                                source = data.aMultiUnitAbutmentList;
                                break;
                            case SiESelectionTarget.eST_AdhesiveCap:
                                source = data.aAdhesiveCapList;
                                break;
                            case SiESelectionTarget.eST_Implant:
                            case SiESelectionTarget.eST_PatientCardImplant:
                                source = data.aImplantList;
                                break;
                            case SiESelectionTarget.eST_MultiLayerBridgeDefinition:
                                source= data.aRestorationElementSelectorList;
                                break;
                            case SiESelectionTarget.eST_MaterialProcessing:
                                source = data.aMaterialProcessingList;
                                break;
                            case SiESelectionTarget.eST_ScanbodyOnePiece:
                            case SiESelectionTarget.eST_PatientCardImplantOnePiece:
                                source = data.aScanbodyOnePieceList;
                                break;
                            case SiESelectionTarget.eST_StackJobFilterOptions:
                                source = data.aFilterOptionItemList;
                                break;
                            case SiESelectionTarget.eST_CerecGuideType:
                                source = data.aCerecGuideTypeList;
                                break;
                            case SiESelectionTarget.eST_InterproxWorkflowList:
                                // For this workflow target the device entries come before the
                                // side-panel items in the concatenated source.
                                source = data.aDeviceList.Concat<SiSListItemInfoBase>(data.aSidePanelItemList).ToList();
                                break;
                            case SiESelectionTarget.eST_InterproxSaveMilllingList:
                                source = data.aMillModeList.Concat<SiSListItemInfoBase>(data.aMillOptionsList).Concat(data.aDeviceList).Concat(data.aToolAidItemList).Concat(data.aMillStackExportList).ToList();
                                break;
                            case SiESelectionTarget.eST_ToolAidUpdateDestinationSelection:
                                source = data.aBlockList;
                                break;
                            case SiESelectionTarget.eST_EquipmentInfo:
                                source = data.aStackAdditionalList;
                                break;
                            case SiESelectionTarget.eST_StackBlockList:
                                source = data.aStackBlockList;
                                break;
                            case SiESelectionTarget.eST_StackMultiblockAdapter:
                            case SiESelectionTarget.eST_MultiblockAdapterPreform:
                                source = data.aMultiblockAdapterItemList;
                                break;
                            case SiESelectionTarget.eST_ImplantConnectionList:
                                source = data.aImplantConnectionTypeInfoList;
                                break;
                            case SiESelectionTarget.eST_OrthoExportList:
                                source = data.aOrthoExportList;
                                break;
                             case SiESelectionTarget.eST_SmileDesignTMPSpaceOptions:
                                source = data.aToolAidItemList.Concat<SiSListItemInfoBase>(data.aLabelValueInfoList).Concat(data.aSidePanelItemList).ToList();

                                bool smileDesignVisible = false;
                                if (data.isEnabled != null && data.isEnabled.Value && data.isVisible != null &&
                                    data.isVisible.Value)
                                {
                                    smileDesignVisible = true;
                                }
                                // For this options target the visibility rule is applied to the
                                // side-panel items, while the source also contains tool-aid and
                                // label items that the adapter does not receive.
                                SiCFastInteractionBagelAdapter.Instance.AddTargetItems(data.selectionListKey, data.aSidePanelItemList, smileDesignVisible);
                                break;
                            case SiESelectionTarget.eST_SmileDesignTMPSpaceColorSelection:
                                source = data.aMillModeList.Concat<SiSListItemInfoBase>(data.aDetailLevel).Concat(data.aToolAidItemList).ToList();
                                break;
                            case SiESelectionTarget.eST_CaseDetailsOptionsInterrox:
                                source =
                                    data.aCaseDetailsRestorationOptionsList.Concat<SiSListItemInfoBase>(data.aToolAidItemList).Concat(data.aCaseDetailsCompactRestorationList).ToList();
                                break;
                            case SiESelectionTarget.eST_CaseDetailsRestorationOptionsList:
                                source = data.aCaseDetailsRestorationOptionsList;
                                break;
                            case SiESelectionTarget.eST_CaseDetailsNotificationInterrox:
                                source = data.aMillStackExportList.Concat<SiSListItemInfoBase>(data.aToolAidItemList).Concat(data.aCaseDetailsRestorationOptionsList).ToList();
                                break;
                            case SiESelectionTarget.eST_CaseDetails:
                                source =
                                    data.aCaseDetailsRestorationList.Concat<SiSListItemInfoBase>(data.aCaseDetailsOptionInfoList).ToList();
                                break;
                            case SiESelectionTarget.eST_PickPoint:
                                source = data.aPickPointInfoList;
                                break;
                            case SiESelectionTarget.eST_HelpEntryList:
                                source = data.aMainSceneHintInfoList;
                                break;
                            case SiESelectionTarget.eST_VolumeImportDialog:
                                source = data.aVolumeInfoList;
                                break;
                            case SiESelectionTarget.eST_SystemMenuItems:
                                source = data.aSystemMenuItemInfo;
                                break;

                            case SiESelectionTarget.eST_ViewLibrary:
                                source =
                                    data.aToolAidItemList.Concat<SiSListItemInfoBase>(data.aToolAidAdminItemList)
                                       .Concat(data.aScanbodyTypeList)
                                       .Concat(data.aTiBaseCompanyList)
                                       .Concat(data.aTiScanList)
                                       .Concat(data.aMaterialList)
                                       .Concat(data.aMaterialClassList)
                                       .Concat(data.aDeviceList)
                                       .Concat(data.aModelGenBasePlateList)
                                       .Concat(data.aSidePanelItemList)
                                       .Concat(data.aListInfoList)
                                       .ToList();
                                break;

                            case SiESelectionTarget.eST_ArchiveDialog:
                                source =
                                    data.aStackOrderList.Concat<SiSListItemInfoBase>(data.aStackJobList)
                                       .ToList();
                                break;
                            case SiESelectionTarget.eST_ArchiveSelectionList:
                                source = data.aConfigArchiveList;
                                break;
                        }

                        // Applied on every update, including the first one after a create, using
                        // the same fixed-or-side-panel decision as at creation.
                        if (IsSidePanelTarget(data.selectionListKey))
                        {
                            ApplySidePanelOptions(data);
                        }

                        var iOptionalInfoReceiver = listControl as SiIOptionalInfoReceiver;
                        if (iOptionalInfoReceiver != null && data.optionalParameters != null)
                        {
                            Dictionary<string, string> dict = new Dictionary<string, string>();
                            foreach (var pair in data.optionalParameters)
                            {
                                string key = pair.m_sKey;
                                string val = pair.m_sValue;
                                dict.Add(key, val);
                            }
                            iOptionalInfoReceiver.UpdateOptionalParameters(dict);
                        }

                        // An empty source still enters this block, but the monolithic update
                        // bracket below is skipped for it.
                        if (source != null)
                        {
                            // Monolithic lists get ListUpdateStarted before and
                            // ListUpdateCompleted after the item loop, both under the same
                            // non-empty test, so the two calls come in pairs unless an item
                            // operation throws in between.
                            var targetList = listControl as SiIMonolithicList;
                            if (targetList != null && source.Count > 0)
                            {
                                targetList.ListUpdateStarted();
                            }
                            // For these targets new items are collected and added in one AddRange
                            // call after the loop, while updates and deletes are applied
                            // immediately as they are met; every other target adds items one at a
                            // time.
                            if (data.selectionListKey.GetTarget() == SiESelectionTarget.eST_ModelListAcq ||
                                data.selectionListKey.GetTarget() == SiESelectionTarget.eST_ModelList ||
                                data.selectionListKey.GetTarget() == SiESelectionTarget.eST_CaseList ||
                                data.selectionListKey.GetTarget() == SiESelectionTarget.eST_StackJobInfo ||
                                data.selectionListKey.GetTarget() == SiESelectionTarget.eST_StackOrderInfo ||
                                data.selectionListKey.GetTarget() == SiESelectionTarget.eST_StackBlockList ||
                                data.selectionListKey.GetTarget() == SiESelectionTarget.eST_EquipmentInfo ||
                                data.selectionListKey.GetTarget() == SiESelectionTarget.eST_ActionItems ||
                                data.selectionListKey.GetTarget() == SiESelectionTarget.eST_ArchiveDialog)
                            {
                                foreach (SiSListItemInfoBase info in source)
                                {
                                    SiEMessageAction messageAction = info.eMsgAction;

                                    // An item counts as new when it says create, or when it
                                    // carries no action of its own inside a create message; for
                                    // example an item with eMA_None inside an update message is
                                    // ignored.
                                    if ((messageAction == SiEMessageAction.eMA_Create) ||
                                        ((messageAction == SiEMessageAction.eMA_None) &&
                                         (data.eMsgAction == SiEMessageAction.eMA_Create)))
                                    {
                                        // _createList is a member buffer reused for every message;
                                        // it is emptied right after AddRange, so it starts empty
                                        // for the next batched target.
                                        _createList.Add(info);
                                    }
                                    else if (messageAction == SiEMessageAction.eMA_Update)
                                    {
                                        // A failed update or delete is only logged as a
                                        // development warning naming the item and key; processing
                                        // continues with the next item.
                                        if (!listControl.UpdateItem(info))
                                        {
                                            SiCLogger.DevWarning($"SelectionListManager_MessageArrived: Update - ListItem '{info}' not found in '{data.selectionListKey}'.", "ProcessMessage", "C:\\BuildAgent\\work\\2d08a5d756797a11\\Sources\\Applications\\Common\\GUI\\ElteLix\\Controls\\SelectionList\\SiCSelectionListManager.cs", 1557);
                                        }
                                    }
                                    else if (messageAction == SiEMessageAction.eMA_Delete)
                                    {
                                        if (!listControl.RemoveItem(info))
                                        {
                                            SiCLogger.DevWarning($"SelectionListManager_MessageArrived: Delete - ListItem '{info}' not found in '{data.selectionListKey}'.", "ProcessMessage", "C:\\BuildAgent\\work\\2d08a5d756797a11\\Sources\\Applications\\Common\\GUI\\ElteLix\\Controls\\SelectionList\\SiCSelectionListManager.cs", 1564);
                                        }
                                    }
                                }
                                // Because the batch is added after the loop, new items reach the
                                // list after all updates and deletes of the same message were
                                // applied.
                                if (_createList.Count > 0)
                                {
                                    listControl.AddRange(_createList);
                                    _createList.Clear();
                                }
                            }
                            else
                            {
                                foreach (SiSListItemInfoBase info in source)
                                {
                                    // check if we have to move the context bar function item from the SidePanel to the ContextBar
                                    // works only with SidePanel behind a container (which is assigned to the target)
                                    if (!IsSidePanelTarget(data.selectionListKey) ||
                                         !SiCContextBarManager.IsContextBarFunction(info))
                                    {

                                        SiEMessageAction messageAction = info.eMsgAction;

                                        if ((messageAction == SiEMessageAction.eMA_Create) ||
                                            ((messageAction == SiEMessageAction.eMA_None) &&
                                             (data.eMsgAction == SiEMessageAction.eMA_Create)))
                                        {
                                            listControl.AddItem(info);
                                        }
                                        else if (messageAction == SiEMessageAction.eMA_Update)
                                        {
                                            if (!listControl.UpdateItem(info))
                                            {
                                                SiCLogger.DevWarning($"SelectionListManager_MessageArrived: Update - ListItem '{info}' not found in '{data.selectionListKey}'.", "ProcessMessage", "C:\\BuildAgent\\work\\2d08a5d756797a11\\Sources\\Applications\\Common\\GUI\\ElteLix\\Controls\\SelectionList\\SiCSelectionListManager.cs", 1591);
                                            }
                                        }
                                        else if (messageAction == SiEMessageAction.eMA_Delete)
                                        {
                                            if (!listControl.RemoveItem(info))
                                            {
                                                SiCLogger.DevWarning($"SelectionListManager_MessageArrived: Delete - ListItem '{info}' not found in '{data.selectionListKey}'.", "ProcessMessage", "C:\\BuildAgent\\work\\2d08a5d756797a11\\Sources\\Applications\\Common\\GUI\\ElteLix\\Controls\\SelectionList\\SiCSelectionListManager.cs", 1598);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // SidePanel item should move to context bar 
                                        object funcCtx = null;
                                        // Only tool-aid items carry a function context; any other
                                        // item routed to this branch has no effect.
                                        if (info is SiSToolAidItemInfo)
                                        {
                                            funcCtx = (info as SiSToolAidItemInfo).m_eToolAidFunction;
                                        }
                                        if (funcCtx != null)
                                        {
                                            // Deleted, disabled or hidden functions are
                                            // unregistered from the context bar, and all others
                                            // are registered together with the whole message.
                                            // isEnabled and isVisible are nullable, so a null
                                            // value does not equal false and counts as enabled and
                                            // visible.
                                            if (info.eMsgAction == SiEMessageAction.eMA_Delete ||
                                                info.isEnabled == false || info.isVisible == false)
                                            {
                                                SiCContextBarManager.Instance.UnregisterSidePanelOption(info);
                                            }
                                            else
                                            {
                                                SiCContextBarManager.Instance.RegisterSidePanelOption(info, data);
                                            }
                                        }
                                    }
                                }
                            }

                            var iTargetList = listControl as SiIMonolithicList;
                            if (iTargetList != null && source.Count > 0)
                            {
                                iTargetList.ListUpdateCompleted();
                            }
                        }

                        // Set only when the message carries a value; null leaves the enabled state
                        // unchanged.
                        if (data.isEnabled != null)
                        {
                            listControl.IsEnabled = data.isEnabled.Value;
                        }

                        // Registration and placement happen once per control. GetContainerOf runs
                        // even for lists not shown on the crystal layer, and it may create a
                        // container and add the list to it.
                        if(!selectionLists.Contains(listControl))
                        {
                            selectionLists.Add(listControl);
							object parent = GetContainerOf(listControl);

                            // Crystal-layer lists are shown through their container when they have
                            // one; otherwise a view-model-first list contributes its ViewControl
                            // and any other list contributes itself. The Contains check keeps the
                            // configuration layer from holding the same element twice when several
                            // lists share a container.
                            if (listControl.ShowOnCrystalLayer())
                            {
                                if (parent == null)
                                {
                                    var viewModelFirst = listControl as SiIViewModelFirst;
                                    if (viewModelFirst != null)
                                    {
                                        parent = viewModelFirst.ViewControl;
                                    }
                                    else
                                    {
                                        parent = listControl;
                                    }
                                }

                                if (parent != null && !SiCConfigurationLayerManager.Instance.Items.Contains(parent))
                                {
                                    SiCConfigurationLayerManager.Instance.Items.Add(parent);
                                }
                            }
                        }

                        // Visibility is applied last, after the control is registered and placed,
                        // and only when the message carries a value.
                        if (data.isVisible != null)
                        {
                            listControl.IsVisible = data.isVisible.Value;
                        }
                    }
                    break;
            }

            // Raised with the data as modified above, for example a create whose sort type was
            // switched to ascending.
            if (SelectionListChanged != null)
            {
                SelectionListChanged(this, new SiCSelectionListChangedEventArgs(data));
            }

            return listControl;
        }

        /// <summary>
        /// Undoes registration for each control: detaches it from its tile bar or crystal-layer
        /// container, removes empty containers or the bare element from the configuration layer,
        /// deletes side-panel or fixed-panel state for side-panel targets, and finally unregisters
        /// and clears the control.
        /// </summary>
        private void RemoveSelectionLists(SiISelectionList[] ctrls)
        {
            foreach (SiISelectionList graphic in ctrls)
            {
                // GetContainerOf can itself create and attach a container when the list had none
                // yet.
                if (GetContainerOf(graphic) is SiCSelectionListContainer item)
                {
                    // A list not on the crystal layer is detached only when a tile bar is
                    // registered for its target and currently holds it; the container is then also
                    // dropped from _containerList.
                    if (!graphic.ShowOnCrystalLayer())
                    {
                        //Normal CX5000 View
                        if (dictBarForTilePresenter.ContainsKey(graphic.GuiElementKey.GetTarget()))
                        {
                            SiCTilePresenterContainer tilePresenterBar;
                            dictBarForTilePresenter.TryGetValue(graphic.GuiElementKey.GetTarget(), out tilePresenterBar);
                            if (tilePresenterBar.AllItems.Contains(graphic))
                            {
                                tilePresenterBar.RemoveItem(graphic);
                                _containerList.Remove(item as SiCTilePresenterContainer);
                            }
                        }
                    }
                    else if (item.RemoveItem(graphic) && !item.HasItems && graphic.ShowOnCrystalLayer())
                    {
                        // Reached only after RemoveItem succeeded and left the container empty, so
                        // a shared container that still holds other lists stays on the
                        // configuration layer.
                        SiCConfigurationLayerManager.Instance.Items.Remove(item);
                        if (item is SiCTilePresenterContainer && _containerList.Contains(item as SiCTilePresenterContainer))
                        {
                            _containerList.Remove(item as SiCTilePresenterContainer);
                        }
                    }
                }
                else if (graphic.ShowOnCrystalLayer())
                {
                    // Without a container, the element removed mirrors what ProcessMessage added:
                    // the ViewControl for view-model-first lists, otherwise the list itself.
                    object parentElement = graphic;

                    var viewModelFirst = parentElement as SiIViewModelFirst;
                    if (viewModelFirst != null)
                    {
                        parentElement = viewModelFirst.ViewControl;
                    }

                    SiCConfigurationLayerManager.Instance.Items.Remove(parentElement);
                }

                // Context-bar options registered from the panel are unregistered first.
                // DeleteSidePanel returning false means no side panel existed for the key, and
                // then the fixed panel with that key is deleted instead.
                if (IsSidePanelTarget(graphic.GuiElementKey))
                {
                    SiCContextBarManager.Instance.UnregisterSidePanelItems(graphic.GuiElementKey.GetTarget());

                    //if not a normal panel check if it was a fixed panel.
                    if (!SiCSidePanelManager.Instance.DeleteSidePanel(graphic.GuiElementKey))
                    {
                        SiCFixedPanelManager.Instance.DeleteFixedPanel(graphic.GuiElementKey);
                    }
                }

                // Removal from the registry and ClearItems run for every control, whatever
                // happened to its container, so shared singletons such as the tooth models lose
                // their items but stay alive for the next create.
                selectionLists.Remove(graphic);
                graphic.ClearItems();
            }
        }

        #endregion

        #region SendResponse

        /// <summary>
        /// Responses are posted as level-2 WFA selection-list messages, and the event args are
        /// marked handled.
        /// </summary>
        protected override void SendResponseImplement(SiCHandledEventArgs<SiSMessageWFASelectionListData> args)
        {
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFASelectionListLevel2(args.Data));
            args.Handled = true;
        }

        #endregion

        #region SidePaneOptions

        /// <summary>
        /// Does nothing when the message has no side-panel options or when no view model exists for
        /// the key; the fixed-panel manager is asked only when fixed docking is forced, matching
        /// CreateSelectionList.
        /// </summary>
        private void ApplySidePanelOptions(SiSMessageGUISelectionListData data)
        {
            if (data.sidePanelOptions == null)
            {
                return;
            }
            SiCSidePanelViewModel sidePanelViewModel;
            if (data.sidePanelOptions.m_eForcedDockingState == SiESidePanelDockingState.eST_ForceFixedDockingState)
            {
                sidePanelViewModel = SiCFixedPanelManager.Instance.GetFixedPanelViewModel(data.selectionListKey);
            }
            else
            {
                sidePanelViewModel = SiCSidePanelManager.Instance.GetSidePanelViewModel(data.selectionListKey);
            }
            if (sidePanelViewModel != null)
            {
                sidePanelViewModel.ApplyOptions(data.sidePanelOptions);
            }
        }

        /// <summary>
        /// Classifies a target by the prefix of its enum name. Examples: eST_SidePanelScanMode and
        /// eST_ToolAidOverview give true, eST_PropertySelectionList gives false, and a null key
        /// gives false.
        /// </summary>
        private static bool IsSidePanelTarget(SiCSelectionListKey selectionListKey)
        {
            bool result = false;

            if (selectionListKey != null)
            {
                var targetString = selectionListKey.GetTarget().ToString();
                result = targetString.StartsWith("eST_SidePanel") || targetString.StartsWith("eST_ToolAid");
            }

            return result;
        }

        #endregion SidePanelOptions

        #endregion

        #region LUA

        /// <summary>
        /// Script entry point that forwards to the base class's logging-option handling on the
        /// singleton, creating the singleton if needed.
        /// </summary>
        [SiCLuaFunction("SetLoggingOptions", "usage: SetLoggingOptions(\"None|Message|Items\", \"FilterKey\") : Setzt Optionen für das Logging der Message-Daten")]
        public static void LuaSetLoggingOptions(object sender, SiCAPILuaEventArgs args)
        {
            Instance.LuaSetLoggingOptionsInternal(sender, args);
        }

        /// <summary>
        /// Converts a key string given from script into a SiCSelectionListKey with the GUI element
        /// key converter.
        /// </summary>
        protected override SiCSelectionListKey ParseKey(string keyStr)
        {
            return (SiCSelectionListKey)SiCGuiElementKeyConverter.FromString(keyStr, typeof(SiCSelectionListKey), null);
        }

        /// <summary>
        /// Accepts every key, so a log filter key never excludes a message in this manager.
        /// </summary>
        protected override bool MatchKey(SiCSelectionListKey logFilterKey, SiCSelectionListKey key)
        {
            return true;
        }

        /// <summary>
        /// The key used for logging and filtering is the message's selection list key.
        /// </summary>
        protected override SiCSelectionListKey GetKeyOf(SiSMessageGUISelectionListData data)
        {
            return data.selectionListKey;
        }

        /// <summary>
        /// Script helper that builds a create or delete message for a material list keyed
        /// eST_MaterialList, normal kind, "PerformanceTest". The message is posted, not processed
        /// here, so the list changes when the message handler delivers it.
        /// </summary>
        [SiCLuaFunction("CreateSelectionList", "usage: CreateSelectionList(itemCount) : Erzeugt eine (Material-)Selectionlist mit itemCount-Items. (0 = Löschen)")]
        public static void LuaCreateSelectionList(object sender, SiCAPILuaEventArgs args)
        {
            var paramCount = args.Parameters.Count;
            // Exactly one numeric argument is accepted; script numbers may arrive as int or
            // double, and anything else raises a script exception with the usage text.
            if (paramCount != 1)
            {
                throw new SiCLuaException(string.Format("usage: cadcam.gui.selectionlist.CreateSelectionList(itemCount)"));
            }
            var param = args.Parameters[0];
            if (!(param is int) && !(param is double))
            {
                throw new SiCLuaException(string.Format("usage: cadcam.gui.selectionlist.CreateSelectionList(itemCount)"));
            }
            // Convert.ToInt32 rounds a double to the nearest integer, with halves going to the
            // even value: 2.5 becomes 2 and 3.5 becomes 4.
            var itemCount = Convert.ToInt32(param);

            var key = new SiCSelectionListKey(SiESelectionTarget.eST_MaterialList, SiESelectionTargetKind.eSTK_Normal, "PerformanceTest");

            SiSMessageGUISelectionListData data;
            // Example: itemCount 3 builds materials with IDs 0, 1 and 2 named "Material 0" to
            // "Material 2". A count of 0 or less sends a delete for the same key instead.
            if (itemCount > 0)
            {
                var materialList = new List<SiSMaterial>(itemCount);
                for (uint i = 0; i < itemCount; i++)
                {
                    materialList.Add(new SiSMaterial { m_uiMaterialID = i, m_MaterialName = "Material " + i });
                }
                data = new SiSMessageGUISelectionListData()
                {
                    selectionListKey = key,
                    aMaterialList = materialList,
                    eMsgAction = SiEMessageAction.eMA_Create,
                };
            }
            else
            {
                // The delete message carries only the key and action and takes the same delete
                // path as any other list.
                data = new SiSMessageGUISelectionListData()
                {
                    selectionListKey = key,
                    eMsgAction = SiEMessageAction.eMA_Delete,
                };
                
            }
            // ReSharper disable once ObjectCreationAsStatement
            new SiCAPIMessageGUISelectionListLevel2(data).Post();
        }

        #endregion

        #region SelectionListHierarchy

        /// <summary>
        /// Finds or creates the container of a list; non-DependencyObject lists have none. The
        /// search tries, in order, tile bars already holding the list, the logical parent, the
        /// container of the registered list whose key equals the parent key, and finally a new
        /// container from SetContainerFor. A container found through the parent key or newly made
        /// gets the list added, associated with the parent's target name.
        /// </summary>
        internal SiCSelectionListContainer GetContainerOf(SiISelectionList selList)
        {
            if (!(selList is DependencyObject))
            {
                return null;
            }

            // The condition holds for any object that is not both a FrameworkElement and a
            // FrameworkContentElement, so the bars in _containerList are searched first and the
            // first bar whose AllItems contains the list is returned.
            if (!(selList is FrameworkElement) || !(selList is FrameworkContentElement))
            {
                //check if there is a tilebar for this type, and the content is equal to the selection list use it.
                //return because the FrameworkElement will be destroyed
                foreach (SiCTilePresenterContainer bar in _containerList)
                {
                    foreach (var element in bar.AllItems)
                    {
                        if (element.Equals(selList))
                        {
                            return bar;
                        }
                    }
                }
            }

            // A logical parent ends the search: it is returned when it is a container and as null
            // when it is any other element, without trying the parent key.
            DependencyObject parent = LogicalTreeHelper.GetParent((DependencyObject) selList);
            if (parent != null)
            {
                return parent as SiCSelectionListContainer;
            }

            SiCSelectionListContainer parentContainer = null;
            var parentKey = GetParentSelectionListKey((DependencyObject) selList);
            if (parentKey != null && !parentKey.IsEmpty())
            {
                foreach (var list in selectionLists)
                {
                    // ReferenceEquals stops a list from choosing itself as its parent; the
                    // parent's container is resolved recursively, which may create one for the
                    // parent as well.
                    if (!ReferenceEquals(list, selList)
                         && list.GuiElementKey == parentKey)
                    {
                        parentContainer = GetContainerOf(list);
                        break;
                    }
                }
            }
            if (parentContainer == null)
            {
                parentContainer = SetContainerFor(selList);
            }
            if (parentContainer != null)
            {
                string associatedTarget;

                // A non-null parent key, even an empty one, supplies its target name as the
                // association; for example a parent key of eST_SidePanelScanMode adds the list
                // with "eST_SidePanelScanMode". Without a parent key the association is null.
                if (parentKey != null)
                {
                    associatedTarget = parentKey.GetTarget().ToString();
                    parentContainer.AddItem(selList, associatedTarget);
                }
                else
                {
                    parentContainer.AddItem(selList, null);
                }

                return parentContainer;
            }

            return null;
        }

        /// <summary>
        /// Chooses a container for a list that has none. Tile-presenter models use the bar
        /// registered for their target, else a new container whose class and style depend on the
        /// target, and each such container is recorded in _containerList for later lookup and
        /// removal. Other lists use their own ContainerType, and no type means no container.
        /// </summary>
        internal SiCSelectionListContainer SetContainerFor(SiISelectionList selList)
        {
            Type containerType = null;
            SiCSelectionListContainer container = null;
            if (selList is SiCTilePresenterModel)
            {
                containerType = typeof(SiCTilePresenterContainer);
                // A registered bar takes precedence over the target-specific containers below, so
                // on products where SiCSubsystemManager_PropertyChanged registered the shared bar,
                // pick points and help entries join that bar.
                if (dictBarForTilePresenter.ContainsKey(selList.GuiElementKey.GetTarget()))
                {
                    SiCTilePresenterContainer tilePresenterBar;
                    dictBarForTilePresenter.TryGetValue(selList.GuiElementKey.GetTarget(), out tilePresenterBar);
                    if (tilePresenterBar != null)
                    {
                        container = tilePresenterBar;
                    }
                }
                else if (selList.GuiElementKey.GetTarget().Equals(SiESelectionTarget.eST_OrderMaterial))
                {
                    var newBar = (SiCTilePresenterContainer) Activator.CreateInstance(typeof(SiCTilePresenterContainer));
                    newBar.StylePattern = SiETilePresenterStyle.eTPS_IconListVerticalDifferentBackground;
                    container = newBar;
                }
                else if (selList.GuiElementKey.GetTarget().Equals(SiESelectionTarget.eST_PickPoint))
                {
                    var newBar = (SiCTilePresenterPickPointContainer)Activator.CreateInstance(typeof(SiCTilePresenterPickPointContainer));
                    newBar.StylePattern = SiETilePresenterStyle.eTPS_Canvas;
                    container = newBar;
                }
                else if (selList.GuiElementKey.GetTarget().Equals(SiESelectionTarget.eST_HelpEntryList))
                {
                    var newBar = (SiCTilePresenterMainSceneHintContainer)Activator.CreateInstance(typeof(SiCTilePresenterMainSceneHintContainer));
                    newBar.StylePattern = SiETilePresenterStyle.eTPS_UniformGrid;
                    container = newBar;
                }
                else if (selList.GuiElementKey.GetTarget().Equals(SiESelectionTarget.eST_GenericMachineList))
                {
                    var newBar = (SiCTilePresenterContainer)Activator.CreateInstance(typeof(SiCTilePresenterContainer));
                    newBar.StylePattern = SiETilePresenterStyle.eTPS_IconListVerticalTop;
                    container = newBar;
                }
                else
                {
                    container = (SiCTilePresenterContainer) Activator.CreateInstance(containerType);
                }

                // Recorded even when the registered shared bar was chosen, so that bar is added to
                // _containerList once per list placed in it.
                _containerList.Add(container as SiCTilePresenterContainer);
            }

            // containerType is set only in the tile-presenter branch, so this default path handles
            // every other list.
            if (containerType == null)
            {
                //default Type
                containerType = selList.ContainerType;
                if (containerType == null)
                {
                    return null;
                }
                container = (SiCSelectionListContainer) Activator.CreateInstance(containerType);
            }

            return container;
        }

        #endregion

        #region HelperFunctions

        /// <summary>
        /// Copies onto the model only the flags the info actually carries; a null model or info
        /// makes it a no-op, and IsSelected is applied only to models that are SiISelectable.
        /// </summary>
        public static void MergeItemInfoBase(SiIItemObject model, SiSItemInfoBase info)
        {
            if (model == null)
            {
                return;
            }

            if (info == null)
            {
                return;
            }

            if (info.isVisible != null)
            {
                model.IsVisible = info.isVisible.Value;
            }

            if (info.isEnabled != null)
            {
                model.IsEnabled = info.isEnabled.Value;
            }

            if (info.isSelected != null)
            {
                SiISelectable selectable = model as SiISelectable;
                if (selectable != null)
                {
                    selectable.IsSelected = info.isSelected.Value;
                }
            }
        }
        #endregion

        #region LayoutVersion

        /// <summary>
        /// Containers chosen by SetContainerFor for tile-presenter models; GetContainerOf searches
        /// them first and RemoveSelectionLists removes entries.
        /// </summary>
        private readonly List<SiCTilePresenterContainer> _containerList;
        /// <summary>
        /// Scratch buffer for the batched create path in ProcessMessage; it is cleared after each
        /// AddRange.
        /// </summary>
        private readonly List<SiSListItemInfoBase> _createList;
        /// <summary>
        /// Bars and controls found in the main window by the Validate helpers; once found they are
        /// reused for the life of the singleton.
        /// </summary>
        private SiCIconPresenterBarAcqLiveViewOption _iconPresenterBarAcqLiveViewOption;
        private SiCIconPresenterBarAcqLiveViewSubOption _iconPresenterBarAcqLiveViewSubOption;
        private SiCRestorationSelectorControl _restorationSelectorControl;
        private SiCRestorationSelectorControl _restorationSelectorBridgeControl;

        /// <summary>
        /// Runs on every property change of the subsystem manager but acts only on
        /// CurrentSubSystem, and only for the three product values listed. On the first such change
        /// it creates one shared tile container and registers it for 21 targets; on every change it
        /// restyles that container for the new subsystem.
        /// </summary>
        private void SiCSubsystemManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //add SidePanel Bar to the channel
            if (e.PropertyName == "CurrentSubSystem")
            {
                if (SiCApplicationInformationManager.Instance.ProductInfo.eProduct == EProduct.eMC_XL_50Disc ||
                    SiCApplicationInformationManager.Instance.ProductInfo.eProduct == EProduct.eMC_X_XL_50Disc ||
                    SiCApplicationInformationManager.Instance.ProductInfo.eProduct == EProduct.eInlabMC_X5)
                {
                    // The eST_BlockList entry serves as the marker for whether the shared bar
                    // exists. Since AddTilePresenterBarForKey keeps existing entries, a target
                    // already mapped to another container keeps it.
                    var bar = GetTilePresenterBar(SiESelectionTarget.eST_BlockList);
                    if (bar == null)
                    {
                        bar = new SiCTilePresenterContainer();

                        AddTilePresenterBarForKey(SiESelectionTarget.eST_BlockList, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_MaterialList, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_TiBaseConnectionList, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_TiBaseList, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_ScanbodyType, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_TiBaseCompanyList, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_ImplantConnectionList, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_Implant, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_TiScan, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_MultiUnitAbutment, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_AdhesiveCap, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_ScanbodyOnePiece, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_PickPoint, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_HelpEntryList, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_ShadeGuide, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_Shade, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_ShadeColor, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_MaterialClass, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_PatientCardImplant, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_ImplantTIBaseConnectionAdmin, bar);
                        AddTilePresenterBarForKey(SiESelectionTarget.eST_PatientCardImplantOnePiece, bar);
                    }
                    // Same style rule as the material and implant case in CreateSelectionList: a
                    // horizontal list box outside acquisition, a fixed-width vertical icon list
                    // inside it.
                    if (SiCSubsystemManager.Instance.CurrentSubSystem != ESubsystemMap.eSubS_Acquisition)
                    {
                        bar.StylePattern = SiETilePresenterStyle.eTPS_ListBoxHorizontal;
                    }
                    else
                    {
                        // acq is not initialized on dynamic size so set to fixed width
                        bar.StylePattern = SiETilePresenterStyle.eTPS_IconListVertical;
                    }
                }
            }
        }

        #endregion
    }
}
