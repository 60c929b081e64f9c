/*
 * Exposes a scan body's numeric ID and name as change-notifying properties. OnUpdate refreshes
 * both from SiSScanBodyOnePieceInfo, then passes the info to the list base.
 */
using VelleVan.Consts;
using VelleVan.Events;

namespace SiCommonGUI.ViewModel.Data
{
	public abstract class _SiCScanBodyOnePieceInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSScanBodyOnePieceInfo>
	{
		private uint _scanBodyID;
		private string _scanBodyName;

		public virtual uint ScanBodyID
		{
			get { return _scanBodyID; }
			set
			{
				if (_scanBodyID != value)
				{ 
					_scanBodyID = value;
					OnPropertyChanged("ScanBodyID");
				}
			}
		}

		public virtual string ScanBodyName
		{
			get { return _scanBodyName; }
			set
			{
				if (_scanBodyName != value)
				{ 
					_scanBodyName = value;
					OnPropertyChanged("ScanBodyName");
				}
			}
		}

		protected virtual void Initialize() {}

		protected override void OnUpdate(SiSScanBodyOnePieceInfo updateInfo)
		{
			// The ID is copied on every call, so 0 overwrites it. Only the name uses the
			// null/IsIgnore skip check.
			ScanBodyID = updateInfo.m_uiScanBodyID;
			if (updateInfo.m_sScanBodyName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sScanBodyName))
				ScanBodyName = updateInfo.m_sScanBodyName;
			base.OnUpdate(updateInfo);
		}
	}
}
