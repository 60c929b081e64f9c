/*
 * Mirrors the scan ID and name from each SiSTiScanInfo update into bindable properties before the
 * list base class processes the update.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.Consts;

	using System.Windows;

	public abstract class _SiCTiScanInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSTiScanInfo>
	{
		private uint _tiScanID;
		public virtual uint TiScanID
		{
			get
			{
				return _tiScanID;
			}

			set
			{
				// Because of this guard, resending the same ID raises no notification.
				if (_tiScanID != value)
				{
					_tiScanID = value;
					OnPropertyChanged("TiScanID");
				}
			}
		}

		private string _tiScanName;
		public virtual string TiScanName
		{
			get
			{
				return _tiScanName;
			}

			set
			{
				if (_tiScanName != value)
				{
					_tiScanName = value;
					OnPropertyChanged("TiScanName");
				}
			}
		}

		
		protected virtual void Initialize()
		{
			
		}


		protected override void OnUpdate(SiSTiScanInfo updateInfo)
		{
			
			TiScanID = updateInfo.m_uiTiScanID;
			// Skipping null or ignore-marked names lets an update change the ID while TiScanName
			// stays as it was.
			if (updateInfo.m_sTiScanName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTiScanName))
			{
				TiScanName = updateInfo.m_sTiScanName;
			}
			
			base.OnUpdate(updateInfo);
		}
	}
}
