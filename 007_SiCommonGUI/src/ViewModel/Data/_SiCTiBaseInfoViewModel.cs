/*
 * Mirrors the TiBase ID and name from each SiSTiBaseInfo update into bindable properties, then
 * hands the update to the list base class.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.Consts;

	using System.Windows;

	public abstract class _SiCTiBaseInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSTiBaseInfo>
	{
		private uint _tiBaseID;
		public virtual uint TiBaseID
		{
			get
			{
				return _tiBaseID;
			}

			set
			{
				// Because of this guard, resending the same ID raises no notification.
				if (_tiBaseID != value)
				{
					_tiBaseID = value;
					OnPropertyChanged("TiBaseID");
				}
			}
		}

		private string _tiBaseName;
		public virtual string TiBaseName
		{
			get
			{
				return _tiBaseName;
			}

			set
			{
				if (_tiBaseName != value)
				{
					_tiBaseName = value;
					OnPropertyChanged("TiBaseName");
				}
			}
		}

		
		protected virtual void Initialize()
		{
			
		}


		protected override void OnUpdate(SiSTiBaseInfo updateInfo)
		{
			
			TiBaseID = updateInfo.m_uiTiBaseID;
			// Null or ignore-marked names are skipped and the earlier TiBaseName is kept; the ID
			// has no such guard.
			if (updateInfo.m_sTiBaseName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTiBaseName))
			{
				TiBaseName = updateInfo.m_sTiBaseName;
			}
			
			base.OnUpdate(updateInfo);
		}
	}
}
