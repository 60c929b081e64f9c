/*
 * Holds a generic machine record of type SiSGenericMachineInfo as bindable properties whose
 * setters raise OnPropertyChanged only when the value differs. OnUpdate copies one incoming record
 * field by field and calls base.OnUpdate last. Strings are skipped when null or matched by
 * SiSStringTemplates.IsIgnore, while numbers, enums, flags and the axis list are always
 * overwritten. The three slider ranges go through UpdateRangeInfo on the instances held here.
 * SiCGenericMachineInfoViewModel extends this by overriding Initialize to create slider models and
 * OnUpdate to feed them after this method has run.
 */
namespace SiCommonGUI.ViewModel.Data;

/// <summary>
///Neue Daten-Struktur in der Version: 1.3.0. Diese Datei wird immer automatisch überschrieben.
///!! Nicht ändern, wird automatisch8 überschrieben !!
/// </summary>
public abstract class _SiCGenericMachineInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSGenericMachineInfo>
{
	#region Data mamber --------------------------------------------------------
	/// <summary>
	/// Only a record whose name is non-null and not an ignore marker replaces this, so otherwise it
	/// keeps its previous value and starts out as null.
	/// </summary>
	private string _name;
	/// <summary>
	/// Overwritten by every update; a record carrying 0 sets 0, because there is no skip value.
	/// </summary>
	private int _serialNumber;
	private VelleVan.Consts.SiEConfigurationModeSelection _configurationModeSelection;
	private VelleVan.Consts.SiEManualOptionSelection _manualOptionSelection;
	private VelleVan.Consts.SiEInstrumentShapeSelection _instrumentShapeSelection;
	private string _customFilePath;
	private string _customExportFolderPath;
	private string _customImageFilePath;
	private string _customFolderSaveAs;
	/// <summary>
	/// Taken by reference from the record; the setter compares references, so handing back the same
	/// list after changing its items raises no AxisList notification.
	/// </summary>
	private System.Collections.Generic.List<VelleVan.Consts.SiSAxisGenericMachineInfo> _axisList;
	private VelleVan.Consts.SiEConfigFileStatus _configFileStatus;
	private bool _isDeliveredFile;
	private bool _isEditDevice;
	/// <summary>
	/// Created here, along with the two axis sliders below, so OnUpdate has an instance to pass to
	/// UpdateRangeInfo on the very first update.
	/// </summary>
	private VelleVan.Consts.SiSRangeInfo _instrumentDiameterSlider = new VelleVan.Consts.SiSRangeInfo ();
	private VelleVan.Consts.SiSRangeInfo _axisASlider = new VelleVan.Consts.SiSRangeInfo ();
	private VelleVan.Consts.SiSRangeInfo _axisBSlider = new VelleVan.Consts.SiSRangeInfo ();
	private VelleVan.Consts.SiEGenericMachineAction _genericMachineAction;
	private string _imageGUID;
	#endregion ----------------------------------------------------------------

	#region constructor / destructor ------------------------------------------
	/// <summary>
	/// Standard Constructor
	/// </summary>
	protected _SiCGenericMachineInfoViewModel()
	{
	}
	#endregion -----------------------------------------------------------------

	#region properties --------------------------------------------------------
	/// <summary>
	/// Every property here follows one pattern: the setter stores the value and raises
	/// OnPropertyChanged with the property name only when it differs, so repeated updates with
	/// equal data notify nothing.
	/// </summary>
	public virtual string Name
	{
		get => _name;

		set
		{
			// String comparison is by content, so an equal but distinct string instance raises no
			// notification.
			if (_name != value)
			{
				_name = value;
				OnPropertyChanged("Name");
			}
		}
	}

	public virtual int SerialNumber
	{
		get => _serialNumber;

		set
		{
			if (_serialNumber != value)
			{
				_serialNumber = value;
				OnPropertyChanged("SerialNumber");
			}
		}
	}

