/*
 * Holds one magazine's data for binding: name, color, image and machine strings, six per-position
 * bur lists, the inserted-bur list, an edit flag, a material group and a flags word. Data arrives
 * as SiSDMUMagazine records through OnUpdate, which copies them into the properties and then hands
 * the record to the base class. Each setter stores the value and raises OnPropertyChanged only
 * when it differs from the stored one, so repeating an update with equal data raises nothing.
 * Strings and the edit flag may be skipped by an update, while the lists, material and flags are
 * always overwritten.
 */
using System.Collections.Generic;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.Data
{
    public abstract class _SiCDMUMagazineViewModel : SiCGeneratedDataViewModelsListBase<VelleVan.Consts.SiSDMUMagazine>
    {
        #region Properties

        public virtual string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public virtual string ColorHEXRGB
        {
            get => _colorHEXRGB;
            set
            {
                if (_colorHEXRGB != value)
                {
                    _colorHEXRGB = value;
                    OnPropertyChanged(nameof(ColorHEXRGB));
                }
            }
        }

        /// <summary>
        /// Compared by reference, not content: assigning a new list with the same burs raises a
        /// notification, while adding to or removing from the stored list in place raises none.
        /// Bound views therefore see such edits only when a different list instance is assigned.
        /// The other five position lists and ListOfInsertedBurs follow the same rule.
        /// </summary>
        public virtual List<SiSNewMillAvailableBur> BurListPosition1
        {
            get => _burListPosition1;
            set
            {
                if (!ReferenceEquals(_burListPosition1, value))
                {
                    _burListPosition1 = value;
                    OnPropertyChanged(nameof(BurListPosition1));
                }
            }
        }

        public virtual List<SiSNewMillAvailableBur> BurListPosition2
        {
            get => _burListPosition2;
            set
            {
                if (!ReferenceEquals(_burListPosition2, value))
                {
                    _burListPosition2 = value;
                    OnPropertyChanged(nameof(BurListPosition2));
                }
            }
        }

        public virtual List<SiSNewMillAvailableBur> BurListPosition3
        {
            get => _burListPosition3;
            set
            {
                if (!ReferenceEquals(_burListPosition3, value))
                {
                    _burListPosition3 = value;
                    OnPropertyChanged(nameof(BurListPosition3));
                }
            }
        }

        public virtual List<SiSNewMillAvailableBur> BurListPosition4
        {
            get => _burListPosition4;
            set
            {
                if (!ReferenceEquals(_burListPosition4, value))
                {
                    _burListPosition4 = value;
                    OnPropertyChanged(nameof(BurListPosition4));
                }
            }
        }

        public virtual List<SiSNewMillAvailableBur> BurListPosition5
        {
            get => _burListPosition5;
            set
            {
                if (!ReferenceEquals(_burListPosition5, value))
                {
                    _burListPosition5 = value;
                    OnPropertyChanged(nameof(BurListPosition5));
                }
            }
        }

        public virtual List<SiSNewMillAvailableBur> BurListPosition6
        {
            get => _burListPosition6;
            set
            {
                if (!ReferenceEquals(_burListPosition6, value))
                {
                    _burListPosition6 = value;
                    OnPropertyChanged(nameof(BurListPosition6));
                }
            }
        }

        public virtual List<SiSNewMillAvailableBur> ListOfInsertedBurs
        {
            get => _listOfInsertedBurs;
            set
            {
                if (!ReferenceEquals(_listOfInsertedBurs, value))
                {
                    _listOfInsertedBurs = value;
                    OnPropertyChanged(nameof(ListOfInsertedBurs));
                }
            }
        }

        public virtual string ImageID
        {
            get => _imageID;
            set
            {
                if (_imageID != value)
                {
                    _imageID = value;
                    OnPropertyChanged(nameof(ImageID));
                }
            }
        }

        public virtual string MagazineID
        {
            get => _magazineID;
            set
            {
                if (_magazineID != value)
                {
                    _magazineID = value;
                    OnPropertyChanged(nameof(MagazineID));
                }
            }
        }

        /// <summary>
        /// Only changed by OnUpdate when the record's nullable edit flag has a value; otherwise it
        /// keeps its last state, which is false before any update.
        /// </summary>
        public virtual bool TsEditMode
        {
            get => _tsEditMode;
            set
            {
                if (_tsEditMode != value)
                {
                    _tsEditMode = value;
                    OnPropertyChanged(nameof(TsEditMode));
                }
            }
        }

        /// <summary>
        /// OnUpdate writes this enum from every record with no skip value, unlike the string
        /// properties.
        /// </summary>
        public virtual SiEMaterialClassMPGroupColor Material
        {
            get => _material;
            set
            {
                if (_material != value)
                {
                    _material = value;
                    OnPropertyChanged(nameof(Material));
                }
            }
        }

        public virtual string MachineName
        {
            get => _machineName;
            set
            {
                if (_machineName != value)
                {
                    _machineName = value;
                    OnPropertyChanged(nameof(MachineName));
                }
            }
        }

        /// <summary>
        /// OnUpdate assigns it on every record, so a record with 0 clears all bits set before.
        /// Notification fires only when the whole word changes, e.g. from 0x3 to 0x1.
        /// </summary>
        public virtual uint MagazineFlags
        {
            get => _magazineFlags;
            set
            {
                if (_magazineFlags != value)
                {
                    _magazineFlags = value;
                    OnPropertyChanged(nameof(MagazineFlags));
                }
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Empty hook for subclasses; the concrete SiCDMUMagazineViewModel calls it from its
        /// constructor, before any update has filled the fields.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Set properties based on received data.
        /// </summary>
        protected override void OnUpdate(SiSDMUMagazine updateInfo)
        {
            // A null or ignore-template name leaves the current one in place, so a record that
            // only carries other fields does not blank the name; e.g. Name "A" stays "A" when
            // m_sName is null. ColorHEXRGB, ImageID, MagazineID and MachineName use the same test.
            if (updateInfo.m_sName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sName))
            {
                Name = updateInfo.m_sName;
            }

            if (updateInfo.m_sColorHEXRGB != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sColorHEXRGB))
            {
                ColorHEXRGB = updateInfo.m_sColorHEXRGB;
            }

            // The lists have no skip test: a record with a null list clears that position, and a
            // record that reuses the list instance already stored raises no notification.
            BurListPosition1 = updateInfo.aBurListPosition1;
            BurListPosition2 = updateInfo.aBurListPosition2;
            BurListPosition3 = updateInfo.aBurListPosition3;
            BurListPosition4 = updateInfo.aBurListPosition4;
            BurListPosition5 = updateInfo.aBurListPosition5;
            BurListPosition6 = updateInfo.aBurListPosition6;
            ListOfInsertedBurs = updateInfo.aListOfInsertedBurs;

            if (updateInfo.m_sImageID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sImageID))
            {
                ImageID = updateInfo.m_sImageID;
            }

            if (updateInfo.m_sMagazineID != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMagazineID))
            {
                MagazineID = updateInfo.m_sMagazineID;
            }

            // Null means the record does not carry the flag; only a present value is copied.
            if (updateInfo.m_TsEditMode != null)
            {
                TsEditMode = updateInfo.m_TsEditMode.Value;
            }

            Material = updateInfo.m_eMaterial;

            if (updateInfo.m_sMachineName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sMachineName))
            {
                MachineName = updateInfo.m_sMachineName;
            }

            MagazineFlags = updateInfo.m_uiMagazineFlags;

            // Called last, once every property already holds the record's values.
            base.OnUpdate(updateInfo);
        }

        #endregion


        #region Fields

        /// <summary>
        /// Backing fields keep their defaults (null, false, 0) until the first update sets them.
        /// </summary>
        private string _name;
        private string _colorHEXRGB;
        private List<SiSNewMillAvailableBur> _burListPosition1;
        private List<SiSNewMillAvailableBur> _burListPosition2;
        private List<SiSNewMillAvailableBur> _burListPosition3;
        private List<SiSNewMillAvailableBur> _burListPosition4;
        private List<SiSNewMillAvailableBur> _burListPosition5;
        private List<SiSNewMillAvailableBur> _burListPosition6;
        private List<SiSNewMillAvailableBur> _listOfInsertedBurs;
        private string _imageID;
        private string _magazineID;
        private bool _tsEditMode;
        private SiEMaterialClassMPGroupColor _material;
        private string _machineName;
        private uint _magazineFlags;

        #endregion
    }
}
