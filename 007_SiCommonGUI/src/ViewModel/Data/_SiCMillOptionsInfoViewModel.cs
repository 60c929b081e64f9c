/*
 * Holds one mill options item for binding: option enum, item type, top and bottom bur names, and a
 * compact view flag. Setters raise notifications only on real changes. OnUpdate overwrites the two
 * enums and merges the two strings and the flag. It skips null or ignored text and a null flag,
 * then forwards the update to the base list class. The concrete subclass calls Initialize after
 * construction.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCMillOptionsInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSMillOptionsInfo>
	{
		#region Variable Declarations

		private EMillOptions _millOptions;
		private SiEMillOptionsItemType _millOptionsItemType;
		private string _topBur;
		private string _bottomBur;
		private bool _isCompactViewItem;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual EMillOptions MillOptions
		{
			get
			{
				return _millOptions;
			}
			set
			{
				if (_millOptions != value)
				{
					
					_millOptions = value;
					OnPropertyChanged("MillOptions");
				}
			}
		}
		public virtual SiEMillOptionsItemType MillOptionsItemType
		{
			get
			{
				return _millOptionsItemType;
			}
			set
			{
				if (_millOptionsItemType != value)
				{
					
					_millOptionsItemType = value;
					OnPropertyChanged("MillOptionsItemType");
				}
			}
		}
		public virtual string TopBur
		{
			get
			{
				return _topBur;
			}
			set
			{
				if (_topBur != value)
				{
					
					_topBur = value;
					OnPropertyChanged("TopBur");
				}
			}
		}
		public virtual string BottomBur
		{
			get
			{
				return _bottomBur;
			}
			set
			{
				if (_bottomBur != value)
				{
					
					_bottomBur = value;
					OnPropertyChanged("BottomBur");
				}
			}
		}
		public virtual bool IsCompactViewItem
		{
			get
			{
				return _isCompactViewItem;
			}
			set
			{
				if (_isCompactViewItem != value)
				{
					
					_isCompactViewItem = value;
					OnPropertyChanged("IsCompactViewItem");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSMillOptionsInfo updateInfo)
		{
			
			// Both enums are copied on every update regardless of content.
			MillOptions = updateInfo.eMillOptions;
			MillOptionsItemType = updateInfo.eMillOptionsItemType;
			// A null bur name, or one IsIgnore accepts, keeps the previous name, so updating only
			// the top bur does not clear the bottom one.
			if (updateInfo.sTopBur != null && !SiSStringTemplates.IsIgnore(updateInfo.sTopBur))
			{
				TopBur = updateInfo.sTopBur;
			}
			if (updateInfo.sBottomBur != null && !SiSStringTemplates.IsIgnore(updateInfo.sBottomBur))
			{
				BottomBur = updateInfo.sBottomBur;
			}
			// A null m_isCompactViewItem leaves the flag unchanged. Otherwise its Value is
			// applied, and IsCompactViewItem is raised only if it flips.
			if (updateInfo.m_isCompactViewItem != null)
			{
				IsCompactViewItem = updateInfo.m_isCompactViewItem.Value;
			}
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCMillOptionsInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
