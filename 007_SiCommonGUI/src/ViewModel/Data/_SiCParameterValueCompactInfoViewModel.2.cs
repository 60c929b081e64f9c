using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
/// <summary>
/// Mirrors one parameter value; enum and double fields are always overwritten, while nullable flags
/// change only when a value is sent.
/// </summary>
public abstract class _SiCParameterValueCompactInfoViewModel : SiCGeneratedDataViewModelsBase<SiSParameterValueCompactInfo>
{
#region public - [Self] properties

	#region property ParameterID
	private SiEConfigParameters _parameterID;

    public virtual SiEConfigParameters ParameterID
	{
		get
		{
			return _parameterID;
		}
		set
		{
			if (_parameterID != value)
			{
				_parameterID = value;

				OnPropertyChanged("ParameterID");
			}
		}
	}
	#endregion // property ParameterID
	#region property CoreUnit
	private SiEParameterUnit _coreUnit;

    public virtual SiEParameterUnit CoreUnit
	{
		get
		{
			return _coreUnit;
		}
		set
		{
			if (_coreUnit != value)
			{
				_coreUnit = value;

				OnPropertyChanged("CoreUnit");
			}
		}
	}
	#endregion // property CoreUnit
	#region property Value
	/// <summary>
	/// Starts as an instance so the in-place range update in OnUpdate always has an object to fill.
	/// </summary>
	private SiSRangeInfo _value = new SiSRangeInfo();

    public virtual SiSRangeInfo Value
	{
		get
		{
			return _value;
		}
		set
		{
			if (_value != value)
			{
				_value = value;

				OnPropertyChanged("Value");
			}
		}
	}
	#endregion // property Value
	#region property FactorySettingsValue
	private double _factorySettingsValue;

    public virtual double FactorySettingsValue
	{
		get
		{
			return _factorySettingsValue;
		}
		set
		{
			if (_factorySettingsValue != value)
			{
				_factorySettingsValue = value;

				OnPropertyChanged("FactorySettingsValue");
			}
		}
	}
	#endregion // property FactorySettingsValue
	#region property IsDependant
	private bool _isDependant;

    public virtual bool IsDependant
	{
		get
		{
			return _isDependant;
		}
		set
		{
			if (_isDependant != value)
			{
				_isDependant = value;

				OnPropertyChanged("IsDependant");
			}
		}
	}
	#endregion // property IsDependant
	#region property IsLocked
	private bool _isLocked;

    public virtual bool IsLocked
	{
		get
		{
			return _isLocked;
		}
		set
		{
			if (_isLocked != value)
			{
				_isLocked = value;

				OnPropertyChanged("IsLocked");
			}
		}
	}
	#endregion // property IsLocked
	#region property IsCurrent
	private bool _isCurrent;

    public virtual bool IsCurrent
	{
		get
		{
			return _isCurrent;
		}
		set
		{
			if (_isCurrent != value)
			{
				_isCurrent = value;

				OnPropertyChanged("IsCurrent");
			}
		}
	}
	#endregion // property IsCurrent
	#region property IsReadOnly
	private bool _isReadOnly;

    public virtual bool IsReadOnly
	{
		get
		{
			return _isReadOnly;
		}
		set
		{
			if (_isReadOnly != value)
			{
				_isReadOnly = value;

				OnPropertyChanged("IsReadOnly");
			}
		}
	}
	#endregion // property IsReadOnly
#endregion // Self

#region Installation methods

	protected virtual void Initialize()
	{
	}

	protected override void OnUpdate(SiSParameterValueCompactInfo updateInfo)
	{
		this.ParameterID = updateInfo.m_eParameterID;
		this.CoreUnit = updateInfo.m_eCoreUnit;
        // Fills the existing Value object in place instead of replacing it, so bindings holding
        // this instance keep seeing current data; the Value setter does not run here.
        SiCModelBasedViewModel<SiSItemInfoBase>.UpdateRangeInfo(this.Value, updateInfo.m_Value);
		// Overwritten every update, so a sender that omits it resets it to whatever default the
		// incoming struct holds.
		this.FactorySettingsValue = updateInfo.m_dFactorySettingsValue;
		if (updateInfo.m_tsIsDependant.HasValue)
	    {
		    this.IsDependant = updateInfo.m_tsIsDependant.Value;
        }
		if (updateInfo.m_tsIsLocked.HasValue)
	    {
		    this.IsLocked = updateInfo.m_tsIsLocked.Value;
        }
		if (updateInfo.m_tsIsCurrent.HasValue)
	    {
		    this.IsCurrent = updateInfo.m_tsIsCurrent.Value;
        }
		if (updateInfo.m_tsIsReadOnly.HasValue)
	    {
		    this.IsReadOnly = updateInfo.m_tsIsReadOnly.Value;
        }
		base.OnUpdate(updateInfo);
	}	

#endregion // Installation methods
}

/// <summary>
/// Concrete type; the constructor runs the Initialize hook, which derived classes may override to
/// set up extra state.
/// </summary>
public class SiCParameterValueCompactInfoViewModel : _SiCParameterValueCompactInfoViewModel
{
    public SiCParameterValueCompactInfoViewModel()
    {
        Initialize();
    }
}

}
