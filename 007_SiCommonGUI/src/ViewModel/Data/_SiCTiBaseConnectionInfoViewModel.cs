/*
 * Maps an SiSTiBaseConnectionInfo update onto bindable ID and name properties, then forwards it to
 * the list base class; the setters raise PropertyChanged only when the value changes.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.Consts;

	using System.Windows;

	public abstract class _SiCTiBaseConnectionInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSTiBaseConnectionInfo>
	{
		private uint _tiBaseConnectionID;
		public virtual uint TiBaseConnectionID
		{
			get
			{
				return _tiBaseConnectionID;
			}

			set
			{
				if (_tiBaseConnectionID != value)
				{
					_tiBaseConnectionID = value;
					OnPropertyChanged("TiBaseConnectionID");
				}
			}
		}

		private string _tiBaseConnectionName;
		public virtual string TiBaseConnectionName
		{
			get
			{
				return _tiBaseConnectionName;
			}

			set
			{
				if (_tiBaseConnectionName != value)
				{
					_tiBaseConnectionName = value;
					OnPropertyChanged("TiBaseConnectionName");
				}
			}
		}

		
		protected virtual void Initialize()
		{
			
		}


		protected override void OnUpdate(SiSTiBaseConnectionInfo updateInfo)
		{
			
			TiBaseConnectionID = updateInfo.m_uiTiBaseConnectionID;
			// The name is applied only when it is present and not marked by
			// SiSStringTemplates.IsIgnore, so a partial update keeps the previous name, while the
			// ID is copied unconditionally, including zero.
			if (updateInfo.m_sTiBaseConnectionName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTiBaseConnectionName))
			{
				TiBaseConnectionName = updateInfo.m_sTiBaseConnectionName;
			}
			
			base.OnUpdate(updateInfo);
		}
	}
}