	public virtual VelleVan.Consts.SiEConfigurationModeSelection ConfigurationModeSelection
	{
		get => _configurationModeSelection;

		set
		{
			if (_configurationModeSelection != value)
			{
				_configurationModeSelection = value;
				OnPropertyChanged("ConfigurationModeSelection");
			}
		}
	}

	public virtual VelleVan.Consts.SiEManualOptionSelection ManualOptionSelection
	{
		get => _manualOptionSelection;

		set
		{
			if (_manualOptionSelection != value)
			{
				_manualOptionSelection = value;
				OnPropertyChanged("ManualOptionSelection");
			}
		}
	}

	public virtual VelleVan.Consts.SiEInstrumentShapeSelection InstrumentShapeSelection
	{
		get => _instrumentShapeSelection;

		set
		{
			if (_instrumentShapeSelection != value)
			{
				_instrumentShapeSelection = value;
				OnPropertyChanged("InstrumentShapeSelection");
			}
		}
	}

	public virtual string CustomFilePath
	{
		get => _customFilePath;

		set
		{
			if (_customFilePath != value)
			{
				_customFilePath = value;
				OnPropertyChanged("CustomFilePath");
			}
		}
	}

	public virtual string CustomExportFolderPath
	{
		get => _customExportFolderPath;

		set
		{
			if (_customExportFolderPath != value)
			{
				_customExportFolderPath = value;
				OnPropertyChanged("CustomExportFolderPath");
			}
		}
	}

	public virtual string CustomImageFilePath
	{
		get => _customImageFilePath;

		set
		{
			if (_customImageFilePath != value)
			{
				_customImageFilePath = value;
				OnPropertyChanged("CustomImageFilePath");
			}
		}
	}

	public virtual string CustomFolderSaveAs
	{
		get => _customFolderSaveAs;

		set
		{
			if (_customFolderSaveAs != value)
			{
				_customFolderSaveAs = value;
				OnPropertyChanged("CustomFolderSaveAs");
			}
		}
	}

	public virtual System.Collections.Generic.List<VelleVan.Consts.SiSAxisGenericMachineInfo> AxisList
	{
		get => _axisList;

		set
		{
			if (_axisList != value)
			{
				_axisList = value;
				OnPropertyChanged("AxisList");
			}
		}
	}

	public virtual VelleVan.Consts.SiEConfigFileStatus ConfigFileStatus
	{
		get => _configFileStatus;

		set
		{
			if (_configFileStatus != value)
			{
				_configFileStatus = value;
				OnPropertyChanged("ConfigFileStatus");
			}
		}
	}

	public virtual bool IsDeliveredFile
	{
		get => _isDeliveredFile;

		set
		{
			if (_isDeliveredFile != value)
			{
				_isDeliveredFile = value;
				OnPropertyChanged("IsDeliveredFile");
			}
		}
	}

	public virtual bool IsEditDevice
	{
		get => _isEditDevice;

		set
		{
			if (_isEditDevice != value)
			{
				_isEditDevice = value;
				OnPropertyChanged("IsEditDevice");
			}
		}
	}

	/// <summary>
	/// OnUpdate never writes the SiSRangeInfo properties, so this setter and its notification run
	/// only when other code assigns a different instance.
	/// </summary>
	public virtual VelleVan.Consts.SiSRangeInfo InstrumentDiameterSlider
	{
		get => _instrumentDiameterSlider;

		set
		{
			if (_instrumentDiameterSlider != value)
			{
				_instrumentDiameterSlider = value;
				OnPropertyChanged("InstrumentDiameterSlider");
			}
		}
	}

	public virtual VelleVan.Consts.SiSRangeInfo AxisASlider
	{
		get => _axisASlider;

		set
		{
			if (_axisASlider != value)
			{
				_axisASlider = value;
				OnPropertyChanged("AxisASlider");
			}
		}
	}

	public virtual VelleVan.Consts.SiSRangeInfo AxisBSlider
	{
		get => _axisBSlider;

		set
		{
			if (_axisBSlider != value)
			{
				_axisBSlider = value;
				OnPropertyChanged("AxisBSlider");
			}
		}
	}

