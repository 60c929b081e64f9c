/*
 * Maps an SiSTiBaseCompanyInfo update onto bindable Name and ID properties, then lets the list
 * base class process the update; each setter raises PropertyChanged only on an actual change.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.Consts;

	using System.Windows;

	public abstract class _SiCTiBaseCompanyInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSTiBaseCompanyInfo>
	{
		private string _name;
		public virtual string Name
		{
			get
			{
				return _name;
			}

			set
			{
				if (_name != value)
				{
					_name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		private uint _iD;
		public virtual uint ID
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

		
		protected virtual void Initialize()
		{
			
		}


		protected override void OnUpdate(SiSTiBaseCompanyInfo updateInfo)
		{
			// A null or ignore-marked name leaves the current Name untouched, while ID is
			// overwritten on every update.
			if (updateInfo.m_Name != null && !SiSStringTemplates.IsIgnore(updateInfo.m_Name))
			{
				Name = updateInfo.m_Name;
			}
			
			ID = updateInfo.m_uiID;
			
			base.OnUpdate(updateInfo);
		}
	}
}
