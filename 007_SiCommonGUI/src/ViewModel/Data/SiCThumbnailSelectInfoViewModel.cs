/*
 * Concrete thumbnail-select view model; its constructor runs Initialize after base construction.
 */
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
	public class SiCThumbnailSelectInfoViewModel: _SiCThumbnailSelectInfoViewModel
	{
		public SiCThumbnailSelectInfoViewModel() : base()
		{
			Initialize();
		}
	}
}
