/*
 * Concrete thumbnail-options view model; its constructor runs Initialize after base construction.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
	public class SiCThumbnailOptionsInfoViewModel: _SiCThumbnailOptionsInfoViewModel
	{
		public SiCThumbnailOptionsInfoViewModel() : base()
		{
			Initialize();
		}
	}
}
