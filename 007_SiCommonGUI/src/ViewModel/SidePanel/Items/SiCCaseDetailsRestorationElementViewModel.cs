using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using VelleVan.Consts;
using FenraNo;
using FenraNo.Collections;
using FenraNo.Commands;
using FenraNo.Data;
using FenraNo.Manager;
using FenraNo.CustomControls.ToothSelector.Comparer;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Specific view model to share data and functionality between items in the case details restoration list.
    /// </summary>
    public class SiCCaseDetailsRestorationElementViewModel : SiCListItemInfoViewModel<SiSCaseDetailsRestorationElementInfo>, 
                                                             IComparable<SiCCaseDetailsRestorationElementViewModel>, SiIMultiSelectableItem
    {
        #region fields

        /// <summary>
        /// Stores the assigned restoration element ID.
        /// </summary>
        private readonly string _restorationElementID;
        
        /// <summary>
        /// Stores the assigned tooth number.
        /// </summary>
        private int _toothNumber;

        /// <summary>
        /// Stores the assigned last tooth number.
        /// </summary>
        private int _lastToothNumber;

        /// <summary>
        /// Stores the indicator if the restoration element view model is currently in edit mode.
        /// </summary>
        private bool _isInEditMode;

        /// <summary>
        /// Stores the indicator if the restoration element view model is currently in reduced view.
        /// </summary>
        private bool _isReducedView;

        /// <summary>
        /// Stores the indicator if the delete option of the restoration element view model is visible.
        /// </summary>
        private bool _isDeleteVisible;

        /// <summary>
        /// Determines whether a request for selection has been queued.
        /// </summary>
        private bool _isSelectRequested;

        /// <summary>
        /// Determines whether a request for deletion has been queued.
        /// </summary>
        private bool _isDeleteRequested;

        /// <summary>
        /// Determines a requested multi selection.
        /// </summary>
        private Boolean? _requestedMultiSelectionValue;

        /// <summary>
        /// Determines if the element update is currently in progress.
        /// </summary>
        private bool _isUpdateRunning;

        /// <summary>
        /// Stores the restoration type view model.
        /// </summary>
        private SiCRestorationTypeViewModel _restorationType;

        /// <summary>
        /// Stores the available restoration type view models.
        /// </summary>
        private List<SiCRestorationTypeViewModel> _availableRestorationTypes;

        /// <summary>
        /// Stores the restoration type view model used in the detail element.
        /// </summary>
        private SiCRestorationTypeViewModel _selectedRestorationType;

        /// <summary>
        /// Determines whether the selected restoration type was changed.
        /// </summary>
        private bool _isRestorationTypeChanged;

        /// <summary>
        /// Determines whether the selected design mode was changed.
        /// </summary>
        private bool _isDesignModeChanged;

        /// <summary>
        /// Stores the design mode view model.
        /// </summary>
        private SiCDesignModeViewModel _designMode;

        /// <summary>
        /// Stores the combined restoration type design mode view model.
        /// </summary>
        private SiCCombinedRestorationTypeDesignModeViewModel _combinedDesignMode;

        /// <summary>
        /// Stores the available design mode view models.
        /// </summary>
        private List<SiCDesignModeViewModel> _availableDesignModes;

        /// <summary>
        /// Stores the design mode view model used in the detail element.
        /// </summary>
        private SiCDesignModeViewModel _selectedDesignMode;

        /// <summary>
        /// Stores the base plate property view model.
        /// </summary>
        private SiCCaseDetailsRestorationPropertyViewModel<SiSModelGenBasePlateInfo, SiCModelGenBasePlateInfoAdapterViewModel> _basePlate;

        /// <summary>
        /// Stores the scanbody type view model.
        /// </summary>
        private SiCCaseDetailsRestorationPropertyViewModel<SiSScanbodyTypeInfo, SiCScanbodyTypeInfoAdapterViewModel> _scanbodyType;

        /// <summary>
        /// Stores the ti-base company view model.
        /// </summary>
        private SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel> _tiBaseCompany;

        /// <summary>
        /// Stores the ti-scan company view model.
        /// </summary>
        private SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel> _tiScanCompany;

        /// <summary>
        /// Stores the ti-base view model.
        /// </summary>
        private SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseInfo, SiCTiBaseInfoAdapterViewModel> _tiBase;

        /// <summary>
        /// Stores the ti-scan view model.
        /// </summary>
        private SiCCaseDetailsRestorationPropertyViewModel<SiSTiScanInfo, SiCTiScanInfoAdapterViewModel> _tiScan;

        /// <summary>
        /// Stores the material company view model.
        /// </summary>
        private SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel> _materialCompany;

        /// <summary>
        /// Stores the material view model.
        /// </summary>
        private SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel> _material;

        /// <summary>
        /// Stores the mill device view model.
        /// </summary>
        private SiCCaseDetailsRestorationPropertyViewModel<SiSDeviceInfo, SiCDeviceInfoAdapterViewModel> _millDevice;

        /// <summary>
        /// Stores the stack mode type.
        /// </summary>
        private string _stackModeType;

        /// <summary>
        /// Stores the mold description.
        /// </summary>
        private string _moldDescription;
        
        /// <summary>
        /// Stores the tooth comparer.
        /// </summary>
        private SiCToothComparer _toothComparer;

        #endregion // fields

        #region properties

        /// <summary>
        /// Gets the assigned restoration element ID.
        /// </summary>
        public string RestorationElementID
        {
            get { return _restorationElementID; }
        }

        /// <summary>
        /// Gets the assigned tooth number.
        /// </summary>
        public Int32 ToothNumber
        {
            get { return _toothNumber; }
            private set { SetField(ref _toothNumber, value); }
        }

        /// <summary>
        /// Gets whether there is a valid EToothNumber
        /// </summary>
        public Boolean HasToothNumber
        {
            // Values of 10 and below do not count as tooth numbers; ModelJaw uses 0 and 1 to tell
            // the jaws apart.
            get { return (ToothNumber > 10); }
        }

        /// <summary>
        /// Gets the assigned last tooth number.
        /// </summary>
        public Int32 LastToothNumber
        {
            get { return _lastToothNumber; }
            private set { SetField(ref _lastToothNumber, value); }   
        }

        /// <summary>
        /// Gets whether there is a valid EToothNumber
        /// </summary>
        public Boolean HasLastToothNumber
        {
            get { return LastToothNumber > 10; }
        }

        /// <summary>
        /// Gets the tooth numbers (sorted by their value, not by their max change dates).
        /// </summary>
        public IEnumerable<Int32> ToothNumbers
        {
            get
            {
                // Holds ToothNumber alone, or ToothNumber followed by LastToothNumber when a last
                // tooth above 10 is set. ToothNumber is included even when it is not valid, e.g.
                // [0].
                IEnumerable<Int32> listToothNumbers = Enumerable.Empty<Int32>();

                listToothNumbers = listToothNumbers.Append(ToothNumber);

                if (HasLastToothNumber)
                {
                    listToothNumbers = new List<Int32>
                                       {
                                           ToothNumber, LastToothNumber
                                       };
                }

                return listToothNumbers;
            }
        }

        /// <summary>
        /// Gets the icon of the restoration element.
        /// </summary>
        public Object Icon
        {
            get 
            {
                // The same resource key drives both the bitmap icon ("IDI_" prefix) and the flat
                // geometry ("FLAT_" prefix).
                var sKey = GetResourceKey();

                var oImage = SiCRestorationElementsResourceNamesHelper.LoadResource("IDI_" + sKey);

                // Falls back to a fixed dummy icon. TryFindResource returns null if that resource
                // is missing too.
                if (oImage == null)
                {
                    oImage = Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45");
                }

                return oImage;
            }
        }

        /// <summary>
        /// Gets the icon of the restoration element as geometry. This is specifically for flat design item representation.
        /// </summary>
        public Geometry IconGeometry
        {
            get
            {
                var sKey = GetResourceKey();

                var oIconGeometry = SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_" + sKey);

                // Falls back to the "FLAT_Dummy" geometry when no geometry exists for this key.
                if (oIconGeometry == null)
                {
                    oIconGeometry = SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_Dummy");
                }
                
                return oIconGeometry;
            }
        }

        /// <summary>
        /// Gets if the restoration element is currently in edit mode.
        /// </summary>
        public Boolean IsInEditMode
        {
            get { return _isInEditMode; }
            private set { SetField(ref _isInEditMode, value); }
        }

        /// <summary>
        /// Gets if the restoration element is currently in reduced view.
        /// </summary>
        public Boolean IsReducedView
        {
            get { return _isReducedView; }
            private set { SetField(ref _isReducedView, value); }
        }

        /// <summary>
        /// Gets whether the element is currently visible for deletion.
        /// </summary>
        public Boolean IsDeleteVisible
        {
            get { return _isDeleteVisible; }
            private set { SetField(ref _isDeleteVisible, value); }
        }

        /// <summary>
        /// Gets whether the restoration element has unsaved changes.
        /// </summary>
        public Boolean HasChanges
        {
            // Queued select, delete and multi-selection requests count as changes, not only edited
            // values. The property view models are created in the constructor and are never null
            // here.
            get { return (SelectedRestorationType != null && RestorationType != null && SelectedRestorationType.Value != RestorationType.Value) || 
                         (SelectedDesignMode != null && DesignMode != null && SelectedDesignMode.Value != DesignMode.Value) ||
                         BasePlate.HasChanges || ScanbodyType.HasChanges ||
                         TiBaseCompany.HasChanges || TiScanCompany.HasChanges || TiBase.HasChanges || TiScan.HasChanges || 
                         _isSelectRequested || _isDeleteRequested || _requestedMultiSelectionValue.HasValue;
            }
        }

        /// <summary>
        /// Gets the restoration type.
        /// </summary>
        public SiCRestorationTypeViewModel RestorationType
        {
            get { return _restorationType; }
            private set { SetField(ref _restorationType, value); }
        }

        /// <summary>
        /// Gets the available restoration types.
        /// </summary>
        public List<SiCRestorationTypeViewModel> AvailableRestorationTypes
        {
            get { return _availableRestorationTypes; }
            private set { _availableRestorationTypes = value; }
        }

        /// <summary>
        /// Gets or sets the restoration types used in the detail element.
        /// </summary>
        public SiCRestorationTypeViewModel SelectedRestorationType
        {
            get { return _selectedRestorationType; }
            // The result of SetField is not checked. Outside an update, every assignment raises
            // ChangesOccurred and pushes the type into the design modes, even when the value is
            // the same.
            set
            {
                SetField(ref _selectedRestorationType, value);
                UpdateSelectedRestorationTypeInDesignModeViewModels();
                OnChangesOccurred();
            }
        }

        /// <summary>
        /// Gets or sets whether the selected restoration type was changed.
        /// </summary>
        public Boolean IsRestorationTypeChanged
        {
            get { return _isRestorationTypeChanged; }
            set 
            { 
                SetField(ref _isRestorationTypeChanged, value);
                OnChangesOccurred();
            }
        }

        /// <summary>
        /// Gets or sets whether the selected design mode was changed.
        /// </summary>
        public Boolean IsDesignModeChanged
        {
            get { return _isDesignModeChanged; }
            set
            {
                SetField(ref _isDesignModeChanged, value);
                OnChangesOccurred();
            }
        }

        /// <summary>
        /// Gets the design mode.
        /// </summary>
        public SiCDesignModeViewModel DesignMode
        {
            get { return _designMode; }
            private set { SetField(ref _designMode, value); }
        }

        /// <summary>
        /// Gets the combined restoration type design mode.
        /// </summary>
        public SiCCombinedRestorationTypeDesignModeViewModel CombinedDesignMode
        {
            get { return _combinedDesignMode; }
            private set { SetField(ref _combinedDesignMode, value); }
        }

        /// <summary>
        /// Gets the available design modes.
        /// </summary>
        public List<SiCDesignModeViewModel> AvailableDesignModes
        {
            get { return _availableDesignModes; }
            private set { _availableDesignModes = value; }
        }

        /// <summary>
        /// Gets or sets the restoration design modes used in the detail element.
        /// </summary>
        public SiCDesignModeViewModel SelectedDesignMode
        {
            get { return _selectedDesignMode; }
            set
            {
                SetField(ref _selectedDesignMode, value);
                OnChangesOccurred();
            }
        }

        /// <summary>
        /// Gets the base plate.
        /// </summary>
        public SiCCaseDetailsRestorationPropertyViewModel<SiSModelGenBasePlateInfo, SiCModelGenBasePlateInfoAdapterViewModel> BasePlate
        {
            get { return _basePlate; }
        }

        public String ModelJaw
        {
            get
            {
                var sModelJaw = String.Empty;

                // Only for model jaws: 1 maps to the lower jaw and 0 to the upper jaw. Any other
                // value, or any other element type, yields an empty string.
                if (IsModelJaw)
                {
                    if (ToothNumber == 1)
                    {
                        sModelJaw = SiCSidePanelHelper.GetApplicationStringResource("IDS_LowerJaw", null, "[...]");
                    }
                    else if (ToothNumber == 0)
                    {
                        sModelJaw = SiCSidePanelHelper.GetApplicationStringResource("IDS_UpperJaw", null, "[...]");
                    }
                }

                return sModelJaw;
            }
        }

        /// <summary>
        /// Gets the scanbody type.
        /// </summary>
        public SiCCaseDetailsRestorationPropertyViewModel<SiSScanbodyTypeInfo, SiCScanbodyTypeInfoAdapterViewModel> ScanbodyType
        {
            get { return _scanbodyType; }
        }

        /// <summary>
        /// Gets the Ti-Base company.
        /// </summary>
        public SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel> TiBaseCompany
        {
            get { return _tiBaseCompany; }
        }

        /// <summary>
        /// Gets the Ti-Scan company.
        /// </summary>
        public SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel> TiScanCompany
        {
            get { return _tiScanCompany; }
        }

        /// <summary>
        /// Gets the Ti-Base.
        /// </summary>
        public SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseInfo, SiCTiBaseInfoAdapterViewModel> TiBase
        {
            get { return _tiBase; }
        }

        /// <summary>
        /// Gets the Ti-Scan.
        /// </summary>
        public SiCCaseDetailsRestorationPropertyViewModel<SiSTiScanInfo, SiCTiScanInfoAdapterViewModel> TiScan
        {
            get { return _tiScan; }
        }


        /// <summary>
        /// Gets whether the current restoration element is one of the Abutment combinations
        /// </summary>
        public Boolean IsAbutment
        {
            get
            {
                return (RestorationType != null) &&
                       (RestorationType.Value == EInterfaceRestorationType.EIRT_Abutment_CAM ||
               RestorationType.Value == EInterfaceRestorationType.EIRT_Abutment_CAM_CROWN ||
               RestorationType.Value == EInterfaceRestorationType.EIRT_Abutment_CAM_CROWN_STOCK ||
               RestorationType.Value == EInterfaceRestorationType.EIRT_Abutment_CAM_STOCK || 
               RestorationType.Value == EInterfaceRestorationType.EIRT_Abutment_MEDENTIKA);
            }
        }

        /// <summary>
        /// Gets whether the edit mode headers should be visible.
        /// </summary>
        public Boolean ShowDetailsEditModeComboBoxHeaders
        {
            get { return (RestorationType != null) &&
                         ((RestorationType.Value == EInterfaceRestorationType.EIRT_Abutment_CAM_STOCK) || 
                          (RestorationType.Value == EInterfaceRestorationType.EIRT_Abutment_MEDENTIKA_STOCK)); }
        }

        /// <summary>
        /// Returns whether the design mode of the restoration element should be shown or not.
        /// </summary>
        public Boolean IsDesignModeImplicit
        {
            get 
            { 
                return (RestorationType != null) && 
                       (RestorationType.Value == EInterfaceRestorationType.EIRT_Crown || 
                        RestorationType.Value == EInterfaceRestorationType.EIRT_FullContourCrown ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_Telescopic_Primary ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_Abutment_CAM_CROWN_STOCK); 
            }
        }

        /// <summary>
        /// Returns whether the Ti-Scan header is visible or not.
        /// The Ti-Scan header shall only be visible, if either company and/or Ti-Scan are visible.
        /// Otherwise, no scanbody type is visible and thus no Ti-Scan header shall be shown.
        /// </summary>
        public Boolean IsTiScanHeaderVisible
        {
            get { return ShowDetailsEditModeComboBoxHeaders && 
                        (TiScanCompany.IsVisible || TiScan.IsVisible); }
        }

        /// <summary>
        /// Gets whether the current restoration element is one of the connector combinations.
        /// </summary>
        public Boolean IsConnector
        {
            get
            {
                return (RestorationType != null) &&
                       (RestorationType.Value == EInterfaceRestorationType.EIRT_Connector ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_ConnectorDistal ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_ConnectorMesial); 
            }
        }

        /// <summary>
        /// Gets whether the current restoration element is ModelJaw.
        /// </summary>
        public Boolean IsModelJaw
        {
            get { return (RestorationType != null) &&
                         RestorationType.Value == EInterfaceRestorationType.EIRT_ModelJaw; }
        }

        /// <summary>
        /// Gets whether the current restoration element is Gingiva.
        /// </summary>
        public Boolean IsGingiva
        {
            get { 
                return (RestorationType != null) &&
                       (RestorationType.Value == EInterfaceRestorationType.EIRT_Gingiva ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_Gingiva_Occlusal); 
            }
        }

        /// <summary>
        /// Gets whether the current restoration element is an Atlantis restoration.
        /// </summary>
        public Boolean IsAtlantisRestoration
        {
            get
            {
                return (CombinedDesignMode?.Value == SiERestorationTypeDesignModeCombination.EIRTDM_Implant_BarChange_BRIDGE_ATLANTIS) ||
                        (CombinedDesignMode?.Value == SiERestorationTypeDesignModeCombination.EIRTDM_Implant_BarChange_HYBRID_ABUTMENT_ATLANTIS);
            }
        }

        /// <summary>
        /// Gets the visibility of the combined restoration type design mode or the restoration type design mode.
        /// </summary>
        public Visibility DesignModeVisibility
        {
            get
            {
                // Collapsed when a combined description is shown instead, for gingiva and Atlantis
                // elements, and when there is no design mode description.
                if (!String.IsNullOrEmpty(CombinedDesignMode?.Description) || (IsGingiva || IsAtlantisRestoration) ||
                    String.IsNullOrEmpty(DesignMode?.Description))
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets whether the current restoration element is a Screw-Retained Crown.
        /// </summary>
        public Boolean IsScrewRetainedCrown
        {
            // False when no combined design mode has been received.
            get { return CombinedDesignMode?.IsScrewRetainedCrown ?? false; }
        }

        /// <summary>
        /// Gets the material company.
        /// </summary>
        public SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel> MaterialCompany
        {
            get { return _materialCompany; }
        }

        /// <summary>
        /// Gets the material.
        /// </summary>
        public SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel> Material
        {
            get { return _material; }
        }

        /// <summary>
        /// Gets the visibility of the combined material details, still wrapped into a Visibility object.
        /// </summary>
        public Visibility MaterialDetailsVisibility
        {
            get
            {
                // Either description alone is enough to show the material details.
                if (!String.IsNullOrEmpty(MaterialCompany?.CurrentItem?.Description) || !String.IsNullOrEmpty(Material?.CurrentItem?.Description))
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets the mill device device.
        /// </summary>
        public SiCCaseDetailsRestorationPropertyViewModel<SiSDeviceInfo, SiCDeviceInfoAdapterViewModel> MillDevice
        {
            get { return _millDevice; }
        }

        /// <summary>
        /// Gets the stack mode type.
        /// </summary>
        public String StackModeType
        {
            get { return _stackModeType; }
            private set { SetField(ref _stackModeType, value); }
        }

        /// <summary>
        /// Gets whether the stack mode type is visible.
        /// </summary>
        public Boolean IsStackModeTypeVisible
        {
            // Hidden both when empty and when the value matches the ignore template.
            get { return !StackModeType.IsNullOrEmpty() && !SiSStringTemplates.IsIgnore(StackModeType); }
        }

        /// <summary>
        /// Gets the visibility of the mill device, still wrapped into a Visibility object,
        /// but not necessarily dependent on the mill device.
        /// </summary>
        public Visibility MillDeviceDetailsVisibility
        {
            get 
            {
                // A stack mode type alone makes the row visible, even without a mill device
                // description.
                if (IsStackModeTypeVisible || !String.IsNullOrEmpty(MillDevice?.CurrentItem?.Description))
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets the mold description.
        /// </summary>
        public String MoldDescription
        {
            get { return _moldDescription; }
            private set { SetField(ref _moldDescription, value); }
        }

        /// <summary>
        /// Gets whether the mold description is visible.
        /// </summary>
        public Boolean IsMoldDescriptionVisible
        {
            get { return !MoldDescription.IsNullOrEmpty() && !SiSStringTemplates.IsIgnore(MoldDescription); }
        }

        /// <summary>
        /// Gets whether the case is a full denture (upper, lower, set or temporary).
        /// </summary>
        public Boolean IsFullDenture
        {
            get
            {
                return (RestorationType.Value == EInterfaceRestorationType.EIRT_UpperFullDenture ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_LowerFullDenture ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_TemporaryUpperFullDenture ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_TemporaryLowerFullDenture ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_FixedTryInUpperFullDenture ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_FixedTryInLowerFullDenture ||
                        RestorationType.Value == EInterfaceRestorationType.EIRT_SetFullDenture);
            }
        }

        #endregion // properties

        #region commands

        /// <summary>
        /// The SelectCommand can be used to interactively select an element from the restorations sidebar
        /// or from the CAD tab control. It is disabled if the element is already selected.
        /// </summary>
        private SiCRelayCommand _selectCommand;

        public ICommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new SiCRelayCommand(ExecuteSelectCommand)); }
        }

        private void ExecuteSelectCommand(object obj)
        {
            // Connectors are never selected this way, and an element that is already selected
            // ignores the command.
            if (IsSelected || IsConnector)
            {
                return;
            }

            // A SelectionRequested handler, reached through SiIMultiSelectableItem, can claim the
            // request by setting Handled. Only unhandled requests are queued for the next
            // GetItemForResponse.
            var args = new SiCHandledEventArgs();
            OnSelectionRequested(args);

            if (args.Handled)
            {
                return;
            }

            _isSelectRequested = true;
            OnChangesOccurred();
        }

        /// <summary>
        /// The DeleteCommand can be used to interactively queue a restoration element to be removed.
        /// </summary>
        private SiCRelayCommand _deleteCommand;

        public ICommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new SiCRelayCommand(ExecuteDeleteCommand)); }
        }

        private void ExecuteDeleteCommand(object obj)
        {
            // Only queues the deletion and reports a change. The delete action goes out with the
            // next GetItemForResponse.
            _isDeleteRequested = true;
            OnChangesOccurred();
        }

        #endregion // commands

        #region events

        /// <summary>
        /// Occurs when a changes of the additional properties occurred.
        /// </summary>
        public event EventHandler ChangesOccurred;

        /// <summary>
        /// Fires the ChangesOccurred event when the additional properties have changed.
        /// </summary>
        protected virtual void OnChangesOccurred()
        {
            // Suppressed while Update runs. Only user actions and property selections outside an
            // update reach listeners.
            if (!_isUpdateRunning)
            {
                ChangesOccurred?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion // events

        #region constructor

        /// <summary>
        /// Creates the specific restoration element view model. It contains the initial data of the restoration element and
        /// the command for changing the interactive selected item state.
        /// </summary>
        public SiCCaseDetailsRestorationElementViewModel(SiSCaseDetailsRestorationElementInfo elementInfo)
            : base(elementInfo)
        {
            _toothComparer = new SiCToothComparer();
            _restorationElementID = elementInfo.m_sRestorationElementID;

            _availableRestorationTypes = new List<SiCRestorationTypeViewModel>();
            _availableDesignModes = new List<SiCDesignModeViewModel>();

            _basePlate = new SiCCaseDetailsRestorationPropertyViewModel<SiSModelGenBasePlateInfo, SiCModelGenBasePlateInfoAdapterViewModel>();
            _scanbodyType = new SiCCaseDetailsRestorationPropertyViewModel<SiSScanbodyTypeInfo, SiCScanbodyTypeInfoAdapterViewModel>();
            _tiBaseCompany = new SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel>();
            _tiScanCompany = new SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseCompanyInfo, SiCTiBaseCompanyInfoAdapterViewModel>();
            _tiScan = new SiCCaseDetailsRestorationPropertyViewModel<SiSTiScanInfo, SiCTiScanInfoAdapterViewModel>();
            _tiBase = new SiCCaseDetailsRestorationPropertyViewModel<SiSTiBaseInfo, SiCTiBaseInfoAdapterViewModel>();
            _millDevice = new SiCCaseDetailsRestorationPropertyViewModel<SiSDeviceInfo, SiCDeviceInfoAdapterViewModel>();
            _materialCompany = new SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel>();
            // Materials are sorted and grouped by IsFavorite, so favorites form their own group.
            _material = new SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel>
            (
                liveSortingProperties: new[] { "IsFavorite" },
                groupDescriptions: new []
                {
                    new SiCDelegateGroupDescription<SiCMaterialAdapterViewModel, bool>(material => material.IsFavorite),
                }
            );

            // A selection change in any property view model is reported as a change of this
            // element, except while Update runs.
            _basePlate.SelectedItemChanged += HandleAnySelectedItemChanged;
            _scanbodyType.SelectedItemChanged += HandleAnySelectedItemChanged;
            _tiBaseCompany.SelectedItemChanged += HandleAnySelectedItemChanged;
            _tiScanCompany.SelectedItemChanged += HandleAnySelectedItemChanged;
            _tiScan.SelectedItemChanged += HandleAnySelectedItemChanged;
            _tiBase.SelectedItemChanged += HandleAnySelectedItemChanged;
            _millDevice.SelectedItemChanged += HandleAnySelectedItemChanged;
            _materialCompany.SelectedItemChanged += HandleAnySelectedItemChanged;
            _material.SelectedItemChanged += HandleAnySelectedItemChanged;
            }

        #endregion // constructor

        #region methods

        /// <summary>
        /// Updates the restoration element view model with the data of the provided info structure.
        /// </summary>
        /// <param name="updateInfo"></param>
        public override void Update(SiSCaseDetailsRestorationElementInfo updateInfo)
        {
            // While this flag is set, OnChangesOccurred raises nothing. The setters called below
            // (SelectedRestorationType, SelectedDesignMode, IsRestorationTypeChanged,
            // IsDesignModeChanged) and the SelectedItemChanged events of the property view models
            // therefore do not report incoming data back as user changes. The finally block clears
            // the flag even when an exception escapes.
            _isUpdateRunning = true;

            try
            {
                base.Update(updateInfo);

                // Each block below overwrites only when the info carries a value. A tooth number
                // of 0 or less, an empty or ignore-template mold description, a null tri-state or
                // a NONE enum leaves the previous value in place. An update can thus carry just
                // the fields that changed, and nothing here clears a value once set.
                if (updateInfo.m_nToothNumber > 0)
                {
                    ToothNumber = updateInfo.m_nToothNumber;
                    OnPropertyChanged("ModelJaw");
                    OnPropertyChanged("HasToothNumber");
                }

                if (updateInfo.m_nLastToothNumber > 0)
                {
                    LastToothNumber = updateInfo.m_nLastToothNumber;
                    OnPropertyChanged("HasLastToothNumber");
                }

                if (updateInfo.m_eStackModeType != SiEStackModeType.SMT_NONE)
                {
                    // The resource key is built from the enum member name with an "IDS_" prefix.
                    // SMT_NONE keeps the previous text.
                    StackModeType = SiCLanguageManager.TranslateString($"IDS_{updateInfo.m_eStackModeType}");
                }

                if (!updateInfo.m_sMoldDescription.IsNullOrEmpty() && !SiSStringTemplates.IsIgnore(updateInfo.m_sMoldDescription))
                {
                    MoldDescription = updateInfo.m_sMoldDescription;
                }

                if (updateInfo.m_tsIsInEditMode != null)
                {
                    IsInEditMode = (Boolean)updateInfo.m_tsIsInEditMode;
                }

                if (updateInfo.m_tsIsReducedView != null)
                {
                    IsReducedView = (Boolean)updateInfo.m_tsIsReducedView;
                }

                if (updateInfo.m_tsIsDeleteVisible != null)
                {
                    IsDeleteVisible = (Boolean)updateInfo.m_tsIsDeleteVisible;
                }

                if (updateInfo.m_eRestorationType != EInterfaceRestorationType.EIRT_NONE)
                {
                    // Compared before RestorationType is replaced, because the check needs the old
                    // value. It only flags a change in edit mode and when a type was already
                    // shown, so the first update never sets it.
                    if (IsInEditMode && RestorationType != null && RestorationType.Value != updateInfo.m_eRestorationType)
                    {
                        IsRestorationTypeChanged = true;
                    }

                    RestorationType = new SiCRestorationTypeViewModel(updateInfo.m_eRestorationType);
                    // Runs after ToothNumber is updated above, since the description format
                    // depends on the mold region of the current tooth. For tooth 11 the format
                    // becomes "IDS_CaseDetails_Anterior_{0}"; for a tooth outside the listed
                    // regions it is "IDS_CaseDetails_{0}".
                    if (IsFullDenture)
                    {
                        var typeDescResourceFormat = "IDS_CaseDetails" +
                            ConvertToothNumberToMoldRegion() + "_{0}";
                        RestorationType.DescriptionResourceFormat = typeDescResourceFormat;
                    }

                    // These flags are computed from RestorationType and have no setters of their
                    // own, so they are raised here whenever the type is replaced.
                    OnPropertyChanged(nameof(IsAbutment));
                    OnPropertyChanged(nameof(ShowDetailsEditModeComboBoxHeaders));
                    OnPropertyChanged(nameof(IsTiScanHeaderVisible));
                    OnPropertyChanged(nameof(IsConnector));
                    OnPropertyChanged(nameof(IsModelJaw));
                    OnPropertyChanged(nameof(IsGingiva));
                    OnPropertyChanged(nameof(IsDesignModeImplicit));
                }

                if (updateInfo.m_eDesignMode != EInterfaceRestorationDesignMode.EIRDM_NONE)
                {
                    if (IsInEditMode && DesignMode != null && DesignMode.Value != updateInfo.m_eDesignMode)
                    {
                        IsDesignModeChanged = true;
                    }

                    DesignMode = new SiCDesignModeViewModel(updateInfo.m_eDesignMode);
                }

                if (updateInfo.m_eRestorationTypeDesignCombination != SiERestorationTypeDesignModeCombination.EIRTDM_NONE)
                {
                    CombinedDesignMode = new SiCCombinedRestorationTypeDesignModeViewModel(updateInfo.m_eRestorationTypeDesignCombination);
                }

                // Raised in every update because either DesignMode or CombinedDesignMode may have
                // changed above.
                OnPropertyChanged(nameof(DesignModeVisibility));
                OnPropertyChanged(nameof(IsScrewRetainedCrown));

                // Order matters here. The available list must be rebuilt before the selection is
                // looked up in it. The design modes are rebuilt after SelectedRestorationType is
                // set, so the new design mode view models receive the selected type. A null or
                // empty incoming list keeps the previous list.
                UpdateAvailableRestorationTypes(updateInfo.m_aAvailableRestorationTypes);
                UpdateSelectedRestorationType();
                UpdateAvailableDesignModes(updateInfo.m_aAvailableDesignModes);
                UpdateSelectedDesignMode();

                // Read after RestorationType has been replaced, so it reflects the incoming type.
                var isAbutment = IsAbutment;
                var isMaterialVisible = updateInfo.m_material.isVisible;
                var isMaterialCompanyVisible = updateInfo.m_materialCompany.isVisible;
                var isMillDeviceVisible = updateInfo.m_millDevice.isVisible;

                // Tri-state handed to each property view model. It is null in edit mode when the
                // incoming value matches the current item or carries no value. It is true in edit
                // mode when the incoming value differs from the current item. It is false whenever
                // the element is not in edit mode.
                Boolean? removeChangeHightlighting = null,
                         removeChangeHightlightingScanbodyType = null,
                         removeChangeHightlightingTiBaseCompany = null,
                         removeChangeHightlightingTiScanCompany = null,
                         removeChangeHightlightingTiScan = null,
                         removeChangeHightlightingTiBase = null,
                         removeChangeHightlightingMaterial = null,
                         removeChangeHightlightingMaterialCompany = null,
                         removeChangeHightlightingMillDevice = null;

                if (IsInEditMode)
                {
                    if (BasePlate.CurrentItem != null && BasePlate.CurrentItem.ItemInfo.m_ePlateType != updateInfo.m_basePlate.m_ePlateType)
                    {
                        removeChangeHightlighting = true;
                    }

                    // A scanbody type counts as changed either when the message deletes it or when
                    // a non-NONE incoming type differs from the current one.
                    if (ScanbodyType.CurrentItem != null && (updateInfo.m_scanbodyType.eMsgAction == SiEMessageAction.EMA_DELETE ||
                            (updateInfo.m_scanbodyType.m_eScanbodyType != EScanbodyType.EST_NONE &&
                             !ScanbodyType.CurrentItem.ItemInfo.m_eScanbodyType.Equals(updateInfo.m_scanbodyType.m_eScanbodyType))))
                    {
                        removeChangeHightlightingScanbodyType = true;
                    }

                    // An ID of 0 counts as "no value sent" and never marks a difference. The same
                    // rule applies to the Ti-Scan company, Ti-Scan, Ti-Base, material company and
                    // material checks below.
                    if (TiBaseCompany.CurrentItem != null && updateInfo.m_tiBaseCompany.m_uiID != 0 &&
                        !TiBaseCompany.CurrentItem.ItemInfo.m_uiID.Equals(updateInfo.m_tiBaseCompany.m_uiID))
                    {
                        removeChangeHightlightingTiBaseCompany = true;
                    }

                    if (TiScanCompany.CurrentItem != null && updateInfo.m_tiScanCompany.m_uiID != 0 &&
                        !TiScanCompany.CurrentItem.ItemInfo.m_uiID.Equals(updateInfo.m_tiScanCompany.m_uiID))
                    {
                        removeChangeHightlightingTiScanCompany = true;
                    }

                    if (TiScan.CurrentItem != null && updateInfo.m_tiScan.m_uiTiScanID != 0 &&
                        !TiScan.CurrentItem.ItemInfo.m_uiTiScanID.Equals(updateInfo.m_tiScan.m_uiTiScanID))
                    {
                        removeChangeHightlightingTiScan = true;
                    }

                    if (TiBase.CurrentItem != null && updateInfo.m_tiBase.m_uiTiBaseID != 0 &&
                        !TiBase.CurrentItem.ItemInfo.m_uiTiBaseID.Equals(updateInfo.m_tiBase.m_uiTiBaseID))
                    {
                        removeChangeHightlightingTiBase = true;
                    }

                    if (MaterialCompany.CurrentItem != null && updateInfo.m_materialCompany.m_uiID != 0 &&
                        !MaterialCompany.CurrentItem.ItemInfo.m_uiID.Equals(updateInfo.m_materialCompany.m_uiID))
                    {
                        removeChangeHightlightingMaterialCompany = true;
                    }

                    if (Material.CurrentItem != null && updateInfo.m_material.m_uiMaterialID != 0 &&
                        !Material.CurrentItem.ItemInfo.m_uiMaterialID.Equals(updateInfo.m_material.m_uiMaterialID))
                    {
                        removeChangeHightlightingMaterial = true;
                    }

                    // The mill device is compared by serial number, and only when the message
                    // carries an action other than EMA_NONE, unlike the ID checks above.
                    if (MillDevice.CurrentItem != null &&
                        updateInfo.m_millDevice.eMsgAction != SiEMessageAction.EMA_NONE &&
                        !MillDevice.CurrentItem.ItemInfo.uiSerialNumber.Equals(updateInfo.m_millDevice.uiSerialNumber))
                    {
                        removeChangeHightlightingMillDevice = true;
                    }
                }
                else
                {
                    // reset old setting
                    removeChangeHightlighting = false;
                    removeChangeHightlightingScanbodyType = false;
                    removeChangeHightlightingTiBaseCompany = false;
                    removeChangeHightlightingTiScanCompany = false;
                    removeChangeHightlightingTiScan = false;
                    removeChangeHightlightingTiBase = false;
                    removeChangeHightlightingMaterialCompany = false;
                    removeChangeHightlightingMaterial = false;
                    removeChangeHightlightingMillDevice = false;
                }

                // Kept the logic working without Ti-Base configuration setting
                if (SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.AreAbutmentsAndImplantsAllBasedOnTiBase)
                {
                    // base plate will only be shown if the restoration is a model jaw
                    BasePlate.Update(updateInfo.m_basePlate, updateInfo.m_aAvailableBasePlates, IsModelJaw, removeChangeHightlighting);

                    // it is already checked that Abutment can have only 1 company, thus there is no "Any" value
                    TiBaseCompany.Update(updateInfo.m_tiBaseCompany, updateInfo.m_aAvailableTiBaseCompanies, isAbutment, removeChangeHightlightingTiBaseCompany);
                    TiBase.Update(updateInfo.m_tiBase, updateInfo.m_aAvailableTiBases, isAbutment, removeChangeHightlightingTiBase);

                    // Reads TiBase.CurrentItem after TiBase.Update above, so it sees the new item
                    // rather than the update info. Moving it before that call would use the
                    // previous item. A Ti-Base ID of UInt32.MaxValue does not count as a Ti-Base.
                    var isTiBase = TiBase.CurrentItem != null && TiBase.CurrentItem.ItemInfo.m_uiTiBaseID != UInt32.MaxValue;

                    // usually the scanbody type is sent upfront, but can be "Any", then scanbody company and
                    // scanbody type will be hidden, even the row, so they will not be shown
                    // there is no item "Any" for scanbody type
                    ScanbodyType.Update(updateInfo.m_scanbodyType, updateInfo.m_aAvailableScanbodyTypes, isAbutment && isTiBase, removeChangeHightlightingScanbodyType);

                    // Depends on ScanbodyType having been updated just above. NONE and NONDENTAL
                    // scanbody types hide both Ti-Scan company and Ti-Scan.
                    var isScanBodyType = isTiBase &&
                                         ScanbodyType.CurrentItem != null &&
                                         ScanbodyType.CurrentItem.ItemInfo.m_eScanbodyType != EScanbodyType.EST_NONE &&
                                         ScanbodyType.CurrentItem.ItemInfo.m_eScanbodyType != EScanbodyType.EST_NONDENTAL;

                    // there is no item "Any" for scanbody type
                    TiScanCompany.Update(updateInfo.m_tiScanCompany, updateInfo.m_aAvailableTiScanCompanies, isAbutment && isScanBodyType, removeChangeHightlightingTiScanCompany);
                    TiScan.Update(updateInfo.m_tiScan, updateInfo.m_aAvailableTiScans, isAbutment && isScanBodyType, removeChangeHightlightingTiScan);

                }
                else
                {
                    // In this branch visibility comes from the update info rather than from the
                    // updated view models, so the Update calls below do not depend on each other's
                    // order. Here isVisible and isEnabled must hold values, since Value on an
                    // empty nullable throws InvalidOperationException. They are only read for
                    // abutments with a non-null scanbody type.
                    var isScanBodyType = isAbutment && 
                                         updateInfo.m_scanbodyType != null &&
                                         updateInfo.m_scanbodyType.isVisible.Value && 
                                         updateInfo.m_scanbodyType.isEnabled.Value &&
                                         updateInfo.m_scanbodyType.m_eScanbodyType != EScanbodyType.EST_NONE &&
                                         updateInfo.m_scanbodyType.m_eScanbodyType != EScanbodyType.EST_ONLYTIBASE;

                    // Unlike the other branch, Ti-Base visibility here does not depend on
                    // IsAbutment.
                    var isTiBase = updateInfo.m_tiBase != null &&
                                   updateInfo.m_tiBase.isVisible.Value && 
                                   updateInfo.m_tiBase.isEnabled.Value && 
                                   updateInfo.m_tiBase.m_uiTiBaseID != UInt32.MaxValue;

                    // Ti-Scan needs a visible scanbody type that is also not NONDENTAL; NONE and
                    // ONLYTIBASE are already excluded by isScanBodyType.
                    var isTiScan = isScanBodyType &&
                                   updateInfo.m_scanbodyType.m_eScanbodyType != EScanbodyType.EST_NONDENTAL &&
                                   updateInfo.m_tiScan != null &&
                                   updateInfo.m_tiScan.isVisible.Value && 
                                   updateInfo.m_tiScan.isEnabled.Value && 
                                   updateInfo.m_tiScan.m_uiTiScanID != UInt32.MaxValue;

                    // Base plate will only be shown if the restoration is a model jaw and IsModelJaw = false, because IsModelJaw will not be true
                    // until the element is saved
                    BasePlate.Update(updateInfo.m_basePlate, 
                        updateInfo.m_aAvailableBasePlates,
                        IsModelJaw, 
                        removeChangeHightlighting);

                    // it is already checked that Abutment can have only 1 company, thus there is no "Any" value
                    // Company value which appears when no scanbody type is used
                    TiBaseCompany.Update(updateInfo.m_tiBaseCompany, 
                        updateInfo.m_aAvailableTiBaseCompanies,
                        isTiBase, 
                        removeChangeHightlightingTiBaseCompany);

                    // Ti-Base
                    // no Ti-Base when there is NoType or No company for the Scanbody type
                    TiBase.Update(updateInfo.m_tiBase, 
                        updateInfo.m_aAvailableTiBases,
                        isTiBase, 
                        removeChangeHightlightingTiBase);

                    // usually the scanbody type is sent upfront, but can be "Any", then scanbody company and
                    // scanbody type will be hidden, even the row, so they will not be shown
                    ScanbodyType.Update(updateInfo.m_scanbodyType,
                        updateInfo.m_aAvailableScanbodyTypes,
                        isScanBodyType, 
                        removeChangeHightlightingScanbodyType);

                    // if there is no scan body type, there are no values for the abutment Ti scan,
                    // then the Abutment will be configured by its Company in Y
                    // there is no item "Any" for scanbody type
                    TiScanCompany.Update(updateInfo.m_tiScanCompany, 
                        updateInfo.m_aAvailableTiScanCompanies,
                        isTiScan, 
                        removeChangeHightlightingTiScanCompany);

                    TiScan.Update(updateInfo.m_tiScan, updateInfo.m_aAvailableTiScans,
                        isTiScan, 
                        removeChangeHightlightingTiScan);
                }

                // No available lists are passed for these three. Their visibility comes straight
                // from the flags read from the update info earlier.
                MaterialCompany.Update(updateInfo.m_materialCompany, null, isMaterialCompanyVisible, removeChangeHightlightingMaterialCompany);
                Material.Update(updateInfo.m_material, null, isMaterialVisible, removeChangeHightlightingMaterial);
                MillDevice.Update(updateInfo.m_millDevice, null, isMillDeviceVisible, removeChangeHightlightingMillDevice);

                // Raised again because it depends on TiScanCompany.IsVisible and TiScan.IsVisible,
                // which only change in the Update calls above. The earlier raise ran before them.
                OnPropertyChanged(nameof(IsTiScanHeaderVisible));
            }
            finally
            {
                _isUpdateRunning = false;
            }
        }

        private void UpdateAvailableRestorationTypes(IList<EInterfaceRestorationType> restorationTypes)
        {
            if (restorationTypes == null || restorationTypes.Count <= 0)
            {
                return;
            }

            AvailableRestorationTypes = new List<SiCRestorationTypeViewModel>();
            foreach (var restorationType in restorationTypes)
            {
                AvailableRestorationTypes.Add(new SiCRestorationTypeViewModel(restorationType));
            }

            // The setter raises nothing, so the notification is raised here once the list is
            // filled.
            OnPropertyChanged(nameof(AvailableRestorationTypes));
        }

        private void UpdateSelectedRestorationType()
        {
            if (RestorationType != null)
            {
                // FirstOrDefault yields null when the current type is not among the available
                // ones. HasChanges then skips the type comparison.
                SelectedRestorationType = AvailableRestorationTypes.
                    Where(restType => Equals(restType.Value, RestorationType.Value)).FirstOrDefault();
            }
            else
            {
                SelectedRestorationType = null;
            }
        }

        private void UpdateAvailableDesignModes(IList<EInterfaceRestorationDesignMode> designModes)
        {
            if (designModes == null || designModes.Count <= 0)
            {
                return;
            }

            AvailableDesignModes = new List<SiCDesignModeViewModel>();
            foreach (var designMode in designModes)
            {
                AvailableDesignModes.Add(new SiCDesignModeViewModel(designMode));
            }

            // New design mode view models start without a selected type, so it is pushed into them
            // before the list is announced.
            UpdateSelectedRestorationTypeInDesignModeViewModels();
            OnPropertyChanged(nameof(AvailableDesignModes));
        }

        private void UpdateSelectedDesignMode()
        {
            if (DesignMode != null)
            {
                // Yields null when the current design mode is not in the available list.
                SelectedDesignMode = AvailableDesignModes.
                    Where(designMode => Equals(designMode.Value, DesignMode.Value)).FirstOrDefault();
            }
            else
            {
                SelectedDesignMode = null;
            }
        }

        private void UpdateSelectedRestorationTypeInDesignModeViewModels()
        {
            // Without a selected type, the design modes keep the type they were given before.
            if (SelectedRestorationType == null)
            {
                return;
            }

            foreach (var designMode in AvailableDesignModes)
            {
                designMode.SetSelectedRestorationType(SelectedRestorationType.Value);
            }
        }

        private void HandleAnySelectedItemChanged(object sender, EventArgs args)
        {
            OnChangesOccurred();
        }

        /// <summary>
        /// Returns the restoration element info filled only with the elements that should be sent
        /// to the adapter for processing.
        /// </summary>
        /// <param name="manipulationMode">Specifies in which mode of the restorations list the element view model is.</param>
        /// <returns>The restoration element info filled only with the elements that should be sent to the adapter.</returns>
        public SiSCaseDetailsRestorationElementInfo GetItemForResponse(SiEManipulationMode manipulationMode)
        {
            // Holds only the ID, the action, the selection and whatever the mode allows; all other
            // fields stay at their defaults.
            var itemForResponse = new SiSCaseDetailsRestorationElementInfo
                                  {
                                      m_sRestorationElementID = RestorationElementID,
                                  };

            // A queued delete takes precedence. Every other response goes out as EMA_DATACHANGED,
            // even when nothing changed.
            if (_isDeleteRequested)
            {
                itemForResponse.eMsgAction = SiEMessageAction.EMA_DELETE;
            }
            else
            {
                itemForResponse.eMsgAction = SiEMessageAction.EMA_DATACHANGED;
            }

            if (_isSelectRequested)
            {
                itemForResponse.isSelected = true;
            }

            // Only Apply and ApplyChanges send restoration type, design mode and abutment parts. In
            // MultiSelect and any other mode the response holds just the ID, the action and
            // the selection.
            switch (manipulationMode)
            {
                case SiEManipulationMode.Apply:
                case SiEManipulationMode.ApplyChanges:
                    // Compared against the current RestorationType, not against the
                    // IsRestorationTypeChanged flag. A selected type is also sent when no current
                    // type exists.
                    var isRestorationTypeChanged = _selectedRestorationType != null && (RestorationType == null || RestorationType.Value != _selectedRestorationType.Value);
                    if (isRestorationTypeChanged)
                    {
                        itemForResponse.m_eRestorationType = _selectedRestorationType.Value;
                    }

                    var isDesignModeChanged = _selectedDesignMode != null && (DesignMode == null || DesignMode.Value != _selectedDesignMode.Value);
                    if (isDesignModeChanged)
                    {
                        itemForResponse.m_eDesignMode = _selectedDesignMode.Value;
                    }

                    itemForResponse.m_basePlate = BasePlate.GetItemForResponse(manipulationMode);
                    itemForResponse.m_scanbodyType = ScanbodyType.GetItemForResponse(manipulationMode);
                    itemForResponse.m_tiBaseCompany = TiBaseCompany.GetItemForResponse(manipulationMode);
                    itemForResponse.m_tiScanCompany = TiScanCompany.GetItemForResponse(manipulationMode);
                    itemForResponse.m_tiScan = TiScan.GetItemForResponse(manipulationMode);
                    itemForResponse.m_tiBase = TiBase.GetItemForResponse(manipulationMode);

                    break;
                case SiEManipulationMode.MultiSelect:
                    // Overwrites the isSelected value set by a select request above. It is null
                    // when no multi-selection was requested.
                    itemForResponse.isSelected = _requestedMultiSelectionValue;
                    break;
            }

            // The queued requests are one-shot and are cleared here. A second call without new
            // user input reports no delete, select or multi-selection, and HasChanges no longer
            // counts them.
            _isDeleteRequested = false;
            _isSelectRequested = false;
            _requestedMultiSelectionValue = null;

            return itemForResponse;
        }

        /// <summary>
        /// Orders the restoration element view models by their sort index.
        /// </summary>
        public Int32 CompareTo(SiCCaseDetailsRestorationElementViewModel other)
        {
            // A null other sorts before this element. Otherwise only SortIndex decides, so equal
            // indices compare as equal.
            return other == null ? 1 : SortIndex.CompareTo(other.SortIndex);
        }

        /// <summary>
        /// Cleans up all properties that have a cleanup method.
        /// </summary>
        public void Cleanup()
        {
            BasePlate.Cleanup();
            ScanbodyType.Cleanup();
            TiBaseCompany.Cleanup();
            TiScanCompany.Cleanup();
            TiScan.Cleanup();
            TiBase.Cleanup();
            Material.Cleanup();
            MaterialCompany.Cleanup();
            MillDevice.Cleanup();
        }

        #region helpers

        private String GetResourceKey()
        {
            // Convert.ToUInt32 throws OverflowException for a negative value. ToothNumber only
            // receives positive values from Update, or keeps its initial 0.
            uint toothNumber = Convert.ToUInt32(ToothNumber);
            var restType = RestorationType?.Value ?? EInterfaceRestorationType.EIRT_NONE;
            var restDesignMode = DesignMode?.Value ?? EInterfaceRestorationDesignMode.EIRDM_NONE;

            #pragma warning disable 618 // our code can still use the deprecated method arguments
            var sResourceKey = SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource
                               (
                                   toothNumber,
                                   0u,
                                   restType,
                                   restDesignMode,
                                   false, // not used anymore
                                   SiERestorationElementLayer.ERL_ELEMENT,
                                   SiEImageType.BitmapImage,
                                   false, // not used anymore
                                   SiEJawInfo.EJI_NONE // not used anymore
                               );
            #pragma warning restore 618

            return sResourceKey;
        }

        private string ConvertToothNumberToMoldRegion()
        {
            string sRegion = "";

            if (SiCOdontogramManager.IsTooth(ToothNumber))
            {
                // Region by tooth number: 11–13, 21–23, 31–33 and 41–43 give "_Anterior"; 14–17
                // and 44–47 give "_PosteriorLeft"; 24–27 and 34–37 give "_PosteriorRight".
                // Anything else, e.g. 18 or a value IsTooth rejects, gives an empty string.
                if (ToothNumber == 11 || ToothNumber == 12 || ToothNumber == 13 ||
                    ToothNumber == 21 || ToothNumber == 22 || ToothNumber == 23 ||
                    ToothNumber == 31 || ToothNumber == 32 || ToothNumber == 33 ||
                    ToothNumber == 41 || ToothNumber == 42 || ToothNumber == 43)
                {
                    sRegion = "_Anterior";
                }
                else if (ToothNumber == 14 || ToothNumber == 15 || ToothNumber == 16 || ToothNumber == 17 ||
                         ToothNumber == 44 || ToothNumber == 45 || ToothNumber == 46 || ToothNumber == 47)
                {
                    sRegion = "_PosteriorLeft";
                }
                else if (ToothNumber == 24 || ToothNumber == 25 || ToothNumber == 26 || ToothNumber == 27 ||
                         ToothNumber == 34 || ToothNumber == 35 || ToothNumber == 36 || ToothNumber == 37)
                {
                    sRegion = "_PosteriorRight";
                }
            }

            return sRegion;
        }

        #endregion // helpers

        #region multi selection

        event EventHandler<SiCHandledEventArgs> SiIMultiSelectableItem.SelectionRequested
        {
            add { _selectionRequestedEvent += value; }
            remove { _selectionRequestedEvent -= value; }
        }
        private EventHandler<SiCHandledEventArgs> _selectionRequestedEvent;
        protected virtual void OnSelectionRequested(SiCHandledEventArgs args)
        {
            _selectionRequestedEvent?.Invoke(this, args);
        }

        bool SiIMultiSelectableItem.IsSelected
        {
            get { return IsSelected; }
        }

        /// <summary>
        /// Connectors ignore multi-selection, as in ExecuteSelectCommand. The value is only queued;
        /// it is sent by GetItemForResponse in MultiSelect mode.
        /// </summary>
        void SiIMultiSelectableItem.SetMultiSelected(bool isSelected)
        {
            if (!IsConnector)
            {
                _requestedMultiSelectionValue = isSelected;
                OnChangesOccurred();
            }
        }

        /// <summary>
        /// This element has no sub items.
        /// </summary>
        System.Collections.IEnumerable SiIMultiSelectableItem.GetSubItems()
        {
            return null;
        }

        void SiIMultiSelectableItem.HandleMultiSelectionStarted()
        {
        }

        void SiIMultiSelectableItem.HandleMultiSelectionFinished()
        {
        }

        #endregion //multi selection
        #endregion // methods
    }
}
