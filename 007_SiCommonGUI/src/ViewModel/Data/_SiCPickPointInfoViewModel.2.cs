/*
 * Holds a pick point's identity, manufacturer, color and label text and X/Y position as bindable
 * properties, and refreshes them from an SiSPickPointInfo update. Setters raise OnPropertyChanged
 * only on a real change. In OnUpdate the numeric ID and coordinates are always overwritten. Each
 * string keeps its old value when the update's string is null or marked ignore. The concrete
 * subclass runs Initialize from its constructor.
 */
using System;

using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
public abstract class _SiCPickPointInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSPickPointInfo>
{
#region public - [Self] properties

	#region property ID
	private UInt32 _iD;

    public virtual UInt32 ID
	{
		get
		{
			return _iD;
		}
		set
		{
			if (_iD != value)
			{
				_iD = value;

				OnPropertyChanged("ID");
			}
		}
	}
	#endregion // property ID
	#region property Manufacturer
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
	#endregion // property Manufacturer
	#region property ToothColor
	private string _toothColor;

    public virtual string ToothColor
	{
		get
		{
			return _toothColor;
		}
		set
		{
			if (_toothColor != value)
			{
				_toothColor = value;

				OnPropertyChanged("ToothColor");
			}
		}
	}
	#endregion // property ToothColor
	#region property RestorationColor
	private string _restorationColor;

    public virtual string RestorationColor
	{
		get
		{
			return _restorationColor;
		}
		set
		{
			if (_restorationColor != value)
			{
				_restorationColor = value;

				OnPropertyChanged("RestorationColor");
			}
		}
	}
	#endregion // property RestorationColor
	#region property RestorationLabel
	private string _restorationLabel;

    public virtual string RestorationLabel
	{
		get
		{
			return _restorationLabel;
		}
		set
		{
			if (_restorationLabel != value)
			{
				_restorationLabel = value;

				OnPropertyChanged("RestorationLabel");
			}
		}
	}
	#endregion // property RestorationLabel
	#region property PositionX
	private double _positionX;

    public virtual double PositionX
	{
		get
		{
			return _positionX;
		}
		set
		{
			// A NaN coordinate compares unequal to itself, so each NaN assignment raises a
			// notification even when the stored value is already NaN.
			if (_positionX != value)
			{
				_positionX = value;

				OnPropertyChanged("PositionX");
			}
		}
	}
	#endregion // property PositionX
	#region property PositionY
	private double _positionY;

    public virtual double PositionY
	{
		get
		{
			return _positionY;
		}
		set
		{
			if (_positionY != value)
			{
				_positionY = value;

				OnPropertyChanged("PositionY");
			}
		}
	}
	#endregion // property PositionY
#endregion // Self

#region Installation methods

	/// <summary>
	/// Empty setup hook; the SiCPickPointInfoViewModel constructor calls it, so an override changes
	/// that construction step.
	/// </summary>
	protected virtual void Initialize()
	{
	}

	protected override void OnUpdate(SiSPickPointInfo updateInfo)
	{
		// ID has no skip case: an update carrying 0 sets ID to 0.
		this.ID = updateInfo.m_uiID;
		// A null or ignore-marked string leaves the stored text unchanged; for example, an update
		// with a null manufacturer keeps the previous Manufacturer.
		if (updateInfo.m_sManufacturer != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sManufacturer))
		{
			this.Manufacturer = updateInfo.m_sManufacturer;
		}
		if (updateInfo.m_sToothColor != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sToothColor))
		{
			this.ToothColor = updateInfo.m_sToothColor;
		}
		if (updateInfo.m_sRestorationColor != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sRestorationColor))
		{
			this.RestorationColor = updateInfo.m_sRestorationColor;
		}
		if (updateInfo.m_sRestorationLabel != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sRestorationLabel))
		{
			this.RestorationLabel = updateInfo.m_sRestorationLabel;
		}
		// Both coordinates are copied unconditionally, so every update has to carry the full
		// position.
		this.PositionX = updateInfo.m_dPositionX;
		this.PositionY = updateInfo.m_dPositionY;
		// Called after the fields are copied, so base handling sees the current values.
		base.OnUpdate(updateInfo);
	}	

#endregion // Installation methods
}

public class SiCPickPointInfoViewModel : _SiCPickPointInfoViewModel
{
    public SiCPickPointInfoViewModel()
    {
        Initialize();
    }
}

}
