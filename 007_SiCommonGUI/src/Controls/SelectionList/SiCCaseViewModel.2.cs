using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo.Collection;
using FenraNo.SelectionList;
using System;
using System.Collections;
using System.Windows.Data;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// One case row in the selection list. Values come from SiSCaseInfo updates, and the ignore
    /// marker or a null flag leaves the earlier value in place, so a partial update keeps data from
    /// earlier ones.
    /// </summary>
    public class SiCCaseViewModel : SiCViewModelBase
    {

        #region member

        private string _casename;
        private string _casenameError = String.Empty;

        private bool _hasError = false;
        private bool _isAutoEdit;

        private string _caseID;
        private string _guid_LowerJaw;
        private string _guid_UpperJaw;
        private string _scanDate;
        private string _videoLength;
        private string _videoSize;
        private string _pictureSize;
        private string _mediaResolution;
        private string _mediaType;
        private SiECaseInfoType _caseInfoType;

        private SiCObservableCollection<SiCRestorationDetailsViewModel> _restorationDetailsCollection;
        private ListCollectionView _restorationDet;

        private bool _isLocked = false;
        private bool _isUnlocking = false;
        private bool _hasAdditionalInfo = false;
        private bool _isUnseen = false;
        private string _toolTip;
        private SiEExtendedLicense _extendedLicense;

        private bool _showExport;

        #endregion

        #region properties

        public string Casename 
        {
            get { return _casename; }
            set
            {
                UpdateStringProperty("Casename", (string newValue) => { this._casename = newValue; }, value);
            }
        }

        public string CasenameError {
            get { return _casenameError; }
            private set
            {
                UpdateStringProperty("CasenameError", (string newValue) => { this._casenameError = newValue; }, value);
            }
        }

        public bool HasError {
            get { return _hasError; }
            private set
            {
                UpdateBoolProperty("HasError", (bool newValue) => { this._hasError = newValue; }, value);
            }
        }

        public bool IsAutoEdit
        {
            get { return _isAutoEdit; }
            set
            {
                UpdateBoolProperty("IsAutoEdit", (bool newValue) => { this._isAutoEdit = newValue; }, value);
            }
        }

        #region Info 

        public string CaseID {
            get { return _caseID; }
            private set
            {
                UpdateStringProperty("CaseID", (string newValue) => { this._caseID = newValue; }, value);
            }
        }

        public string GUID_LowerJaw {
            get { return _guid_LowerJaw; }
            private set
            {
                UpdateStringProperty("GUID_LowerJaw", (string newValue) => { this._guid_LowerJaw = newValue; }, value);
            }
        }

        public string GUID_UpperJaw {
            get { return _guid_UpperJaw; }
            private set
            {
                UpdateStringProperty("GUID_UpperJaw", (string newValue) => { this._guid_UpperJaw = newValue; }, value);
            }
        }

        public string ScanDate {
            get { return _scanDate; }
            set
            {
                UpdateStringProperty("ScanDate", (string newValue) => { this._scanDate = newValue; }, value);
            }
        }

        public string VideoLength {
            get { return _videoLength; }
            set
            {
                UpdateStringProperty("VideoLength", (string newValue) => { this._videoLength = newValue; }, value);
            }
        }

        public string VideoSize {
            get { return _videoSize; }
            set
            {
                UpdateStringProperty("VideoSize", (string newValue) => { this._videoSize = newValue; }, value);
            }
        }

        public string PictureSize {
            get { return _pictureSize; }
            set
            {
                UpdateStringProperty("PictureSize", (string newValue) => { this._pictureSize = newValue; }, value);
            }
        }

        public string MediaResolution {
            get { return _mediaResolution; }
            set
            {
                UpdateStringProperty("MediaResolution", (string newValue) => { this._mediaResolution = newValue; }, value);
            }
        }

        public string MediaType {
            get { return _mediaType; }
            set
            {
                UpdateStringProperty("MediaType", (string newValue) => { this._mediaType = newValue; }, value);
            }
        }

        public SiECaseInfoType CaseInfoType {
            get { return _caseInfoType; }
        }

        #endregion Info

        public ListCollectionView RestorationDetails
        {
            get { return _restorationDet; }
        }

        public bool IsLocked {
            get { return _isLocked; }
            set
            {
                UpdateBoolProperty("IsLocked", (bool newValue) => { this._isLocked = newValue; }, value);
            }
        }
        public bool IsUnlocking {
            get { return _isUnlocking; }
            set
            {
                UpdateBoolProperty("IsUnlocking", (bool newValue) => { this._isUnlocking = newValue; }, value);
            }
        }
        public bool HasAdditionalInfo {
            get { return _hasAdditionalInfo; }
            set
            {
                UpdateBoolProperty("HasAdditionalInfo", (bool newValue) => { this._hasAdditionalInfo = newValue; }, value);
            }
        }

        public bool IsUnseen {
            get { return _isUnseen; }
            set
            {
                UpdateBoolProperty("IsUnseen", (bool newValue) => { this._isUnseen = newValue; }, value);
            }
        }

        public string ToolTip {
            get { return _toolTip; }
            set
            {
                UpdateStringProperty("ToolTip", (string newValue) => { this._toolTip = newValue; }, value);
            }
        }

        public SiEExtendedLicense ExtendedLicense
        {
            get { return _extendedLicense; }
        }

        public bool ShowExport {
            get { return _showExport; }
            set
            {
                UpdateBoolProperty("ShowExport", (bool newValue) => { this._showExport = newValue; }, value);
            }
        }


        #endregion

        /// <summary>
        /// Restoration rows are grouped by CurrentLayer. Live grouping lets a row change group when
        /// its CurrentLayer changes after it was added. Cases sort by Casename, using an
        /// alphanumeric comparator.
        /// </summary>
        public SiCCaseViewModel()
            : base()
        {
            _restorationDetailsCollection = new SiCObservableCollection<SiCRestorationDetailsViewModel>();
            _restorationDet = new ListCollectionView(_restorationDetailsCollection)
            {
                GroupDescriptions = { new PropertyGroupDescription("CurrentLayer") }
            };
            _restorationDet.IsLiveGrouping = true;
            _defaultComparer = new SiCAlphanumComparatorFast();
            _defaultComparer.PropertyName = "Casename";
        }

        /// <summary>
        /// MemberwiseClone copies references, so the copy shares the restoration collection and its
        /// view with the original. Restoration changes made through either one show in both.
        /// </summary>
        public SiCCaseViewModel ShallowCopy()
        {
            return (SiCCaseViewModel)this.MemberwiseClone();
        }

        /// <summary>
        /// Internal entry point to the protected Update.
        /// </summary>
        internal void DataUpdate(object info)
        {
            this.Update(info);
        }

        /// <summary>
        /// Merges restoration elements into existing rows keyed by tooth text and layer. Rows are
        /// never removed here, so a restoration missing from a later update keeps its row.
        /// </summary>
        private void UpdateRestorationList(IList restorationList)
        {
            foreach (SiSCaseRestorationInfo caseRestorationInfo in restorationList)
            {
                foreach (SiSRestorationElement restorationElement in caseRestorationInfo.m_aRestorationElementList)
                {
                    SiCRestorationDetailsViewModel item = null;
                    foreach (SiCRestorationDetailsViewModel model in _restorationDetailsCollection)
                    {

                        // Rows match on the displayed tooth text, not the raw number. Whole-jaw
                        // elements (tooth 0) on the same jaw and layer therefore share one row.
                        if (GetToothText(restorationElement.m_uiToothNumber, restorationElement.m_eJaw) == model.ToothNumber &&
                            restorationElement.m_iCurrentLayer == model.CurrentLayer)
                        {
                            item = model;
                            break;
                        }
                    }

                    if (item == null)
                    {
                        item = new SiCRestorationDetailsViewModel();
                        _restorationDetailsCollection.Add(item);
                    }

                    // Outside CerecMC, a TopThickness element never sets the type, so it cannot
                    // overwrite the type taken from the other layer. Undefined values leave the
                    // existing texts unchanged.
                    if (SiCApplicationInformationManager.Instance.Product != EProduct.CerecMC)
                    {
                        if (restorationElement.m_eType != EInterfaceRestorationType._Undefined && restorationElement.m_eDesignMode != EInterfaceRestorationDesignMode.TopThickness)
                        {
                            item.RestorationType = restorationElement.m_eType;
                            item.Type = GetTypeText(restorationElement.m_eType);
                        }

                        if (restorationElement.m_eDesignMode != EInterfaceRestorationDesignMode._Undefined)
                        {
                            item.DesignMode = GetDesignModeText(restorationElement.m_eDesignMode, item.RestorationType);
                        }
                    }
                    else
                    {
                        // For CerecMC the helper returns both texts, and the type is overwritten
                        // on every element.
                        var result = SiCAdminDesignModeAndRestorationTypeHelper.ConvertRestorationTypeAndDesignMode(restorationElement.m_eType, restorationElement.m_eDesignMode);
                        item.RestorationType = restorationElement.m_eType;
                        item.Type = result.Item1;
                        if (restorationElement.m_eDesignMode != EInterfaceRestorationDesignMode._Undefined)
                        {
                            item.DesignMode = result.Item2;
                        }
                    }

                    item.ToothBurStatus = this.GetImageSource(restorationElement.m_eToothBurStatus);

                    item.ToothNumber = this.GetToothText(restorationElement.m_uiToothNumber, restorationElement.m_eJaw);

                    // The first material name seen goes to Material and never to BottomMaterial or
                    // TopMaterial. A layer name is recorded only when Material is already set.
                    // Once both layers are known, Material becomes "bottom/top", e.g. "A" and "B"
                    // give "A/B".
                    if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(caseRestorationInfo.m_sMaterialName))
                    {
                        if (String.IsNullOrEmpty(item.Material))
                        {
                            item.Material = caseRestorationInfo.m_sMaterialName;
                        }
                        else
                        {
                            if (restorationElement.m_eDesignMode.Equals(EInterfaceRestorationDesignMode.BottomThickness))
                            {
                                item.BottomMaterial = caseRestorationInfo.m_sMaterialName;
                            }
                            else if (restorationElement.m_eDesignMode.Equals(EInterfaceRestorationDesignMode.TopThickness))
                            {
                                item.TopMaterial = caseRestorationInfo.m_sMaterialName;
                            }

                            if (!String.IsNullOrEmpty(item.BottomMaterial) && !String.IsNullOrEmpty(item.TopMaterial))
                            {
                                item.Material = String.Format("{0}{1}{2}", item.BottomMaterial, "/", item.TopMaterial);
                            }
                        }
                    }

                    // When both layer materials are known, the multilayer text replaces the design
                    // mode set above.
                    if (item.IsMultiLayer)
                    {
                        item.DesignMode = this.GetDesignModeText(EInterfaceRestorationDesignMode.MultilayerRestoration);
                    }

                    // -1 for a restoration with a single element. Otherwise it is the
                    // restoration's position in the incoming list, so all teeth of one bridge
                    // share the same value.
                    int bridgeIndex = -1;
                    if (caseRestorationInfo.m_aRestorationElementList.Count > 1)
                    {
                        bridgeIndex = restorationList.IndexOf(caseRestorationInfo);
                    }
                    item.BridgeIndex = bridgeIndex;
                    // CurrentLayer is set last. With live grouping this is what places a new row
                    // in its layer group.
                    item.CurrentLayer = restorationElement.m_iCurrentLayer;
                }
            }
        }

        /// <summary>
        /// The resource key is "IDI_" followed by the enum member name.
        /// </summary>
        private ImageSource GetImageSource(SiEToothBurStatus mode)
        {
            return SiCResourceHelper.FindImageSource(String.Format("IDI_{0}", mode));
        }

        /// <summary>
        /// Tooth number 0 stands for a whole jaw and shows the translated jaw name. It gives empty
        /// text if the jaw is neither upper nor lower. Other numbers are converted to the active
        /// odontogram's numbering.
        /// </summary>
        private string GetToothText(uint uiToothNumber, EInterfaceJaw eJaw)
        {
            String text = String.Empty;
            if (uiToothNumber != 0)
            {
                text = Convert.ToString(SiCOdontogramManager.Instance.GetToothNoForActualOdontogram(uiToothNumber));
            }
            else if (eJaw == EInterfaceJaw.Upper)
            {
                text = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_UpperJaw");
            }
            else if (eJaw == EInterfaceJaw.Lower)
            {
                text = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_LowerJaw");
            }
            return text;
        }

        /// <summary>
        /// Undefined and GingivaLinePoints give empty text.
        /// </summary>
        private string GetDesignModeText(EInterfaceRestorationDesignMode mode, EInterfaceRestorationType restorationType = EInterfaceRestorationType._Undefined)
        {
            String text = String.Empty;
            if (!mode.Equals(EInterfaceRestorationDesignMode._Undefined) && !mode.Equals(EInterfaceRestorationDesignMode.GingivaLinePoints))
            {
                text = SiCToolAidAdminItemInfoAdapterViewModel.GetDesignModeDescription(mode, restorationType);
            }
            return text;
        }

        /// <summary>
        /// The multilayer type gives empty text. Other types are looked up as "IDS_" plus the enum
        /// member name.
        /// </summary>
        private string GetTypeText(EInterfaceRestorationType mode)
        {
            String text = String.Empty;
            if (!mode.Equals(EInterfaceRestorationType.MultilayerRestoration))
            {
                text = FenraNo.Manager.SiCLanguageManager.TranslateString(String.Format("{0}{1}", "IDS_", mode));
            }
            return text;
        }

        /// <summary>
        /// Info of any type other than SiSCaseInfo is ignored. String values equal to the ignore
        /// marker and null flags leave the current values untouched.
        /// </summary>
        protected override void Update(object info)
        {
            VelleVan.Consts.SiSCaseInfo caseInfo = info as VelleVan.Consts.SiSCaseInfo;
            if (caseInfo != null)
            {
                this.CaseID = caseInfo.m_sCaseID;
                this.Casename = caseInfo.m_sCasename;

                if (caseInfo.m_sGUID_LowerJaw != VelleVan.Consts.SiSStringTemplates.GetIgnore())
                {
                    this.GUID_LowerJaw = caseInfo.m_sGUID_LowerJaw;
                }
                if (caseInfo.m_sGUID_UpperJaw != VelleVan.Consts.SiSStringTemplates.GetIgnore())
                {
                    this.GUID_UpperJaw = caseInfo.m_sGUID_UpperJaw;
                }

                this.ScanDate = caseInfo.m_CreationDate;
                this.CasenameError = caseInfo.m_sCasenameError;

                this.VideoLength = caseInfo.m_sVideoLength;
                this.VideoSize = caseInfo.m_sVideoSize;
                this.PictureSize = caseInfo.m_sPictureSize;
                this.MediaResolution = caseInfo.m_sMediaResolution;
                this.MediaType = caseInfo.m_sMediaType;
                if(!SiSStringTemplates.IsIgnore(caseInfo.m_sToolTip))
                {
                    ToolTip = caseInfo.m_sToolTip;
                }
                 

                // CaseInfoType and ExtendedLicense are written to the field without a change
                // notification. _Undefined keeps the previous value.
                if (caseInfo.m_eCaseInfoType != SiECaseInfoType._Undefined)
                {
                    _caseInfoType = caseInfo.m_eCaseInfoType;
                }

                if (caseInfo.m_bAutoEdit != null)
                {
                    this.IsAutoEdit = caseInfo.m_bAutoEdit.Value;
                }

                if (caseInfo.m_tsHasAdditionalInfo != null)
                {
                    this.HasAdditionalInfo = caseInfo.m_tsHasAdditionalInfo.Value;
                }

                if (caseInfo.m_tsIsLocked != null)
                {
                    this.IsLocked = caseInfo.m_tsIsLocked.Value;
                }

                if (caseInfo.m_tsIsUnlocking != null)
                {
                    this.IsUnlocking = caseInfo.m_tsIsUnlocking.Value;
                }
                
                if (caseInfo.m_eExtendedLicense != SiEExtendedLicense._Undefined)
                {
                    _extendedLicense = caseInfo.m_eExtendedLicense;
                }

                if (caseInfo.m_tsIsUnseen != null)
                {
                    this.IsUnseen = caseInfo.m_tsIsUnseen.Value;
                }

                // Computed after CasenameError, so it reflects the stored error text, including
                // text kept from an earlier update.
                this.HasError = this.CasenameError != String.Empty;

                if (caseInfo.isEnabled.HasValue)
                {
                    this.IsEnabled = caseInfo.isEnabled.Value;
                }

                if (caseInfo.isVisible.HasValue)
                {
                    this.IsVisible = caseInfo.isVisible.Value;
                }

                if (caseInfo.isSelected.HasValue)
                {
                    this.IsSelected = caseInfo.isSelected.Value;
                }

                // Always true outside Cerec. In Cerec it is false for cases transferred or shipped
                // from OC. It depends on CaseInfoType, which must be assigned above first.
                ShowExport = !SiCApplicationInformationManager.Instance.IsCerec || (CaseInfoType != SiECaseInfoType.CaseTransferOrderFromOC && CaseInfoType != SiECaseInfoType.CaseShippedFromOC);

                // Restorations are merged last, after the case fields.
                this.UpdateRestorationList(caseInfo.m_aRestorationList);
            }
        }
    }
}
