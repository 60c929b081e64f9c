namespace SiCommonGUI.ViewModel.Data;

/// <summary>
///Neue Daten-Struktur in der Version: 1.3.0. Diese Datei wird immer automatisch überschrieben.
///!! Nicht ändern, wird automatisch8 überschrieben !!
///Diese Klasse beschreibt die Daten zur Darstellung des DockIcons SiCDockIconPresenter. Ist ein Wert in DockItemPosition immer gültig, so wird der DockIcon davon abhängig gestaltet (links, rechts, unten). 
/// </summary>
public abstract class _SiCDockIconPresenterViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSDockIconPresenter>
{
	#region Data mamber --------------------------------------------------------
	private VelleVan.Consts.SiEDockIcon _dockIcon;
	private VelleVan.Consts.SiEDockItemPosition _dockItemPosition;
	private string _description;
	private bool _customBool;
	private bool _enableProgress;
	private VelleVan.Consts.SiEAddonIconType _addonIcon;
	private int _addonCount;
	private double _progress;
	#endregion ----------------------------------------------------------------

	#region constructor / destructor ------------------------------------------
	/// <summary>
	/// Standard Constructor
	/// </summary>
	protected _SiCDockIconPresenterViewModel()
	{
	}
	#endregion -----------------------------------------------------------------

	#region properties --------------------------------------------------------
	public virtual VelleVan.Consts.SiEDockIcon DockIcon
	{
		get => _dockIcon;

		set
		{
			if (_dockIcon != value)
			{
				_dockIcon = value;
				OnPropertyChanged("DockIcon");
			}
		}
	}

	public virtual VelleVan.Consts.SiEDockItemPosition DockItemPosition
	{
		get => _dockItemPosition;

		set
		{
			if (_dockItemPosition != value)
			{
				_dockItemPosition = value;
				OnPropertyChanged("DockItemPosition");
			}
		}
	}

	public virtual string Description
	{
		get => _description;

		set
		{
			if (_description != value)
			{
				_description = value;
				OnPropertyChanged("Description");
			}
		}
	}

	public virtual bool CustomBool
	{
		get => _customBool;

		set
		{
			if (_customBool != value)
			{
				_customBool = value;
				OnPropertyChanged("CustomBool");
			}
		}
	}

	public virtual bool EnableProgress
	{
		get => _enableProgress;

		set
		{
			if (_enableProgress != value)
			{
				_enableProgress = value;
				OnPropertyChanged("EnableProgress");
			}
		}
	}

	public virtual VelleVan.Consts.SiEAddonIconType AddonIcon
	{
		get => _addonIcon;

		set
		{
			if (_addonIcon != value)
			{
				_addonIcon = value;
				OnPropertyChanged("AddonIcon");
			}
		}
	}

	public virtual int AddonCount
	{
		get => _addonCount;

		set
		{
			if (_addonCount != value)
			{
				_addonCount = value;
				OnPropertyChanged("AddonCount");
			}
		}
	}

	public virtual double Progress
	{
		get => _progress;

		set
		{
			if (_progress != value)
			{
				_progress = value;
				OnPropertyChanged("Progress");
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
    protected override void OnUpdate(VelleVan.Consts.SiSDockIconPresenter updateInfo)
    {
		// DockIcon is always overwritten. There is no marker value for keeping the old icon.
		DockIcon = updateInfo.m_eDockIcon;

		// Left_SiEDockItemPosition is the "no change" marker here, apart from LEFT, so an update
		// can move an icon back to LEFT. The position keeps its current value while a record carries
		// the marker.
		if (updateInfo.m_eDockItemPosition != VelleVan.Consts.SiEDockItemPosition.Left_SiEDockItemPosition)
		{
			DockItemPosition = updateInfo.m_eDockItemPosition;
		}

        if (updateInfo.m_sDescription != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sDescription))
		{
			Description = updateInfo.m_sDescription;
		}

		// A nullable flag without a value leaves CustomBool unchanged. Only a present true or
		// false is applied.
		if (updateInfo.m_customBool.HasValue)
		{
			CustomBool = updateInfo.m_customBool.Value;
		}

		if (updateInfo.m_EnableProgress.HasValue)
		{
			EnableProgress = updateInfo.m_EnableProgress.Value;
		}

		// None means "keep the current addon icon", so an update cannot clear an addon icon back
		// to None.
		if (updateInfo.m_eAddonIcon != VelleVan.Consts.SiEAddonIconType.None_SiEAddonIconType)
		{
			AddonIcon = updateInfo.m_eAddonIcon;
		}

		// -1 is the "keep" marker for the count. Zero and every other value, negative ones
		// included, are applied as sent.
		if (updateInfo.m_iAddonCount != -1)
		{
			AddonCount = updateInfo.m_iAddonCount;
		}

		// Progress is always taken as sent, even when EnableProgress is false or unchanged.
		Progress = updateInfo.m_dProgress;

		// The base update runs last, after every field of this record has been applied.
		base.OnUpdate(updateInfo);
    }
	#endregion -----------------------------------------------------------------
}
