/*
 * Mirrors one SiSBlockCompanyInfo record as a bindable entry with a name, ID, image ID, and
 * checkbox visibility and state. OnUpdate walks the fields in order. The two strings are applied
 * only when usable, the ID always, and the two nullable flags only when present. It then calls the
 * base OnUpdate. Each setter raises PropertyChanged only when the new value differs from the
 * stored one.
 */
namespace SiCommonGUI.ViewModel.Data
{
    public class SiCBlockCompanyInfoViewModel : _SiCBlockCompanyInfoViewModel
    {
        public SiCBlockCompanyInfoViewModel()
        {
            this.Initialize();
        }
    }

    public abstract class _SiCBlockCompanyInfoViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSBlockCompanyInfo>
    {
        private string _name;

        private uint _iD;

        private string _imageID;

        private bool _showCheckbox;

        private bool _isChecked;

        public virtual string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this._name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        public virtual uint ID
        {
            get
            {
                return this._iD;
            }
            set
            {
                if ((this._iD != value))
                {
                    this._iD = value;
                    this.OnPropertyChanged("ID");
                }
            }
        }

        public virtual string ImageID
        {
            get
            {
                return this._imageID;
            }
            set
            {
                if ((this._imageID != value))
                {
                    this._imageID = value;
                    this.OnPropertyChanged("ImageID");
                }
            }
        }

        public virtual bool ShowCheckbox
        {
            get
            {
                return this._showCheckbox;
            }
            set
            {
                if ((this._showCheckbox != value))
                {
                    this._showCheckbox = value;
                    this.OnPropertyChanged("ShowCheckbox");
                }
            }
        }

        public virtual bool IsChecked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                if ((this._isChecked != value))
                {
                    this._isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        protected virtual void Initialize()
        {
        }

        protected override void OnUpdate(VelleVan.Consts.SiSBlockCompanyInfo updateInfo)
        {
            if (((updateInfo.m_Name != null)
                        && (VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_Name) != true)))
            {
                this.Name = updateInfo.m_Name;
            }
            // The ID is overwritten on every update regardless of the other fields, so each record
            // must carry the correct ID.
            this.ID = updateInfo.m_uiID;
            // The same keep-if-unusable rule as for Name applies to the image ID.
            if (((updateInfo.m_ImageID != null)
                        && (VelleVan.Consts.SiSStringTemplates.IsIgnore(updateInfo.m_ImageID) != true)))
            {
                this.ImageID = updateInfo.m_ImageID;
            }
            // A null flag leaves the checkbox visibility as it was; only true or false changes it.
            if (updateInfo.m_tsShowCheckbox.HasValue)
            {
                this.ShowCheckbox = updateInfo.m_tsShowCheckbox.Value;
            }
            // The checked state also follows the null-means-unchanged rule: a record with
            // m_tsIsChecked = false unchecks the box, while null keeps the current tick.
            if (updateInfo.m_tsIsChecked.HasValue)
            {
                this.IsChecked = updateInfo.m_tsIsChecked.Value;
            }
            base.OnUpdate(updateInfo);
        }
    }
}
