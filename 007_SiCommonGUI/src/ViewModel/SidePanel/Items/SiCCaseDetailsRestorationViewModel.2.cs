using VelleVan.Common;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.Collections;
using FenraNo.Commands;
using FenraNo.Data;
using FenraNo.Manager;
using FenraNo.CustomControls.ToothSelector.Comparer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
  public class SiCCaseDetailsRestorationViewModel : SiCSidePanelItemViewModel, SiIMultiSelectableItem
  {
    /// <summary>
    /// This is a dependency property, so the view model must be created on the UI thread.
    /// </summary>
    public static readonly DependencyProperty IsDockbarIconProperty = DependencyProperty.Register("IsDockbarIcon", typeof(bool), typeof(SiCCaseDetailsRestorationViewModel), new FrameworkPropertyMetadata(false));
    public static readonly DependencyProperty RestorationStateProperty = DependencyProperty.Register("RestorationState", typeof(SiEStatusIcon), typeof(SiCCaseDetailsRestorationViewModel), new FrameworkPropertyMetadata(SiEStatusIcon.eSIC_None));
    public static readonly DependencyProperty InactiveToolTipProperty = DependencyProperty.Register("InactiveToolTip", typeof(string), typeof(SiCCaseDetailsRestorationViewModel), new FrameworkPropertyMetadata(null));

    public object Icon
    {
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
        string img = null;
        switch (RestorationState)
        {
          case SiEStatusIcon.eSIC_Error:
            img = "ExclamnationRed";
            break;
          case SiEStatusIcon.eSIC_Warning:
            img = "ExclamnationYellow";
            break;
          case SiEStatusIcon.eSIC_Hint:
            img = "Information";
            break;
        }

        if (img != null)
        {
          return SiCSidePanelHelper.GetApplicationImageResource("IDI_Addon_{0}80", img);
        }

        return null;
      }
    }

    private string _statusToolTip;
    public string StatusToolTip
    {
      get { return _statusToolTip; }
      private set { SetField(ref _statusToolTip, value, nameof(StatusToolTip)); }
    }

    public IEnumerable<int> ToothNumbers
    {
      get
      {
        IEnumerable<int> numbers = Enumerable.Empty<int>();
        if (_restorationElements != null && _restorationElements.Count > 0)
        {
          numbers = _restorationElements.Select((elem) => elem.ToothNumber);
        }

        return numbers;
      }
    }

    public bool IsToothNumberVisible
    {
      get
      {
        if (_restorationElements != null)
        {
          return _restorationElements.Any(elem => elem.HasToothNumber);
        }

        return false;
      }
    }

    public string RestorationType
    {
      get 
      {
        if (IsGuide)
        {
          return SiCSidePanelHelper.GetApplicationStringResource("IDS_CERECGuide");
        }
        EInterfaceRestorationType restorationType = GetRestorationType();
        // Any Atlantis type other than an abutment is labelled as a bridge post.
        if(IsAtlantisRestoration)
        {
            if (restorationType == EInterfaceRestorationType.eRT_AtlantisAbutment)
                return SiCLanguageManager.TranslateString("IDS_eRTDM_AtlantisAbutment");
            else
                return SiCLanguageManager.TranslateString("IDS_eRTDM_AtlantisBridgePost");            
        }
        return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", restorationType);
      }
    }

    public bool IsRestorationTypeReadOnly
    {
      get { return IsBridgeRestoration || IsModelRestoration || IsGuide; }
    }

    public string DesignMode
    {
      get
      {
        EInterfaceRestorationDesignMode designMode = EInterfaceRestorationDesignMode.eRDM_Unknown;
        EInterfaceRestorationType restorationType = EInterfaceRestorationType.eRT_Unknown;
        string description = string.Empty;
        // The design mode text exists only for a single element. Bridges and empty restorations
        // give an empty string.
        if (SingleRestorationElement != null)
        {
          if (SingleRestorationElement.CombinedDesignMode != null && !SingleRestorationElement.CombinedDesignMode.Equals(SiERestorationTypeDesignModeCombination.eRTDMC_Unknown))
            description = SingleRestorationElement.CombinedDesignMode.Description;
          else
          {

            if (SingleRestorationElement.DesignMode != null)
            {
              designMode = SingleRestorationElement.DesignMode.Value;
            }
            if (SingleRestorationElement.RestorationType != null)
            {
              restorationType = SingleRestorationElement.RestorationType.Value;
              // In Sidexis, Atlantis types show the jaw instead of a design mode, where 1 is upper
              // and 0 is lower. Other jaw numbers fall back to the design mode description.
              if (SiCApplicationInformationManager.Instance.Product == EProduct.eP_Sidexis)
              {
                if (SingleRestorationElement.RestorationType.Value == EInterfaceRestorationType.eRT_AtlantisRestoration ||
                    SingleRestorationElement.RestorationType.Value == EInterfaceRestorationType.eRT_AtlantisCustomAbutment ||
                    SingleRestorationElement.RestorationType.Value == EInterfaceRestorationType.eRT_AtlantisSuprastructure)
                {
                  if (SingleRestorationElement.ItemInfo.m_nJawNumber == 1)
                  {
                    return SiCLanguageManager.TranslateString("IDS_UpperJaw");
                  }
                  if (SingleRestorationElement.ItemInfo.m_nJawNumber == 0)
                  {
                    return SiCLanguageManager.TranslateString("IDS_LowerJaw");
                  }
                }
              }
            }

            description = SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription(designMode, restorationType);
          }
        }

        return description;
      }
    }

    private SiCDesignModeViewModel _connectorDesignMode;
    public SiCDesignModeViewModel ConnectorDesignMode
    {
      get { return _connectorDesignMode; }
      private set { SetField(ref _connectorDesignMode, value, nameof(ConnectorDesignMode)); }
    }

    public bool IsSingleRestoration
    {
      get { return !IsBridgeRestoration && !IsModelRestoration; }
    }

    public bool IsBridgeRestoration
    {
      // Having more than one element counts as a bridge even without the flag, but a model
      // restoration is never a bridge.
      get { return (IsBridge || (_restorationElements != null) && _restorationElements.Count > 1) && !IsModelRestoration; }
    }

    private bool _isBridge;
    public bool IsBridge
    {
      get { return _isBridge; }
      private set { SetField(ref _isBridge, value, nameof(IsBridge)); }
    }

    /// <summary>
    /// This is true only when every element is a model. An empty restoration is not a model, and
    /// likewise not an abutment or a guide below.
    /// </summary>
    public bool IsModelRestoration
    {
      get
      {
        if (_restorationElements != null && _restorationElements.Count > 0)
        {
          return _restorationElements.All(elem => elem.RestorationType != null && elem.RestorationType.Value == EInterfaceRestorationType.eRT_Model);
        }

        return false;
      }
    }

    public bool IsAbutment
    {
      get
      {
        if (_restorationElements != null && _restorationElements.Count > 0)
        {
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
          return _restorationElements.All(elem => elem.RestorationType != null && (elem.RestorationType.Value == EInterfaceRestorationType.eRT_GuideForImplant ||
                                                                                   elem.RestorationType.Value == EInterfaceRestorationType.eRT_PINionDrillGuide ||
                                                                                   elem.RestorationType.Value == EInterfaceRestorationType.eRT_Splint_BraceSplint));
        }

        return false;
      }
    }

    public bool IsDesignModeImplicit
    {
      get
      {
        EInterfaceRestorationType restorationType = GetRestorationType();
        return restorationType == EInterfaceRestorationType.eRT_BridgeConnector || restorationType == EInterfaceRestorationType.eRT_FrameworkOrCore || restorationType == EInterfaceRestorationType.eRT_BridgeExtension || restorationType == EInterfaceRestorationType.eRT_Pontic;
      }
    }

    public bool IsRestorationValid
    {
      get { return _restorationElements != null && _restorationElements.Count > 0 && RestorationState != SiEStatusIcon.eSIC_Error; }
    }

    public bool HasMultipleRestorationElements
    {
      get { return _restorationElements != null && _restorationElements.Count > 1; }
    }

    private bool _isConnectorDesignModeChanged;
    public bool IsConnectorDesignModeChanged
    {
      get { return _isConnectorDesignModeChanged; }
      set { SetField(ref _isConnectorDesignModeChanged, value, nameof(IsConnectorDesignModeChanged)); }
    }

    public SiCCaseDetailsRestorationElementViewModel SingleRestorationElement
    {
      get
      {
        if (_restorationElements != null && _restorationElements.Count == 1)
        {
          return _restorationElements.FirstOrDefault();
        }

        return null;
      }
    }

    public bool AreRestorationElementsVisible
    {
      // Elements are listed for bridges, guides and multi-element models. A single-element model
      // lists none.
      get{ return IsBridgeRestoration || (IsModelRestoration && HasMultipleRestorationElements) || IsGuide;}
    }


    private bool _isDeleteVisible;
    public bool IsDeleteVisible
    {
      get { return _isDeleteVisible; }
      private set { SetField(ref _isDeleteVisible, value, nameof(IsDeleteVisible)); }
    }

    private bool _isEditVisible;
    public bool IsEditVisible
    {
      get { return _isEditVisible; }
      private set { SetField(ref _isEditVisible, value, nameof(IsEditVisible)); }
    }

    private bool _isApplyVisible;
    public bool IsApplyVisible
    {
      get { return _isApplyVisible; }
      private set { SetField(ref _isApplyVisible, value, nameof(IsApplyVisible)); }
    }

    private bool _isCancelVisible;
    public bool IsCancelVisible
    {
      get { return _isCancelVisible; }
      private set { SetField(ref _isCancelVisible, value, nameof(IsCancelVisible)); }
    }

    private bool _isMultiLayerVisible;
    public bool IsMultiLayerVisible
    {
      get { return _isMultiLayerVisible; }
      private set { SetField(ref _isMultiLayerVisible, value, nameof(IsMultiLayerVisible)); }
    }

    private bool _isGingivaVisible;
    public bool IsGingivaVisible
    {
      get { return _isGingivaVisible; }
      private set { SetField(ref _isGingivaVisible, value, nameof(IsGingivaVisible)); }
    }

    public bool IsDesignModeVisible
    {
      get { return IsSingleRestoration && !IsGingiva && !IsGuide && !IsAtlantisRestoration && !IsDesignModeImplicit; }
    }

    private bool _isConnectorDesignModeVisible;
    public bool IsConnectorDesignModeVisible
    {
      get { return _isConnectorDesignModeVisible; }
      private set { SetField(ref _isConnectorDesignModeVisible, value, nameof(IsConnectorDesignModeVisible)); }
    }

    private bool _isExpanded;
    public bool IsExpanded
    {
      get { return _isExpanded; }
      private set { SetField(ref _isExpanded, value, nameof(IsExpanded)); }
    }

    private bool _isInEditMode;
    public bool IsInEditMode
    {
      get { return _isInEditMode; }
      private set { SetField(ref _isInEditMode, value, nameof(IsInEditMode)); }
    }

    private bool _isReducedView;
    public bool IsReducedView
    {
      get { return _isReducedView; }
      private set { SetField(ref _isReducedView, value, nameof(IsReducedView)); }
    }

    private bool _isMultiLayer;
    public bool IsMultiLayer
    {
      get { return _isMultiLayer; }
      private set { SetField(ref _isMultiLayer, value, nameof(IsMultiLayer)); }
    }

    private bool _isGingiva;
    public bool IsGingiva
    {
      get { return _isGingiva; }
      private set { SetField(ref _isGingiva, value, nameof(IsGingiva)); }
    }

    public bool IsAtlantisRestoration
    {
        get { return GetRestorationType() == EInterfaceRestorationType.eRT_AtlantisAbutment || GetRestorationType() == EInterfaceRestorationType.eRT_AtlantisBridgePost; }
    }

    private bool _isIsMultiLayerChanged;
    public bool IsIsMultiLayerChanged
    {
      get { return _isIsMultiLayerChanged; }
      private set { SetField(ref _isIsMultiLayerChanged, value, nameof(IsIsMultiLayerChanged)); }
    }

    private bool _isIsGingivaChanged;
    public bool IsIsGingivaChanged
    {
      get { return _isIsGingivaChanged; }
      private set { SetField(ref _isIsGingivaChanged, value, nameof(IsIsGingivaChanged)); }
    }

    private SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel> _materialCompany;
    public SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel> MaterialCompany
    {
      get { return _materialCompany; }
    }

    private SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel> _material;
    public SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel> Material
    {
      get { return _material; }
    }

    private SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel> _topLayerMaterialCompany;
    public SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel> TopLayerMaterialCompany
    {
      get { return _topLayerMaterialCompany; }
    }

    private SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel> _topLayerMaterial;
    public SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel> TopLayerMaterial
    {
      get { return _topLayerMaterial; }
    }

    private SiCCaseDetailsRestorationPropertyViewModel<SiSMaterialClassInfo, SiCMaterialClassInfoAdapterViewModel> _materialClass;
    public SiCCaseDetailsRestorationPropertyViewModel<SiSMaterialClassInfo, SiCMaterialClassInfoAdapterViewModel> MaterialClass
    {
      get { return _materialClass; }
    }

    private SiCCaseDetailsRestorationPropertyViewModel<SiSDeviceInfo, SiCDeviceInfoAdapterViewModel> _millDevice;
    public SiCCaseDetailsRestorationPropertyViewModel<SiSDeviceInfo, SiCDeviceInfoAdapterViewModel> MillDevice
    {
      get { return _millDevice; }
    }
    
    private SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel> _stumpShadeGuide;
    public SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel> StumpShadeGuide
    {
      get { return _stumpShadeGuide; }
    }

    private SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel> _stumpShadeColor;
    public SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel> StumpShadeColor
    {
      get { return _stumpShadeColor; }
    }

    private SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel> _finalShadeGuide;
    public SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel> FinalShadeGuide
    {
      get { return _finalShadeGuide; }
    }

    private SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel> _finalShadeColor;
    public SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel> FinalShadeColor
    {
      get { return _finalShadeColor; }
    }

    public SiCCaseDetailsRestorationPropertyViewModel<SiSModelGenBasePlateInfo, SiCModelGenBasePlateInfoAdapterViewModel> BasePlate
    {
      get
      {
        if (IsModelRestoration && _restorationElements != null && _restorationElements.Any())
        {
          return _restorationElements.First().BasePlate;
        }

        return null;
      }
    }

    private List<SiCDesignModeViewModel> _availableConnectorDesignModes;
    public List<SiCDesignModeViewModel> AvailableConnectorDesignModes
    {
      get
      {
        if (_availableConnectorDesignModes == null)
        {
          _availableConnectorDesignModes = new List<SiCDesignModeViewModel>();
        }

        return _availableConnectorDesignModes;
      }

      private set
      {
        _availableConnectorDesignModes = value;
      }
    }

    private SiCDesignModeViewModel _selectedConnectorDesignMode;
    public SiCDesignModeViewModel SelectedConnectorDesignMode
    {
      get { return _selectedConnectorDesignMode; }
      set
      {
        // A user selection is forwarded as an update, but SendResponse drops it during Update.
        SetField(ref _selectedConnectorDesignMode, value, nameof(SelectedConnectorDesignMode));
        SendResponse(SiEManipulationMode.eMM_Update);
      }
    }

    private readonly ObservableCollection<SiCCaseDetailsRestorationElementViewModel> _restorationElements;
    private ListCollectionView _restorationElementsView;
    public ListCollectionView RestorationElementsView
    {
      get { return _restorationElementsView; }
      private set { SetField(ref _restorationElementsView, value, nameof(RestorationElementsView)); }
    }

    private SiCRelayCommand _editCommand;
    public ICommand EditCommand
    {
      get
      {
        if (_editCommand == null)
        {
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
      SendResponse(SiEManipulationMode.eMM_Edit);
    }

    private SiCRelayCommand _deleteCommand;
    public ICommand DeleteCommand
    {
      get
      {
        if (_deleteCommand == null)
        {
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
      SendResponse(SiEManipulationMode.eMM_None, deleteRequested: true);
    }

    private SiCRelayCommand _applyCommand;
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
      return IsInEditMode;
    }

    private void ExecuteApplyCommand(object obj)
    {
      SendResponse(SiEManipulationMode.eMM_Apply);
    }

    private SiCRelayCommand _cancelCommand;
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
      SendResponse(SiEManipulationMode.eMM_Cancel);
    }

    private SiCRelayCommand _clickCommand;
    public ICommand ClickCommand
    {
      get
      {
        if (_clickCommand == null)
        {
          _clickCommand = new SiCRelayCommand(ExecuteClickCommand);
        }

        return _clickCommand;
      }
    }

    /// <summary>
    /// Clicking toggles expansion only for items that show their elements. A selection message is
    /// sent only if no multi-select handler claimed the click and the item is not already checked.
    /// Clicking a checked item therefore never deselects it.
    /// </summary>
    private void ExecuteClickCommand(object obj)
    {
      if (AreRestorationElementsVisible)
      {
        IsExpanded = !IsExpanded;
      }

      var args = new SiCHandledEventArgs();
      OnSelectionRequested(args);
      if (!args.Handled && Adapter.IsChecked != true)
      {
        SendResponse(SiEManipulationMode.eMM_None, isSelected: true);
      }
    }

    private SiCRelayCommand _toggleIsMultiLayerCommand;
    public ICommand ToggleIsMultiLayerCommand
    {
      get
      {
        if (_toggleIsMultiLayerCommand == null)
        {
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
      SendResponse(SiEManipulationMode.eMM_None, isMultiLayer: !IsMultiLayer);
    }

    private SiCRelayCommand _toggleIsGingivaCommand;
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
      SendResponse(SiEManipulationMode.eMM_None, isGingiva: !IsGingiva);
    }

    public override bool NeedsVerticalMargin
    {
      get{return false;}
    }
    
    public bool IsRestorationTypeHeaderVisible
    {
      get { return !IsRestorationTypeReadOnly && !IsBridgeRestoration; }
    }

    public bool IsTopLayerMaterialHeaderVisible
    {
      // These properties assume the property view models are never null. The constructor creates
      // all of them.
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
      get { return IsAbutment && !IsBridgeRestoration && SingleRestorationElement != null && SingleRestorationElement.ScanbodyType.IsVisible; }
    }

    [Browsable(true), Category("Evvovik"), Description("Gibt an, ob es sich um Unterkiefer, Oberkiefer etc. handelt")]
    public bool IsDockbarIcon
    {
      get { return (bool)GetValue(IsDockbarIconProperty); }
      set { SetValue(IsDockbarIconProperty, value); }
    }

    private SiEDockIcon _dockIcon;
    public string DockIconDescription 
    {
      // This uses the enum name after its first underscore as the resource key.
      get { return SiCSidePanelHelper.GetApplicationStringResource("IDS_Dockbar_{0}", _dockIcon.ToString().Substring(_dockIcon.ToString().IndexOf("_") + 1)); }
    }

    public bool IsTiBaseHeaderVisible
    {
      get { return IsAbutment && !IsBridgeRestoration && SingleRestorationElement != null && (SingleRestorationElement.TiBaseCompany.IsVisible || SingleRestorationElement.TiBase.IsVisible); }
    }

    public bool IsTiScanHeaderVisible
    {
      get { return IsAbutment && !IsBridgeRestoration && SingleRestorationElement != null && (SingleRestorationElement.TiScanCompany.IsVisible || SingleRestorationElement.TiScan.IsVisible); }
    }

    [Browsable(true), Category("Evvovik"), Description("RestorationState")]
    public SiEStatusIcon RestorationState
    {
      get { return (SiEStatusIcon)GetValue(RestorationStateProperty); }
      set { SetValue(RestorationStateProperty, value); }
    }

    [Browsable(true), Category("Evvovik"), Description("Tooltip auf deaktiviertem Element")]
    public string InactiveToolTip
    {
      get { return (string)GetValue(InactiveToolTipProperty); }
      set { SetValue(InactiveToolTipProperty, value); }
    }

    private string _materialHeaderText;
    public string MaterialHeaderText
    {
      get { return _materialHeaderText; }
      set { SetField(ref _materialHeaderText, value, nameof(MaterialHeaderText)); }
    }

    public SiCCaseDetailsRestorationViewModel(SiIListItemInfoAdapterViewModel adapter)
      : base(adapter)
    {
      _restorationElements = new ObservableCollection<SiCCaseDetailsRestorationElementViewModel>();
      _restorationElements.CollectionChanged += _restorationElements_CollectionChanged;
      RestorationElementsView = new ListCollectionView(_restorationElements);

      _smartiesComparer = new SiCSmartiesComparer();

      _availableConnectorDesignModes = new List<SiCDesignModeViewModel>();
      _millDevice = new SiCCaseDetailsRestorationPropertyViewModel<SiSDeviceInfo, SiCDeviceInfoAdapterViewModel>();
      _materialCompany = new SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel>();
      // Materials are grouped by their favorite flag, with a live refresh on IsFavorite. The
      // top-layer material list is set up the same way.
      _material = new SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel>(null, null, null, new[] { "IsFavorite" }, new SiCDelegateGroupDescription<SiCMaterialAdapterViewModel, bool>[] { new SiCDelegateGroupDescription<SiCMaterialAdapterViewModel, bool>((material) => material.IsFavorite) });
      _topLayerMaterialCompany = new SiCCaseDetailsRestorationPropertyViewModel<SiSBlockCompanyInfo, SiCBlockCompanyInfoAdapterViewModel>();
      _topLayerMaterial = new SiCCaseDetailsRestorationPropertyViewModel<SiSMaterial, SiCMaterialAdapterViewModel>(null, null, null, new[] { "IsFavorite" }, new SiCDelegateGroupDescription<SiCMaterialAdapterViewModel, bool>[] { new SiCDelegateGroupDescription<SiCMaterialAdapterViewModel, bool>((material) => material.IsFavorite) });
      _materialClass = new SiCCaseDetailsRestorationPropertyViewModel<SiSMaterialClassInfo, SiCMaterialClassInfoAdapterViewModel>();
      _stumpShadeGuide = new SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel>();
      _stumpShadeColor = new SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel>();
      _finalShadeGuide = new SiCCaseDetailsRestorationPropertyViewModel<SiSShadeGuideInfo, SiCShadeGuideInfoAdapterViewModel>();
      _finalShadeColor = new SiCCaseDetailsRestorationPropertyViewModel<SiSShadeColorInfo, SiCShadeColorInfoAdapterViewModel>();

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
      
      // Only elements whose IsVisible is true appear, sorted by tooth number. Both are
      // re-evaluated when those properties change.
      SiCSidePanelHelper.InitializeCollectionView<SiCCaseDetailsRestorationElementViewModel>(RestorationElementsView, (elem) => elem.IsVisible, new[] { "IsVisible" }, new[] { "ToothNumber" });
    }

    private bool _isUpdateRunning;
    public override void Update(SiSListItemInfoBase updateInfo)
    {
      // This flag blocks SendResponse for the whole update, so setters such as
      // SelectedConnectorDesignMode and the property view models' SelectedItemChanged do not
      // report incoming data as user changes. It is reset in finally so that an exception cannot
      // leave the item permanently silent.
      _isUpdateRunning = true;
      try
      {
        bool? oldIsSelected = Adapter.IsChecked;
        base.Update(updateInfo);
        SiSCaseDetailsRestorationInfo caseDetailsRestorationInfo = updateInfo as SiSCaseDetailsRestorationInfo;
        if (caseDetailsRestorationInfo == null)
        {
          return;
        }
        if (caseDetailsRestorationInfo.m_tsIsDockbarIcon != null)
        {
          IsDockbarIcon = caseDetailsRestorationInfo.m_tsIsDockbarIcon.Value;
        }

        // The dock icon is taken only while this item is a dock bar icon. eDI_Unknown and an
        // unchanged icon are ignored, so DockIconDescription is raised only on a real change.
        if (IsDockbarIcon && caseDetailsRestorationInfo.m_eDockIcon != SiEDockIcon.eDI_Unknown && _dockIcon != caseDetailsRestorationInfo.m_eDockIcon)
        {
          _dockIcon = caseDetailsRestorationInfo.m_eDockIcon;
          OnPropertyChanged(nameof(DockIconDescription));
        }

        // eSIC_None is treated as "not sent", so an incoming None never clears an existing error,
        // warning or hint.
        if (caseDetailsRestorationInfo.m_eRestorationState != SiEStatusIcon.eSIC_None)
        {
          RestorationState = caseDetailsRestorationInfo.m_eRestorationState;
          OnPropertyChanged(nameof(IconOverlay));
          OnPropertyChanged(nameof(IsRestorationValid));
        }

        if (caseDetailsRestorationInfo.m_sStatusToolTip != null && !SiSStringTemplates.IsIgnore(caseDetailsRestorationInfo.m_sStatusToolTip))
        {
          StatusToolTip = caseDetailsRestorationInfo.m_sStatusToolTip;
        }

        if (caseDetailsRestorationInfo.m_tsIsInEditMode != null)
        {
          IsInEditMode = caseDetailsRestorationInfo.m_tsIsInEditMode.Value;
        }

        // The change flag is set only in edit mode when the incoming value differs from the shown
        // one. A value that stays equal leaves an earlier true in place, and leaving edit mode
        // clears the flag. IsInEditMode is therefore assigned first.
        if (caseDetailsRestorationInfo.m_tsIsMultiLayer != null)
        {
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

        if (caseDetailsRestorationInfo.m_tsIsBridge != null)
        {
          IsBridge = caseDetailsRestorationInfo.m_tsIsBridge.Value;
        }

        // The same change tracking as multi-layer applies here, but for gingiva.
        if (caseDetailsRestorationInfo.m_tsIsGingiva != null)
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

        // An explicit expanded value always wins. Otherwise, if auto fold is configured, the item
        // expands when it becomes checked and folds when it becomes unchecked. A newly added item
        // takes its initial state from its checked state.
        if (caseDetailsRestorationInfo.m_tsIsExpanded != null)
        {
          IsExpanded = caseDetailsRestorationInfo.m_tsIsExpanded.Value;
        }
        else if (SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.AutomaticFoldOrUnfoldBridgesInCaseDetails)
        {
          if (oldIsSelected != Adapter.IsChecked || caseDetailsRestorationInfo.eMsgAction == SiEMessageAction.eMT_Add)
          {
            IsExpanded = Adapter.IsChecked == true;
          }
        }

        if (caseDetailsRestorationInfo.m_tsIsEditVisible != null)
        {
          IsEditVisible = caseDetailsRestorationInfo.m_tsIsEditVisible.Value;
        }

        if (caseDetailsRestorationInfo.m_tsIsDeleteVisible != null)
        {
          IsDeleteVisible = caseDetailsRestorationInfo.m_tsIsDeleteVisible.Value;
        }

        if (caseDetailsRestorationInfo.m_tsIsApplyVisible != null)
        {
          IsApplyVisible = caseDetailsRestorationInfo.m_tsIsApplyVisible.Value;
        }

        if (caseDetailsRestorationInfo.m_tsIsCancelVisible != null)
        {
          IsCancelVisible = caseDetailsRestorationInfo.m_tsIsCancelVisible.Value;
        }

        if (caseDetailsRestorationInfo.m_tsIsMultiLayerVisible != null)
        {
          IsMultiLayerVisible = caseDetailsRestorationInfo.m_tsIsMultiLayerVisible.Value;
        }

        if (caseDetailsRestorationInfo.m_tsIsGingivaVisible != null)
        {
          IsGingivaVisible = caseDetailsRestorationInfo.m_tsIsGingivaVisible.Value;
        }

        if (caseDetailsRestorationInfo.m_tsIsConnectorDesignModeVisible != null)
        {
          IsConnectorDesignModeVisible = caseDetailsRestorationInfo.m_tsIsConnectorDesignModeVisible.Value;
        }

        if (caseDetailsRestorationInfo.m_tsIsReducedView != null)
        {
          IsReducedView = caseDetailsRestorationInfo.m_tsIsReducedView.Value;
        }

        // An empty or whitespace message clears the tooltip. The ignore template keeps the current
        // tooltip unchanged.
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

        bool? isMaterialVisible = caseDetailsRestorationInfo.m_tsIsMaterialVisible;
        bool? isMaterialCompanyVisible = caseDetailsRestorationInfo.m_tsIsMaterialCompanyVisible;
        bool? isMaterialClassVisible = caseDetailsRestorationInfo.m_tsIsMaterialClassVisible;
        bool? isMaterialCompanyPending = null;
        bool? isMaterialPending = null;
        bool? isTopLayerMaterialCompanyPending = null;
        bool? isTopLayerMaterialPending = null;
        bool? isMaterialClassPending = null;
        bool? isMillDevicePending = null;

        bool? isStumpGuidePending = null;
        bool? isStumpColorPending = null;
        bool? isFinalGuidePending = null;
        bool? isFinalColorPending = null;

        // An item is marked pending only in edit mode, when it already has a current item, the
        // incoming ID is nonzero, and that ID differs from the one shown. A zero ID means no value
        // was sent and never marks an item pending. Outside edit mode every pending flag is
        // cleared explicitly, and inside edit mode an unchanged value passes null, which leaves
        // the existing pending state alone.
        if (IsInEditMode)
        {
          if (MaterialCompany.CurrentItem != null && caseDetailsRestorationInfo.m_materialCompany.m_uiID != 0 && MaterialCompany.CurrentItem.ItemInfo.m_uiID != caseDetailsRestorationInfo.m_materialCompany.m_uiID)
          {
            isMaterialCompanyPending = true;
          }

          if (Material.CurrentItem != null && caseDetailsRestorationInfo.m_material.m_uiMaterialID != 0 && Material.CurrentItem.ItemInfo.m_uiMaterialID != caseDetailsRestorationInfo.m_material.m_uiMaterialID)
          {
            isMaterialPending = true;
          }

          if (TopLayerMaterialCompany.CurrentItem != null && caseDetailsRestorationInfo.m_topLayerMaterialCompany.m_uiID != 0 && TopLayerMaterialCompany.CurrentItem.ItemInfo.m_uiID != caseDetailsRestorationInfo.m_topLayerMaterialCompany.m_uiID)
          {
            isTopLayerMaterialCompanyPending = true;
          }

          if (TopLayerMaterial.CurrentItem != null && caseDetailsRestorationInfo.m_topLayerMaterial.m_uiMaterialID != 0 && TopLayerMaterial.CurrentItem.ItemInfo.m_uiMaterialID != caseDetailsRestorationInfo.m_topLayerMaterial.m_uiMaterialID)
          {
            isTopLayerMaterialPending = true;
          }

          if (MaterialClass.CurrentItem != null && caseDetailsRestorationInfo.m_materialClass.m_nID != 0 && MaterialClass.CurrentItem.ItemInfo.m_nID != caseDetailsRestorationInfo.m_materialClass.m_nID)
          {
            isMaterialClassPending = true;
          }

          // The mill device has no ID field, so the incoming device is treated as present only
          // when its eMsgAction is not eMT_None. It is then compared by serial number.
          if (MillDevice.CurrentItem != null && caseDetailsRestorationInfo.m_millDevice.eMsgAction != SiEMessageAction.eMT_None && MillDevice.CurrentItem.ItemInfo.uiSerialNumber != caseDetailsRestorationInfo.m_millDevice.uiSerialNumber)
          {
            isMillDevicePending = true;
          }

          if (StumpShadeGuide.CurrentItem != null && caseDetailsRestorationInfo.m_stumpShadeGuide.m_nID != 0 && StumpShadeGuide.CurrentItem.ItemInfo.m_nID != caseDetailsRestorationInfo.m_stumpShadeGuide.m_nID)
          {
            isStumpGuidePending = true;
          }

          if (StumpShadeColor.CurrentItem != null && caseDetailsRestorationInfo.m_stumpShadeColor.m_nID != 0 && StumpShadeColor.CurrentItem.ItemInfo.m_nID != caseDetailsRestorationInfo.m_stumpShadeColor.m_nID)
          {
            isStumpColorPending = true;
          }

          if (FinalShadeGuide.CurrentItem != null && caseDetailsRestorationInfo.m_finalShadeGuide.m_nID != 0 && FinalShadeGuide.CurrentItem.ItemInfo.m_nID != caseDetailsRestorationInfo.m_finalShadeGuide.m_nID)
          {
            isFinalGuidePending = true;
          }

          if (FinalShadeColor.CurrentItem != null && caseDetailsRestorationInfo.m_finalShadeColor.m_nID != 0 && FinalShadeColor.CurrentItem.ItemInfo.m_nID != caseDetailsRestorationInfo.m_finalShadeColor.m_nID)
          {
            isFinalColorPending = true;
          }
        }
        else
        {
          isMaterialCompanyPending = false;
          isMaterialPending = false;
          isTopLayerMaterialCompanyPending = false;
          isTopLayerMaterialPending = false;
          isMaterialClassPending = false;
          isMillDevicePending = false;
          isStumpGuidePending = false;
          isStumpColorPending = false;
          isFinalGuidePending = false;
          isFinalColorPending = false;
        }

        // The material class is updated before the company and the material, and the top-layer
        // entries come after the base material. Keep this order when adding or reordering
        // properties.
        MaterialClass.Update(caseDetailsRestorationInfo.m_materialClass, caseDetailsRestorationInfo.m_aAvailableMaterialClasses, isMaterialClassVisible, isMaterialClassPending);
        MaterialCompany.Update(caseDetailsRestorationInfo.m_materialCompany, caseDetailsRestorationInfo.m_aAvailableMaterialCompanies, isMaterialCompanyVisible, isMaterialCompanyPending);
        Material.Update(caseDetailsRestorationInfo.m_material, caseDetailsRestorationInfo.m_aAvailableMaterials, isMaterialVisible, isMaterialPending);
        // The top layer is visible only for a multi-layer restoration. A missing (null) company or
        // material visibility counts as visible here, whereas the base entries pass null straight
        // through. IsMultiLayer must already be assigned above this line.
        TopLayerMaterialCompany.Update(caseDetailsRestorationInfo.m_topLayerMaterialCompany, caseDetailsRestorationInfo.m_aAvailableTopLayerMaterialCompanies, isMaterialCompanyVisible.GetValueOrDefault(true) && IsMultiLayer, isTopLayerMaterialCompanyPending);
        TopLayerMaterial.Update(caseDetailsRestorationInfo.m_topLayerMaterial, caseDetailsRestorationInfo.m_aAvailableTopLayerMaterials, isMaterialVisible.GetValueOrDefault(true) && IsMultiLayer, isTopLayerMaterialPending);
        MillDevice.Update(caseDetailsRestorationInfo.m_millDevice, caseDetailsRestorationInfo.m_aAvailableDevices, caseDetailsRestorationInfo.m_tsIsDeviceVisible, isMillDevicePending);

        StumpShadeGuide.Update(caseDetailsRestorationInfo.m_stumpShadeGuide, caseDetailsRestorationInfo.m_aAvailableStumpShadeGuides, caseDetailsRestorationInfo.m_tsIsStumpShadeVisible, isStumpGuidePending);
        StumpShadeColor.Update(caseDetailsRestorationInfo.m_stumpShadeColor, caseDetailsRestorationInfo.m_aAvailableStumpShadeColors, caseDetailsRestorationInfo.m_tsIsStumpShadeVisible, isStumpColorPending);
        FinalShadeGuide.Update(caseDetailsRestorationInfo.m_finalShadeGuide, caseDetailsRestorationInfo.m_aAvailableFinalShadeGuides, caseDetailsRestorationInfo.m_tsIsFinalShadeVisible, isFinalGuidePending);
        FinalShadeColor.Update(caseDetailsRestorationInfo.m_finalShadeColor, caseDetailsRestorationInfo.m_aAvailableFinalShadeColors, caseDetailsRestorationInfo.m_tsIsFinalShadeVisible, isFinalColorPending);

        // eRDM_Unknown means "not sent" and keeps the current connector mode. The change flag
        // follows the same edit-mode rule as multi-layer.
        if (caseDetailsRestorationInfo.m_connectorDesignMode != EInterfaceRestorationDesignMode.eRDM_Unknown)
        {
          if (IsInEditMode)
          {
            if (ConnectorDesignMode != null && ConnectorDesignMode.Value != caseDetailsRestorationInfo.m_connectorDesignMode)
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

        // The available list must be rebuilt before the selection is resolved, because the
        // selection is looked up by value in that list.
        UpdateAvailableConnectorDesignModes(caseDetailsRestorationInfo.m_aAvailableConnectorDesignModes);
        UpdateSelectedConnectorDesignMode();
        UpdateRestorationElements(caseDetailsRestorationInfo.m_aRestorationElements);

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

      // This runs after the finally block on purpose. It is skipped when the info is not a
      // restoration info, because of the early return, and it reads IsMultiLayer only after that
      // value has been applied.
      UpdateMaterialHeaderText();
    }

    /// <summary>
    /// An empty or null list keeps the previous available modes rather than clearing them.
    /// </summary>
    private void UpdateAvailableConnectorDesignModes(IList<EInterfaceRestorationDesignMode> availableConnectorDesignModes)
    {
      if (availableConnectorDesignModes != null && availableConnectorDesignModes.Count > 0)
      {
        // This replaces the list instead of clearing it, so a binding that holds the old list is
        // not mutated under it.
        AvailableConnectorDesignModes = new List<SiCDesignModeViewModel>();

        foreach (EInterfaceRestorationDesignMode availableConnectorDesignMode in availableConnectorDesignModes)
        {
          _availableConnectorDesignModes.Add(new SiCDesignModeViewModel(availableConnectorDesignMode));
        }
        OnPropertyChanged(nameof(AvailableConnectorDesignModes));
      }
    }

    /// <summary>
    /// If the current value is not in the available list, the selection becomes null. The setter
    /// would send an update, but that is suppressed because this only runs during Update.
    /// </summary>
    private void UpdateSelectedConnectorDesignMode()
    {
      if (ConnectorDesignMode != null)
      {
        SelectedConnectorDesignMode =
          AvailableConnectorDesignModes
            .Where(designMode => object.Equals(designMode.Value, ConnectorDesignMode.Value))
            .FirstOrDefault();
      }
      else
      {
        SelectedConnectorDesignMode = null;
      }
    }

    /// <summary>
    /// This applies element messages incrementally by element ID. An empty or null list returns
    /// before any dependent property is raised. Change and delete messages for an unknown ID are
    /// ignored. Add always creates a new element, even if the ID is already present.
    /// </summary>
    private void UpdateRestorationElements(IList<SiSCaseDetailsRestorationElementInfo> restorationElementInfos)
    {
      if (restorationElementInfos == null || restorationElementInfos.Count == 0)
      {
        return;
      }

      foreach (var restElemInfo in restorationElementInfos)
      {
        SiCCaseDetailsRestorationElementViewModel restorationElementViewModel =
          _restorationElements.Where(other => restElemInfo.m_sRestorationElementID == other.ItemInfo.m_sRestorationElementID)
            .FirstOrDefault();

        switch (restElemInfo.eMsgAction)
        {
          case SiEMessageAction.eMT_Add:
            restorationElementViewModel = new SiCCaseDetailsRestorationElementViewModel(restElemInfo);
            restorationElementViewModel.ChangesOccurred += RestorationElement_ChangesOccurred;
            // The element is added to the collection before it is updated, so the filtered and
            // sorted view sees the update as a live property change.
            _restorationElements.Add(restorationElementViewModel);
            restorationElementViewModel.Update(restElemInfo);
            break;

          case SiEMessageAction.eMT_Changed:
            if (restorationElementViewModel != null)
            {
              restorationElementViewModel.Update(restElemInfo);
            }
            break;

          case SiEMessageAction.eMT_Delete:
            if (restorationElementViewModel != null)
            {
              // The CollectionChanged handler cleans up the removed element.
              _restorationElements.Remove(restorationElementViewModel);
              restorationElementViewModel.ChangesOccurred -= RestorationElement_ChangesOccurred;
            }
            break;
        }
      }

      // Nearly every derived property depends on the element collection, so all of them are
      // re-raised after any element message.
      OnPropertyChanged(nameof(IsBridgeRestoration));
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
      OnPropertyChanged(nameof(IsDesignModeVisible));
      OnPropertyChanged(nameof(ToothNumbers));
      OnPropertyChanged(nameof(IsToothNumberVisible));
      OnPropertyChanged(nameof(IsRestorationValid));
      OnPropertyChanged(nameof(SingleRestorationElement));
      OnPropertyChanged(nameof(HasMultipleRestorationElements));
      OnPropertyChanged(nameof(BasePlate));
    }

    /// <summary>
    /// Cleanup releases every property view model and element. The SelectedItemChanged
    /// subscriptions made in the constructor are not removed here.
    /// </summary>
    public override void Cleanup()
    {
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


      foreach (SiCCaseDetailsRestorationElementViewModel restorationElement in _restorationElements)
      {
        restorationElement.Cleanup();
      }
    }

    /// <summary>
    /// This field is static but is reassigned by every constructor. All instances share the last
    /// comparer created.
    /// </summary>
    private static SiCSmartiesComparer _smartiesComparer;

    /// <summary>
    /// Restorations are ordered by their lowest tooth number above zero, using the shared comparer.
    /// A restoration with no such tooth compares as tooth 0. Any non-restoration item sorts before
    /// this one. An empty restoration falls back to the base ordering.
    /// </summary>
    protected override int DoCompareTo(SiCSidePanelItemViewModel other)
    {
      int retVal = 0;
      SiCCaseDetailsRestorationViewModel otherRestoration = other as SiCCaseDetailsRestorationViewModel;
      if (otherRestoration == null)
      {
        retVal = 1;
      }
      else if (_restorationElements == null || _restorationElements.Count == 0)
      {
        retVal = base.DoCompareTo(other);
      }
      else
      {
        var minThis = ToothNumbers.Where(number => number > 0).DefaultIfEmpty(0).Min();
        var minOther = otherRestoration.ToothNumbers.Where(number => number > 0).DefaultIfEmpty(0).Min();
        retVal = _smartiesComparer.Compare(minThis, minOther);
      }
      return retVal;
    }

    /// <summary>
    /// A bridge reports eRT_Framework when it is multi-layer and eRT_Bridge otherwise. A model
    /// restoration uses its first element, and a single restoration uses its only element. Anything
    /// else, including an empty restoration, gives eRT_Unknown.
    /// </summary>
    private EInterfaceRestorationType GetRestorationType()
    {      
      var type = EInterfaceRestorationType.eRT_Unknown;

      if (IsBridgeRestoration)
      {
        type = IsMultiLayer ? EInterfaceRestorationType.eRT_Framework : EInterfaceRestorationType.eRT_Bridge;
      }
      else if (IsModelRestoration)
      {
        var elem = _restorationElements.FirstOrDefault();
        if (elem != null && elem.RestorationType != null)
        {
          type = elem.RestorationType.Value;
        }
      }
      else if (SingleRestorationElement != null && SingleRestorationElement.RestorationType != null)
      {
        type = SingleRestorationElement.RestorationType.Value;
      }

      return type;
    }

    private void HandleAnySelectedItemChanged(object sender, EventArgs args)
    {
      SendResponse(SiEManipulationMode.eMM_Update);
    }

    void RestorationElement_ChangesOccurred(object sender, EventArgs e)
    {
      SendResponse(SiEManipulationMode.eMM_Update);
    }

    /// <summary>
    /// Elements removed from the collection are cleaned up here, including those removed by
    /// UpdateRestorationElements.
    /// </summary>
    void _restorationElements_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      var oldItems = e.OldItems;
      if (oldItems != null)
      {
        foreach (var elem in oldItems.OfType<SiCCaseDetailsRestorationElementViewModel>())
        {
          elem.Cleanup();
        }
      }
    }

    private bool _currentlyApplyingMultiSelection = false;
    /// <summary>
    /// Every outgoing message goes through here. It is suppressed while Update applies incoming
    /// state and while a multi-selection is being applied. Without that guard, property setters and
    /// SelectedItemChanged handlers would echo the workflow's own values back to it. During
    /// multi-selection, one batched eMM_RefreshMulti is sent instead when
    /// HandleMultiSelectionFinished runs.
    /// </summary>
    private void SendResponse(SiEManipulationMode manipulationMode, bool? isSelected = null, bool? deleteRequested = null, bool? isMultiLayer = null, bool? isGingiva = null)
    {
      if (_currentlyApplyingMultiSelection || _isUpdateRunning)
      {
        return;
      }

      var result = new SiSMessageWFASelectionListData()
      {
        selectionListKey = Adapter.SelectionListKey,
        m_CaseDetailsRestorationInfo = new SiSCaseDetailsRestorationInfo()
      };
      // A delete request is encoded as eMT_Delete with manipulation mode eMM_None. Every other
      // message is eMT_Changed.
      result.m_CaseDetailsRestorationInfo.eMsgAction = deleteRequested == true ? SiEMessageAction.eMT_Delete : SiEMessageAction.eMT_Changed;
      result.m_CaseDetailsRestorationInfo.m_sRestorationID = Adapter.Identifier as string;
      result.m_CaseDetailsRestorationInfo.m_eManipulationMode = manipulationMode;
      result.m_CaseDetailsRestorationInfo.isSelected = isSelected;
      result.m_CaseDetailsRestorationInfo.m_tsIsMultiLayer = isMultiLayer;
      result.m_CaseDetailsRestorationInfo.m_tsIsGingiva = isGingiva;

      // Only Update and Apply carry the current property selections. Edit, Cancel, selection and
      // toggles send just the flags set above.
      if (manipulationMode == SiEManipulationMode.eMM_Update || manipulationMode == SiEManipulationMode.eMM_Apply)
      {
        result.m_CaseDetailsRestorationInfo.m_materialCompany = MaterialCompany.GetItemForResponse(manipulationMode);
        result.m_CaseDetailsRestorationInfo.m_material = Material.GetItemForResponse(manipulationMode);
        result.m_CaseDetailsRestorationInfo.m_topLayerMaterialCompany = TopLayerMaterialCompany.GetItemForResponse(manipulationMode);
        result.m_CaseDetailsRestorationInfo.m_topLayerMaterial = TopLayerMaterial.GetItemForResponse(manipulationMode);
        result.m_CaseDetailsRestorationInfo.m_materialClass = MaterialClass.GetItemForResponse(manipulationMode);
        result.m_CaseDetailsRestorationInfo.m_millDevice = MillDevice.GetItemForResponse(manipulationMode);
        result.m_CaseDetailsRestorationInfo.m_stumpShadeGuide = StumpShadeGuide.GetItemForResponse(manipulationMode);
        result.m_CaseDetailsRestorationInfo.m_stumpShadeColor = StumpShadeColor.GetItemForResponse(manipulationMode);
        result.m_CaseDetailsRestorationInfo.m_finalShadeGuide = FinalShadeGuide.GetItemForResponse(manipulationMode);
        result.m_CaseDetailsRestorationInfo.m_finalShadeColor = FinalShadeColor.GetItemForResponse(manipulationMode);

        // The connector design mode is sent only when the user picked one that differs from the
        // value last received. For example, received eRDM_A with selected eRDM_A sends nothing,
        // while received eRDM_A with selected eRDM_B sends eRDM_B.
        bool sendConnectorDesignModeResponse = _selectedConnectorDesignMode != null && (ConnectorDesignMode == null || !object.Equals(ConnectorDesignMode.Value, _selectedConnectorDesignMode.Value));
        if (sendConnectorDesignModeResponse)
        {
          result.m_CaseDetailsRestorationInfo.m_connectorDesignMode = _selectedConnectorDesignMode.Value;
        }
      }
      else if (manipulationMode == SiEManipulationMode.eMM_RefreshMulti && _requestedMultiSelectionValue != null)
      {
        result.m_CaseDetailsRestorationInfo.isSelected = _requestedMultiSelectionValue.GetValueOrDefault();
      }

      // Changed restoration elements are attached for every mode except eMM_None, so selection,
      // delete and toggle messages never carry element changes. The list stays null when no
      // element has changes.
      if (manipulationMode != SiEManipulationMode.eMM_None)
      {
        foreach (var restorationElementVM in _restorationElements)
        {
          if (restorationElementVM.HasChanges)
          {
            if (result.m_CaseDetailsRestorationInfo.m_aRestorationElements == null)
            {
              result.m_CaseDetailsRestorationInfo.m_aRestorationElements = new List<SiSCaseDetailsRestorationElementInfo>();
            }
            var info = restorationElementVM.GetItemForResponse(manipulationMode);
            result.m_CaseDetailsRestorationInfo.m_aRestorationElements.Add(info);
          }
        }
      }
      SiCSelectionListManager.Instance.Send(result);
    }

    private void UpdateMaterialHeaderText()
    {
      if(IsMultiLayer)
      {
        MaterialHeaderText = SiCLanguageManager.TranslateString("IDS_SidePanel_eTAF_FrameworkMaterial");
      }
      else
      {
        MaterialHeaderText = SiCLanguageManager.TranslateString("IDS_SidePanel_eTAF_MaterialHeader");
      }
    }

    private enum SiEIconType
    {
      eIT_Icon,
      eIT_Geometry
    };

    /// <summary>
    /// A guide uses a fixed icon, single or multi. Bridge-like types and types without teeth fall
    /// through to the generic bridge icon below. All other types build a resource name from the
    /// first tooth, the design mode and the layering.
    /// </summary>
    private object GetIconOrGeometry(SiEIconType iconType)
    {
      object retVal;
      if (IsGuide)
      {
        if (HasMultipleRestorationElements)
        {
          if (iconType == SiEIconType.eIT_Geometry)
          {
            retVal = SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_RestorationSelector_Guide");
          }
          else
          {
            retVal = SiCSidePanelHelper.GetApplicationImageResource("IDI_RestorationSelector_Guide");
          }
        }
        else
        {
          if (iconType == SiEIconType.eIT_Geometry)
          {
            retVal = SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_RestorationSelector_GuideSingle");
          }
          else
          {
            retVal = SiCSidePanelHelper.GetApplicationImageResource("IDI_RestorationSelector_GuideSingle");
          }
        }
      }
      else
      {
        EInterfaceRestorationType restorationType = GetRestorationType();
        switch (restorationType)
        {
          case EInterfaceRestorationType.eRT_Bridge:
          case EInterfaceRestorationType.eRT_Framework:
          case EInterfaceRestorationType.eRT_AtlantisBridge:
            restorationType = EInterfaceRestorationType.eRT_Bridge;
            break;
          default:
            if (ToothNumbers != null && ToothNumbers.Any())
            {
              // A negative tooth number is clamped to 0 before the unsigned cast. A model
              // restoration with several elements always uses tooth 2 for the icon.
              uint number = (uint)Math.Max(0, ToothNumbers.First());
              if (IsModelRestoration && _restorationElements.Count > 1)
              {
                number = 2;
              }

              var designMode = EInterfaceRestorationDesignMode.eRDM_Unknown;
              if (SingleRestorationElement != null && SingleRestorationElement.DesignMode != null)
              {
                designMode = SingleRestorationElement.DesignMode.Value;
              }
              // Multi-layer artwork is used only with the gingival control style.
              var multiLayerMode = SiCThemeSettings.CurrentControlStyle == EControlStyle.eCS_Gingival ? IsMultiLayer : false;

              var imgPosition = SiERestorationElementLayer.eASM_CF_NotSet;

              string iconName = SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource(number, 0, restorationType, designMode, multiLayerMode, imgPosition, SiEImageType.BitmapImage);

              if (iconType == SiEIconType.eIT_Geometry)
              {
                retVal = SiCSidePanelHelper.GetApplicationGeometryResource(string.Format("FLAT_{0}", iconName)) ?? SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_Dummy");
              }
              else
              {
                // A dummy icon is returned when no element resource exists, so the binding never
                // receives null for a known type.
                retVal = SiCRestorationElementsResourceNamesHelper.LoadResource(string.Format("IDI_{0}", iconName)) ?? Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45");
              }
              return retVal;
            }
            break;          
        }

        // Reached for bridge types and for items with no tooth numbers. Both show the bridge icon.
        restorationType = EInterfaceRestorationType.eRT_Bridge;
        var imgName = restorationType.ToString();
        if (iconType == SiEIconType.eIT_Geometry)
        {
          retVal = SiCSidePanelHelper.GetApplicationGeometryResource(string.Format("FLAT_{0}", imgName)) ?? SiCSidePanelHelper.GetApplicationGeometryResource("FLAT_Dummy");
        }
        else
        {
          retVal = SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}32", imgName) ?? Application.Current.TryFindResource("IDI_ImageSourceDummyIcon45");
        }
      }
      return retVal;
    }

    #region "FenraNo.Collections.SiIMultiSelectableItem"

    private EventHandler<SiCHandledEventArgs> _selectionRequestedEvent;
    event EventHandler<SiCHandledEventArgs> SiIMultiSelectableItem.SelectionRequested
    {
      add
      {
        _selectionRequestedEvent += value;
      }
      remove
      {
        _selectionRequestedEvent -= value;
      }
    }

    protected virtual void OnSelectionRequested(SiCHandledEventArgs args)
    {
      if (_selectionRequestedEvent != null)
      {
        _selectionRequestedEvent(this, args);
      }
    }

    bool SiIMultiSelectableItem.IsSelected
    {
      get { return Adapter.IsChecked == true; }
    }

    private bool? _requestedMultiSelectionValue = null;
    /// <summary>
    /// This only records the requested value. One eMM_RefreshMulti is sent for the whole batch in
    /// HandleMultiSelectionFinished.
    /// </summary>
    void SiIMultiSelectableItem.SetMultiSelected(bool isSelected)
    {
      _requestedMultiSelectionValue = isSelected;
      // Do not send anything here; as this method is invoked for every item in selection
      // sending a response would be inefficient
    }

    System.Collections.IEnumerable SiIMultiSelectableItem.GetSubItems()
    {
      return RestorationElementsView;
    }

    void SiIMultiSelectableItem.HandleMultiSelectionStarted()
    {
      _currentlyApplyingMultiSelection = true;
    }

    /// <summary>
    /// The suppression flag is cleared before SendResponse, otherwise the batched message would be
    /// dropped. A message is sent only if a selection was requested or an element changed. The
    /// request is reset either way.
    /// </summary>
    void SiIMultiSelectableItem.HandleMultiSelectionFinished()
    {
      _currentlyApplyingMultiSelection = false;

      if (_requestedMultiSelectionValue != null || _restorationElements.Any(elemVM => elemVM.HasChanges))
      {
        SendResponse(SiEManipulationMode.eMM_RefreshMulti);
      }

      _requestedMultiSelectionValue = null;
    }

    #endregion
  }
}
