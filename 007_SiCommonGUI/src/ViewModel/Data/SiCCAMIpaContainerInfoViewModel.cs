/*
 * Wraps one wash tank record for binding, adding material details that are looked up once when the
 * object is built. Record properties read and write the wrapped record's fields directly without a
 * null check, so they need a record, and a null constructor argument leaves none. Name and
 * IpaContainerName are held only in this view model and are never written to the record. Derived
 * properties turn record values into display strings and a low-fitness flag.
 */
using VelleVan.Errors;
using VelleVan.OpertionParams;
using SiCommonGUI.Manager;
using FenraNo;
using FenraNo.Error;
using SiCAMManagedApiBlankDB;
using SiManagedCAMServerWrapper;
using System;
using System.Windows.Controls;

namespace SiCommonGUI.ViewModel.Data
{
    public class SiCCAMIpaContainerInfoViewModel : SiCNotificationBase
    {
        #region Fields
        private bool _isEnabled;
        bool _isOnlyMainButtonDisabled;

        /// <summary>
        /// Static wrapper shared by all instances and used once in each constructor call for the
        /// material lookup.
        /// </summary>
        private static SiCAMBlankDataBaseWrapper _blankDB = new SiCAMBlankDataBaseWrapper();

        private SManagedWashTankData _ipaContainerInfo;
        private string _sMaterialName;
        private uint _uiMaterialClassGroupColorRGB;
        private string _sManufacturer;
        private uint _uiManufacturerID;
        /// <summary>
        /// These are kept apart from the record. The constructor sets this one to an empty string
        /// and the Name field to "DefaultName".
        /// </summary>
        private string _ipaContainerName;
        private string _sName;
        #endregion

        #region Constructor
        /// <summary>
        /// A null argument leaves every field at its default: no record, IsEnabled false and a null
        /// Name. In that case the record properties must not be used.
        /// </summary>
        public SiCCAMIpaContainerInfoViewModel(SManagedWashTankData washTankData) : base()
        {
            if (washTankData != null)
            {
                _ipaContainerInfo = washTankData;
                _isEnabled = true;
                _sName = "DefaultName";
                _ipaContainerName = "";

                // Performs the same material lookup as the vat view model: the material ID goes in
                // and descriptive values come out, with the last two out values not stored.
                _blankDB.GetMaterialDescription(washTankData.m_uiMaterialID, out string sMaterialName, out uint uiMaterialClassGroupColorRGB, out uint uiManufacturerID, out string sManufacturer, out bool nonInterfaceColor, out bool coloringMaterial);

                MaterialName = sMaterialName;
                MaterialClassGroupColorRGB = uiMaterialClassGroupColorRGB;
                ManufacturerID = uiManufacturerID;
                Manufacturer = sManufacturer;
            }
        }
        #endregion

        #region Properties
        public SManagedWashTankData IpaContainerInfo
        {
            get
            {
                return _ipaContainerInfo;
            }
            set { _ipaContainerInfo = value; }
        }

        public string WashTankGUID
        {
            get
            {
                // Reads the record without a null check, as do all the record properties below.
                return _ipaContainerInfo.m_sWashTankGUID;
            }
            set { _ipaContainerInfo.m_sWashTankGUID = value; }
        }

        public string Name
        {
            get
            {
                return _sName;
            }
            set
            {
                // Goes through SetField on the local field only, so changing the name never
                // touches the record.
                SetField(ref _sName, value, "Name");
            }
        }

        public SiEWashTankType WashTankType
        {
            get
            {
                return _ipaContainerInfo.m_eType;
            }
            set { _ipaContainerInfo.m_eType = value; }
        }

        public SiEWashTankPosition WashTankPosition
        {
            get
            {
                return _ipaContainerInfo.m_ePosition;
            }
            set { _ipaContainerInfo.m_ePosition = value; }
        }

        public uint MaterialID
        {
            get
            {
                return _ipaContainerInfo.m_uiMaterialID;
            }
            set { _ipaContainerInfo.m_uiMaterialID = value; }
        }

