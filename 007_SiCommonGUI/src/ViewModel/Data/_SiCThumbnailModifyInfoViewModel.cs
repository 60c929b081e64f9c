/*
 * Copies the thumbnail-modify value from each SiSThumbnailModifyInfo update into a bindable
 * property, then passes the update on to the list base class.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.Consts;

	using System.Windows;

	public abstract class _SiCThumbnailModifyInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSThumbnailModifyInfo>
	{
		private ECAIThumbnailModify _thumbnailModify;
		public virtual ECAIThumbnailModify ThumbnailModify
		{
			get
			{
				return _thumbnailModify;
			}

			set
			{
				// Equal values are skipped, so a repeated update raises no PropertyChanged.
				if (_thumbnailModify != value)
				{
					_thumbnailModify = value;
					OnPropertyChanged("ThumbnailModify");
				}
			}
		}

		
		protected virtual void Initialize()
		{
			
		}


		protected override void OnUpdate(SiSThumbnailModifyInfo updateInfo)
		{
			
			ThumbnailModify = updateInfo.m_eThumbnailModify;
			
			base.OnUpdate(updateInfo);
		}
	}
}
