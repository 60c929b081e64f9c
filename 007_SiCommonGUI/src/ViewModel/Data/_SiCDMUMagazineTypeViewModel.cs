namespace SiCommonGUI.ViewModel.Data;

/// <summary>
///Neue Daten-Struktur in der Version: 1.3.0. Diese Datei wird immer automatisch überschrieben.
///!! Nicht ändern, wird automatisch8 überschrieben !!
///Beschreibung: Spezifische Daten für einen Eintrag der Magazin Typen-Liste
/// </summary>
public abstract class _SiCDMUMagazineTypeViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSDMUMagazineType>
{
	#region Data mamber --------------------------------------------------------
	private string _name;
	private string _magazineID;
	private System.Collections.Generic.List<VelleVan.Consts.SiSMaterialClassMachiningProcessGroup> _typeList;
	private VelleVan.Consts.SiSNewMillSelectionListButton _oKButton;
	private VelleVan.Consts.SiSNewMillSelectionListButton _cancelButton;
	private VelleVan.Consts.SiEDMUMagazineInputMode _inputMode;
	#endregion ----------------------------------------------------------------

	#region constructor / destructor ------------------------------------------
	/// <summary>
	/// Standard Constructor
	/// </summary>
	protected _SiCDMUMagazineTypeViewModel()
	{
	}
	#endregion -----------------------------------------------------------------

	#region properties --------------------------------------------------------
	public virtual string Name
	{
		get => _name;

		set
		{
			if (_name != value)
			{
				_name = value;
				OnPropertyChanged("Name");
			}
		}
	}

	public virtual string MagazineID
	{
		get => _magazineID;

		set
		{
			if (_magazineID != value)
			{
				_magazineID = value;
				OnPropertyChanged("MagazineID");
			}
		}
	}

	public virtual System.Collections.Generic.List<VelleVan.Consts.SiSMaterialClassMachiningProcessGroup> TypeList
	{
		get => _typeList;

		set
		{
			if (_typeList != value)
			{
				_typeList = value;
				OnPropertyChanged("TypeList");
			}
		}
	}

	public virtual VelleVan.Consts.SiSNewMillSelectionListButton OKButton
	{
		get => _oKButton;

		set
		{
			if (_oKButton != value)
			{
				_oKButton = value;
				OnPropertyChanged("OKButton");
			}
		}
	}

	public virtual VelleVan.Consts.SiSNewMillSelectionListButton CancelButton
	{
		get => _cancelButton;

		set
		{
			if (_cancelButton != value)
			{
				_cancelButton = value;
				OnPropertyChanged("CancelButton");
			}
		}
	}

	public virtual VelleVan.Consts.SiEDMUMagazineInputMode InputMode
	{
		get => _inputMode;

		set
		{
			if (_inputMode != value)
			{
				_inputMode = value;
				OnPropertyChanged("InputMode");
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
    protected override void OnUpdate(VelleVan.Consts.SiSDMUMagazineType updateInfo)
    {
        // A null name or one that SiSStringTemplates.IsIgnore flags leaves the current Name in
        // place, so an update record can carry only the fields it wants to change. Every guarded
        // string in these update methods follows the same rule.
        if (updateInfo.m_sName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sName))
		{
			Name = updateInfo.m_sName;
		}
        if (updateInfo.m_sMagazineID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sMagazineID))
		{
			MagazineID = updateInfo.m_sMagazineID;
		}
		// The list, both buttons and the input mode are copied without any check, so a record that
		// omits them resets them to their default values. TypeList is compared by reference, so a
		// new list instance raises PropertyChanged even when its contents are equal.
		TypeList = updateInfo.aTypeList;
		OKButton = updateInfo.OKButton;
		CancelButton = updateInfo.CancelButton;
		InputMode = updateInfo.m_eInputMode;

		// The base update runs after all properties of this entry have been set.
		base.OnUpdate(updateInfo);
    }
	#endregion -----------------------------------------------------------------
}
