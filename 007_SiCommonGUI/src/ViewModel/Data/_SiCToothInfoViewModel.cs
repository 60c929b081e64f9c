/*
 * Abstract view model that mirrors one SiSToothInfo record as four bindable properties. Each
 * setter raises a property change only when the value really differs. Data enters through the
 * OnUpdate override of the SiCGeneratedDataViewModelsListBase hook, and Initialize is an empty
 * virtual for subclasses.
 */
using FenraNo.SelectionList;

using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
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
					this.OnPropertyChanged("ToothNo");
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
					this.OnPropertyChanged("ToothState");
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
					this.OnPropertyChanged("CanBiogenRef");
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
					this.OnPropertyChanged("CanContralateralCopy");
				}
			}
		}

		protected virtual void Initialize()
		{
		}

		/// <summary>
		/// Tooth number and state are always overwritten. The two nullable capability flags are
		/// copied only when set, so an update that leaves them null keeps the previous values. For
		/// example, an update with m_canBiogenRef null after one with true leaves CanBiogenRef
		/// true. The base update runs last, after all properties are set.
		/// </summary>
		protected override void OnUpdate(SiSToothInfo updateInfo)
		{
			ToothNo = updateInfo.m_uiToothNo;
			ToothState = updateInfo.m_eToothState;
			if (updateInfo.m_canBiogenRef.HasValue){CanBiogenRef = updateInfo.m_canBiogenRef.Value;}
			if (updateInfo.m_canContralateralCopy.HasValue){CanContralateralCopy = updateInfo.m_canContralateralCopy.Value;}
			base.OnUpdate(updateInfo);
		}
	}
}
