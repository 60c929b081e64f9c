/*
 * Wraps one vat record from the CAM server wrapper for binding, adding material details that are
 * looked up once when the object is built. Most properties read straight through to fields of the
 * wrapped record and fall back to an empty string, zero, null, NaN or a fixed vat type when no
 * record is held. The cartridge properties also fall back when the record has no cartridge.
 * Setters write straight into the wrapped record, and only Name, IsEnabled and
 * IsOnlyMainButtonDisabled go through SetField. Derived properties combine vat and cartridge
 * values into warning flags and display strings.
 */
using VelleVan.Errors;
using SiCommonGUI.Manager;
using SiCommonGUI.View;
using FenraNo;
using FenraNo.Error;
using SiCAMManagedApiBlankDB;
using SiManagedCAMServerWrapper;
using System;
using System.Windows.Controls;

namespace SiCommonGUI.ViewModel.Data
{
    public class SiCCAMCartridgeCombinationInfoViewModel : SiCNotificationBase
    {
        #region Fields
        private bool _isEnabled;
        bool _isOnlyMainButtonDisabled;

        /// <summary>
        /// Static, so a single database wrapper is created with the type and shared by every
        /// instance of this view model; each constructor call uses it for one material lookup.
        /// </summary>
        private static SiCAMBlankDataBaseWrapper _blankDB = new SiCAMBlankDataBaseWrapper();

        /// <summary>
        /// The wrapped record. It is null only when the constructor got null or the setter cleared
        /// it, and each getter that reads one of its fields checks it first.
        /// </summary>
        private SManagedVatData _vatCartridgeCombinationInfo;
        /// <summary>
        /// The material fields are filled once by the constructor from the lookup and are not
        /// refreshed when MaterialID is later changed.
        /// </summary>
        private string _sMaterialName;
        private uint _uiMaterialClassGroupColorRGB;
        private string _sManufacturer;
        private uint _uiManufacturerID;
        #endregion

        #region Constructor
        /// <summary>
        /// With a null record nothing is assigned, so IsEnabled stays false and the material
        /// properties keep their defaults of null strings and zero numbers.
        /// </summary>
        public SiCCAMCartridgeCombinationInfoViewModel(SManagedVatData vatData) : base()
        {
            if (vatData != null)
            {
                _vatCartridgeCombinationInfo = vatData;
                _isEnabled = true;

                // Looks up the material by the record's material ID. The last two out values are
                // received but not stored.
                _blankDB.GetMaterialDescription(vatData.m_uiMaterialID, out string sMaterialName, out uint uiMaterialClassGroupColorRGB, out uint uiManufacturerID, out string sManufacturer, out bool nonInterfaceColor, out bool coloringMaterial);

                // Assigned through the plain setters, which only store the value and do not call
                // SetField.
                MaterialName = sMaterialName;
                MaterialClassGroupColorRGB = uiMaterialClassGroupColorRGB;
                ManufacturerID = uiManufacturerID;

                Manufacturer = sManufacturer;

            }
        }
        #endregion

        #region Properties
        public SManagedVatData CartridgeCombinationInfo
        {
            get
            {
                return _vatCartridgeCombinationInfo;
            }
            set { _vatCartridgeCombinationInfo = value; }
        }

