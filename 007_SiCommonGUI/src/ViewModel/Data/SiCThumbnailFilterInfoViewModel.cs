/*
 * Copies a thumbnail filter value from each SiSThumbnailFilterInfo update into a bindable
 * property. The concrete class calls the overridable Initialize hook from its constructor.
 * OnUpdate writes the filter into ThumbnailFilter, which notifies only on a real change, and then
 * passes the update on to the base class.
 */
namespace SiCommonGUI.ViewModel.Data
{
    using SSG = System.Collections.Generic;
    using VelleVan.Consts;

    public class SiCThumbnailFilterInfoViewModel : _SiCThumbnailFilterInfoViewModel
    {
        public SiCThumbnailFilterInfoViewModel()
        {
            Initialize();
        }
    }

    public abstract class _SiCThumbnailFilterInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSThumbnailFilterInfo>
    {
        private VelleVan.Consts.ECAIThumbnailFilter _thumbnailFilter;
        public virtual VelleVan.Consts.ECAIThumbnailFilter ThumbnailFilter
        {
            get
            {
                return _thumbnailFilter;
            }
            set
            {
                // Enums compare by value, so sending the current filter again raises no
                // PropertyChanged.
                if (_thumbnailFilter != value)
                {
                    _thumbnailFilter = value;
                    OnPropertyChanged("ThumbnailFilter");
                }
            }
        }

                                                                                                                        
                                                                                                                        protected virtual void Initialize()
        {
            // nothing done here, but can be if overriden
        }

        /// <summary>
        /// The filter has no skip value, so every update overwrites it.
        /// </summary>
        protected override void OnUpdate(SiSThumbnailFilterInfo updateInfo)
        {
            this.ThumbnailFilter = updateInfo.m_eThumbnailFilter;

            // call base update, if base-base exists
            base.OnUpdate(updateInfo);
        }

    }
}
