/*
 * Holds one ortho export item: its function, its group, and a favorite flag. OnUpdate overwrites
 * the two enums on every update and applies the favorite flag only when the incoming source is
 * non-null. Setters raise notifications only on change, then the base list class receives the
 * update.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCOrthoExportInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSOrthoExportInfo>
	{
		#region Variable Declarations

		private SiEOrthoExportItemFunction _itemFunction;
		private SiEOrthoExportItemGroup _itemGroup;
		private bool _isFavorite;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual SiEOrthoExportItemFunction ItemFunction
		{
			get
			{
				return _itemFunction;
			}
			set
			{
				if (_itemFunction != value)
				{
					
					_itemFunction = value;
					OnPropertyChanged("ItemFunction");
				}
			}
		}
		public virtual SiEOrthoExportItemGroup ItemGroup
		{
			get
			{
				return _itemGroup;
			}
			set
			{
				if (_itemGroup != value)
				{
					
					_itemGroup = value;
					OnPropertyChanged("ItemGroup");
				}
			}
		}
		public virtual bool IsFavorite
		{
			get
			{
				return _isFavorite;
			}
			set
			{
				if (_isFavorite != value)
				{
					
					_isFavorite = value;
					OnPropertyChanged("IsFavorite");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSOrthoExportInfo updateInfo)
		{
			
			// Function and group are copied unconditionally, including default enum values.
			ItemFunction = updateInfo.m_eItemFunction;
			ItemGroup = updateInfo.m_eItemGroup;
			// A null m_tsIsFavorite means "leave unchanged". Example: IsFavorite true stays true
			// on a null, and becomes false, raising IsFavorite, on a false value.
			if (updateInfo.m_tsIsFavorite != null)
			{
				IsFavorite = updateInfo.m_tsIsFavorite.Value;
			}
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCOrthoExportInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
