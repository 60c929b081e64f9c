namespace SiCommonGUI.ViewModel.Data;

/// <summary>
///Neue Daten-Struktur in der Version: 1.3.0. Diese Datei wird immer automatisch überschrieben.
///!! Nicht ändern, wird automatisch8 überschrieben !!
/// </summary>
public abstract class _SiCImplantConnectionTypeInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSImplantConnectionTypeInfo>
{
	#region Data mamber --------------------------------------------------------
	private VelleVan.Consts.EImplantConnection _implantConnectionType;
	#endregion ----------------------------------------------------------------

	#region constructor / destructor ------------------------------------------
	/// <summary>
	/// Standard Constructor
	/// </summary>
	protected _SiCImplantConnectionTypeInfoViewModel()
	{
	}
	#endregion -----------------------------------------------------------------

	#region properties --------------------------------------------------------
	public virtual VelleVan.Consts.EImplantConnection ImplantConnectionType
	{
		get => _implantConnectionType;

		set
		{
			if (_implantConnectionType != value)
			{
				_implantConnectionType = value;
				OnPropertyChanged("ImplantConnectionType");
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
    protected override void OnUpdate(VelleVan.Consts.SiSImplantConnectionTypeInfo updateInfo)
    {
		// The connection type is always overwritten. This record has no partial update.
		ImplantConnectionType = updateInfo.m_eImplantConnectionType;

		base.OnUpdate(updateInfo);
    }
	#endregion -----------------------------------------------------------------
}
