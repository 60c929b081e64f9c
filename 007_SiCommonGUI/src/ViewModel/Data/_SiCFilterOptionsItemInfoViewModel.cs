namespace SiCommonGUI.ViewModel.Data;

/// <summary>
///Neue Daten-Struktur in der Version: 1.3.0. Diese Datei wird immer automatisch überschrieben.
///!! Nicht ändern, wird automatisch8 überschrieben !!
/// </summary>
public abstract class _SiCFilterOptionsItemInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSFilterOptionsItemInfo>
{
	#region Data mamber --------------------------------------------------------
	private VelleVan.Consts.SiEFilterOption _filterOption;
	private bool _checked;
	#endregion ----------------------------------------------------------------

	#region constructor / destructor ------------------------------------------
	/// <summary>
	/// Standard Constructor
	/// </summary>
	protected _SiCFilterOptionsItemInfoViewModel()
	{
	}
	#endregion -----------------------------------------------------------------

	#region properties --------------------------------------------------------
	public virtual VelleVan.Consts.SiEFilterOption FilterOption
	{
		get => _filterOption;

		set
		{
			if (_filterOption != value)
			{
				_filterOption = value;
				OnPropertyChanged("FilterOption");
			}
		}
	}

	public virtual bool Checked
	{
		get => _checked;

		set
		{
			if (_checked != value)
			{
				_checked = value;
				OnPropertyChanged("Checked");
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
    protected override void OnUpdate(VelleVan.Consts.SiSFilterOptionsItemInfo updateInfo)
    {
		// The option is always overwritten. Checked is applied only when the nullable value is
		// set, so a record without it keeps the current tick state.
		FilterOption = updateInfo.m_eFilterOption;
		if (updateInfo.m_tsChecked.HasValue)
		{
			Checked = updateInfo.m_tsChecked.Value;
		}

		base.OnUpdate(updateInfo);
    }
	#endregion -----------------------------------------------------------------
}
