/*
 * Holds a shade colour's name and integer ID for binding. OnUpdate refreshes both from
 * SiSShadeColorInfo, then calls the list base's OnUpdate.
 */
using VelleVan.Consts;
using VelleVan.Events;

namespace SiCommonGUI.ViewModel.Data
{
	public abstract class _SiCShadeColorInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSShadeColorInfo>
	{
		private string _shadeColorName;
		private int _iD;

		public virtual string ShadeColorName
		{
			get { return _shadeColorName; }
			set
			{
				if (_shadeColorName != value)
				{ 
					_shadeColorName = value;
					OnPropertyChanged("ShadeColorName");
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

		protected override void OnUpdate(SiSShadeColorInfo updateInfo)
		{
			if (updateInfo.m_sShadeColorName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sShadeColorName))
				ShadeColorName = updateInfo.m_sShadeColorName;
			// ID has no skip value and is always copied. An update with m_nID 0 sets ID from 3 to
			// 0 and raises a notification.
			ID = updateInfo.m_nID;
			base.OnUpdate(updateInfo);
		}
	}
}
