/*
 * Exposes the state of one restoration element for a selector: identifiers, tooth numbers, dock
 * bar and bur states, restoration type and design mode, milling device, material, layers, blank
 * details and drill parameters. OnUpdate treats a SiSRestorationElementSelectorInfo record as
 * partial, skipping strings that are null or flagged by IsIgnore(), integers that are zero, enums
 * equal to their NONE or INVALID member and empty nullable bools, so one record can change a few
 * properties and leave the rest. CurrentLayer, Layers and ItemPos are replaced by every record.
 * Setters notify only on an actual change.
 */
using System;
using System.Runtime.CompilerServices;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
  public abstract class _SiCRestorationElementSelectorInfoViewModel : SiCGeneratedDataViewModelsListBase< SiSRestorationElementSelectorInfo >
  {
    /// <summary>
    /// Applied only when the record carries a non-null string not flagged by IsIgnore(); BridgeID
    /// below follows the same rule.
    /// </summary>
    private string _restorationElementID;
    public virtual string RestorationElementID
    {
      get
      {
        return _restorationElementID;
      }
      set
      {
        if( _restorationElementID != value )
        {
          _restorationElementID = value;
		  OnPropertyChanged("RestorationElementID");
        }
      }
    }

    private string _bridgeID;
    public virtual string BridgeID
    {
      get
      {
        return _bridgeID;
      }
      set
      {
        if( _bridgeID != value )
        {
          _bridgeID = value;
		  OnPropertyChanged("BridgeID");
        }
      }
    }

    /// <summary>
    /// Zero acts as not sent in OnUpdate, so a tooth number can be set there to any non-zero value
    /// but never back to 0.
    /// </summary>
    private int _toothNumber;
    public virtual int ToothNumber
    {
      get
      {
        return _toothNumber;
      }
      set
      {
        if( _toothNumber != value )
        {
          _toothNumber = value;
		  OnPropertyChanged("ToothNumber");
        }
      }
    }

    /// <summary>
    /// Same zero rule as ToothNumber: a record with m_nLastBridgeToothNumber 0 leaves the previous
    /// value.
    /// </summary>
    private int _lastBridgeToothNumber;
    public virtual int LastBridgeToothNumber
    {
      get
      {
        return _lastBridgeToothNumber;
      }
      set
      {
        if( _lastBridgeToothNumber != value )
        {
          _lastBridgeToothNumber = value;
		  OnPropertyChanged("LastBridgeToothNumber");
        }
      }
    }

    /// <summary>
    /// Updated only when the incoming value is not SiEXTENDEDDOCKBARNONE, so OnUpdate cannot write
    /// that member once another value is set.
    /// </summary>
    private VelleVan.Consts.SiEExtendedDockBarTransformation _extendedDockBarTransformation;
    public virtual VelleVan.Consts.SiEExtendedDockBarTransformation ExtendedDockBarTransformation
    {
      get
      {
        return _extendedDockBarTransformation;
      }
      set
      {
        if( _extendedDockBarTransformation != value )
        {
          _extendedDockBarTransformation = value;
		  OnPropertyChanged("ExtendedDockBarTransformation");
        }
      }
    }

    /// <summary>
    /// ElementStatus, ToothBurStatus and ElementLayer use the same pattern, each with its own NONE
    /// member as the skip marker.
    /// </summary>
    private VelleVan.Consts.SiEDockBarElementStatus _elementStatus;
    public virtual VelleVan.Consts.SiEDockBarElementStatus ElementStatus
    {
      get
      {
        return _elementStatus;
      }
      set
      {
        if( _elementStatus != value )
        {
          _elementStatus = value;
		  OnPropertyChanged("ElementStatus");
        }
      }
    }

    private VelleVan.Consts.SiEToothBurStatus _toothBurStatus;
    public virtual VelleVan.Consts.SiEToothBurStatus ToothBurStatus
    {
      get
      {
        return _toothBurStatus;
      }
      set
      {
        if( _toothBurStatus != value )
        {
          _toothBurStatus = value;
		  OnPropertyChanged("ToothBurStatus");
        }
      }
    }

    private VelleVan.Consts.SiERestorationElementLayer _elementLayer;
    public virtual VelleVan.Consts.SiERestorationElementLayer ElementLayer
    {
      get
      {
        return _elementLayer;
      }
      set
      {
        if( _elementLayer != value )
        {
          _elementLayer = value;
		  OnPropertyChanged("ElementLayer");
        }
      }
    }

    /// <summary>
    /// Type, DesignMode and RestorationTypeDesignModeCombination are skipped when the record holds
    /// the INVALID member of their enum.
    /// </summary>
    private VelleVan.Consts.EInterfaceRestorationType _type;
    public virtual VelleVan.Consts.EInterfaceRestorationType Type
    {
      get
      {
        return _type;
      }
      set
      {
        if( _type != value )
        {
          _type = value;
		  OnPropertyChanged("Type");
        }
      }
    }

    private VelleVan.Consts.EInterfaceRestorationDesignMode _designMode;
    public virtual VelleVan.Consts.EInterfaceRestorationDesignMode DesignMode
    {
      get
      {
        return _designMode;
      }
      set
      {
        if( _designMode != value )
        {
          _designMode = value;
		  OnPropertyChanged("DesignMode");
        }
      }
    }

    private VelleVan.Consts.SiERestorationTypeDesignModeCombination _restorationTypeDesignModeCombination;
    public virtual VelleVan.Consts.SiERestorationTypeDesignModeCombination RestorationTypeDesignModeCombination
    {
      get
      {
        return _restorationTypeDesignModeCombination;
      }
      set
      {
        if( _restorationTypeDesignModeCombination != value )
        {
          _restorationTypeDesignModeCombination = value;
		  OnPropertyChanged("RestorationTypeDesignModeCombination");
        }
      }
    }

    /// <summary>
    /// A serial number of 0 is ignored by OnUpdate; any other unsigned value is applied as it
    /// comes.
    /// </summary>
    private uint _millingDeviceSerialNumber;
    public virtual uint MillingDeviceSerialNumber
    {
      get
      {
        return _millingDeviceSerialNumber;
      }
      set
      {
        if( _millingDeviceSerialNumber != value )
        {
          _millingDeviceSerialNumber = value;
		  OnPropertyChanged("MillingDeviceSerialNumber");
        }
      }
    }

    /// <summary>
    /// IsBridgeSelected, IsLocked, IsDenied and IsMultilayer come from nullable bools; an empty
    /// value keeps the current flag.
    /// </summary>
    private bool _isBridgeSelected;
    public virtual bool IsBridgeSelected
    {
      get
      {
        return _isBridgeSelected;
      }
      set
      {
        if( _isBridgeSelected != value )
        {
          _isBridgeSelected = value;
		  OnPropertyChanged("IsBridgeSelected");
        }
      }
    }

    private bool _isLocked;
    public virtual bool IsLocked
    {
      get
      {
        return _isLocked;
      }
      set
      {
        if( _isLocked != value )
        {
          _isLocked = value;
		  OnPropertyChanged("IsLocked");
        }
      }
    }

    private bool _isDenied;
    public virtual bool IsDenied
    {
      get
      {
        return _isDenied;
      }
      set
      {
        if( _isDenied != value )
        {
          _isDenied = value;
		  OnPropertyChanged("IsDenied");
        }
      }
    }

    /// <summary>
    /// Material strings follow the null and IsIgnore() rule one by one, so a record can update
    /// MaterialName while MaterialCompany stays unchanged.
    /// </summary>
    private string _materialCompany;
    public virtual string MaterialCompany
    {
      get
      {
        return _materialCompany;
      }
      set
      {
        if( _materialCompany != value )
        {
          _materialCompany = value;
		  OnPropertyChanged("MaterialCompany");
        }
      }
    }

    private string _materialName;
    public virtual string MaterialName
    {
      get
      {
        return _materialName;
      }
      set
      {
        if( _materialName != value )
        {
          _materialName = value;
		  OnPropertyChanged("MaterialName");
        }
      }
    }

    private string _materialType;
    public virtual string MaterialType
    {
      get
      {
        return _materialType;
      }
      set
      {
        if( _materialType != value )
        {
          _materialType = value;
		  OnPropertyChanged("MaterialType");
        }
      }
    }

    /// <summary>
    /// Skipped in OnUpdate when the record holds SiERESTORATIONMODENONE.
    /// </summary>
    private VelleVan.Consts.SiERestorationMode _restorationMode;
    public virtual VelleVan.Consts.SiERestorationMode RestorationMode
    {
      get
      {
        return _restorationMode;
      }
      set
      {
        if( _restorationMode != value )
        {
          _restorationMode = value;
		  OnPropertyChanged("RestorationMode");
        }
      }
    }

    /// <summary>
    /// Set from m_isMultilayer only when it has a value; this class keeps no link between it and
    /// Layers or CurrentLayer.
    /// </summary>
    private bool _isMultilayer;
    public virtual bool IsMultilayer
    {
      get
      {
        return _isMultilayer;
      }
      set
      {
        if( _isMultilayer != value )
        {
          _isMultilayer = value;
		  OnPropertyChanged("IsMultilayer");
        }
      }
    }

    /// <summary>
    /// An update whose blank ID is null or ignored keeps the earlier one, even if BlankType changes
    /// in the same record.
    /// </summary>
    private string _blankID;
    public virtual string BlankID
    {
      get
      {
        return _blankID;
      }
      set
      {
        if( _blankID != value )
        {
          _blankID = value;
		  OnPropertyChanged("BlankID");
        }
      }
    }

    /// <summary>
    /// Unlike ToothNumber, copied from every record with no zero check, so a record with
    /// m_iCurrentLayer 0 sets CurrentLayer to 0.
    /// </summary>
    private int _currentLayer;
    public virtual int CurrentLayer
    {
      get
      {
        return _currentLayer;
      }
      set
      {
        if( _currentLayer != value )
        {
          _currentLayer = value;
		  OnPropertyChanged("CurrentLayer");
        }
      }
    }

    /// <summary>
    /// Replaced by every record, null included, and compared by reference, so editing the same list
    /// in place raises no notification.
    /// </summary>
    private System.Collections.Generic.List<VelleVan.Consts.SiSLayerInfo> _layers;
    public virtual System.Collections.Generic.List<VelleVan.Consts.SiSLayerInfo> Layers
    {
      get
      {
        return _layers;
      }
      set
      {
        if( _layers != value )
        {
          _layers = value;
		  OnPropertyChanged("Layers");
        }
      }
    }

    /// <summary>
    /// MillingDeviceName and MillingDeviceSerialNumber are updated independently under their own
    /// skip rules, so one can change while the other keeps an older value.
    /// </summary>
    private string _millingDeviceName;
    public virtual string MillingDeviceName
    {
      get
      {
        return _millingDeviceName;
      }
      set
      {
        if( _millingDeviceName != value )
        {
          _millingDeviceName = value;
		  OnPropertyChanged("MillingDeviceName");
        }
      }
    }

    /// <summary>
    /// Copied unconditionally, unlike the other enums here, so every record decides the position.
    /// </summary>
    private VelleVan.Consts.SiEMultiBlockAdapterPosition _itemPos;
    public virtual VelleVan.Consts.SiEMultiBlockAdapterPosition ItemPos
    {
      get
      {
        return _itemPos;
      }
      set
      {
        if( _itemPos != value )
        {
          _itemPos = value;
		  OnPropertyChanged("ItemPos");
        }
      }
    }

    /// <summary>
    /// BlankType, TooltipDetails and SelectionLevel are skipped when the record holds their INVALID
    /// member.
    /// </summary>
    private VelleVan.Consts.EBlankType _blankType;
    public virtual VelleVan.Consts.EBlankType BlankType
    {
      get
      {
        return _blankType;
      }
      set
      {
        if( _blankType != value )
        {
          _blankType = value;
		  OnPropertyChanged("BlankType");
        }
      }
    }

    private VelleVan.Consts.SiETooltipDetails _tooltipDetails;
    public virtual VelleVan.Consts.SiETooltipDetails TooltipDetails
    {
      get
      {
        return _tooltipDetails;
      }
      set
      {
        if( _tooltipDetails != value )
        {
          _tooltipDetails = value;
		  OnPropertyChanged("TooltipDetails");
        }
      }
    }

    /// <summary>
    /// Written by OnUpdate only for values other than INVALID; the setter then notifies only if the
    /// level differs from the current one.
    /// </summary>
    private VelleVan.Consts.SiESelectionLevel _selectionLevel;
    public virtual VelleVan.Consts.SiESelectionLevel SelectionLevel
    {
      get
      {
        return _selectionLevel;
      }
      set
      {
        if( _selectionLevel != value )
        {
          _selectionLevel = value;
		  OnPropertyChanged("SelectionLevel");
        }
      }
    }

    /// <summary>
    /// The drill parameter values are strings, not numbers; each is applied on its own under the
    /// null and IsIgnore() rule, with no parsing here.
    /// </summary>
    private string _drillParameterName;
    public virtual string DrillParameterName
    {
      get
      {
        return _drillParameterName;
      }
      set
      {
        if( _drillParameterName != value )
        {
          _drillParameterName = value;
		  OnPropertyChanged("DrillParameterName");
        }
      }
    }

    private string _drillParameterBushingHeight;
    public virtual string DrillParameterBushingHeight
    {
      get
      {
        return _drillParameterBushingHeight;
      }
      set
      {
        if( _drillParameterBushingHeight != value )
        {
          _drillParameterBushingHeight = value;
		  OnPropertyChanged("DrillParameterBushingHeight");
        }
      }
    }

    private string _drillParameterBushingDiameter;
    public virtual string DrillParameterBushingDiameter
    {
      get
      {
        return _drillParameterBushingDiameter;
      }
      set
      {
        if( _drillParameterBushingDiameter != value )
        {
          _drillParameterBushingDiameter = value;
		  OnPropertyChanged("DrillParameterBushingDiameter");
        }
      }
    }

    private string _drillParameterBushingHoleThickness;
    public virtual string DrillParameterBushingHoleThickness
    {
      get
      {
        return _drillParameterBushingHoleThickness;
      }
      set
      {
        if( _drillParameterBushingHoleThickness != value )
        {
          _drillParameterBushingHoleThickness = value;
		  OnPropertyChanged("DrillParameterBushingHoleThickness");
        }
      }
    }


    /// <summary>
    /// Empty hook; nothing in this class calls it, so a derived class decides when it runs.
    /// </summary>
    protected virtual void Initialize()
    {
    }

    /// <summary>
    /// Walks the record in the order the properties are declared; every assignment goes through a
    /// setter, so each changed property raises its own notification as it is written.
    /// </summary>
    protected override void OnUpdate(VelleVan.Consts.SiSRestorationElementSelectorInfo updateInfo)
    {
      // Example: a record whose m_sRestorationElementID is null and whose m_sBridgeID is a
      // non-ignored string keeps the element ID and replaces only BridgeID.
      if( updateInfo.m_sRestorationElementID != null && !updateInfo.m_sRestorationElementID.IsIgnore() )
      {
        RestorationElementID = updateInfo.m_sRestorationElementID;
      }
      if( updateInfo.m_sBridgeID != null && !updateInfo.m_sBridgeID.IsIgnore() )
      {
        BridgeID = updateInfo.m_sBridgeID;
      }
      // Zero means leave as is: a record with m_nToothNumber 0 and a non-zero
      // m_nLastBridgeToothNumber changes only LastBridgeToothNumber.
      if(updateInfo.m_nToothNumber != 0)
      {
        ToothNumber = updateInfo.m_nToothNumber;
      }
      if(updateInfo.m_nLastBridgeToothNumber != 0)
      {
        LastBridgeToothNumber = updateInfo.m_nLastBridgeToothNumber;
      }
      // Each enum is compared with a designated skip member before assignment; a record carrying
      // that member leaves the property untouched.
      if(updateInfo.m_eExtendedDockBarTransformation != VelleVan.Consts.SiEExtendedDockBarTransformation.SiEXTENDEDDOCKBARNONE)
      {
        ExtendedDockBarTransformation = updateInfo.m_eExtendedDockBarTransformation;
      }
      if(updateInfo.m_eElementStatus != VelleVan.Consts.SiEDockBarElementStatus.SiEDOCKBARELEMENTSTATUSNONE)
      {
        ElementStatus = updateInfo.m_eElementStatus;
      }
      if(updateInfo.m_eToothBurStatus != VelleVan.Consts.SiEToothBurStatus.SiETOOTHBURSTATUSNONE)
      {
        ToothBurStatus = updateInfo.m_eToothBurStatus;
      }
      if(updateInfo.m_eElementLayer != VelleVan.Consts.SiERestorationElementLayer.SiERESTORATIONELEMENTLAYERNONE)
      {
        ElementLayer = updateInfo.m_eElementLayer;
      }
      // Type, DesignMode and their combination are checked separately, so a record may change Type
      // while keeping the earlier combination value.
      if(updateInfo.m_eType != VelleVan.Consts.EInterfaceRestorationType.INVALID)
      {
        Type = updateInfo.m_eType;
      }
      if(updateInfo.m_eDesignMode != VelleVan.Consts.EInterfaceRestorationDesignMode.INVALID)
      {
        DesignMode = updateInfo.m_eDesignMode;
      }
      if(updateInfo.m_eRestorationTypeDesignModeCombination != VelleVan.Consts.SiERestorationTypeDesignModeCombination.INVALID)
      {
        RestorationTypeDesignModeCombination = updateInfo.m_eRestorationTypeDesignModeCombination;
      }
      // Serial number 0 is skipped just like the tooth numbers.
      if(updateInfo.m_uiMillingDeviceSerialNumber != 0)
      {
        MillingDeviceSerialNumber = updateInfo.m_uiMillingDeviceSerialNumber;
      }
      // Nullable flags: an empty value leaves the property, while a value of false is applied and
      // can clear a set flag.
      if( updateInfo.m_isBridgeSelected.HasValue )
      {
        IsBridgeSelected = updateInfo.m_isBridgeSelected.Value;
      }
      if( updateInfo.m_isLocked.HasValue )
      {
        IsLocked = updateInfo.m_isLocked.Value;
      }
      if( updateInfo.m_isDenied.HasValue )
      {
        IsDenied = updateInfo.m_isDenied.Value;
      }
      if( updateInfo.m_sMaterialCompany != null && !updateInfo.m_sMaterialCompany.IsIgnore() )
      {
        MaterialCompany = updateInfo.m_sMaterialCompany;
      }
      if( updateInfo.m_sMaterialName != null && !updateInfo.m_sMaterialName.IsIgnore() )
      {
        MaterialName = updateInfo.m_sMaterialName;
      }
      if( updateInfo.m_sMaterialType != null && !updateInfo.m_sMaterialType.IsIgnore() )
      {
        MaterialType = updateInfo.m_sMaterialType;
      }
      // The restoration mode is skipped on its NONE member, matching the dock bar enums rather
      // than the INVALID members used for Type.
      if(updateInfo.m_eRestorationMode != VelleVan.Consts.SiERestorationMode.SiERESTORATIONMODENONE)
      {
        RestorationMode = updateInfo.m_eRestorationMode;
      }
      if( updateInfo.m_isMultilayer.HasValue )
      {
        IsMultilayer = updateInfo.m_isMultilayer.Value;
      }
      if( updateInfo.m_sBlankID != null && !updateInfo.m_sBlankID.IsIgnore() )
      {
        BlankID = updateInfo.m_sBlankID;
      }
      // These two fields have no skip check, so each record overwrites the layer index and the
      // layer list, possibly with 0 or null.
      CurrentLayer = updateInfo.m_iCurrentLayer;
      Layers = updateInfo.m_layers;
      if( updateInfo.m_sMillingDeviceName != null && !updateInfo.m_sMillingDeviceName.IsIgnore() )
      {
        MillingDeviceName = updateInfo.m_sMillingDeviceName;
      }
      // Assigned without comparing to a skip member, unlike BlankType and the enums above.
      ItemPos = updateInfo.m_eItemPos;
      // From here each enum is again guarded, by its INVALID member.
      if(updateInfo.m_eBlankType != VelleVan.Consts.EBlankType.INVALID)
      {
        BlankType = updateInfo.m_eBlankType;
      }
      if(updateInfo.m_eTooltipDetails != VelleVan.Consts.SiETooltipDetails.INVALID)
      {
        TooltipDetails = updateInfo.m_eTooltipDetails;
      }
      if(updateInfo.m_eSelectionLevel != VelleVan.Consts.SiESelectionLevel.INVALID)
      {
        SelectionLevel = updateInfo.m_eSelectionLevel;
      }
      // Drill parameter strings are applied one by one; an update can set the name while keeping
      // earlier bushing values.
      if( updateInfo.m_sDrillParameterName != null && !updateInfo.m_sDrillParameterName.IsIgnore() )
      {
        DrillParameterName = updateInfo.m_sDrillParameterName;
      }
      if( updateInfo.m_sDrillParameterBushingHeight != null && !updateInfo.m_sDrillParameterBushingHeight.IsIgnore() )
      {
        DrillParameterBushingHeight = updateInfo.m_sDrillParameterBushingHeight;
      }
      if( updateInfo.m_sDrillParameterBushingDiameter != null && !updateInfo.m_sDrillParameterBushingDiameter.IsIgnore() )
      {
        DrillParameterBushingDiameter = updateInfo.m_sDrillParameterBushingDiameter;
      }
      if( updateInfo.m_sDrillParameterBushingHoleThickness != null && !updateInfo.m_sDrillParameterBushingHoleThickness.IsIgnore() )
      {
        DrillParameterBushingHoleThickness = updateInfo.m_sDrillParameterBushingHoleThickness;
      }
      // Called after all properties are assigned, so any base processing runs after this class's
      // notifications have been raised.
      base.OnUpdate( updateInfo );
    }

  }
}
