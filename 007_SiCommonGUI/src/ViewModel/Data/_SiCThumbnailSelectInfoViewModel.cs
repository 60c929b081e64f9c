/*
 * Mirrors the thumbnail-select value of each SiSThumbnailSelectInfo update into a bindable
 * property before the list base class handles the same update.
 */
namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.Consts;

	using System.Windows;

	public abstract class _SiCThumbnailSelectInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSThumbnailSelectInfo>
	{
		private ECAIThumbnailSelect _thumbnailSelect;
		public virtual ECAIThumbnailSelect ThumbnailSelect
		{
			get
			{
				return _thumbnailSelect;
			}

			set
			{
				if (_thumbnailSelect != value)
				{
					_thumbnailSelect = value;
					// The string must match the property name exactly, or bound views will not
					// refresh.
					OnPropertyChanged("ThumbnailSelect");
				}
			}
		}

		
		protected virtual void Initialize()
		{
			
		}


		protected override void OnUpdate(SiSThumbnailSelectInfo updateInfo)
		{
			
			ThumbnailSelect = updateInfo.m_eThumbnailSelect;
			
			base.OnUpdate(updateInfo);
		}
	}
}
