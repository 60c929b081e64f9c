/*
 * Holds one restoration element's selector data as bindable properties and refreshes them from an
 * incoming SiSRestorationElementSelectorInfo. OnUpdate checks each field for that field's "no
 * value" marker. It copies the field only when the marker is absent, so a partial update leaves
 * the other properties as they were. Every setter stores the value and raises OnPropertyChanged
 * with its own name only when the value differs, so an update that repeats the current state
 * raises no notifications. After copying, OnUpdate passes the same info on to
 * SiCGeneratedDataViewModelsListBase.OnUpdate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using VelleVan.Consts;
using VelleVan.Events;

namespace SiCommonGUI.ViewModel.Data
{
	public abstract class _SiCRestorationElementSelectorInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSRestorationElementSelectorInfo>
	{
		/// <summary>
		/// Backing fields hold the type defaults (null, 0, false, enum value 0) until an update
		/// writes them.
		/// </summary>
		private string _restorationElementID;
		private string _bridgeID;
		private string _description;
		private int _toothNumber;
		private int _lastBridgeToothNumber;
		private SiEExtendedDockBarTransformation _extendedDockBarTransformation;
		private SiEDockBarElementStatus _elementStatus;
		private SiEToothBurStatus _toothBurStatus;
		private SiERestorationElementLayer _elementLayer;
		private EInterfaceRestorationType _type;
		private EInterfaceRestorationDesignMode _designMode;
		private SiERestorationTypeDesignModeCombination _restorationTypeDesignModeCombination;
		private uint _millingDeviceSerialNumber;
		private bool _isBridgeSelected;
		private bool _isLocked;
		private bool _isDenied;
		private string _materialCompany;
		private string _materialName;
		private string _materialType;
		private string _toothLine;
		private string _moldDescription;
		private SiERestorationMode _restorationMode;
		private bool _isMultilayer;
		private string _blankID;
		private int _currentLayer;
		private List<SiSLayerInfo> _layers;
		private string _millingDeviceName;
		private SiEMultiBlockAdapterPosition _itemPos;
		private EBlankType _blankType;
		private SiETooltipDetails _tooltipDetails;
		private SiESelectionLevel _selectionLevel;
		private string _drillParameterName;
		private string _drillParameterBushingHeight;
		private string _drillParameterBushingDiameter;
		private string _drillParameterBushingHoleThickness;
		private SiEJawInfo _jawInfo;

		/// <summary>
		/// All setters here follow this pattern. String != compares by value, so assigning an equal
		/// string raises no notification.
		/// </summary>
		public virtual string RestorationElementID
		{
			get { return _restorationElementID; }
			set
			{
				if (_restorationElementID != value)
				{ 
					_restorationElementID = value;
					OnPropertyChanged("RestorationElementID");
				}
			}
		}

		public virtual string BridgeID
		{
			get { return _bridgeID; }
			set
			{
				if (_bridgeID != value)
				{ 
					_bridgeID = value;
					OnPropertyChanged("BridgeID");
				}
			}
		}

		public virtual string Description
		{
			get { return _description; }
			set
			{
				if (_description != value)
				{ 
					_description = value;
					OnPropertyChanged("Description");
				}
			}
		}

		/// <summary>
		/// OnUpdate treats 0 as "no value" and never writes it. If this holds 14 and an update
		/// carries 0, it stays 14.
		/// </summary>
		public virtual int ToothNumber
		{
			get { return _toothNumber; }
			set
			{
				if (_toothNumber != value)
				{ 
					_toothNumber = value;
					OnPropertyChanged("ToothNumber");
				}
			}
		}

		public virtual int LastBridgeToothNumber
		{
			get { return _lastBridgeToothNumber; }
			set
			{
				if (_lastBridgeToothNumber != value)
				{ 
					_lastBridgeToothNumber = value;
					OnPropertyChanged("LastBridgeToothNumber");
				}
			}
		}

		/// <summary>
		/// The four dock-bar and layer enums below also use 0 as their skip value in OnUpdate, so
		/// their member 0 can only be set by assigning the property directly.
		/// </summary>
		public virtual SiEExtendedDockBarTransformation ExtendedDockBarTransformation
		{
			get { return _extendedDockBarTransformation; }
			set
			{
				if (_extendedDockBarTransformation != value)
				{ 
					_extendedDockBarTransformation = value;
					OnPropertyChanged("ExtendedDockBarTransformation");
				}
			}
		}

		public virtual SiEDockBarElementStatus ElementStatus
		{
			get { return _elementStatus; }
			set
			{
				if (_elementStatus != value)
				{ 
					_elementStatus = value;
					OnPropertyChanged("ElementStatus");
				}
			}
		}

		public virtual SiEToothBurStatus ToothBurStatus
		{
			get { return _toothBurStatus; }
			set
			{
				if (_toothBurStatus != value)
				{ 
					_toothBurStatus = value;
					OnPropertyChanged("ToothBurStatus");
				}
			}
		}

		public virtual SiERestorationElementLayer ElementLayer
		{
			get { return _elementLayer; }
			set
			{
				if (_elementLayer != value)
				{ 
					_elementLayer = value;
					OnPropertyChanged("ElementLayer");
				}
			}
		}

		/// <summary>
		/// For this enum and the next two, OnUpdate skips -1 instead, so value 0 is a real value
		/// that does get written.
		/// </summary>
		public virtual EInterfaceRestorationType Type
		{
			get { return _type; }
			set
			{
				if (_type != value)
				{ 
					_type = value;
					OnPropertyChanged("Type");
				}
			}
		}

		public virtual EInterfaceRestorationDesignMode DesignMode
		{
			get { return _designMode; }
			set
			{
				if (_designMode != value)
				{ 
					_designMode = value;
					OnPropertyChanged("DesignMode");
				}
			}
		}

		public virtual SiERestorationTypeDesignModeCombination RestorationTypeDesignModeCombination
		{
			get { return _restorationTypeDesignModeCombination; }
			set
			{
				if (_restorationTypeDesignModeCombination != value)
				{ 
					_restorationTypeDesignModeCombination = value;
					OnPropertyChanged("RestorationTypeDesignModeCombination");
				}
			}
		}

		/// <summary>
		/// OnUpdate treats serial number 0 as "no value" and never copies it.
		/// </summary>
		public virtual uint MillingDeviceSerialNumber
		{
			get { return _millingDeviceSerialNumber; }
			set
			{
				if (_millingDeviceSerialNumber != value)
				{ 
					_millingDeviceSerialNumber = value;
					OnPropertyChanged("MillingDeviceSerialNumber");
				}
			}
		}

		/// <summary>
		/// The matching update fields are nullable bools. Null means "keep the current value", so
		/// false can still be written, unlike the zero-skipped numbers.
		/// </summary>
		public virtual bool IsBridgeSelected
		{
			get { return _isBridgeSelected; }
			set
			{
				if (_isBridgeSelected != value)
				{ 
					_isBridgeSelected = value;
					OnPropertyChanged("IsBridgeSelected");
				}
			}
		}

		public virtual bool IsLocked
		{
			get { return _isLocked; }
			set
			{
				if (_isLocked != value)
				{ 
					_isLocked = value;
					OnPropertyChanged("IsLocked");
				}
			}
		}

		public virtual bool IsDenied
		{
			get { return _isDenied; }
			set
			{
				if (_isDenied != value)
				{ 
					_isDenied = value;
					OnPropertyChanged("IsDenied");
				}
			}
		}

		public virtual string MaterialCompany
		{
			get { return _materialCompany; }
			set
			{
				if (_materialCompany != value)
				{ 
					_materialCompany = value;
					OnPropertyChanged("MaterialCompany");
				}
			}
		}

		public virtual string MaterialName
		{
			get { return _materialName; }
			set
			{
				if (_materialName != value)
				{ 
					_materialName = value;
					OnPropertyChanged("MaterialName");
				}
			}
		}

		public virtual string MaterialType
		{
			get { return _materialType; }
			set
			{
				if (_materialType != value)
				{ 
					_materialType = value;
					OnPropertyChanged("MaterialType");
				}
			}
		}

		public virtual string ToothLine
		{
			get { return _toothLine; }
			set
			{
				if (_toothLine != value)
				{ 
					_toothLine = value;
					OnPropertyChanged("ToothLine");
				}
			}
		}

		public virtual string MoldDescription
		{
			get { return _moldDescription; }
			set
			{
				if (_moldDescription != value)
				{ 
					_moldDescription = value;
					OnPropertyChanged("MoldDescription");
				}
			}
		}

		public virtual SiERestorationMode RestorationMode
		{
			get { return _restorationMode; }
			set
			{
				if (_restorationMode != value)
				{ 
					_restorationMode = value;
					OnPropertyChanged("RestorationMode");
				}
			}
		}

		public virtual bool IsMultilayer
		{
			get { return _isMultilayer; }
			set
			{
				if (_isMultilayer != value)
				{ 
					_isMultilayer = value;
					OnPropertyChanged("IsMultilayer");
				}
			}
		}

		public virtual string BlankID
		{
			get { return _blankID; }
			set
			{
				if (_blankID != value)
				{ 
					_blankID = value;
					OnPropertyChanged("BlankID");
				}
			}
		}

		/// <summary>
		/// OnUpdate assigns this on every call with no skip value, so an update carrying 0 resets
		/// it to 0.
		/// </summary>
		public virtual int CurrentLayer
		{
			get { return _currentLayer; }
			set
			{
				if (_currentLayer != value)
				{ 
					_currentLayer = value;
					OnPropertyChanged("CurrentLayer");
				}
			}
		}

		/// <summary>
		/// Equality is by reference. Assigning a different list raises a notification, but adding
		/// to or changing items in the current list does not. OnUpdate copies this on every call,
		/// so a null list in the update replaces the held one.
		/// </summary>
		public virtual List<SiSLayerInfo> Layers
		{
			get { return _layers; }
			set
			{
				if (_layers != value)
				{ 
					_layers = value;
					OnPropertyChanged("Layers");
				}
			}
		}

		public virtual string MillingDeviceName
		{
			get { return _millingDeviceName; }
			set
			{
				if (_millingDeviceName != value)
				{ 
					_millingDeviceName = value;
					OnPropertyChanged("MillingDeviceName");
				}
			}
		}

		/// <summary>
		/// OnUpdate copies this on every call with no skip value.
		/// </summary>
		public virtual SiEMultiBlockAdapterPosition ItemPos
		{
			get { return _itemPos; }
			set
			{
				if (_itemPos != value)
				{ 
					_itemPos = value;
					OnPropertyChanged("ItemPos");
				}
			}
		}

		/// <summary>
		/// OnUpdate skips -1 for this enum and the next two.
		/// </summary>
		public virtual EBlankType BlankType
		{
			get { return _blankType; }
			set
			{
				if (_blankType != value)
				{ 
					_blankType = value;
					OnPropertyChanged("BlankType");
				}
			}
		}

		public virtual SiETooltipDetails TooltipDetails
		{
			get { return _tooltipDetails; }
			set
			{
				if (_tooltipDetails != value)
				{ 
					_tooltipDetails = value;
					OnPropertyChanged("TooltipDetails");
				}
			}
		}

		public virtual SiESelectionLevel SelectionLevel
		{
			get { return _selectionLevel; }
			set
			{
				if (_selectionLevel != value)
				{ 
					_selectionLevel = value;
					OnPropertyChanged("SelectionLevel");
				}
			}
		}

		public virtual string DrillParameterName
		{
			get { return _drillParameterName; }
			set
			{
				if (_drillParameterName != value)
				{ 
					_drillParameterName = value;
					OnPropertyChanged("DrillParameterName");
				}
			}
		}

		public virtual string DrillParameterBushingHeight
		{
			get { return _drillParameterBushingHeight; }
			set
			{
				if (_drillParameterBushingHeight != value)
				{ 
					_drillParameterBushingHeight = value;
					OnPropertyChanged("DrillParameterBushingHeight");
				}
			}
		}

		public virtual string DrillParameterBushingDiameter
		{
			get { return _drillParameterBushingDiameter; }
			set
			{
				if (_drillParameterBushingDiameter != value)
				{ 
					_drillParameterBushingDiameter = value;
					OnPropertyChanged("DrillParameterBushingDiameter");
				}
			}
		}

		public virtual string DrillParameterBushingHoleThickness
		{
			get { return _drillParameterBushingHoleThickness; }
			set
			{
				if (_drillParameterBushingHoleThickness != value)
				{ 
					_drillParameterBushingHoleThickness = value;
					OnPropertyChanged("DrillParameterBushingHoleThickness");
				}
			}
		}

		/// <summary>
		/// OnUpdate's skip value for this enum is the named member eJI_Ignore, not a number.
		/// </summary>
		public virtual SiEJawInfo JawInfo
		{
			get { return _jawInfo; }
			set
			{
				if (_jawInfo != value)
				{ 
					_jawInfo = value;
					OnPropertyChanged("JawInfo");
				}
			}
		}

		/// <summary>
		/// Empty hook. The concrete subclass constructor calls it, after this class's field
		/// initializers and base constructors have run.
		/// </summary>
		protected virtual void Initialize() {}

		/// <summary>
		/// Copies the update field by field, in declaration order, so change notifications fire in
		/// that order. It then calls the base last, so the base sees the properties already
		/// refreshed.
		/// </summary>
		protected override void OnUpdate(SiSRestorationElementSelectorInfo updateInfo)
		{
			// Strings are skipped when null or when SiSStringTemplates.IsIgnore flags them. That
			// lets a sender leave a text unchanged without knowing its current value.
			if (updateInfo.m_sRestorationElementID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sRestorationElementID))
				RestorationElementID = updateInfo.m_sRestorationElementID;
			if (updateInfo.m_sBridgeID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sBridgeID))
				BridgeID = updateInfo.m_sBridgeID;
			if (updateInfo.m_sDescription != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDescription))
				Description = updateInfo.m_sDescription;
			// Numeric fields use 0 as "no value". An update with m_nToothNumber 0 leaves
			// ToothNumber as it was.
			if (updateInfo.m_nToothNumber != 0)
				ToothNumber = updateInfo.m_nToothNumber;
			if (updateInfo.m_nLastBridgeToothNumber != 0)
				LastBridgeToothNumber = updateInfo.m_nLastBridgeToothNumber;
			// These enums are compared with 0, so their member 0 acts as "leave unchanged".
			if (updateInfo.m_eExtendedDockBarTransformation != 0)
				ExtendedDockBarTransformation = updateInfo.m_eExtendedDockBarTransformation;
			if (updateInfo.m_eElementStatus != 0)
				ElementStatus = updateInfo.m_eElementStatus;
			if (updateInfo.m_eToothBurStatus != 0)
				ToothBurStatus = updateInfo.m_eToothBurStatus;
			if (updateInfo.m_eElementLayer != 0)
				ElementLayer = updateInfo.m_eElementLayer;
			// Here the skip value is -1 cast to the enum, so a member with value 0 passes and is
			// written.
			if (updateInfo.m_eType != (EInterfaceRestorationType) (-1))
				Type = updateInfo.m_eType;
			if (updateInfo.m_eDesignMode != (EInterfaceRestorationDesignMode) (-1))
				DesignMode = updateInfo.m_eDesignMode;
			if (updateInfo.m_eRestorationTypeDesignModeCombination != (SiERestorationTypeDesignModeCombination) (-1))
				RestorationTypeDesignModeCombination = updateInfo.m_eRestorationTypeDesignModeCombination;
			if (updateInfo.m_uiMillingDeviceSerialNumber != 0)
				MillingDeviceSerialNumber = updateInfo.m_uiMillingDeviceSerialNumber;
			// A null nullable bool means "keep"; otherwise .Value is written, whether true or
			// false.
			if (updateInfo.m_isBridgeSelected != null)
				IsBridgeSelected = updateInfo.m_isBridgeSelected.Value;
			if (updateInfo.m_isLocked != null)
				IsLocked = updateInfo.m_isLocked.Value;
			if (updateInfo.m_isDenied != null)
				IsDenied = updateInfo.m_isDenied.Value;
			if (updateInfo.m_sMaterialCompany != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialCompany))
				MaterialCompany = updateInfo.m_sMaterialCompany;
			if (updateInfo.m_sMaterialName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialName))
				MaterialName = updateInfo.m_sMaterialName;
			if (updateInfo.m_sMaterialType != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialType))
				MaterialType = updateInfo.m_sMaterialType;
			if (updateInfo.m_sToothLine != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sToothLine))
				ToothLine = updateInfo.m_sToothLine;
			if (updateInfo.m_sMoldDescription != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMoldDescription))
				MoldDescription = updateInfo.m_sMoldDescription;
			if (updateInfo.m_eRestorationMode != 0)
				RestorationMode = updateInfo.m_eRestorationMode;
			if (updateInfo.m_isMultilayer != null)
				IsMultilayer = updateInfo.m_isMultilayer.Value;
			if (updateInfo.m_sBlankID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sBlankID))
				BlankID = updateInfo.m_sBlankID;
			// CurrentLayer, Layers and ItemPos bypass the skip checks and are overwritten on every
			// update.
			CurrentLayer = updateInfo.m_iCurrentLayer;
			Layers = updateInfo.m_layers;
			if (updateInfo.m_sMillingDeviceName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMillingDeviceName))
				MillingDeviceName = updateInfo.m_sMillingDeviceName;
			ItemPos = updateInfo.m_eItemPos;
			if (updateInfo.m_eBlankType != (EBlankType) (-1))
				BlankType = updateInfo.m_eBlankType;
			if (updateInfo.m_eTooltipDetails != (SiETooltipDetails) (-1))
				TooltipDetails = updateInfo.m_eTooltipDetails;
			if (updateInfo.m_eSelectionLevel != (SiESelectionLevel) (-1))
				SelectionLevel = updateInfo.m_eSelectionLevel;
			if (updateInfo.m_sDrillParameterName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDrillParameterName))
				DrillParameterName = updateInfo.m_sDrillParameterName;
			if (updateInfo.m_sDrillParameterBushingHeight != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDrillParameterBushingHeight))
				DrillParameterBushingHeight = updateInfo.m_sDrillParameterBushingHeight;
			if (updateInfo.m_sDrillParameterBushingDiameter != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDrillParameterBushingDiameter))
				DrillParameterBushingDiameter = updateInfo.m_sDrillParameterBushingDiameter;
			if (updateInfo.m_sDrillParameterBushingHoleThickness != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sDrillParameterBushingHoleThickness))
				DrillParameterBushingHoleThickness = updateInfo.m_sDrillParameterBushingHoleThickness;
			// Uses the enum's own ignore member as its skip value.
			if (updateInfo.m_eJawInfo != SiEJawInfo.eJI_Ignore)
				JawInfo = updateInfo.m_eJawInfo;
			// The base runs only after every property above has been updated.
			base.OnUpdate(updateInfo);
		}
	}
}
