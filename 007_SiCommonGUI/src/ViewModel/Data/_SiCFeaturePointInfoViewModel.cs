namespace SiCommonGUI.ViewModel.Data;

/// <summary>
///Neue Daten-Struktur in der Version: 1.3.0. Diese Datei wird immer automatisch überschrieben.
///!! Nicht ändern, wird automatisch8 überschrieben !!
/// </summary>
public abstract class _SiCFeaturePointInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSFeaturePointInfo>
{
	#region Data mamber --------------------------------------------------------
	private VelleVan.Consts.SiEFeaturePoint _featurePoint;
	private string _featurePointName;
	private string _helpText;
	private bool _showInterocularDistance;
	/// <summary>
	/// Initialized to a fresh instance so the UpdateRangeInfo call in OnUpdate always has a target
	/// to write into.
	/// </summary>
	private VelleVan.Consts.SiSRangeInfo _interocularDistance = new VelleVan.Consts.SiSRangeInfo ();
	#endregion ----------------------------------------------------------------

	#region constructor / destructor ------------------------------------------
	/// <summary>
	/// Standard Constructor
	/// </summary>
	protected _SiCFeaturePointInfoViewModel()
	{
	}
	#endregion -----------------------------------------------------------------

	#region properties --------------------------------------------------------
	public virtual VelleVan.Consts.SiEFeaturePoint FeaturePoint
	{
		get => _featurePoint;

		set
		{
			if (_featurePoint != value)
			{
				_featurePoint = value;
				OnPropertyChanged("FeaturePoint");
			}
		}
	}

	public virtual string FeaturePointName
	{
		get => _featurePointName;

		set
		{
			if (_featurePointName != value)
			{
				_featurePointName = value;
				OnPropertyChanged("FeaturePointName");
			}
		}
	}

	public virtual string HelpText
	{
		get => _helpText;

		set
		{
			if (_helpText != value)
			{
				_helpText = value;
				OnPropertyChanged("HelpText");
			}
		}
	}

	public virtual bool ShowInterocularDistance
	{
		get => _showInterocularDistance;

		set
		{
			if (_showInterocularDistance != value)
			{
				_showInterocularDistance = value;
				OnPropertyChanged("ShowInterocularDistance");
			}
		}
	}

	public virtual VelleVan.Consts.SiSRangeInfo InterocularDistance
	{
		get => _interocularDistance;

		set
		{
			if (_interocularDistance != value)
			{
				_interocularDistance = value;
				OnPropertyChanged("InterocularDistance");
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
    protected override void OnUpdate(VelleVan.Consts.SiSFeaturePointInfo updateInfo)
    {
		// FeaturePoint is always overwritten. Name and help text are applied only when present and
		// not marked as ignore.
		FeaturePoint = updateInfo.m_eFeaturePoint;
        if (updateInfo.m_sFeaturePointName != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sFeaturePointName))
		{
			FeaturePointName = updateInfo.m_sFeaturePointName;
		}
        if (updateInfo.m_sHelpText != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sHelpText))
		{
			HelpText = updateInfo.m_sHelpText;
		}

		// ShowInterocularDistance changes only when the nullable value is set.
		if (updateInfo.m_tsShowInterocularDistance.HasValue)
		{
			ShowInterocularDistance = updateInfo.m_tsShowInterocularDistance.Value;
		}
		// The existing range object is passed to UpdateRangeInfo instead of being replaced, so no
		// PropertyChanged for InterocularDistance is raised by this setter here.
		UpdateRangeInfo (InterocularDistance, updateInfo.m_InterocularDistance);

		base.OnUpdate(updateInfo);
    }
	#endregion -----------------------------------------------------------------
}
