/*
 * Holds the bindable state of one thumbnail and refreshes it from SiSThumbnailInfo updates.
 * OnUpdate is the one place that writes these properties from an update. Each setter stores the
 * new value and raises PropertyChanged only when it differs from the stored one, so repeated
 * identical updates stay silent. Strings and nullable flags are applied selectively, so an update
 * can leave them untouched. The enum fields and NewThumbnailAvailable are overwritten every time.
 * The base update runs last, after every property here already holds the new value.
 */
namespace SiCommonGUI.ViewModel.Data
{
    using SSG = System.Collections.Generic;
    using VelleVan.Consts;

    public class SiCThumbnailInfoViewModel : _SiCThumbnailInfoViewModel
    {
        /// <summary>
        /// Initialize is virtual and runs here, after all base constructors and field initializers
        /// have finished, so an override can rely on inherited state being set up.
        /// </summary>
        public SiCThumbnailInfoViewModel()
        {
            Initialize();
        }
    }

    public abstract class _SiCThumbnailInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSThumbnailInfo>
    {
        /// <summary>
        /// Starts as null and stays null until an update carries a GUID that is non-null and not
        /// ignore-marked.
        /// </summary>
        private string _gUID;
                                                                                                                        public virtual string GUID
        {
            get
            {
                return _gUID;
            }
            set
            {
                // For strings, != compares contents rather than references, so assigning an equal
                // string from a new update raises no notification.
                if (_gUID != value)
                {
                    _gUID = value;
                    OnPropertyChanged("GUID");
                }
            }
        }

        private string _thumbnailNumber;
                                                                                                                        public virtual string ThumbnailNumber
        {
            get
            {
                return _thumbnailNumber;
            }
            set
            {
                if (_thumbnailNumber != value)
                {
                    _thumbnailNumber = value;
                    OnPropertyChanged("ThumbnailNumber");
                }
            }
        }

        private string _thumbnailDate;
                                                                                                                        public virtual string ThumbnailDate
        {
            get
            {
                return _thumbnailDate;
            }
            set
            {
                if (_thumbnailDate != value)
                {
                    _thumbnailDate = value;
                    OnPropertyChanged("ThumbnailDate");
                }
            }
        }

        private string _thumbnailTime;
                                                                                                                        public virtual string ThumbnailTime
        {
            get
            {
                return _thumbnailTime;
            }
            set
            {
                if (_thumbnailTime != value)
                {
                    _thumbnailTime = value;
                    OnPropertyChanged("ThumbnailTime");
                }
            }
        }

        /// <summary>
        /// AcqArea and the enum properties after it compare by value, so setting the same member
        /// again is silent.
        /// </summary>
        private VelleVan.Consts.ECAIAreaType _acqArea;
                                                                                                                        public virtual VelleVan.Consts.ECAIAreaType AcqArea
        {
            get
            {
                return _acqArea;
            }
            set
            {
                if (_acqArea != value)
                {
                    _acqArea = value;
                    OnPropertyChanged("AcqArea");
                }
            }
        }

        private VelleVan.Consts.ECAIThumbnailArea _thumbnailArea;
                                                                                                                        public virtual VelleVan.Consts.ECAIThumbnailArea ThumbnailArea
        {
            get
            {
                return _thumbnailArea;
            }
            set
            {
                if (_thumbnailArea != value)
                {
                    _thumbnailArea = value;
                    OnPropertyChanged("ThumbnailArea");
                }
            }
        }

        private VelleVan.Consts.ECAIThumbnailStatus _thumbnailStatus;
                                                                                                                        public virtual VelleVan.Consts.ECAIThumbnailStatus ThumbnailStatus
        {
            get
            {
                return _thumbnailStatus;
            }
            set
            {
                if (_thumbnailStatus != value)
                {
                    _thumbnailStatus = value;
                    OnPropertyChanged("ThumbnailStatus");
                }
            }
        }

