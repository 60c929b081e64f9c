/*
 * Concrete thumbnail-modify view model whose constructor calls Initialize once at creation.
 */
namespace SiCommonGUI.ViewModel.Data
{
    using SSG = System.Collections.Generic;
    using VelleVan.Consts;

    public class SiCThumbnailModifyInfoViewModel : _SiCThumbnailModifyInfoViewModel
    {
        public SiCThumbnailModifyInfoViewModel()
        {
            Initialize();
        }
    }
}