	public virtual VelleVan.Consts.SiEGenericMachineAction GenericMachineAction
	{
		get => _genericMachineAction;

		set
		{
			if (_genericMachineAction != value)
			{
				_genericMachineAction = value;
				OnPropertyChanged("GenericMachineAction");
			}
		}
	}

	public virtual string ImageGUID
	{
		get => _imageGUID;

		set
		{
			if (_imageGUID != value)
			{
				_imageGUID = value;
				OnPropertyChanged("ImageGUID");
			}
		}
	}
	#endregion -----------------------------------------------------------------

	#region method ------------------------------------------------------------
	/// <summary>
	/// The initialize method is often used in a constructor, to allow
	/// use of a common constructor. Before calling initialize, you can
	/// set all values required for initialization.
	/// Must be called at the end of every constructor.
	/// </summary>
	protected virtual void Initialize()
	{
	}

    /// <summary>
    /// Update the property data with the data from the specified _data structure
    /// </summary>
    /// <param name="updateInfo">What to update</param>
    protected override void OnUpdate(VelleVan.Consts.SiSGenericMachineInfo updateInfo)
    {
        // A null name or one recognised by SiSStringTemplates.IsIgnore leaves Name as it is; the
        // same guard protects the four custom paths and ImageGUID below.
        if (updateInfo.m_sName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sName))
		{
			Name = updateInfo.m_sName;
		}
		// Value fields are copied without a guard; for example, a record with m_iSerialNumber 0
		// resets SerialNumber from 42 to 0 and raises one notification.
		SerialNumber = updateInfo.m_iSerialNumber;
		ConfigurationModeSelection = updateInfo.m_eConfigurationModeSelection;
		ManualOptionSelection = updateInfo.m_eManualOptionSelection;
		InstrumentShapeSelection = updateInfo.m_eInstrumentShapeSelection;
        if (updateInfo.m_sCustomFilePath != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sCustomFilePath))
		{
			CustomFilePath = updateInfo.m_sCustomFilePath;
		}
        if (updateInfo.m_sCustomExportFolderPath != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sCustomExportFolderPath))
		{
			CustomExportFolderPath = updateInfo.m_sCustomExportFolderPath;
		}
        if (updateInfo.m_sCustomImageFilePath != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sCustomImageFilePath))
		{
			CustomImageFilePath = updateInfo.m_sCustomImageFilePath;
		}
        if (updateInfo.m_sCustomFolderSaveAs != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sCustomFolderSaveAs))
		{
			CustomFolderSaveAs = updateInfo.m_sCustomFolderSaveAs;
		}
		// Assigned even when null, so a record without an axis list clears AxisList.
		AxisList = updateInfo.m_AxisList;
		ConfigFileStatus = updateInfo.m_eConfigFileStatus;
		IsDeliveredFile = updateInfo.m_bIsDeliveredFile;
		IsEditDevice = updateInfo.m_bIsEditDevice;
		// The getter's current instance is passed rather than a new one, so the field is never
		// reassigned here and the setter raises nothing; any change depends on UpdateRangeInfo.
		UpdateRangeInfo (InstrumentDiameterSlider, updateInfo.m_InstrumentDiameterSlider);
		UpdateRangeInfo (AxisASlider, updateInfo.m_AxisASlider);
		UpdateRangeInfo (AxisBSlider, updateInfo.m_AxisBSlider);
		GenericMachineAction = updateInfo.m_eGenericMachineAction;
        if (updateInfo.m_sImageGUID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sImageGUID))
		{
			ImageGUID = updateInfo.m_sImageGUID;
		}

		// Runs after all properties here are set, so it sees the new values;
		// SiCGenericMachineInfoViewModel then updates its slider models from the same record.
		base.OnUpdate(updateInfo);
    }
	#endregion -----------------------------------------------------------------
}