        private VelleVan.Consts.ECAIThumbnailType _thumbnailType;
                                                                                                                        public virtual VelleVan.Consts.ECAIThumbnailType ThumbnailType
        {
            get
            {
                return _thumbnailType;
            }
            set
            {
                if (_thumbnailType != value)
                {
                    _thumbnailType = value;
                    OnPropertyChanged("ThumbnailType");
                }
            }
        }

        /// <summary>
        /// IsReference and IsDragDropEnabled keep their last value when an update carries null for
        /// them, whereas NewThumbnailAvailable is overwritten on every update.
        /// </summary>
        private bool _isReference;
                                                                                                                        public virtual bool IsReference
        {
            get
            {
                return _isReference;
            }
            set
            {
                if (_isReference != value)
                {
                    _isReference = value;
                    OnPropertyChanged("IsReference");
                }
            }
        }

        private bool _isDragDropEnabled;
                                                                                                                        public virtual bool IsDragDropEnabled
        {
            get
            {
                return _isDragDropEnabled;
            }
            set
            {
                if (_isDragDropEnabled != value)
                {
                    _isDragDropEnabled = value;
                    OnPropertyChanged("IsDragDropEnabled");
                }
            }
        }

        private bool _newThumbnailAvailable;
                                                                                                                        public virtual bool NewThumbnailAvailable
        {
            get
            {
                return _newThumbnailAvailable;
            }
            set
            {
                if (_newThumbnailAvailable != value)
                {
                    _newThumbnailAvailable = value;
                    OnPropertyChanged("NewThumbnailAvailable");
                }
            }
        }

                                                                                                                        
                                                                                                                        /// <summary>
                                                                                                                        /// Empty hook that the concrete constructor calls, so
                                                                                                                        /// subclasses can add setup without changing the
                                                                                                                        /// constructor.
                                                                                                                        /// </summary>
                                                                                                                        protected virtual void Initialize()
        {
            // nothing done here, but can be if overriden
        }

        /// <summary>
        /// Copies an update into the properties one by one, in declaration order. Each changed
        /// property raises its own PropertyChanged at once. A handler reacting to GUID therefore
        /// still sees the previous ThumbnailNumber, date and time.
        /// </summary>
        protected override void OnUpdate(SiSThumbnailInfo updateInfo)
        {
            // A null string, or one that SiSStringTemplates.IsIgnore accepts, means no change: the
            // property keeps its previous value and raises nothing. For example, an update with
            // m_sGUID null and m_sThumbnailNumber "12" leaves GUID as it was. It sets
            // ThumbnailNumber to "12" and notifies only if the old number was different.
            if (updateInfo.m_sGUID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sGUID))
            {
                this.GUID = updateInfo.m_sGUID;
            }

            if (updateInfo.m_sThumbnailNumber != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sThumbnailNumber))
            {
                this.ThumbnailNumber = updateInfo.m_sThumbnailNumber;
            }

            if (updateInfo.m_sThumbnailDate != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sThumbnailDate))
            {
                this.ThumbnailDate = updateInfo.m_sThumbnailDate;
            }

            if (updateInfo.m_sThumbnailTime != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sThumbnailTime))
            {
                this.ThumbnailTime = updateInfo.m_sThumbnailTime;
            }

            // The four enums have no skip value, so each update must carry their current members
            // or they change.
            this.AcqArea = updateInfo.m_eAcqArea;
            this.ThumbnailArea = updateInfo.m_eThumbnailArea;
            this.ThumbnailStatus = updateInfo.m_eThumbnailStatus;
            this.ThumbnailType = updateInfo.m_eThumbnailType;

            // Null means no change; only a non-null flag reaches the cast and the setter.
            if (updateInfo.m_isReference != null)
            {
                this.IsReference = (bool)updateInfo.m_isReference;
            }

            if (updateInfo.m_isDragDropEnabled != null)
            {
                this.IsDragDropEnabled = (bool)updateInfo.m_isDragDropEnabled;
            }

            // A plain bool with no null case: an update that sends false clears a flag that an
            // earlier update set to true.
            this.NewThumbnailAvailable = updateInfo.m_bNewThumbnailAvailable;

            // call base update, if base-base exists
            base.OnUpdate(updateInfo);
        }

    }
}
