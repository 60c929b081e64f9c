/*
 * Holds one SiSLegendItemInfo record as bindable properties whose setters raise OnPropertyChanged
 * only on a real change. OnUpdate copies the record in field order and then calls base.OnUpdate.
 * Strings are skipped when null or an ignore marker, ValueColor is skipped for
 * Background_SiELegendValueColor, and the nullable flags apply only when they carry a value. The
 * enums, lists and bar sizes are always overwritten. SiCLegendItemInfoViewModel adds an
 * IsDisclosed dependency property, default true, that OnUpdate never touches.
 */
namespace SiCommonGUI.ViewModel.Data;

/// <summary>
///Neue Daten-Struktur in der Version: 1.3.0. Diese Datei wird immer automatisch überschrieben.
///!! Nicht ändern, wird automatisch8 überschrieben !!
/// </summary>
public abstract class _SiCLegendItemInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSLegendItemInfo>
{
	#region Data mamber --------------------------------------------------------
	private VelleVan.Consts.SiELegendType _legendType;
	private VelleVan.Consts.SiELegendTargetType _legendTargetType;
	private VelleVan.Consts.SiELegendFunction _legendFunction;
	private string _description;
	private string _value;
	/// <summary>
	/// OnUpdate treats Background_SiELegendValueColor as "keep the current color", so that member
	/// can reach this field only through the setter directly.
	/// </summary>
	private VelleVan.Consts.SiELegendValueColor _valueColor;
	private string _itemID;
	/// <summary>
	/// Set only from a nullable record field that has a value, so a record carrying null keeps the
	/// current state.
	/// </summary>
	private bool _toggleValue;
	private System.Collections.Generic.List<VelleVan.Consts.SiSColorRange> _colorRanges;
	private System.Collections.Generic.List<VelleVan.Consts.SiSTickMark> _tickMarks;
	/// <summary>
	/// Overwritten on every update; the setter's != check treats NaN as always different, so a NaN
	/// width notifies on each update.
	/// </summary>
	private double _barWidth;
	private double _barHeight;
	private bool _isVertical;
	#endregion ----------------------------------------------------------------

	#region constructor / destructor ------------------------------------------
	/// <summary>
	/// Standard Constructor
	/// </summary>
	protected _SiCLegendItemInfoViewModel()
	{
	}
	#endregion -----------------------------------------------------------------

	#region properties --------------------------------------------------------
	public virtual VelleVan.Consts.SiELegendType LegendType
	{
		get => _legendType;

		set
		{
			if (_legendType != value)
			{
				_legendType = value;
				OnPropertyChanged("LegendType");
			}
		}
	}

	public virtual VelleVan.Consts.SiELegendTargetType LegendTargetType
	{
		get => _legendTargetType;

		set
		{
			if (_legendTargetType != value)
			{
				_legendTargetType = value;
				OnPropertyChanged("LegendTargetType");
			}
		}
	}

	public virtual VelleVan.Consts.SiELegendFunction LegendFunction
	{
		get => _legendFunction;

		set
		{
			if (_legendFunction != value)
			{
				_legendFunction = value;
				OnPropertyChanged("LegendFunction");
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

	public virtual string Value
	{
		get => _value;

		set
		{
			if (_value != value)
			{
				_value = value;
				OnPropertyChanged("Value");
			}
		}
	}

	public virtual VelleVan.Consts.SiELegendValueColor ValueColor
	{
		get => _valueColor;

		set
		{
			if (_valueColor != value)
			{
				_valueColor = value;
				OnPropertyChanged("ValueColor");
			}
		}
	}

	public virtual string ItemID
	{
		get => _itemID;

		set
		{
			if (_itemID != value)
			{
				_itemID = value;
				OnPropertyChanged("ItemID");
			}
		}
	}

	public virtual bool ToggleValue
	{
		get => _toggleValue;

		set
		{
			if (_toggleValue != value)
			{
				_toggleValue = value;
				OnPropertyChanged("ToggleValue");
			}
		}
	}

	/// <summary>
	/// Replaced wholesale by each update and compared by reference in the setter.
	/// </summary>
	public virtual System.Collections.Generic.List<VelleVan.Consts.SiSColorRange> ColorRanges
	{
		get => _colorRanges;

		set
		{
			if (_colorRanges != value)
			{
				_colorRanges = value;
				OnPropertyChanged("ColorRanges");
			}
		}
	}

	public virtual System.Collections.Generic.List<VelleVan.Consts.SiSTickMark> TickMarks
	{
		get => _tickMarks;

		set
		{
			if (_tickMarks != value)
			{
				_tickMarks = value;
				OnPropertyChanged("TickMarks");
			}
		}
	}

	public virtual double BarWidth
	{
		get => _barWidth;

		set
		{
			if (_barWidth != value)
			{
				_barWidth = value;
				OnPropertyChanged("BarWidth");
			}
		}
	}

	public virtual double BarHeight
	{
		get => _barHeight;

		set
		{
			if (_barHeight != value)
			{
				_barHeight = value;
				OnPropertyChanged("BarHeight");
			}
		}
	}

	public virtual bool IsVertical
	{
		get => _isVertical;

		set
		{
			if (_isVertical != value)
			{
				_isVertical = value;
				OnPropertyChanged("IsVertical");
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
    protected override void OnUpdate(VelleVan.Consts.SiSLegendItemInfo updateInfo)
    {
		// The three enums take whatever the record holds, with no skip value.
		LegendType = updateInfo.m_eLegendType;
		LegendTargetType = updateInfo.m_eLegendTargetType;
		LegendFunction = updateInfo.m_eLegendFunction;
        // Description, Value and ItemID share one guard: null or an IsIgnore match keeps the
        // previous string.
        if (updateInfo.m_sDescription != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sDescription))
		{
			Description = updateInfo.m_sDescription;
		}
        if (updateInfo.m_sValue != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sValue))
		{
			Value = updateInfo.m_sValue;
		}
		// Example: with ValueColor at any other member, a record carrying
		// Background_SiELegendValueColor leaves it unchanged and raises nothing.
		if (updateInfo.m_eValueColor != VelleVan.Consts.SiELegendValueColor.Background_SiELegendValueColor)
		{
			ValueColor = updateInfo.m_eValueColor;
		}
        if (updateInfo.m_sItemID != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore (updateInfo.m_sItemID))
		{
			ItemID = updateInfo.m_sItemID;
		}
		// A null m_toggleValue leaves ToggleValue alone; true or false is applied, with a
		// notification only if it differs.
		if (updateInfo.m_toggleValue.HasValue)
		{
			ToggleValue = updateInfo.m_toggleValue.Value;
		}
		// Assigned even when null, so a record without ranges or tick marks clears them; passing
		// the same list instance again raises no notification.
		ColorRanges = updateInfo.m_colorRanges;
		TickMarks = updateInfo.m_tickMarks;
		BarWidth = updateInfo.m_dBarWidth;
		BarHeight = updateInfo.m_dBarHeight;
		if (updateInfo.m_isVertical.HasValue)
		{
			IsVertical = updateInfo.m_isVertical.Value;
		}

		// Runs only after every property here has been set.
		base.OnUpdate(updateInfo);
    }
	#endregion -----------------------------------------------------------------
}
