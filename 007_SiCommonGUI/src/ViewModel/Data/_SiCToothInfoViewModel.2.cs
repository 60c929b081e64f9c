/*
 * Maps each SiSToothInfo update onto a bindable tooth number, tooth state and two capability
 * flags, then forwards the update to the list base class. The number and state are copied on every
 * update. The flags are nullable in the update and are applied only when they carry a value, so an
 * update that omits them keeps the previous flags.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.Consts;

	using System.Windows;

	public abstract class _SiCToothInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSToothInfo>
	{
		private uint _toothNo;
		public virtual uint ToothNo
		{
			get
			{
				return _toothNo;
			}

			set
			{
				if (_toothNo != value)
				{
					_toothNo = value;
					OnPropertyChanged("ToothNo");
				}
			}
		}

		private SiEToothState _toothState;
		public virtual SiEToothState ToothState
		{
			get
			{
				return _toothState;
			}

			set
			{
				if (_toothState != value)
				{
					_toothState = value;
					OnPropertyChanged("ToothState");
				}
			}
		}

		private bool _canBiogenRef;
		public virtual bool CanBiogenRef
		{
			get
			{
				return _canBiogenRef;
			}

			set
			{
				if (_canBiogenRef != value)
				{
					_canBiogenRef = value;
					OnPropertyChanged("CanBiogenRef");
				}
			}
		}

		private bool _canContralateralCopy;
		public virtual bool CanContralateralCopy
		{
			get
			{
				return _canContralateralCopy;
			}

			set
			{
				if (_canContralateralCopy != value)
				{
					_canContralateralCopy = value;
					OnPropertyChanged("CanContralateralCopy");
				}
			}
		}

		
		protected virtual void Initialize()
		{
			
		}


		protected override void OnUpdate(SiSToothInfo updateInfo)
		{
			
			ToothNo = updateInfo.m_uiToothNo;
			
			ToothState = updateInfo.m_eToothState;
			
			// An update whose m_canBiogenRef is null leaves CanBiogenRef as it was instead of
			// resetting it to false.
			if (updateInfo.m_canBiogenRef.HasValue)
			{
				CanBiogenRef = updateInfo.m_canBiogenRef.Value;
			}
			
			// CanContralateralCopy follows the same rule.
			if (updateInfo.m_canContralateralCopy.HasValue)
			{
				CanContralateralCopy = updateInfo.m_canContralateralCopy.Value;
			}
			
			base.OnUpdate(updateInfo);
		}
	}
}
