/*
 * Holds a material class's name and integer ID for binding. Each setter raises a notification only
 * when the value changes. OnUpdate merges the name, overwrites the ID, then forwards the update to
 * the base list class.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCMaterialClassInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSMaterialClassInfo>
	{
		#region Variable Declarations

		private string _materialName;
		private int _iD;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual string MaterialName
		{
			get
			{
				return _materialName;
			}
			set
			{
				if (_materialName != value)
				{
					
					_materialName = value;
					OnPropertyChanged("MaterialName");
				}
			}
		}
		public virtual int ID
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

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSMaterialClassInfo updateInfo)
		{
			
			// A null name, or one IsIgnore accepts, leaves MaterialName as it was. This means a
			// partial update can carry only an ID.
			if (updateInfo.m_sMaterialName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMaterialName))
			{
				MaterialName = updateInfo.m_sMaterialName;
			}
			// The ID has no skip rule: an update whose m_nID is 0 sets ID to 0 and raises ID if it
			// was different.
			ID = updateInfo.m_nID;
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCMaterialClassInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
