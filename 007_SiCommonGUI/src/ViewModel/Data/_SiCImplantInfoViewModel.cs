namespace SiCommonGUI.ViewModel.Data;

/// <summary>
///Neue Daten-Struktur in der Version: 1.3.0. Diese Datei wird immer automatisch überschrieben.
///!! Nicht ändern, wird automatisch8 überschrieben !!
/// </summary>
public abstract class _SiCImplantInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSImplantInfo>
{
	#region Data mamber --------------------------------------------------------
	private uint _implantID;
	private string _implantName;
	#endregion ----------------------------------------------------------------

	#region constructor / destructor ------------------------------------------
	/// <summary>
	/// Standard Constructor
	/// </summary>
	protected _SiCImplantInfoViewModel()
	{
	}
	#endregion -----------------------------------------------------------------

	#region properties --------------------------------------------------------
	public virtual uint ImplantID
	{
		get => _implantID;

		set
		{
			if (_implantID != value)
			{
				_implantID = value;
				OnPropertyChanged("ImplantID");
			}
		}
	}

	public virtual string ImplantName
	{
		get => _implantName;

		set
		{
			if (_implantName != value)
			{
				_implantName = value;
				OnPropertyChanged("ImplantName");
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
    protected override void OnUpdate(VelleVan.Consts.SiSImplantInfo updateInfo)
    {
		// The ID is always taken from the record, zero included. The name changes only when
		// present and not ignore-marked.
		ImplantID = updateInfo.m_uiImplantID;
        if (updateInfo.m_sImplantName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sImplantName))
		{
			ImplantName = updateInfo.m_sImplantName;
		}

		base.OnUpdate(updateInfo);
    }
	#endregion -----------------------------------------------------------------
}