        public float FillLevel
        {
            get
            {
                return _ipaContainerInfo.m_fFillLevel;
            }
            set { _ipaContainerInfo.m_fFillLevel = value; }
        }
        public string FillLevelString
        {
            // Uses default formatting with "ml" appended; for example, 250 gives "250ml".
            get { return this.FillLevel.ToString() + "ml"; }
        }

        public float Fitness
        {
            get
            {
                return _ipaContainerInfo.m_fFitness;
            }
            set { _ipaContainerInfo.m_fFitness = value; }
        }
        public string FitnessString
        {
            // Converts the fraction to a percentage using default formatting, so 0.5 gives "50%".
            get { return (this.Fitness*100).ToString() + "%"; }
        }

        public ValueType DateOfLastIpaChange
        {
            get
            {
                return _ipaContainerInfo.m_DateOfLastIpaChange;
            }
            set { _ipaContainerInfo.m_DateOfLastIpaChange = value; }
        }

        public string MachineSerialNumber
        {
            get { return _ipaContainerInfo.m_sMaschineSerialNumber; }
            set { _ipaContainerInfo.m_sMaschineSerialNumber = value;}
        }
        public ValueType CreatedAt
        {
            get { return _ipaContainerInfo.m_CreatedAt; }
            set { _ipaContainerInfo.m_CreatedAt = value; }
        }
        public string CreatedBy
        {
            get { return _ipaContainerInfo.m_sCreatedBy; }
            set { _ipaContainerInfo.m_sCreatedBy = value; }
        }
        public ValueType ModifiedAt
        {
            get { return _ipaContainerInfo.m_ModifiedAt; }
            set { _ipaContainerInfo.m_ModifiedAt = value; }
        }
        public string ModifiedBy
        {
            get { return _ipaContainerInfo.m_sModifiedBy; }
            set { _ipaContainerInfo.m_sModifiedBy = value; }
        }
        #endregion

        #region NonGenereatedProperties
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                SetField(ref _isEnabled, value, "IsEnabled");
            }
        }
        public string MaterialName
        {
            get
            {
                return _sMaterialName;
            }
            set
            {
                _sMaterialName = value;
            }
        }
        public uint MaterialClassGroupColorRGB
        {
            get
            {
                return _uiMaterialClassGroupColorRGB;
            }
            set
            {
                _uiMaterialClassGroupColorRGB = value;
            }
        }

        public string Manufacturer
        {
            get
            {
                return _sManufacturer;
            }
            set
            {
                _sManufacturer = value;
            }
        }
        public uint ManufacturerID
        {
            get
            {
                return _uiManufacturerID;
            }
            set
            {
                _uiManufacturerID = value;
            }
        }

        public string IpaContainerName
        {
            get
            {
                return _ipaContainerName;
            }
            set
            {
                _ipaContainerName = value;
            }
        }

        public Boolean IsFluidFitnessAndLevelMark
        {
            get
            {
                // Uses only the record's fitness, read straight from the field. A fitness of 0.15
                // gives true, 0.2 or above gives false, and NaN also gives false.
                if (this.IpaContainerInfo.m_fFitness < 0.2)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Returns the WashTankPosition converted in a string that can be displayed in GUI.
        /// </summary>
        public String WashTankPositionString 
        {
            get {
                string WashTankPositionStr = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_WashTankTray", "");
                // Left maps to " 1" and every other position maps to " 2", appended after the
                // translated label.
                WashTankPositionStr += (WashTankPosition == SiEWashTankPosition.SiE_WashTankPositionLeft) ? " 1" : " 2";

                return WashTankPositionStr;
            }
        }

        public bool IsOnlyMainButtonDisabled
        {
            get
            {
                return this._isOnlyMainButtonDisabled;
            }
            set
            {
                // Starts false because the constructor leaves it unset. Changes go through
                // SetField.
                SetField(ref _isOnlyMainButtonDisabled, value, "IsOnlyMainButtonDisabled");
            }
        }
        #endregion
    }
}
