/*
 * Holds a shade group's name and integer ID for binding. OnUpdate refreshes both from
 * SiSShadeGroupInfo, then calls the list base's OnUpdate.
 */
using VelleVan.Consts;
using VelleVan.Events;

namespace SiCommonGUI.ViewModel.Data
{
	public abstract class _SiCShadeGroupInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSShadeGroupInfo>
	{
		private string _shadeGroupName;
		private int _iD;

		public virtual string ShadeGroupName
		{
			get { return _shadeGroupName; }
			set
			{
				if (_shadeGroupName != value)
				{ 
					_shadeGroupName = value;
					OnPropertyChanged("ShadeGroupName");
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

		protected override void OnUpdate(SiSShadeGroupInfo updateInfo)
		{
			if (updateInfo.m_sShadeGroupName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sShadeGroupName))
				ShadeGroupName = updateInfo.m_sShadeGroupName;
			// ID has no skip value and is always copied. An update with m_nID 0 sets ID from 3 to
			// 0 and raises a notification.
			ID = updateInfo.m_nID;
			base.OnUpdate(updateInfo);
		}
	}
}
