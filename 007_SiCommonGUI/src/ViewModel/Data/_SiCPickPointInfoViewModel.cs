// Generated code
namespace SiCommonGUI.ViewModel.Data
{
	/// <summary>
	/// Concrete pick-point view model whose constructor runs the Initialize hook once.
	/// </summary>
	public class SiCPickPointInfoViewModel: _SiCPickPointInfoViewModel
	{
		public SiCPickPointInfoViewModel()
		{
			Initialize();
		}
	}
	
	/// <summary>
	/// Exposes one SiSPickPointInfo as bindable properties. Each setter notifies only on an actual
	/// change, and OnUpdate applies a snapshot through those setters.
	/// </summary>
	public abstract class _SiCPickPointInfoViewModel: SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSPickPointInfo>
	{
		private uint _iD;
		private string _manufacturer;
		private string _toothColor;
		private string _restorationColor;
		private string _restorationLabel;
		/// <summary>
		/// Doubles compare exactly with !=, so even a tiny difference notifies. NaN never equals
		/// itself, so writing NaN notifies every time, even when the value was already NaN.
		/// </summary>
		private double _positionX;
		private double _positionY;
		
		public virtual uint ID
		{
			get { return _iD; }
			set
			{
				if (_iD != value)
				{
					_iD = value;
					OnPropertyChanged("ID");
				}
			}
		}
		
		public virtual string Manufacturer
		{
			get { return _manufacturer; }
			set
			{
				if (_manufacturer != value)
				{
					_manufacturer = value;
					OnPropertyChanged("Manufacturer");
				}
			}
		}
		
		public virtual string ToothColor
		{
			get { return _toothColor; }
			set
			{
				if (_toothColor != value)
				{
					_toothColor = value;
					OnPropertyChanged("ToothColor");
				}
			}
		}
		
		public virtual string RestorationColor
		{
			get { return _restorationColor; }
			set
			{
				if (_restorationColor != value)
				{
					_restorationColor = value;
					OnPropertyChanged("RestorationColor");
				}
			}
		}
		
		public virtual string RestorationLabel
		{
			get { return _restorationLabel; }
			set
			{
				if (_restorationLabel != value)
				{
					_restorationLabel = value;
					OnPropertyChanged("RestorationLabel");
				}
			}
		}
		
		public virtual double PositionX
		{
			get { return _positionX; }
			set
			{
				if (_positionX != value)
				{
					_positionX = value;
					OnPropertyChanged("PositionX");
				}
			}
		}
		
		public virtual double PositionY
		{
			get { return _positionY; }
			set
			{
				if (_positionY != value)
				{
					_positionY = value;
					OnPropertyChanged("PositionY");
				}
			}
		}
		

		
		/// <summary>
		/// Empty hook for derived classes; the concrete constructor calls it once.
		/// </summary>
		protected virtual void Initialize()
		{
		}
		
		protected override void OnUpdate(VelleVan.Consts.SiSPickPointInfo updateInfo)
		{
      // ID and both positions are copied on every update with no skip check. The four strings keep
      // their old values when null or flagged by IsIgnore.
      ID = updateInfo.m_uiID;
      if (updateInfo.m_sManufacturer != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sManufacturer))
      {
        Manufacturer = updateInfo.m_sManufacturer;
      }
      if (updateInfo.m_sToothColor != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sToothColor))
      {
        ToothColor = updateInfo.m_sToothColor;
      }
      if (updateInfo.m_sRestorationColor != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sRestorationColor))
      {
        RestorationColor = updateInfo.m_sRestorationColor;
      }
      if (updateInfo.m_sRestorationLabel != null && !VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_sRestorationLabel))
      {
        RestorationLabel = updateInfo.m_sRestorationLabel;
      }
      // Example: with PositionX at 12.5, an update carrying m_dPositionX 0 sets it to 0 and raises
      // PositionX. An update carrying 12.5 again raises nothing.
      PositionX = updateInfo.m_dPositionX;
      PositionY = updateInfo.m_dPositionY;
			

			
			// Called last, once every property holds the new values.
			base.OnUpdate(updateInfo);
		}
	}
}