        //Vat  ----------------------------------------------------
        public string VatGUID
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_sVatGUID;
                }
                return string.Empty;
            }
            // Like the other record setters, this writes into the wrapped record without a null
            // check, so a record must be set first.
            set { _vatCartridgeCombinationInfo.m_sVatGUID = value; }
        }

        public string ModifiedBy
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_sModifiedBy;
                }
                return string.Empty;
            }
            set { _vatCartridgeCombinationInfo.m_sModifiedBy = value; }
        }

        /// <summary>
        /// Typed ValueType so it can hold either the record's boxed value or null. Null is returned
        /// when no record is held.
        /// </summary>
        public ValueType ModifiedAt
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_ModifiedAt;
                }
                return null;
            }
            set { _vatCartridgeCombinationInfo.m_ModifiedAt = value; }
        }

        public string CreatedBy
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_sCreatedBy;
                }
                return string.Empty;
            }
            set { _vatCartridgeCombinationInfo.m_sCreatedBy = value; }
        }

        public ValueType CreatedAt
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_CreatedAt;
                }
                return null;
            }
            set { _vatCartridgeCombinationInfo.m_CreatedAt = value; }
        }

        public string MachineSerialNumber
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_sMaschineSerialNumber;
                }
                return string.Empty;
            }
            set { _vatCartridgeCombinationInfo.m_sMaschineSerialNumber = value; }
        }

        public SManagedCartridgeData Cartridge
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_Cartridge;
                }
                return null;
            }
            set { _vatCartridgeCombinationInfo.m_Cartridge = value; }
        }

        /// <summary>
        /// NaN rather than zero marks a missing record. IsVatLifeTimeMark and FoilFitnessString
        /// therefore handle it differently from a real fitness value.
        /// </summary>
        public float FoilFitness
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_fFoilFitness;
                }
                return float.NaN;
            }
            set { _vatCartridgeCombinationInfo.m_fFoilFitness = value; }
        }

        public string FoilFitnessString
        {
            // Scales the fraction to a percentage using the current culture's default formatting,
            // so 0.5 gives "50%". With no record, NaN times 100 stays NaN and the text is the
            // culture's NaN symbol followed by "%".
            get { return (this.FoilFitness * 100).ToString() + "%"; }
        }

        public float VatFillLevel
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_fFillLevel;
                }
                return 0;
            }
            set { _vatCartridgeCombinationInfo.m_fFillLevel = value; }
        }

        public uint MaterialID
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_uiMaterialID;
                }
                return 0;
            }
            set { _vatCartridgeCombinationInfo.m_uiMaterialID = value; }
        }

        public SiEVatType VatType
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_eType;
                }
                // This vat type is returned when no record is held, so a record-less instance
                // reports the same type as a real record of that type.
                return SiEVatType.SiE_VatTypeVatPro;
            }
            set { _vatCartridgeCombinationInfo.m_eType = value; }
        }

        public string Name
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_sName;
                }
                return string.Empty;
            }
            set
            {
                // SetField takes a ref straight to the record's m_sName field, so it needs a
                // record to exist. This is the only record setter here that goes through SetField.
                SetField(ref _vatCartridgeCombinationInfo.m_sName, value, "Name");
            }
        }
        public uint Version
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null)
                {
                    return _vatCartridgeCombinationInfo.m_uiVersion;
                }
                return 0;
            }
            set { _vatCartridgeCombinationInfo.m_uiVersion = value; }
        }

        //Cartridge -----------------------------------------
        public string CartridgeGUID
        {
            get
            {
                // Cartridge values need both the record and its cartridge. If either is null, the
                // fallback is returned.
                if (_vatCartridgeCombinationInfo != null && _vatCartridgeCombinationInfo.m_Cartridge != null)
                {
                    return _vatCartridgeCombinationInfo.m_Cartridge.m_sCartridgeGUID;
                }
                return string.Empty;
            }
            // The setter dereferences both the record and its cartridge, so both must be set
            // before assigning.
            set { _vatCartridgeCombinationInfo.m_Cartridge.m_sCartridgeGUID = value; }
        }

        public float CartFillLevel
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null && _vatCartridgeCombinationInfo.m_Cartridge != null)
                {
                    return _vatCartridgeCombinationInfo.m_Cartridge.m_fFillLevel;
                }
                return 0;
            }
            set { _vatCartridgeCombinationInfo.m_Cartridge.m_fFillLevel = value; }
        }

        public string Lot
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null && _vatCartridgeCombinationInfo.m_Cartridge != null)
                {
                    return _vatCartridgeCombinationInfo.m_Cartridge.m_sLot;
                }
                return string.Empty;
            }
            set { _vatCartridgeCombinationInfo.m_Cartridge.m_sLot = value; }
        }

        public ValueType FirstUseDate
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null && _vatCartridgeCombinationInfo.m_Cartridge != null)
                {
                    return _vatCartridgeCombinationInfo.m_Cartridge.m_FirstUseDate;
                }
                return null;
            }
            set { _vatCartridgeCombinationInfo.m_Cartridge.m_FirstUseDate = value; }
        }

        public ValueType ExpirationDate
        {
            get
            {
                if (_vatCartridgeCombinationInfo != null && _vatCartridgeCombinationInfo.m_Cartridge != null)
                {
                    return _vatCartridgeCombinationInfo.m_Cartridge.m_ExpirationDate;
                }
                return null;
            }
            set { _vatCartridgeCombinationInfo.m_Cartridge.m_ExpirationDate = value; }
        }
        #endregion

        #region NonGenereatedProperties
        public bool IsEnabled
        {
            get
            {
                return this._isEnabled;
            }
            set
            {
                // IsEnabled starts true only when the constructor received a record.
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

        /// <summary>
        /// True when the vat and cartridge fill levels together are below 0.2. For example, 0.1 +
        /// 0.05 = 0.15 gives true. A missing record or cartridge counts as 0, so an instance
        /// without a record always reports true.
        /// </summary>
        public Boolean IsResinLevelMark
        {
            get
            {
                if (VatFillLevel + CartFillLevel < 0.2)
                {
                    return true;
                }
                return false;
            }
        }

        public Boolean IsVatLifeTimeMark
        {
            get
            {
                // Only a boxed DateTime counts as a date. Null, from a missing record or
                // cartridge, goes to the fitness-only branch below.
                if (ExpirationDate is DateTime)
                {
                    // With a date, the result is true when foil fitness is zero or below.
                    // Otherwise it is true once the date, converted to UTC, is past. A
                    // NaN fitness fails "<= 0" and so reaches the date comparison.
                    if (!(FoilFitness <= 0))
                    {
                        // ToUniversalTime treats a DateTime of Unspecified kind as local time
                        // before comparing it with UtcNow.
                        return ((DateTime)ExpirationDate).ToUniversalTime() < DateTime.UtcNow;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // Without a date, fitness alone decides. The NaN fallback for a missing record
                    // fails the comparison, so that case gives false.
                    return FoilFitness <= 0;
                }
            }
        }

        public string FillLevelString 
        {
            // Adds the vat and cartridge fill levels and appends "ml" using default formatting;
            // for example, 12 and 30 give "42ml". A missing vat or cartridge contributes 0.
            get { return (VatFillLevel + CartFillLevel).ToString() + "ml"; }
        }

        /// <summary>
        /// Starts false and is never set within this class. Changes made from outside go through
        /// SetField.
        /// </summary>
        public bool IsOnlyMainButtonDisabled
        {
            get
            {
                return this._isOnlyMainButtonDisabled;
            }
            set
            {
                SetField(ref _isOnlyMainButtonDisabled, value, "IsOnlyMainButtonDisabled"); 
            }
        }
        #endregion
    }
}
