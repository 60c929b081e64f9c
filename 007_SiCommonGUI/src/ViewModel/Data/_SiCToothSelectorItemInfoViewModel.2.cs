/*
 * Turns each SiSToothSelectorItemInfo update into bindable properties for one tooth-selector item:
 * a start/stop tooth range, restoration and bridge IDs, design and restoration modes, layer data
 * and material details. OnUpdate follows three rules. Enums, ints and the Layers list are copied
 * on every update. Strings are copied only when they are non-null and not marked by
 * SiSStringTemplates.IsIgnore. The nullable HasLayerWithRestoration is copied only when it has a
 * value. Each setter raises PropertyChanged only for a differing value, and the base class handles
 * the update after all properties are set.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.Consts;

	using System.Collections.Generic;
	using System.Windows;

	public abstract class _SiCToothSelectorItemInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSToothSelectorItemInfo>
	{
		private SiEToothSelectorMessageMode _messageMode;
		public virtual SiEToothSelectorMessageMode MessageMode
		{
			get
			{
				return _messageMode;
			}

			set
			{
				if (_messageMode != value)
				{
					_messageMode = value;
					OnPropertyChanged("MessageMode");
				}
			}
		}

		private int _startTooth;
		/// <summary>
		/// StartTooth and StopTooth are stored exactly as received; no ordering between the two is
		/// enforced here.
		/// </summary>
		public virtual int StartTooth
		{
			get
			{
				return _startTooth;
			}

			set
			{
				if (_startTooth != value)
				{
					_startTooth = value;
					OnPropertyChanged("StartTooth");
				}
			}
		}

		private int _stopTooth;
		public virtual int StopTooth
		{
			get
			{
				return _stopTooth;
			}

			set
			{
				if (_stopTooth != value)
				{
					_stopTooth = value;
					OnPropertyChanged("StopTooth");
				}
			}
		}

		private string _restorationElementID;
		public virtual string RestorationElementID
		{
			get
			{
				return _restorationElementID;
			}

			set
			{
				if (_restorationElementID != value)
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
				if (_bridgeID != value)
				{
					_bridgeID = value;
					OnPropertyChanged("BridgeID");
				}
			}
		}

		private EInterfaceRestorationDesignMode _designMode;
		public virtual EInterfaceRestorationDesignMode DesignMode
		{
			get
			{
				return _designMode;
			}

			set
			{
				if (_designMode != value)
				{
					_designMode = value;
					OnPropertyChanged("DesignMode");
				}
			}
		}

		private EInterfaceRestorationType _restorationType;
		public virtual EInterfaceRestorationType RestorationType
		{
			get
			{
				return _restorationType;
			}

			set
			{
				if (_restorationType != value)
				{
					_restorationType = value;
					OnPropertyChanged("RestorationType");
				}
			}
		}

		private SiEToothSelectorElementSelectionMode _selectionMode;
		public virtual SiEToothSelectorElementSelectionMode SelectionMode
		{
			get
			{
				return _selectionMode;
			}

			set
			{
				if (_selectionMode != value)
				{
					_selectionMode = value;
					OnPropertyChanged("SelectionMode");
				}
			}
		}

		private SiERestorationTypeDesignModeCombination _restorationTypeDesignModeCombination;
		public virtual SiERestorationTypeDesignModeCombination RestorationTypeDesignModeCombination
		{
			get
			{
				return _restorationTypeDesignModeCombination;
			}

			set
			{
				if (_restorationTypeDesignModeCombination != value)
				{
					_restorationTypeDesignModeCombination = value;
					OnPropertyChanged("RestorationTypeDesignModeCombination");
				}
			}
		}

		private int _currentLayer;
		public virtual int CurrentLayer
		{
			get
			{
				return _currentLayer;
			}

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
		/// Holds the list instance taken from the update rather than a copy. The setter compares
		/// references, so a new list with identical content still raises PropertyChanged, while
		/// changes made inside the same list raise nothing.
		/// </summary>
		private List<SiSLayerInfo> _layers;
		public virtual List<SiSLayerInfo> Layers
		{
			get
			{
				return _layers;
			}

			set
			{
				if (_layers != value)
				{
					_layers = value;
					OnPropertyChanged("Layers");
				}
			}
		}

		private bool _hasLayerWithRestoration;
		public virtual bool HasLayerWithRestoration
		{
			get
			{
				return _hasLayerWithRestoration;
			}

			set
			{
				if (_hasLayerWithRestoration != value)
				{
					_hasLayerWithRestoration = value;
					OnPropertyChanged("HasLayerWithRestoration");
				}
			}
		}

		private string _manufacturer;
		public virtual string Manufacturer
		{
			get
			{
				return _manufacturer;
			}

			set
			{
				if (_manufacturer != value)
				{
					_manufacturer = value;
					OnPropertyChanged("Manufacturer");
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
				if (_materialName != value)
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
				if (_materialType != value)
				{
					_materialType = value;
					OnPropertyChanged("MaterialType");
				}
			}
		}

		
		protected virtual void Initialize()
		{
			
		}


		protected override void OnUpdate(SiSToothSelectorItemInfo updateInfo)
		{
			
			MessageMode = updateInfo.m_eMessageMode;
			
			// Both range ends come straight from the update. For example, start 14 and stop 16
			// raise two notifications when they first arrive (from the default 0), and none if the
			// next update repeats them.
			StartTooth = updateInfo.m_nStartTooth;
			
			StopTooth = updateInfo.m_nStopTooth;
			// The IDs are kept from earlier updates when the new value is null or ignore-marked,
			// so an update that leaves them null does not clear the element or bridge already
			// held.
			if (updateInfo.m_sRestorationElementID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sRestorationElementID))
			{
				RestorationElementID = updateInfo.m_sRestorationElementID;
			}
			if (updateInfo.m_sBridgeID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sBridgeID))
			{
				BridgeID = updateInfo.m_sBridgeID;
			}
			
			DesignMode = updateInfo.m_eDesignMode;
			
			RestorationType = updateInfo.m_eRestorationType;
			
			SelectionMode = updateInfo.m_eSelectionMode;
			
			RestorationTypeDesignModeCombination = updateInfo.m_eRestorationTypeDesignModeCombination;
			
			// CurrentLayer is set before Layers, and both are written unconditionally, so a null
			// m_layers clears Layers.
			CurrentLayer = updateInfo.m_iCurrentLayer;
			
			Layers = updateInfo.m_layers;
			
			// HasLayerWithRestoration changes only when the update carries a value; null keeps the
			// earlier flag instead of resetting it to false.
			if (updateInfo.m_HasLayerWithRestoration.HasValue)
			{
				HasLayerWithRestoration = updateInfo.m_HasLayerWithRestoration.Value;
			}
			// The three material strings each use the same null-or-ignore guard, so each one can
			// be updated independently of the others.
			if (updateInfo.m_sManufacturer != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sManufacturer))
			{
				Manufacturer = updateInfo.m_sManufacturer;
			}
			if (updateInfo.m_sMaterialName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialName))
			{
				MaterialName = updateInfo.m_sMaterialName;
			}
			if (updateInfo.m_sMaterialType != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialType))
			{
				MaterialType = updateInfo.m_sMaterialType;
			}
			
			// This runs after every property above is assigned, so the base sees the updated
			// state.
			base.OnUpdate(updateInfo);
		}
	}
}
