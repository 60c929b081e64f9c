/*
 * Holds a shade guide's name and integer ID for binding. OnUpdate refreshes both from
 * SiSShadeGuideInfo, then calls the list base's OnUpdate.
 */
using VelleVan.Consts;
using VelleVan.Events;

namespace SiCommonGUI.ViewModel.Data
{
	public abstract class _SiCShadeGuideInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSShadeGuideInfo>
	{
		private string _shadeGuideName;
		private int _iD;

		public virtual string ShadeGuideName
		{
			get { return _shadeGuideName; }
			set
			{
				if (_shadeGuideName != value)
				{ 
					_shadeGuideName = value;
					OnPropertyChanged("ShadeGuideName");
				}
			}
		}

		public virtual int ID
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

		protected virtual void Initialize() {}

		protected override void OnUpdate(SiSShadeGuideInfo updateInfo)
		{
			if (updateInfo.m_sShadeGuideName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sShadeGuideName))
				ShadeGuideName = updateInfo.m_sShadeGuideName;
			// ID has no skip value and is always copied. An update with m_nID 0 sets ID from 3 to
			// 0 and raises a notification.
			ID = updateInfo.m_nID;
			base.OnUpdate(updateInfo);
		}
	}
}
