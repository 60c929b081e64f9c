/*
 * Copies the thumbnail-options value from each SiSThumbnailOptionsInfo update into a bindable
 * property, then forwards the update to the list base class.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.Consts;

	using System.Windows;

	public abstract class _SiCThumbnailOptionsInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSThumbnailOptionsInfo>
	{
		private ECAIThumbnailOptions _thumbnailOptions;
		public virtual ECAIThumbnailOptions ThumbnailOptions
		{
			get
			{
				return _thumbnailOptions;
			}

			set
			{
				if (_thumbnailOptions != value)
				{
					_thumbnailOptions = value;
					OnPropertyChanged("ThumbnailOptions");
				}
			}
		}

		
		protected virtual void Initialize()
		{
			
		}


		protected override void OnUpdate(SiSThumbnailOptionsInfo updateInfo)
		{
			
			ThumbnailOptions = updateInfo.m_eThumbnailOptions;
			
			// This call comes last, so the base class sees ThumbnailOptions already holding the
			// new value.
			base.OnUpdate(updateInfo);
		}
	}
}
