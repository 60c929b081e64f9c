/*
 * Binds one multiblock adapter slot: its position and its state. Both come from
 * SiSMultiblockAdapterItemInfo. Each setter raises a notification only on change. OnUpdate copies
 * both and then forwards the update to the base list class.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCMultiblockAdapterItemInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSMultiblockAdapterItemInfo>
	{
		#region Variable Declarations

		private SiEMultiBlockAdapterPosition _itemPos;
		private SiEMultiBlockAdapterItemState _itemState;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual SiEMultiBlockAdapterPosition ItemPos
		{
			get
			{
				return _itemPos;
			}
			set
			{
				if (_itemPos != value)
				{
					
					_itemPos = value;
					OnPropertyChanged("ItemPos");
				}
			}
		}
		public virtual SiEMultiBlockAdapterItemState ItemState
		{
			get
			{
				return _itemState;
			}
			set
			{
				if (_itemState != value)
				{
					
					_itemState = value;
					OnPropertyChanged("ItemState");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSMultiblockAdapterItemInfo updateInfo)
		{
			
			// Position is set before state, and each raises its own notification only if it
			// changed. Neither has a skip rule, so both always take the incoming values.
			ItemPos = updateInfo.m_eItemPos;
			ItemState = updateInfo.m_eItemState;
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCMultiblockAdapterItemInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
