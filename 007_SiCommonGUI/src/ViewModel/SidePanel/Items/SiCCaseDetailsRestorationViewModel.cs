/*
 * Presents one restoration of a case as a side-panel item. It mirrors the state pushed in through
 * Update and derives display values such as the icon, the type text and the design-mode text from
 * its restoration elements. It reports user edits back as selection-list messages. Update copies
 * each tri-state value that is present, refreshes the ten material, device and shade property view
 * models, and then merges the element list by create, attribute and delete actions. Every user
 * change goes through SendResponse, which builds and sends one message, and which drops messages
 * while incoming data is applied or a multi-selection is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo;
using FenraNo.Collections;
using FenraNo.CustomControls.ToothSelector;
using FenraNo.CustomControls.ToothSelector.Comparer;
using FenraNo.CustomControls.ToothSelector.Model;
using FenraNo.Commands;
using FenraNo.Data;
using FenraNo.Manager;
using System.Text.RegularExpressions;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;
using SiCommonGUI.Controls.SelectionList.ToothSelector;



namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public partial class SiCCaseDetailsRestorationViewModel : SiCSidePanelItemViewModel, SiIMultiSelectableItem
    {
        //==========================================================================================

        #region Membervariablen

        private bool _isDeleteVisible;
        /// <summary>
        /// The flags from here to _isFullDenture are written only in Update. The toggle commands
        /// ask for a change by message and never set IsMultiLayer or IsGingiva themselves, so a
        /// flag changes only when the receiver answers with a new value.
        /// </summary>
        private bool _isEditVisible;
        private bool _isApplyVisible;
        private bool _isCancelVisible;
        private bool _isMultiLayerVisible;
        private bool _isGingivaVisible;
        private bool _isConnectorDesignModeVisible;
        private bool _isConnectorDesignModeChanged;
        private bool _isExpanded;
        private bool _isInEditMode;
        private bool _isReducedView;
        private bool _isMultiLayer;
        private bool _isGingiva;
        private bool _isFullDenture;
        /// <summary>
        /// Set when an incoming IsMultiLayer value differs from the current one while the item is
        /// in edit mode. Any update that arrives outside edit mode clears it. In edit mode an equal
        /// value leaves an earlier mark in place. The next field follows the same rule for
        /// IsGingiva.
        /// </summary>
        private bool _isIsMultiLayerChanged;
        private bool _isIsGingivaChanged;
        private string _statusToolTip;
        /// <summary>
        /// Each property view model holds one selectable value and its list of choices. Update
        /// feeds them from the incoming info, and SendResponse reads them back through
        /// GetItemForResponse when changes are applied.
        /// </summary>
        private SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel> _materialCompany;
        private SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel> _material;
        private SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel> _topLayerMaterialCompany;
        private SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel> _topLayerMaterial;
        private SiCCaseDetailsRestorationPropertyViewModel<SiSDeviceInfo, SiCDeviceInfoAdapterViewModel> _millDevice;
        private SiCCaseDetailsRestorationPropertyViewModel<SiSMaterialClassInfo, SiCMaterialClassInfoAdapterViewModel> _materialClass;
        private SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel> _stumpShadeGuide;
        private SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel> _stumpShadeColor;
        private SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel> _finalShadeGuide;
        private SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel> _finalShadeColor;
        /// <summary>
        /// _connectorDesignMode holds the value last reported by Update, while
        /// _selectedConnectorDesignMode holds the user's choice. SendResponse includes the
        /// selection only when the two differ or no mode was reported.
        /// </summary>
        private SiCDesignModeViewModel _connectorDesignMode;
        private List<SiCDesignModeViewModel> _availableConnectorDesignModes;
        private SiCDesignModeViewModel _selectedConnectorDesignMode;
        /// <summary>
        /// The collection is merged in UpdateRestorationElements. _restorationElementsView is the
        /// filtered, sorted view over it that the UI and multi-selection enumerate.
        /// </summary>
        private ObservableCollection<SiCCaseDetailsRestorationElementViewModel> _restorationElements;
        private ListCollectionView _restorationElementsView;
        private string _toothLine;
        private SiERestorationTypeDesignModeCombination _designModeCombination;
        private SiCRelayCommand _editCommand;
        private SiCRelayCommand _deleteCommand;
        private SiCRelayCommand _applyCommand;
        private SiCRelayCommand _cancelCommand;
        private SiCRelayCommand _clickCommand;
        private SiCRelayCommand _toggleIsMultiLayerCommand;
        private SiCRelayCommand _toggleIsGingivaCommand;
        /// <summary>
        /// True only while Update runs. SendResponse checks it, so setters and selection events
        /// fired while incoming data is applied send nothing back.
        /// </summary>
        private bool _isUpdateRunning;
        private bool _isBridge;
        private string _materialHeaderText;
        /// <summary>
        /// Static, so every instance shares one comparer. Each constructor call replaces it: a
        /// tooth sorter in Cerec mode, a tooth comparer otherwise. DoCompareTo uses it to order
        /// restorations by their lowest positive tooth number.
        /// </summary>
        private static IComparer<int> _comparer;
        /// <summary>
        /// Orders the elements, but only in Cerec mode. Its IsMultiQuadrant flag is refreshed
        /// before each CustomSort assignment in UpdateRestorationElements.
        /// </summary>
        private SiCBridgeSorter _bridgeSorter;
        /// <summary>
        /// Holds the last dock icon taken from Update. It is replaced only by a defined value that
        /// differs from it and arrives while IsDockbarIcon is true.
        /// </summary>
        private SiEDockIcon _dockIcon;
        /// <summary>
        /// Backing delegate for the explicitly implemented SelectionRequested event;
        /// OnSelectionRequested raises it.
        /// </summary>
        private EventHandler<SiCHandledEventArgs> _selectionRequestedEvent;

        /// <summary>
        /// Evaluated once, when the type is first initialized, so later changes to the tooth
        /// selector display mode do not affect it. It decides the comparer choice and whether
        /// elements get the custom bridge sort.
        /// </summary>
        private static bool IsCerecMode = SiCToothSelectorController.ToothSelectorDisplayMode == SiEToothSelectorDisplayMode.Cerec;
        /// <summary>
        /// None is the default. IconOverlay and IsRestorationValid derive from this value, so
        /// Update raises change notifications for both right after setting it.
        /// </summary>
        public static readonly DependencyProperty RestorationStateProperty = DependencyProperty.Register("RestorationState", typeof(SiEStatusIcon), typeof(SiCCaseDetailsRestorationViewModel), new FrameworkPropertyMetadata(SiEStatusIcon.None));
        public static readonly DependencyProperty InactiveToolTipProperty = DependencyProperty.Register("InactiveToolTip", typeof(string), typeof(SiCCaseDetailsRestorationViewModel), new FrameworkPropertyMetadata(null));

        #endregion

        //==========================================================================================

        #region Eigenschaften

        public object Icon
        {
            // Icon and IconGeometry share one lookup, so the bitmap and vector forms follow the
            // same rules. IconGeometry casts the result with as and yields null if the resource is
            // not a Geometry.
            get { return GetIconOrGeometry(SiEIconType.eIT_Icon); }
        }

        public Geometry IconGeometry
        {
            get { return GetIconOrGeometry(SiEIconType.eIT_Geometry) as Geometry; }
        }

        public object IconOverlay
        {
            get
            {
                string overlayName = null;
                // Only Error, Warning and Information map to an overlay name. None and any other
                // state leave the name null, and the getter then returns null.
                switch (RestorationState)
                {
                    case SiEStatusIcon.Error:
                        overlayName = "ExclamnationRed";
                        break;
                    case SiEStatusIcon.Warning:
                        overlayName = "ExclamnationYellow";
                        break;
                    case SiEStatusIcon.Information:
                        overlayName = "Information";
                        break;
                }

                if (overlayName != null)
                {
                    // The overlay name fills the placeholder in the resource key pattern before
                    // the image resource is looked up.
                    return SiCSidePanelHelper.GetApplicationImageResource("IDI_Addon_{0}80", overlayName, null, false);
                }

                return null;
            }
        }

        /// <summary>
        /// Changed only by Update, and only when a non-null text arrives that is not the ignore
        /// template. Otherwise the previous tooltip stays.
        /// </summary>
        public string StatusToolTip
        {
            get { return _statusToolTip; }
            private set { this.SetField(ref _statusToolTip, value, nameof(StatusToolTip)); }
        }

        public IEnumerable<int> ToothNumbers
        {
            get
            {
                // Without elements the result is an empty sequence. With elements it is a lazy
                // query over the live collection, so enumerating it later reflects elements added
                // or removed since.
                IEnumerable<int> toothNumbers = Enumerable.Empty<int>();
                if (_restorationElements != null && _restorationElements.Count > 0)
                {
                    toothNumbers = _restorationElements.Select(elem => elem.ToothNumber);
                    // A full denture contributes both ToothNumber and LastToothNumber of each
                    // element. Two elements therefore yield four numbers: first both start
                    // numbers, then both last numbers.
                    if (IsFullDenture)
                    {
                        toothNumbers = toothNumbers.Concat(_restorationElements.Select(elem => elem.LastToothNumber));
                    }
                }

                return toothNumbers;
            }
        }

        public string ToothLine
        {
            get { return _toothLine; }
            private set { this.SetField(ref _toothLine, value, nameof(ToothLine)); }
        }

        public bool IsToothLineVisible
        {
            // Hidden when ToothLine is null or empty. Update keeps the previous line whenever an
            // info omits it or sends the ignore template.
            get { return !SiCStringExtensions.IsNullOrEmpty(ToothLine); }
        }

        public bool IsToothNumberVisible
        {
            get
            {
                if (_restorationElements != null)
                {
                    // Visible as soon as any one element reports a tooth number; no elements means
                    // hidden.
                    return _restorationElements.Any(elem => elem.HasToothNumber);
                }

                return false;
            }
        }

        public string RestorationType
        {
            get
            {
                // Guide takes precedence over every other type, including Atlantis texts and jaw
                // suffixes.
                if (IsGuide)
                {
                    return SiCSidePanelHelper.GetApplicationStringResource("IDS_CERECGuide", null, null, false);
                }

                EInterfaceRestorationType restorationType = GetRestorationType();
                // Atlantis restorations get a fixed text: the abutment key for AtlantisAbutment
                // and the bridge-post key for AtlantisBridgePost.
                if (IsAtlantisRestoration)
                {
                    bool isAbutment = restorationType == EInterfaceRestorationType.AtlantisAbutment;
                    return SiCLanguageManager.TranslateString(isAbutment ? "IDS_eRTDM_AtlantisAbutment" : "IDS_eRTDM_AtlantisBridgePost", "");
                }

                string jawText = "";
                // For retainers, splints, night guards and trays the jaw is appended. The first
                // tooth number is clamped to at least 0; 0 selects the upper-jaw text and any
                // other value the lower-jaw text. For example, a first tooth of -1 becomes 0 and
                // gives upper, while 5 gives lower.
                if (IsModelOrSplintOrTray)
                {
                    uint toothId = (uint)Math.Max(0, ToothNumbers.First());
                    jawText = string.Format(" : {0}", Application.Current.TryFindResource(string.Format("IDS_SidePanel_eSPIT_Display{0}Jaw", toothId == 0u ? "Upper" : "Lower")) as string);
                }

                // The resource key is built from the restoration type name. jawText stays empty
                // except in the model, splint or tray case above.
                return string.Format("{0}{1}", SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", restorationType, null, false), jawText);
            }
        }

        public bool IsRestorationTypeReadOnly
        {
            // Bridges, models and guides have no selectable restoration type.
            // IsRestorationTypeHeaderVisible reads this flag.
            get { return IsBridgeRestoration || IsModelRestoration || IsGuide; }
        }

        public string DesignMode
        {
            get
            {
                EInterfaceRestorationDesignMode designMode = EInterfaceRestorationDesignMode.UNDEFINED;
                EInterfaceRestorationType restorationType = EInterfaceRestorationType.Unknown;
                string description = string.Empty;

                // Only a single-element restoration or a full denture produces text. Bridges and
                // other multi-element restorations return an empty string.
                if (SingleRestorationElement != null)
                {
                    // A combined design mode other than UNDEFINED wins over the separate design
                    // mode and restoration type.
                    if (SingleRestorationElement.CombinedDesignMode != null
                        && !SingleRestorationElement.CombinedDesignMode.Equals(SiERestorationTypeDesignModeCombination.UNDEFINED))
                    {
                        description = SingleRestorationElement.CombinedDesignMode.Description;
                    }
                    else
                    {
                        if (SingleRestorationElement.DesignMode != null)
                        {
                            designMode = SingleRestorationElement.DesignMode.Value;
                        }

                        if (SingleRestorationElement.RestorationType != null)
                        {
                            restorationType = SingleRestorationElement.RestorationType.Value;
                            // In the InLab product, cleft palate plates, splints and trays show
                            // the jaw instead of a design mode. Jaw number 1 gives upper, 0 gives
                            // lower, and any other number falls through to the normal description.
                            if (SiCApplicationInformationManager.Instance.Product == EProduct.InLab)
                            {
                                if (SingleRestorationElement.RestorationType.Value == EInterfaceRestorationType.CLEFT_PALATE_PLATE
                                    || SingleRestorationElement.RestorationType.Value == EInterfaceRestorationType.Splint
                                    || SingleRestorationElement.RestorationType.Value == EInterfaceRestorationType.Tray)
                                {
                                    if (SingleRestorationElement.ItemInfo.m_nJawNumber == 1)
                                    {
                                        return SiCLanguageManager.TranslateString("IDS_UpperJaw", "");
                                    }

                                    if (SingleRestorationElement.ItemInfo.m_nJawNumber == 0)
                                    {
                                        return SiCLanguageManager.TranslateString("IDS_LowerJaw", "");
                                    }
                                }
                            }
                        }

                        // A missing design mode or type stays UNDEFINED or Unknown and is passed
                        // on to the description lookup as such.
                        description = SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription(designMode, restorationType);
                    }
                }
                else if (IsFullDenture)
                {
                    // The key is formed from the enum name of DesignModeCombination, which Update
                    // sets only for full dentures.
                    description = SiCLanguageManager.TranslateString(string.Format("IDS_{0}", DesignModeCombination), "");
                }

                return description;
            }
        }

        public SiCDesignModeViewModel ConnectorDesignMode
        {
            get { return _connectorDesignMode; }
            private set { this.SetField(ref _connectorDesignMode, value, nameof(ConnectorDesignMode)); }
        }

        public SiERestorationTypeDesignModeCombination DesignModeCombination
        {
            get { return _designModeCombination; }
            // Update assigns this only when the info carries a defined combination and the item is
            // a full denture.
            private set { this.SetField(ref _designModeCombination, value, nameof(DesignModeCombination)); }
        }

        public bool IsSingleRestoration
        {
            // Everything that is not a bridge, model or full denture counts as single. This
            // includes a restoration that has no elements yet.
            get { return !IsBridgeRestoration && !IsModelRestoration && !IsFullDenture; }
        }

        public bool IsBridgeRestoration
        {
            // Either the IsBridge flag from Update or more than one element makes a bridge, but a
            // model restoration never counts as one. For example, a model with two elements gives
            // false.
            get { return (IsBridge || _restorationElements != null && _restorationElements.Count > 1) && !IsModelRestoration; }
        }

        public bool IsMultiQuadrantBridgeRestoration
        {
            get
            {
                // Each regex matches the decimal text of a tooth number: the patterns accept 11 to
                // 18, 21 to 28, 31 to 38 and 41 to 48, so 9, 10 or 19 match none. Because && binds
                // tighter than ||, the upper pair needs multiple elements, while the lower pair is
                // tested on its own. Teeth 14 and 23 in two elements give true, as do teeth 31 and
                // 44.
                return (HasMultipleRestorationElements
                        && _restorationElements.Any(item => Regex.IsMatch(item.ToothNumber.ToString(), "^[1][1-8]$"))
                        && _restorationElements.Any(item => Regex.IsMatch(item.ToothNumber.ToString(), "^[2][1-8]$")))
                    || (_restorationElements.Any(item => Regex.IsMatch(item.ToothNumber.ToString(), "^[3][1-8]$"))
                        && _restorationElements.Any(item => Regex.IsMatch(item.ToothNumber.ToString(), "^[4][1-8]$")));
            }
        }

        public bool IsBridge
        {
            get { return _isBridge; }
            // Set from Update. IsBridgeRestoration combines it with the element count and the
            // model check.
            private set { this.SetField(ref _isBridge, value, nameof(IsBridge)); }
        }

        public bool IsAbutment
        {
            get
            {
                if (_restorationElements != null && _restorationElements.Count > 0)
                {
                    // Every element must be an abutment. An empty collection gives false instead
                    // of the true that All would return.
                    return _restorationElements.All(elem => elem.IsAbutment);
                }

                return false;
            }
        }

        public bool IsGuide
        {
            get
            {
                if (_restorationElements != null && _restorationElements.Count > 0)
                {
                    // Every element needs a non-null type among Guide, DrillGuide and CerecGuide.
                    // One element of another type, or with no type, makes the whole restoration
                    // not a guide.
                    return _restorationElements.All(elem => elem.RestorationType != null
                        && (elem.RestorationType.Value == EInterfaceRestorationType.Guide
                            || elem.RestorationType.Value == EInterfaceRestorationType.DrillGuide
                            || elem.RestorationType.Value == EInterfaceRestorationType.CerecGuide));
                }

                return false;
            }
        }

        public bool IsDesignModeImplicit
        {
            get
            {
                EInterfaceRestorationType restorationType = GetRestorationType();
                // For these four types the design mode follows from the type, so
                // IsDesignModeVisible hides the design-mode row.
                return restorationType == EInterfaceRestorationType.PrimaryTelescope
                    || restorationType == EInterfaceRestorationType.SecondaryTelescope
                    || restorationType == EInterfaceRestorationType.Bar
                    || restorationType == EInterfaceRestorationType.Coping;
            }
        }

        public bool IsRestorationValid
        {
            // Valid needs at least one element and a state other than Error; Warning and
            // Information still count as valid.
            get { return _restorationElements != null && _restorationElements.Count > 0 && RestorationState != SiEStatusIcon.Error; }
        }

        public bool HasMultipleRestorationElements
        {
            get { return _restorationElements != null && _restorationElements.Count > 1; }
        }

        public bool IsConnectorDesignModeChanged
        {
            get { return _isConnectorDesignModeChanged; }
            // Public setter. Update sets it to true in edit mode when an incoming connector mode
            // differs from the current one, and to false outside edit mode.
            set { this.SetField(ref _isConnectorDesignModeChanged, value, nameof(IsConnectorDesignModeChanged)); }
        }

        public SiCCaseDetailsRestorationElementViewModel SingleRestorationElement
        {
            get
            {
                // Exactly one element is required. Zero or several give null, and many display
                // properties then take their multi-element or empty branch.
                if (_restorationElements != null && _restorationElements.Count == 1)
                {
                    return _restorationElements.FirstOrDefault();
                }

                return null;
            }
        }

        public bool IsDeleteVisible
        {
            get { return _isDeleteVisible; }
            private set { this.SetField(ref _isDeleteVisible, value, nameof(IsDeleteVisible)); }
        }

        public bool IsEditVisible
        {
            get { return _isEditVisible; }
            private set { this.SetField(ref _isEditVisible, value, nameof(IsEditVisible)); }
        }

        public bool IsApplyVisible
        {
            get { return _isApplyVisible; }
            private set { this.SetField(ref _isApplyVisible, value, nameof(IsApplyVisible)); }
        }

        public bool IsCancelVisible
        {
            get { return _isCancelVisible; }
            private set { this.SetField(ref _isCancelVisible, value, nameof(IsCancelVisible)); }
        }

        public bool IsMultiLayerVisible
        {
            get { return _isMultiLayerVisible; }
            private set { this.SetField(ref _isMultiLayerVisible, value, nameof(IsMultiLayerVisible)); }
        }

        public bool IsGingivaVisible
        {
            get { return _isGingivaVisible; }
            private set { this.SetField(ref _isGingivaVisible, value, nameof(IsGingivaVisible)); }
        }

        public bool IsDesignModeVisible
        {
            get
            {
                // && binds tighter than ||, so a full denture always shows the design mode. Any
                // other restoration must be single and none of gingiva, guide, Atlantis, implicit
                // design mode or model, splint or tray.
                return IsSingleRestoration && !IsGingiva && !IsGuide && !IsAtlantisRestoration && !IsDesignModeImplicit && !IsModelOrSplintOrTray
                    || IsFullDenture;
            }
        }

        public bool IsConnectorDesignModeVisible
        {
            get { return _isConnectorDesignModeVisible; }
            private set { this.SetField(ref _isConnectorDesignModeVisible, value, nameof(IsConnectorDesignModeVisible)); }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            private set { this.SetField(ref _isExpanded, value, nameof(IsExpanded)); }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            private set { this.SetField(ref _isInEditMode, value, nameof(IsInEditMode)); }
        }

        public bool IsReducedView
        {
            get { return _isReducedView; }
            private set { this.SetField(ref _isReducedView, value, nameof(IsReducedView)); }
        }

        public bool IsMultiLayer
        {
            get { return _isMultiLayer; }
            private set { this.SetField(ref _isMultiLayer, value, nameof(IsMultiLayer)); }
        }

        public bool IsGingiva
        {
            get { return _isGingiva; }
            private set { this.SetField(ref _isGingiva, value, nameof(IsGingiva)); }
        }

        public bool IsFullDenture
        {
            get { return _isFullDenture; }
            private set { this.SetField(ref _isFullDenture, value, nameof(IsFullDenture)); }
        }

        public bool IsAtlantisRestoration
        {
            get
            {
                // Each read recomputes the type from the elements through GetRestorationType;
                // there is no cached value to refresh.
                return GetRestorationType() == EInterfaceRestorationType.AtlantisAbutment
                    || GetRestorationType() == EInterfaceRestorationType.AtlantisBridgePost;
            }
        }

        public bool IsModelOrSplintOrTray
        {
            get
            {
                return GetRestorationType() == EInterfaceRestorationType.Retainer
                    || GetRestorationType() == EInterfaceRestorationType.Splint
                    || GetRestorationType() == EInterfaceRestorationType.NightGuard
                    || GetRestorationType() == EInterfaceRestorationType.Tray;
            }
        }

        public bool IsIsMultiLayerChanged
        {
            get { return _isIsMultiLayerChanged; }
            private set { this.SetField(ref _isIsMultiLayerChanged, value, nameof(IsIsMultiLayerChanged)); }
        }

        public bool IsIsGingivaChanged
        {
            get { return _isIsGingivaChanged; }
            private set { this.SetField(ref _isIsGingivaChanged, value, nameof(IsIsGingivaChanged)); }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel> MaterialCompany
        {
            get { return _materialCompany; }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel> Material
        {
            get { return _material; }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel> TopLayerMaterialCompany
        {
            get { return _topLayerMaterialCompany; }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel> TopLayerMaterial
        {
            get { return _topLayerMaterial; }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSMaterialClassInfo, SiCMaterialClassInfoAdapterViewModel> MaterialClass
        {
            get { return _materialClass; }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSDeviceInfo, SiCDeviceInfoAdapterViewModel> MillDevice
        {
            get { return _millDevice; }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel> StumpShadeGuide
        {
            get { return _stumpShadeGuide; }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel> StumpShadeColor
        {
            get { return _stumpShadeColor; }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel> FinalShadeGuide
        {
            get { return _finalShadeGuide; }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel> FinalShadeColor
        {
            get { return _finalShadeColor; }
        }

        public SiCCaseDetailsRestorationPropertyViewModel<SiSModelGenBasePlateInfo, SiCModelGenBasePlateInfoAdapterViewModel> BasePlate
        {
            get
            {
                // Only model restorations expose a base plate, and it is taken from the first
                // element. Anything else returns null.
                if (IsModelRestoration && _restorationElements != null && _restorationElements.Any())
                {
                    return _restorationElements.First().BasePlate;
                }

                return null;
            }
        }

        public List<SiCDesignModeViewModel> AvailableConnectorDesignModes
        {
            get
            {
                // Created lazily because the private setter may store null, so callers always get
                // a list.
                if (_availableConnectorDesignModes == null)
                {
                    _availableConnectorDesignModes = new List<SiCDesignModeViewModel>();
                }

                return _availableConnectorDesignModes;
            }
            private set { _availableConnectorDesignModes = value; }
        }

        public SiCDesignModeViewModel SelectedConnectorDesignMode
        {
            get { return _selectedConnectorDesignMode; }
            set
            {
                // Every assignment, even of an equal value, calls SendResponse with ApplyChanges.
                // During Update that call is dropped by the _isUpdateRunning guard.
                this.SetField(ref _selectedConnectorDesignMode, value, nameof(SelectedConnectorDesignMode));
                SendResponse(SiEManipulationMode.ApplyChanges);
            }
        }

        public ListCollectionView RestorationElementsView
        {
            get { return _restorationElementsView; }
            private set { this.SetField(ref _restorationElementsView, value, nameof(RestorationElementsView)); }
        }

        public override bool NeedsVerticalMargin
        {
            get { return false; }
        }

        public bool IsRestorationTypeHeaderVisible
        {
            // Shown only when the type is editable and the restoration is not a bridge.
            get { return !IsRestorationTypeReadOnly && !IsBridgeRestoration; }
        }

        public bool IsTopLayerMaterialHeaderVisible
        {
            // The header flags read IsVisible of the property view models created in the
            // constructor, so those are never null here, and every header is hidden for bridges.
            // Update notifies these flags only at its end, after the property view models and
            // elements were refreshed.
            get { return (TopLayerMaterialCompany.IsVisible || TopLayerMaterial.IsVisible) && !IsBridgeRestoration; }
        }

        public bool IsMaterialHeaderVisible
        {
            get { return (MaterialCompany.IsVisible || Material.IsVisible || MaterialClass.IsVisible) && !IsBridgeRestoration; }
        }

        public bool IsMillDeviceHeaderVisible
        {
            get { return MillDevice.IsVisible && !IsBridgeRestoration; }
        }

        public bool IsScanbodyTypeHeaderVisible
        {
            // The scanbody, TiBase and TiScan headers need a single abutment element and read that
            // element's own property view models.
            get { return IsAbutment && !IsBridgeRestoration && SingleRestorationElement != null && SingleRestorationElement.ScanbodyType.IsVisible; }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob es sich um Unterkiefer, Oberkiefer etc. handelt")]
        public bool IsDockbarIcon
        {
            get { return (bool)GetValue(IsDockbarIconProperty); }
            set { SetValue(IsDockbarIconProperty, value); }
        }

        public string DockIconDescription
        {
            get
            {
                // Uses the part of the dock icon's enum name after its first underscore. A name
                // such as A_B gives B. A name without an underscore is used whole, since IndexOf
                // returns -1 and the substring then starts at 0.
                return SiCSidePanelHelper.GetApplicationStringResource("IDS_Dockbar_{0}", _dockIcon.ToString().Substring(_dockIcon.ToString().IndexOf("_") + 1), null, false);
            }
        }

        public bool IsTiBaseHeaderVisible
        {
            get
            {
                return IsAbutment && !IsBridgeRestoration && SingleRestorationElement != null
                    && (SingleRestorationElement.TiBaseCompany.IsVisible || SingleRestorationElement.TiBase.IsVisible);
            }
        }

        public bool IsTiScanHeaderVisible
        {
            get
            {
                return IsAbutment && !IsBridgeRestoration && SingleRestorationElement != null
                    && (SingleRestorationElement.TiScanCompany.IsVisible || SingleRestorationElement.TiScan.IsVisible);
            }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("RestorationState")]
        public SiEStatusIcon RestorationState
        {
            get { return (SiEStatusIcon)GetValue(RestorationStateProperty); }
            set { SetValue(RestorationStateProperty, value); }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Tooltip auf deaktiviertem Element")]
        public string InactiveToolTip
        {
            // Update clears this when the disabled message is null or whitespace, and keeps it
            // when the message is the ignore template.
            get { return (string)GetValue(InactiveToolTipProperty); }
            set { SetValue(InactiveToolTipProperty, value); }
        }

        public string MaterialHeaderText
        {
            get { return _materialHeaderText; }
            // Written by UpdateMaterialHeaderText after each restoration update, based on
            // IsMultiLayer.
            set { this.SetField(ref _materialHeaderText, value, nameof(MaterialHeaderText)); }
        }

        #endregion

        //==========================================================================================

        #region Commands

        public ICommand EditCommand
        {
            get
            {
                if (_editCommand == null)
                {
                    // Commands are created on first access and then reused. Their can-execute
                    // checks read the visibility and edit-mode flags last set by Update.
                    _editCommand = new SiCRelayCommand(ExecuteEditCommand, CanExecuteEditCommand);
                }

                return _editCommand;
            }
        }

        private bool CanExecuteEditCommand(object obj)
        {
            return IsEditVisible;
        }

        private void ExecuteEditCommand(object obj)
        {
            // Asks the receiver to enter edit mode. IsInEditMode changes only when a later Update
            // reports it.
            SendResponse(SiEManipulationMode.Edit);
        }

        //------------------------------------------------------------------------------------------

        public virtual ICommand DeleteCommand
        {
            get
            {
                if (_deleteCommand == null)
                {
                    // Virtual, so a derived class can supply another command. Can-execute follows
                    // IsDeleteVisible.
                    _deleteCommand = new SiCRelayCommand(ExecuteDeleteCommand, CanExecuteDeleteCommand);
                }

                return _deleteCommand;
            }
        }

        private bool CanExecuteDeleteCommand(object obj)
        {
            return IsDeleteVisible;
        }

        private void ExecuteDeleteCommand(object obj)
        {
            // Deletion is sent with manipulation mode None. SendResponse therefore adds no
            // property values and no element changes, only the delete action and the identifiers.
            SendResponse(SiEManipulationMode.None, deleteRequested: true);
        }

        //------------------------------------------------------------------------------------------

        public ICommand ApplyCommand
        {
            get
            {
                if (_applyCommand == null)
                {
                    _applyCommand = new SiCRelayCommand(ExecuteApplyCommand, CanExecuteApplyCommand);
                }

                return _applyCommand;
            }
        }

        private bool CanExecuteApplyCommand(object obj)
        {
            // Apply and Cancel are executable only while Update has put the item into edit mode.
            return IsInEditMode;
        }

        private void ExecuteApplyCommand(object obj)
        {
            // Apply carries every current property item and every changed element, as built in
            // SendResponse.
            SendResponse(SiEManipulationMode.Apply);
        }

        //------------------------------------------------------------------------------------------

        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new SiCRelayCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
                }

                return _cancelCommand;
            }
        }

        private bool CanExecuteCancelCommand(object obj)
        {
            return IsInEditMode;
        }

        private void ExecuteCancelCommand(object obj)
        {
            SendResponse(SiEManipulationMode.Cancel);
        }

        //------------------------------------------------------------------------------------------

        public ICommand ClickCommand
        {
            get
            {
                if (_clickCommand == null)
                {
                    _clickCommand = new SiCRelayCommand(ExecuteClickCommand, null);
                }

                return _clickCommand;
            }
        }

        //------------------------------------------------------------------------------------------

        public ICommand ToggleIsMultiLayerCommand
        {
            get
            {
                if (_toggleIsMultiLayerCommand == null)
                {
                    // Both toggle commands are executable only while the matching visibility flag
                    // from Update is true.
                    _toggleIsMultiLayerCommand = new SiCRelayCommand(ExecuteToggleIsMultiLayerCommand, CanExecuteToggleIsMultiLayerCommand);
                }

                return _toggleIsMultiLayerCommand;
            }
        }

        private bool CanExecuteToggleIsMultiLayerCommand(object obj)
        {
            return IsMultiLayerVisible;
        }

        private void ExecuteToggleIsMultiLayerCommand(object obj)
        {
            // Sends the inverse of the current flag without changing it locally. IsMultiLayer
            // flips only once Update returns the new value, and in edit mode that also sets
            // IsIsMultiLayerChanged.
            SendResponse(SiEManipulationMode.None, isMultiLayer: !IsMultiLayer);
        }

        //------------------------------------------------------------------------------------------

        public ICommand ToggleIsGingivaCommand
        {
            get
            {
                if (_toggleIsGingivaCommand == null)
                {
                    _toggleIsGingivaCommand = new SiCRelayCommand(ExecuteToggleIsGingivaCommand, CanExecuteToggleIsGingivaCommand);
                }

                return _toggleIsGingivaCommand;
            }
        }

        private bool CanExecuteToggleIsGingivaCommand(object obj)
        {
            return IsGingivaVisible;
        }

        private void ExecuteToggleIsGingivaCommand(object obj)
        {
            // Same pattern as the multilayer toggle: only the requested gingiva value is sent, and
            // IsGingiva follows when Update reports it.
            SendResponse(SiEManipulationMode.None, isGingiva: !IsGingiva);
        }

        #endregion

        //==========================================================================================

        #region Memberfunktionen

        /// <summary>
        /// SiCCaseDetailsRestorationViewModel
        /// </summary>
        /// <param name="adapter">Der Adapter des ViewModels.</param>
        public SiCCaseDetailsRestorationViewModel(SiIListItemInfoAdapterViewModel adapter)
            : base(adapter)
        {
            // The bridge sorter is always created but used only in Cerec mode.
            _bridgeSorter = new SiCBridgeSorter();

            // Chooses the shared comparer that DoCompareTo uses for every instance.
            if (IsCerecMode)
            {
                _comparer = new SiCToothSorter();
            }
            else
            {
                _comparer = new SiCToothComparer();
            }

            _restorationElements = new ObservableCollection<SiCCaseDetailsRestorationElementViewModel>();
            _restorationElements.CollectionChanged += _restorationElements_CollectionChanged;
            // The view wraps this collection and follows its change notifications.
            // UpdateRestorationElements therefore edits only the collection, and both must stay
            // the same instances.
            RestorationElementsView = new ListCollectionView(_restorationElements);
            _availableConnectorDesignModes = new List<SiCDesignModeViewModel>();
            _millDevice = new SiCCaseDetailsRestorationPropertyViewModel<SiSDeviceInfo, SiCDeviceInfoAdapterViewModel>();
            _materialCompany = new SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel>();
            // Material and top-layer material get IsFavorite as an extra property name and a group
            // description that splits items by IsFavorite. The other property view models use
            // their defaults.
            _material = new SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel>(null, null, null, new[] { nameof(SiCMaterialAdapterViewModel.IsFavorite) }, new[] { new SiCDelegateGroupDescription<SiCMaterialAdapterViewModel, bool>(material => material.IsFavorite) });
            _topLayerMaterialCompany = new SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel>();
            _topLayerMaterial = new SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel>(null, null, null, new[] { nameof(SiCMaterialAdapterViewModel.IsFavorite) }, new[] { new SiCDelegateGroupDescription<SiCMaterialAdapterViewModel, bool>(material => material.IsFavorite) });
            _materialClass = new SiCCaseDetailsRestorationPropertyViewModel<SiSMaterialClassInfo, SiCMaterialClassInfoAdapterViewModel>();
            _stumpShadeGuide = new SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel>();
            _stumpShadeColor = new SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel>();
            _finalShadeGuide = new SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel>();
            _finalShadeColor = new SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel>();

            // Any selection change in the ten property view models sends ApplyChanges. Changes
            // caused by Update are dropped by SendResponse.
            _millDevice.SelectedItemChanged += HandleAnySelectedItemChanged;
            _materialCompany.SelectedItemChanged += HandleAnySelectedItemChanged;
            _material.SelectedItemChanged += HandleAnySelectedItemChanged;
            _materialClass.SelectedItemChanged += HandleAnySelectedItemChanged;
            _topLayerMaterialCompany.SelectedItemChanged += HandleAnySelectedItemChanged;
            _topLayerMaterial.SelectedItemChanged += HandleAnySelectedItemChanged;
            _stumpShadeGuide.SelectedItemChanged += HandleAnySelectedItemChanged;
            _stumpShadeColor.SelectedItemChanged += HandleAnySelectedItemChanged;
            _finalShadeGuide.SelectedItemChanged += HandleAnySelectedItemChanged;
            _finalShadeColor.SelectedItemChanged += HandleAnySelectedItemChanged;
            // The element view shows only items whose IsVisible is true and is given the IsVisible
            // and ToothNumber property names. In Cerec mode a CustomSort is assigned later, and on
            // a ListCollectionView that takes precedence over sort descriptions.
            SiCSidePanelHelper.InitializeCollectionView<SiCCaseDetailsRestorationElementViewModel>(RestorationElementsView, item => item.IsVisible, new[] { nameof(SiCCaseDetailsRestorationElementViewModel.IsVisible) }, new[] { nameof(SiCCaseDetailsRestorationElementViewModel.ToothNumber) });
        }

        //------------------------------------------------------------------------------------------

        /// <summary>
        /// Auffordern des Model-Viewmodels, alle Bindings zu lösen und von allen Events abzumelden.
        /// </summary>
        public override void Cleanup()
        {
            // Base cleanup runs first. Then each property view model gets its cleanup with true,
            // and finally each element cleans up itself.
            base.Cleanup();
            MillDevice.Cleanup(true);
            MaterialCompany.Cleanup(true);
            Material.Cleanup(true);
            TopLayerMaterialCompany.Cleanup(true);
            TopLayerMaterial.Cleanup(true);
            MaterialClass.Cleanup(true);
            StumpShadeGuide.Cleanup(true);
            StumpShadeColor.Cleanup(true);
            FinalShadeGuide.Cleanup(true);
            FinalShadeColor.Cleanup(true);

            // Elements are cleaned up but remain in the collection.
            foreach (var restElem in _restorationElements)
            {
                restElem.Cleanup();
            }
        }

        //------------------------------------------------------------------------------------------

        /// <summary>
        /// Update the view model.
        /// </summary>
        /// <param name="updateInfo"><see cref="SiSListItemInfoBase"/></param>
        public override void Update(SiSListItemInfoBase updateInfo)
        {
            // Set before any other step and cleared in finally. Both the early return and an
            // exception therefore leave SendResponse working again.
            _isUpdateRunning = true;

            try
            {
                // save IsChecked value
                bool? isChecked = Adapter.IsChecked;

                // Update the adapter infos
                base.Update(updateInfo);

                // Pass infos from SiGenLib to the viewmodel
                SiSCaseDetailsRestorationInfo caseDetailsRestorationInfo = updateInfo as SiSCaseDetailsRestorationInfo;
                // IsChecked was captured before base.Update so the fold logic below can tell
                // whether this update changed it. Any other info type stops here; the finally
                // still runs, but UpdateMaterialHeaderText after the try block is skipped.
                if (caseDetailsRestorationInfo == null)
                {
                    return;
                }

                // Each m_ts field is nullable. Null leaves the current property untouched, so a
                // partial info changes only what it carries.
                if (caseDetailsRestorationInfo.m_tsIsDockbarIcon.HasValue)
                {
                    IsDockbarIcon = caseDetailsRestorationInfo.m_tsIsDockbarIcon.Value;
                }

                // IsDockbarIcon is applied first, so an info that enables the dock icon can also
                // set the icon in the same call.
                if (IsDockbarIcon && caseDetailsRestorationInfo.m_eDockIcon != SiEDockIcon.Undefined && _dockIcon != caseDetailsRestorationInfo.m_eDockIcon)
                {
                    _dockIcon = caseDetailsRestorationInfo.m_eDockIcon;
                    OnPropertyChanged(nameof(DockIconDescription));
                }

                // None is treated as no news, so Update never sets the state back to None.
                if (caseDetailsRestorationInfo.m_eRestorationState != SiEStatusIcon.None)
                {
                    RestorationState = caseDetailsRestorationInfo.m_eRestorationState;
                    OnPropertyChanged(nameof(IconOverlay));
                    OnPropertyChanged(nameof(IsRestorationValid));
                }

                // A null text or the ignore template keeps the previous tooltip; the tooth line
                // below follows the same rule.
                if (caseDetailsRestorationInfo.m_sStatusToolTip != null && !SiSStringTemplates.IsIgnore(caseDetailsRestorationInfo.m_sStatusToolTip))
                {
                    StatusToolTip = caseDetailsRestorationInfo.m_sStatusToolTip;
                }

                if (caseDetailsRestorationInfo.m_sToothLine != null && !SiSStringTemplates.IsIgnore(caseDetailsRestorationInfo.m_sToothLine))
                {
                    ToothLine = caseDetailsRestorationInfo.m_sToothLine;
                }

                if (caseDetailsRestorationInfo.m_tsIsInEditMode.HasValue)
                {
                    // IsInEditMode is applied before the multilayer, gingiva, reset and connector
                    // checks below, which all read the new value.
                    IsInEditMode = caseDetailsRestorationInfo.m_tsIsInEditMode.Value;
                }

                if (caseDetailsRestorationInfo.m_tsIsMultiLayer.HasValue)
                {
                    // In edit mode a differing value sets the change mark, and an equal value
                    // leaves an earlier mark. Outside edit mode the mark is cleared. For example,
                    // edit mode with IsMultiLayer false and incoming true sets
                    // IsIsMultiLayerChanged, then IsMultiLayer becomes true.
                    if (IsInEditMode)
                    {
                        if (IsMultiLayer != caseDetailsRestorationInfo.m_tsIsMultiLayer.Value)
                        {
                            IsIsMultiLayerChanged = true;
                        }
                    }
                    else
                    {
                        IsIsMultiLayerChanged = false;
                    }
                    IsMultiLayer = caseDetailsRestorationInfo.m_tsIsMultiLayer.Value;
                }

                if (caseDetailsRestorationInfo.m_tsIsBridge.HasValue)
                {
                    // IsBridge is set before the elements are merged, so the IsBridgeRestoration
                    // notification after the merge uses the new value.
                    IsBridge = caseDetailsRestorationInfo.m_tsIsBridge.Value;
                }

                if (caseDetailsRestorationInfo.m_tsIsGingiva.HasValue)
                {
                    if (IsInEditMode)
                    {
                        if (IsGingiva != caseDetailsRestorationInfo.m_tsIsGingiva.Value)
                        {
                            IsIsGingivaChanged = true;
                        }
                    }
                    else
                    {
                        IsIsGingivaChanged = false;
                    }
                    IsGingiva = caseDetailsRestorationInfo.m_tsIsGingiva.Value;
                }

                if (caseDetailsRestorationInfo.m_tsIsFullDenture.HasValue)
                {
                    // IsFullDenture is set before DesignModeCombination below, which accepts a
                    // combination only for full dentures.
                    IsFullDenture = caseDetailsRestorationInfo.m_tsIsFullDenture.Value;
                }

                // An explicit expanded value wins. Otherwise, with the automatic fold setting on,
                // the item expands to match IsChecked when base.Update changed IsChecked or when
                // the info creates the item. A null IsChecked counts as false, which folds the
                // item.
                if (caseDetailsRestorationInfo.m_tsIsExpanded.HasValue)
                {
                    IsExpanded = caseDetailsRestorationInfo.m_tsIsExpanded.Value;
                }
                else
                {
                    //If Wizard is active check if Bridge-Setting is enabled then Unfold / Fold Bridge
                    if (SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.AutomaticFoldOrUnfoldBridgesInCaseDetails)
                    {
                        bool? data = isChecked;
                        if (data != Adapter.IsChecked || caseDetailsRestorationInfo.eMsgAction == SiEMessageAction.iCREATE)
                        {
                            IsExpanded = Adapter.IsChecked.GetValueOrDefault();
                        }
                    } 
                }

                if (caseDetailsRestorationInfo.m_tsIsEditVisible.HasValue)
                {
                    // These visibilities also drive the can-execute checks of the edit and delete
                    // commands.
                    IsEditVisible = caseDetailsRestorationInfo.m_tsIsEditVisible.Value;
                }

                if (caseDetailsRestorationInfo.m_tsIsDeleteVisible.HasValue)
                {
                    IsDeleteVisible = caseDetailsRestorationInfo.m_tsIsDeleteVisible.Value;
                }

                if (caseDetailsRestorationInfo.m_tsIsApplyVisible.HasValue)
                {
                    IsApplyVisible = caseDetailsRestorationInfo.m_tsIsApplyVisible.Value;
                    // The context bar option is registered or unregistered right after the flag is
                    // set, and only when the info carries the flag.
                    UpdateContextBarButtons(SiEMenuItemFunction.Apply);
                }

                if (caseDetailsRestorationInfo.m_tsIsCancelVisible.HasValue)
                {
                    IsCancelVisible = caseDetailsRestorationInfo.m_tsIsCancelVisible.Value;
                    UpdateContextBarButtons(SiEMenuItemFunction.Cancel);
                }

                if (caseDetailsRestorationInfo.m_tsIsMultiLayerVisible.HasValue)
                {
                    IsMultiLayerVisible = caseDetailsRestorationInfo.m_tsIsMultiLayerVisible.Value;
                }

                if (caseDetailsRestorationInfo.m_tsIsGingivaVisible.HasValue)
                {
                    IsGingivaVisible = caseDetailsRestorationInfo.m_tsIsGingivaVisible.Value;
                }

                if (caseDetailsRestorationInfo.m_tsIsConnectorDesignModeVisible.HasValue)
                {
                    IsConnectorDesignModeVisible = caseDetailsRestorationInfo.m_tsIsConnectorDesignModeVisible.Value;
                }

                if (caseDetailsRestorationInfo.m_tsIsReducedView.HasValue)
                {
                    IsReducedView = caseDetailsRestorationInfo.m_tsIsReducedView.Value;
                }

                // Null or whitespace clears the inactive tooltip, the ignore template keeps it,
                // and any other text replaces it.
                if (!string.IsNullOrWhiteSpace(caseDetailsRestorationInfo.m_sDisabledMessage))
                {
                    if (!SiSStringTemplates.IsIgnore(caseDetailsRestorationInfo.m_sDisabledMessage))
                    {
                        InactiveToolTip = caseDetailsRestorationInfo.m_sDisabledMessage;
                    }
                }
                else
                {
                    InactiveToolTip = null;
                }

                // For a restoration that is not a full denture the incoming combination is
                // ignored, and the previous DesignModeCombination stays.
                if (caseDetailsRestorationInfo.m_eRestorationTypeDesignCombination != SiERestorationTypeDesignModeCombination.UNDEFINED
                    && IsFullDenture)
                {
                    DesignModeCombination = caseDetailsRestorationInfo.m_eRestorationTypeDesignCombination;
                }

                // In edit mode a reset flag stays null unless a difference is found. Each check
                // needs a current item, a non-zero incoming identifier and a mismatch: current
                // material 5 with incoming 7 gives true, while incoming 0 leaves null. Outside
                // edit mode every flag is false.
                bool? resetMaterialCompany = null;
                bool? resetMaterial = null;
                bool? resetTopLayerMaterialCompany = null;
                bool? resetTopLayerMaterial = null;
                bool? resetMatClass = null;
                bool? resetMillDevice = null;
                bool? resetStumpShadeGuide = null;
                bool? resetStumpShadeColor = null;
                bool? resetFinalShadeGuide = null;
                bool? resetFinalShadeColor = null;
                // The material and material company visibilities are reused below for the
                // top-layer fields.
                bool? materialVisible = caseDetailsRestorationInfo.m_tsIsMaterialVisible;
                bool? materialCompanyVisible = caseDetailsRestorationInfo.m_tsIsMaterialCompanyVisible;
                bool? matClassVisible = caseDetailsRestorationInfo.m_tsIsMaterialClassVisible;
                if (IsInEditMode)
                {
                    if (MaterialCompany.CurrentItem != null
                        && caseDetailsRestorationInfo.m_materialCompany.m_uiID != 0u
                        && MaterialCompany.CurrentItem.ItemInfo.m_uiID != caseDetailsRestorationInfo.m_materialCompany.m_uiID)
                    {
                        resetMaterialCompany = true;
                    }

                    if (Material.CurrentItem != null
                        && caseDetailsRestorationInfo.m_material.m_uiMaterialID != 0u
                        && Material.CurrentItem.ItemInfo.m_uiMaterialID != caseDetailsRestorationInfo.m_material.m_uiMaterialID)
                    {
                        resetMaterial = true;
                    }

                    if (TopLayerMaterialCompany.CurrentItem != null
                        && caseDetailsRestorationInfo.m_topLayerMaterialCompany.m_uiID != 0u
                        && TopLayerMaterialCompany.CurrentItem.ItemInfo.m_uiID != caseDetailsRestorationInfo.m_topLayerMaterialCompany.m_uiID)
                    {
                        resetTopLayerMaterialCompany = true;
                    }

                    if (TopLayerMaterial.CurrentItem != null
                        && caseDetailsRestorationInfo.m_topLayerMaterial.m_uiMaterialID != 0u
                        && TopLayerMaterial.CurrentItem.ItemInfo.m_uiMaterialID != caseDetailsRestorationInfo.m_topLayerMaterial.m_uiMaterialID)
                    {
                        resetTopLayerMaterial = true;
                    }

                    if (MaterialClass.CurrentItem != null
                        && caseDetailsRestorationInfo.m_materialClass.m_nID != 0
                        && MaterialClass.CurrentItem.ItemInfo.m_nID != caseDetailsRestorationInfo.m_materialClass.m_nID)
                    {
                        resetMatClass = true;
                    }

                    // The mill device is compared by serial number. It counts only when its
                    // message action is not iUNDEFINED, instead of when it has a non-zero
                    // identifier.
                    if (MillDevice.CurrentItem != null
                        && caseDetailsRestorationInfo.m_millDevice.eMsgAction != SiEMessageAction.iUNDEFINED
                        && MillDevice.CurrentItem.ItemInfo.uiSerialNumber != caseDetailsRestorationInfo.m_millDevice.uiSerialNumber)
                    {
                        resetMillDevice = true;
                    }

                    if (StumpShadeGuide.CurrentItem != null
                        && caseDetailsRestorationInfo.m_stumpShadeGuide.m_nID != 0
                        && StumpShadeGuide.CurrentItem.ItemInfo.m_nID != caseDetailsRestorationInfo.m_stumpShadeGuide.m_nID)
                    {
                        resetStumpShadeGuide = true;
                    }

                    if (StumpShadeColor.CurrentItem != null
                        && caseDetailsRestorationInfo.m_stumpShadeColor.m_nID != 0
                        && StumpShadeColor.CurrentItem.ItemInfo.m_nID != caseDetailsRestorationInfo.m_stumpShadeColor.m_nID)
                    {
                        resetStumpShadeColor = true;
                    }

                    if (FinalShadeGuide.CurrentItem != null
                        && caseDetailsRestorationInfo.m_finalShadeGuide.m_nID != 0
                        && FinalShadeGuide.CurrentItem.ItemInfo.m_nID != caseDetailsRestorationInfo.m_finalShadeGuide.m_nID)
                    {
                        resetFinalShadeGuide = true;
                    }

                    if (FinalShadeColor.CurrentItem != null 
                        && caseDetailsRestorationInfo.m_finalShadeColor.m_nID != 0
                        && FinalShadeColor.CurrentItem.ItemInfo.m_nID != caseDetailsRestorationInfo.m_finalShadeColor.m_nID)
                    {
                        resetFinalShadeColor = true;
                    }
                }
                else
                {
                    resetMaterialCompany = false;
                    resetMaterial = false;
                    resetTopLayerMaterialCompany = false;
                    resetTopLayerMaterial = false;
                    resetMatClass = false;
                    resetMillDevice = false;
                    resetStumpShadeGuide = false;
                    resetStumpShadeColor = false;
                    resetFinalShadeGuide = false;
                    resetFinalShadeColor = false;
                }

                // Each property view model receives its current value, its choices, its visibility
                // and its reset flag, in that order.
                MaterialClass.Update(caseDetailsRestorationInfo.m_materialClass, caseDetailsRestorationInfo.m_aAvailableMaterialClasses, matClassVisible, resetMatClass);
                MaterialCompany.Update(caseDetailsRestorationInfo.m_materialCompany, caseDetailsRestorationInfo.m_aAvailableMaterialCompanies, materialCompanyVisible, resetMaterialCompany);
                Material.Update(caseDetailsRestorationInfo.m_material, caseDetailsRestorationInfo.m_aAvailableMaterials, materialVisible, resetMaterial);
                // Top-layer fields are shown only for multilayer. A null visibility counts as true
                // and is then combined with IsMultiLayer, which was updated above. For example, a
                // null visibility with IsMultiLayer false gives false.
                TopLayerMaterialCompany.Update(caseDetailsRestorationInfo.m_topLayerMaterialCompany, caseDetailsRestorationInfo.m_aAvailableTopLayerMaterialCompanies, materialCompanyVisible.GetValueOrDefault(true) && IsMultiLayer, resetTopLayerMaterialCompany);
                TopLayerMaterial.Update(caseDetailsRestorationInfo.m_topLayerMaterial, caseDetailsRestorationInfo.m_aAvailableTopLayerMaterials, materialVisible.GetValueOrDefault(true) && IsMultiLayer, resetTopLayerMaterial);
                MillDevice.Update(caseDetailsRestorationInfo.m_millDevice, caseDetailsRestorationInfo.m_aAvailableDevices, caseDetailsRestorationInfo.m_tsIsDeviceVisible, resetMillDevice);
                StumpShadeGuide.Update(caseDetailsRestorationInfo.m_stumpShadeGuide, caseDetailsRestorationInfo.m_aAvailableStumpShadeGuides, caseDetailsRestorationInfo.m_tsIsStumpShadeVisible, resetStumpShadeGuide);
                StumpShadeColor.Update(caseDetailsRestorationInfo.m_stumpShadeColor, caseDetailsRestorationInfo.m_aAvailableStumpShadeColors, caseDetailsRestorationInfo.m_tsIsStumpShadeVisible, resetStumpShadeColor);
                FinalShadeGuide.Update(caseDetailsRestorationInfo.m_finalShadeGuide, caseDetailsRestorationInfo.m_aAvailableFinalShadeGuides, caseDetailsRestorationInfo.m_tsIsFinalShadeVisible, resetFinalShadeGuide);
                FinalShadeColor.Update(caseDetailsRestorationInfo.m_finalShadeColor, caseDetailsRestorationInfo.m_aAvailableFinalShadeColors, caseDetailsRestorationInfo.m_tsIsFinalShadeVisible, resetFinalShadeColor);

                // UNDEFINED leaves both the connector mode and its change flag untouched.
                // Otherwise the edit-mode rule used for multilayer applies, and
                // ConnectorDesignMode is replaced by a new view model on every such update.
                if (caseDetailsRestorationInfo.m_connectorDesignMode != EInterfaceRestorationDesignMode.UNDEFINED)
                {
                    if (IsInEditMode)
                    {
                        if (ConnectorDesignMode != null
                            && ConnectorDesignMode.Value != caseDetailsRestorationInfo.m_connectorDesignMode)
                        {
                            IsConnectorDesignModeChanged = true;
                        }
                    }
                    else
                    {
                        IsConnectorDesignModeChanged = false;
                    }

                    ConnectorDesignMode = new SiCDesignModeViewModel(caseDetailsRestorationInfo.m_connectorDesignMode);
                }

                // Runs after ConnectorDesignMode is assigned, so both calls see the incoming
                // connector mode.
                UpdateAvailableConnectorDesignModes(caseDetailsRestorationInfo.m_aAvailableConnectorDesignModes);
                UpdateSelectedConnectorDesignMode();

                // Elements are merged after all flags are set. The element-derived properties
                // notified there then use the new IsFullDenture, IsBridge and IsMultiLayer.
                UpdateRestorationElements(caseDetailsRestorationInfo.m_aRestorationElements);

                // These headers depend on the property view models and elements updated above, so
                // they are notified only now.
                OnPropertyChanged(nameof(IsRestorationTypeHeaderVisible));
                OnPropertyChanged(nameof(IsMaterialHeaderVisible));
                OnPropertyChanged(nameof(IsTopLayerMaterialHeaderVisible));
                OnPropertyChanged(nameof(IsMillDeviceHeaderVisible));
                OnPropertyChanged(nameof(IsScanbodyTypeHeaderVisible));
                OnPropertyChanged(nameof(IsTiBaseHeaderVisible));
                OnPropertyChanged(nameof(IsTiScanHeaderVisible));
            }
            finally
            {
                _isUpdateRunning = false;
            }

            // Reached only when the info was a restoration info, because the early return skips
            // it.
            UpdateMaterialHeaderText();
        }

        //------------------------------------------------------------------------------------------

        //==========================================================================================

        #endregion

        //==========================================================================================

        #region Interfaceimplementierungen

        private void UpdateContextBarButtons(SiEMenuItemFunction menuItemFunction)
        {
            // Each call registers a new relay command that wraps the same execute and can-execute
            // methods.
            if (menuItemFunction == SiEMenuItemFunction.Apply)
            {
                if (IsApplyVisible)
                {
                    SiCContextBarManager.Instance.RegisterOption(SiEMenuItemFunction.Apply, new SiCRelayCommand(ExecuteApplyCommand, CanExecuteApplyCommand), null);
                }
                else
                {
                    SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.Apply, null);
                }
            }
            else if (menuItemFunction == SiEMenuItemFunction.Cancel)
            {
                if (IsCancelVisible)
                {
                    SiCContextBarManager.Instance.RegisterOption(SiEMenuItemFunction.Cancel, new SiCRelayCommand(ExecuteCancelCommand, CanExecuteCancelCommand), null);
                }
                else
                {
                    SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.Cancel, null);
                }
            }
        }

        // -------------------------------------------------------------------------------------------

        private void UpdateRestorationElements(IList<SiSCaseDetailsRestorationElementInfo> restorationElementInfos)
        {
            // A null or empty list changes nothing and raises no notifications.
            if (restorationElementInfos == null || restorationElementInfos.Count == 0)
            {
                return;
            }

            foreach (SiSCaseDetailsRestorationElementInfo restElemInfo in restorationElementInfos)
            {
                // Elements are matched by restoration element ID. A create ignores the match and
                // always adds a new element, while attribute and delete actions skip IDs that are
                // not present.
                SiCCaseDetailsRestorationElementViewModel existingRestorationElement = _restorationElements.Where(other => restElemInfo.m_sRestorationElementID == other.ItemInfo.m_sRestorationElementID).FirstOrDefault();
                switch (restElemInfo.eMsgAction)
                {
                    case SiEMessageAction.iCREATE:
                    {
                        // The handler is attached before the element is added, and the element
                        // takes its data through Update only after it is in the collection.
                        existingRestorationElement = new SiCCaseDetailsRestorationElementViewModel(restElemInfo);
                        existingRestorationElement.ChangesOccurred += RestorationElement_ChangesOccurred;
                        _restorationElements.Add(existingRestorationElement);
                        existingRestorationElement.Update(restElemInfo);
                        break;
                    }
                    case SiEMessageAction.iATTRIBUTE:
                    {
                        // Let all existing elements update by themselves
                        existingRestorationElement?.Update(restElemInfo);
                        break;
                    }
                    case SiEMessageAction.iDELETE:
                    {
                        if (existingRestorationElement != null)
                        {
                            _restorationElements.Remove(existingRestorationElement);
                            // Unsubscribing stops a removed element from triggering responses
                            // through this item.
                            existingRestorationElement.ChangesOccurred -= RestorationElement_ChangesOccurred;
                        }
                        break;
                    }
                }
            }

            // In Cerec mode the multi-quadrant flag is computed from the merged elements before
            // the custom sort is assigned, because the sorter reads it while comparing. The
            // comparer copies each element's tooth number, connector flag and element ID into the
            // tooth selector's element info.
            if (IsCerecMode)
            {
                _bridgeSorter.IsMultiQuadrant = IsMultiQuadrantBridgeRestoration;
                RestorationElementsView.CustomSort = Comparer<object>.Create((x, y) => _bridgeSorter.Compare(new SiCToothSelectorController.SiCRestorationElementInfo { ToothNumber = ((SiCCaseDetailsRestorationElementViewModel)x).ToothNumber, IsConnector = ((SiCCaseDetailsRestorationElementViewModel)x).IsConnector, RestorationElementID = ((SiCCaseDetailsRestorationElementViewModel)x).RestorationElementID },
                        new SiCToothSelectorController.SiCRestorationElementInfo { ToothNumber = ((SiCCaseDetailsRestorationElementViewModel)y).ToothNumber, IsConnector = ((SiCCaseDetailsRestorationElementViewModel)y).IsConnector, RestorationElementID = ((SiCCaseDetailsRestorationElementViewModel)y).RestorationElementID }));
            }


            // Notify changes...
            OnPropertyChanged(nameof(IsBridgeRestoration));
            // These properties are computed from the elements, so each one is notified after every
            // non-empty merge.
            OnPropertyChanged(nameof(IsSingleRestoration));
            OnPropertyChanged(nameof(IsModelRestoration));
            OnPropertyChanged(nameof(IsAbutment));
            OnPropertyChanged(nameof(IsGuide));
            OnPropertyChanged(nameof(IsDesignModeImplicit));
            OnPropertyChanged(nameof(AreRestorationElementsVisible));
            OnPropertyChanged(nameof(Icon));
            OnPropertyChanged(nameof(RestorationType));
            OnPropertyChanged(nameof(IsRestorationTypeReadOnly));
            OnPropertyChanged(nameof(DesignMode));
            OnPropertyChanged(nameof(DesignModeCombination));
            OnPropertyChanged(nameof(IsDesignModeVisible));
            OnPropertyChanged(nameof(ToothNumbers));
            OnPropertyChanged(nameof(IsToothNumberVisible));
            OnPropertyChanged(nameof(IsRestorationValid));
            OnPropertyChanged(nameof(SingleRestorationElement));
            OnPropertyChanged(nameof(HasMultipleRestorationElements));
            OnPropertyChanged(nameof(BasePlate));
        }

        // ------------------------------------------------------------------------------------------

        #endregion

        //==========================================================================================

        #region Abgeleitete/Überschriebene Memberfunktionen

        /// <summary>
        /// Compares this case details restoration to another side pannel item.
        /// </summary>
        /// <param name="other">The other to compare.</param>
        /// <returns>The result of the sorting.</returns>
        protected override int DoCompareTo(SiCSidePanelItemViewModel other)
        {
            // A non-restoration item always ranks before this one: the result is 1 whenever other
            // is not a restoration.
            int compareResult = 0;

            SiCCaseDetailsRestorationViewModel caseDetailsRestorationViewModel = other as SiCCaseDetailsRestorationViewModel;
            if (caseDetailsRestorationViewModel == null)
            {
                compareResult = 1;
            }
            else if (_restorationElements == null || _restorationElements.Count == 0)
            {
                // Without elements the base ordering applies.
                compareResult = base.DoCompareTo(other);
            }
            else
            {
                // Only positive tooth numbers count, and DefaultIfEmpty makes the minimum 0 when
                // there is none. For example, teeth 0, 24 and 21 give 21, while teeth 0 and -1
                // give 0.
                int toothNumber1 = ToothNumbers.Where(number => number > 0).DefaultIfEmpty().Min();
                int toothNumber2 = caseDetailsRestorationViewModel.ToothNumbers.Where(number => number > 0).DefaultIfEmpty().Min();

                // The shared comparer decides, so the order follows the Cerec or standard tooth
                // order chosen in the constructor.
                compareResult = _comparer.Compare(toothNumber1, toothNumber2);
            }

            return compareResult;
        }

        // ------------------------------------------------------------------------------------------

        #endregion

        //==========================================================================================

        #region Funktionsartige Memberfunktionen

        private EInterfaceRestorationType GetRestorationType()
        {
            EInterfaceRestorationType restorationType = EInterfaceRestorationType.Unknown;

            // A full denture takes its type from the jaw of the highest tooth number. If that jaw
            // is neither upper nor lower, the type stays Unknown.
            if (IsFullDenture)
            {
                if (SiCOdontogramManager.GetJawType((uint)_restorationElements.Select(elem => elem.ToothNumber).Max())==SiCOdontogramManager.SiEJawType.Upper)
                {
                    restorationType = EInterfaceRestorationType.FullDenture_OL;
                }
                else if (SiCOdontogramManager.GetJawType((uint)_restorationElements.Select(elem => elem.ToothNumber).Max())==SiCOdontogramManager.SiEJawType.Lower)
                {
                    restorationType = EInterfaceRestorationType.FullDenture_UL;
                }
            }
            else if (IsBridgeRestoration)
            {
                // Every bridge maps to BRIDGE_MULTILAYER or Crown, and GetIconOrGeometry draws
                // both with the default icon.
                if (IsMultiLayer)                
                {
                    restorationType = EInterfaceRestorationType.BRIDGE_MULTILAYER;
                }
                else
                {
                    restorationType = EInterfaceRestorationType.Crown;
                }
            }
            else if (IsModelRestoration)
            {
                // A model takes the type of its first element, even when it has several.
                SiCCaseDetailsRestorationElementViewModel restorationElement = _restorationElements.FirstOrDefault();
                if (restorationElement != null && restorationElement.RestorationType != null)
                {
                    restorationType = restorationElement.RestorationType.Value;
                }
            }
            else if (SingleRestorationElement != null && SingleRestorationElement.RestorationType != null)
            {
                restorationType = SingleRestorationElement.RestorationType.Value;
            }

            return restorationType;
        }

        /// <summary>
        /// Both handlers turn a change into an ApplyChanges response that carries all current
        /// values.
        /// </summary>
        private void HandleAnySelectedItemChanged(object sender, EventArgs args)
        {
            SendResponse(SiEManipulationMode.ApplyChanges);
        }

        private void RestorationElement_ChangesOccurred(object sender, EventArgs e)
        {
            SendResponse(SiEManipulationMode.ApplyChanges);
        }

        private void SendResponse(SiEManipulationMode manipulationMode, bool? isSelected = null, bool? deleteRequested = null, bool? isMultiLayer = null, bool? isGingiva = null)
        {
            // Drops every response while a multi-selection is applied or incoming data is
            // processed.
            if (_currentlyApplyingMultiSelection || _isUpdateRunning)
            {
                return;
            }

            SiSMessageWFASelectionListData wfaData = new SiSMessageWFASelectionListData();
            // The key and identifier come from the adapter. An identifier that is not a string is
            // sent as null, because of the as cast.
            wfaData.selectionListKey = Adapter.SelectionListKey;
            wfaData.m_CaseDetailsRestorationInfo = new SiSCaseDetailsRestorationInfo();

            // Only an explicit true makes a delete; null and false send an attribute message.
            if (deleteRequested == true)
            {
                wfaData.m_CaseDetailsRestorationInfo.eMsgAction = SiEMessageAction.iDELETE;
            }
            else
            {
                wfaData.m_CaseDetailsRestorationInfo.eMsgAction = SiEMessageAction.iATTRIBUTE;
            }

            wfaData.m_CaseDetailsRestorationInfo.m_sRestorationID = Adapter.Identifier as string;
            wfaData.m_CaseDetailsRestorationInfo.m_eManipulationMode = manipulationMode;
            // Null arguments are sent as null, so a toggle transmits only the flag it changes.
            wfaData.m_CaseDetailsRestorationInfo.isSelected = isSelected;
            wfaData.m_CaseDetailsRestorationInfo.m_tsIsMultiLayer = isMultiLayer;
            wfaData.m_CaseDetailsRestorationInfo.m_tsIsGingiva = isGingiva;

            // Apply and ApplyChanges carry every property item, as returned by GetItemForResponse
            // for that mode.
            if (manipulationMode == SiEManipulationMode.ApplyChanges || manipulationMode == SiEManipulationMode.Apply)
            {
                wfaData.m_CaseDetailsRestorationInfo.m_materialCompany = MaterialCompany.GetItemForResponse(manipulationMode);
                wfaData.m_CaseDetailsRestorationInfo.m_material = Material.GetItemForResponse(manipulationMode);
                wfaData.m_CaseDetailsRestorationInfo.m_topLayerMaterialCompany = TopLayerMaterialCompany.GetItemForResponse(manipulationMode);
                wfaData.m_CaseDetailsRestorationInfo.m_topLayerMaterial = TopLayerMaterial.GetItemForResponse(manipulationMode);
                wfaData.m_CaseDetailsRestorationInfo.m_materialClass = MaterialClass.GetItemForResponse(manipulationMode);
                wfaData.m_CaseDetailsRestorationInfo.m_millDevice = MillDevice.GetItemForResponse(manipulationMode);
                wfaData.m_CaseDetailsRestorationInfo.m_stumpShadeGuide = StumpShadeGuide.GetItemForResponse(manipulationMode);
                wfaData.m_CaseDetailsRestorationInfo.m_stumpShadeColor = StumpShadeColor.GetItemForResponse(manipulationMode);
                wfaData.m_CaseDetailsRestorationInfo.m_finalShadeGuide = FinalShadeGuide.GetItemForResponse(manipulationMode);
                wfaData.m_CaseDetailsRestorationInfo.m_finalShadeColor = FinalShadeColor.GetItemForResponse(manipulationMode);

                // The connector mode is included only when the user selected one and it differs
                // from the reported mode, or no mode was reported. Otherwise the field keeps the
                // default of the new info.
                bool isDesignModeChanged = _selectedConnectorDesignMode != null
                    && (ConnectorDesignMode == null
                        || !Equals(ConnectorDesignMode.Value, _selectedConnectorDesignMode.Value));

                if (isDesignModeChanged)
                {
                    wfaData.m_CaseDetailsRestorationInfo.m_connectorDesignMode = _selectedConnectorDesignMode.Value;
                }
            }
            else if (manipulationMode == SiEManipulationMode.MultiSelect)
            {
                //The current isSelected must not be overwritten if not specified
                if (_requestedMultiSelectionValue.HasValue)
                {
                    // In MultiSelect mode a requested selection value replaces the isSelected
                    // argument; without one, the argument is kept.
                    wfaData.m_CaseDetailsRestorationInfo.isSelected = _requestedMultiSelectionValue.GetValueOrDefault();
                }
            }

            // Every mode except None also attaches the elements that report changes. The list
            // stays null when no element has changes.
            if (manipulationMode != SiEManipulationMode.None)
            {
                foreach (var restorationElement in _restorationElements)
                {
                    if (restorationElement.HasChanges)
                    {
                        if (wfaData.m_CaseDetailsRestorationInfo.m_aRestorationElements == null)
                        {
                            wfaData.m_CaseDetailsRestorationInfo.m_aRestorationElements = new List<SiSCaseDetailsRestorationElementInfo>();
                        }

                        var restElemResponse = restorationElement.GetItemForResponse(manipulationMode);
                        wfaData.m_CaseDetailsRestorationInfo.m_aRestorationElements.Add(restElemResponse);
                    }
                }
            }

            // Each call that passes the guard sends exactly one message.
            SiCSelectionListManager.Instance.Send(wfaData);
        }

        // ------------------------------------------------------------------------------------------

        private void UpdateMaterialHeaderText()
        {
            // A multilayer restoration labels its base material as framework material.
            if (IsMultiLayer)
            {
                MaterialHeaderText = SiCLanguageManager.TranslateString("IDS_SidePanel_eTAF_FrameworkMaterial", "");
            }
            else
            {
                MaterialHeaderText = SiCLanguageManager.TranslateString("IDS_SidePanel_eTAF_MaterialHeader", "");
            }
        }

        // ------------------------------------------------------------------------------------------

        private object GetIconOrGeometry(SiEIconType iconType)
        {
            object result;

            // Guides use fixed resources: one for several elements and another for a single one.
            if (IsGuide)
            {
                if (HasMultipleRestorationElements)
                {
                    result = iconType == SiEIconType.eIT_Geometry ? SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_RestorationSelector_Guide") : SiCSidePanelHelper.GetApplicationImageResource("IDI_RestorationSelector_Guide", null, null);
                }
                else
                {
                    result = iconType == SiEIconType.eIT_Geometry ? SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_RestorationSelector_GuideSingle") : SiCSidePanelHelper.GetApplicationImageResource("IDI_RestorationSelector_GuideSingle", null, null);
                }
            }
            else
            {
                EInterfaceRestorationType restorationType = GetRestorationType();
                bool useDefaultIcon;
                switch (restorationType)
                {
                    // Crown, multilayer bridge and VisionLine always use the default crown
                    // resource. Any other type uses it only when there are no tooth numbers.
                    case EInterfaceRestorationType.Crown:
                    case EInterfaceRestorationType.BRIDGE_MULTILAYER:
                    case EInterfaceRestorationType.VisionLine:
                        useDefaultIcon = true;
                        break;
                    default:
                        useDefaultIcon = ToothNumbers == null || !ToothNumbers.Any();
                        break;
                }

                if (!useDefaultIcon)
                {
                    // A negative first tooth number is clamped to 0, and a model with more than
                    // one element uses 2 instead.
                    uint toothId = (uint)Math.Max(0, ToothNumbers.First());
                    if (IsModelRestoration && _restorationElements.Count > 1)
                    {
                        toothId = 2u;
                    }

                    EInterfaceRestorationDesignMode designMode = EInterfaceRestorationDesignMode.UNDEFINED;
                    // The design mode is used only for a single element that has one; otherwise it
                    // stays UNDEFINED.
                    if (SingleRestorationElement != null && SingleRestorationElement.DesignMode != null)
                    {
                        designMode = SingleRestorationElement.DesignMode.Value;
                    }

                    // The multilayer variant is requested only when the current control style is
                    // Shining.
                    bool isMultiLayer = FenraNo.SiCThemeSettings.CurrentControlStyle == FenraNo.EControlStyle.Shining && IsMultiLayer;
                    SiERestorationElementLayer layer = SiERestorationElementLayer.Base;
                    SiEJawInfo jawInfo = SiEJawInfo.Undefined;
                    // Jaw info is derived only for a single element of a jaw-wide type. Jaw number
                    // 0 gives Lower, 1 gives Upper and any other number gives None; every other
                    // case stays Undefined.
                    if (SingleRestorationElement != null)
                    {
                        switch (restorationType)
                        {
                            case EInterfaceRestorationType.typeUpperJawAndLowerJaw:
                            case EInterfaceRestorationType.Model:
                            case EInterfaceRestorationType.Splint:
                            case EInterfaceRestorationType.CLEFT_PALATE_PLATE:
                            case EInterfaceRestorationType.Tray:
                            case EInterfaceRestorationType.NightGuard:
                                switch (SingleRestorationElement.ItemInfo.m_nJawNumber)
                                {
                                    case 0:
                                        jawInfo = SiEJawInfo.Lower;
                                        break;
                                    case 1:
                                        jawInfo = SiEJawInfo.Upper;
                                        break;
                                    default:
                                        jawInfo = SiEJawInfo.None;
                                        break;
                                }

                                break;
                            default:
                                break;
                        }
                    }

                    // The resource name gets a FLAT_ prefix for geometry and an IDI_ prefix for
                    // images. A lookup that yields null falls back to a dummy geometry or a dummy
                    // image.
                    var sResourceName = SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource(toothId, 0, restorationType, designMode, isMultiLayer, layer, SiEImageType.BitmapImage, false, jawInfo);
                    result = iconType == SiEIconType.eIT_Geometry ? SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_" + sResourceName) ?? SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_Dummy")
                        : (SiCRestorationElementsResourceNamesHelper.LoadResource("IDI_" + sResourceName) ?? Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45"));
                }
                else
                {
                    // The default icon is the crown resource, using the 32 image key and the same
                    // dummy fallbacks.
                    restorationType = EInterfaceRestorationType.Crown;
                    string resourceName = restorationType.ToString();
                    result = iconType == SiEIconType.eIT_Geometry ? SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_" + resourceName) ?? SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_Dummy")
                        : (SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}32", resourceName, null, false) ?? Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45"));
                }
            }

            return result;
        }

        #endregion

        //==========================================================================================        

        #region SiIMultiSelectableItem-Implementierung

        private bool _currentlyApplyingMultiSelection;
        /// <summary>
        /// _currentlyApplyingMultiSelection mutes SendResponse once HandleMultiSelectionStarted has
        /// run. _requestedMultiSelectionValue, when set, overrides isSelected in MultiSelect
        /// responses.
        /// </summary>
        private bool? _requestedMultiSelectionValue;

        event EventHandler<SiCHandledEventArgs> SiIMultiSelectableItem.SelectionRequested
        {
            add { _selectionRequestedEvent += value; }
            remove { _selectionRequestedEvent -= value; }
        }

        //------------------------------------------------------------------------------------------

        protected virtual void OnSelectionRequested(SiCHandledEventArgs args)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null delegate to invoke.
            EventHandler<SiCHandledEventArgs> EventHandler = _selectionRequestedEvent;
            if (EventHandler != null)
            {
                EventHandler(this, args);
            }
        }

        //------------------------------------------------------------------------------------------

        bool SiIMultiSelectableItem.IsSelected
        {
            // A null IsChecked counts as not selected.
            get { return Adapter.IsChecked.GetValueOrDefault(); }
        }

        //------------------------------------------------------------------------------------------

        IEnumerable SiIMultiSelectableItem.GetSubItems()
        {
            // Returns the filtered, sorted view, so elements hidden by the IsVisible filter are
            // not part of multi-selection.
            return RestorationElementsView;
        }

        //------------------------------------------------------------------------------------------

        void SiIMultiSelectableItem.HandleMultiSelectionStarted()
        {
            // From here on SendResponse drops every message from this item.
            _currentlyApplyingMultiSelection = true;
        }

        //------------------------------------------------------------------------------------------

        #endregion



        #region IconType

        private enum SiEIconType
        {
            /// <summary>
            /// Chooses which form GetIconOrGeometry returns: an image resource or a Geometry.
            /// </summary>
            eIT_Icon,
            eIT_Geometry
        }

        #endregion
    }
}
