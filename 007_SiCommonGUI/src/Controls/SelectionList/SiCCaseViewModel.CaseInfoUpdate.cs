/*
 * Loads a case view model from a case-info record. The internal DataUpdate is the entry point and
 * hands the record to the protected Update override. Update copies the record field by field and
 * skips three kinds of value. It skips string values that carry the ignore marker, nullable flags
 * that are not set, and enum values left at _Undefined. In each of those cases the current value
 * stays in place. Flags that depend on other values are worked out after their inputs are
 * assigned. The restoration list is refreshed last.
 */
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
    public partial class SiCCaseViewModel : SiCViewModelBase
    {

        #region member

        /// <summary>
        /// Backing field for Casename; written only through UpdateStringProperty, so an
        /// ignore-marker value never reaches it.
        /// </summary>
        private string _casename;

        private bool _hasError = false;

        /// <summary>
        /// Backing fields for the lock, unlock, additional-info and unseen state; Update assigns
        /// the matching properties only when the record's nullable flag carries a value.
        /// </summary>
        private bool _isLocked = false;
        private bool _isUnlocking = false;
        private bool _hasAdditionalInfo = false;
        private bool _isUnseen = false;

        /// <summary>
        /// Backing field for ShowExport; Update recomputes it on every call that receives a
        /// case-info record.
        /// </summary>
        private bool _showExport;

        #endregion

        #region properties

        public string Casename 
        {
            get { return _casename; }
            set
            {
                // UpdateStringProperty drops an ignore-marker value, so the old name stays and no
                // change notification is raised.
                UpdateStringProperty("Casename", (string newValue) => { this._casename = newValue; }, value);
            }
        }

        #region Info 

        public string CaseID {
            get { return _caseID; }
            // Private setter: only Update assigns the ID from a record.
            private set
            {
                UpdateStringProperty("CaseID", (string newValue) => { this._caseID = newValue; }, value);
            }
        }

        #endregion Info

        public ListCollectionView RestorationDetails
        {
            get { return _restorationDet; }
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
        /// MemberwiseClone copies fields one for one, so reference-typed members such as the
        /// RestorationDetails view are shared between the copy and the original.
        /// </summary>
        public SiCCaseViewModel ShallowCopy()
        {
            return (SiCCaseViewModel)this.MemberwiseClone();
        }

        internal void DataUpdate(object info)
        {
            this.Update(info);
        }

        /// <summary>
        /// Returns an empty string for MultilayerRestoration; for any other mode it translates the
        /// key "IDS_" plus the enum name, so a mode named X looks up "IDS_X".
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

        protected override void Update(object info)
        {
            // Any info object that is not a SiSCaseInfo, including null, makes the cast yield
            // null, and the whole update is skipped.
            VelleVan.Consts.SiSCaseInfo caseInfo = info as VelleVan.Consts.SiSCaseInfo;
            if (caseInfo != null)
            {
                this.CaseID = caseInfo.m_sCaseID;
                this.Casename = caseInfo.m_sCasename;

                // The jaw GUIDs are compared with the ignore marker here, so an ignored value
                // leaves the current GUID unchanged.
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
                // The tooltip is replaced only when the incoming text is not the ignore marker.
                if(!SiSStringTemplates.IsIgnore(caseInfo.m_sToolTip))
                {
                    ToolTip = caseInfo.m_sToolTip;
                }
                 

                // Assigns the field directly, without a property setter; _Undefined keeps the
                // earlier type.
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

                // Reads CasenameError after it was assigned above, so the error flag follows the
                // new error text; moving this line up would use the previous text.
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

                // Export stays visible on non-Cerec systems. On Cerec it is hidden only for the
                // two OC case types; for example, a Cerec case of type CaseShippedFromOC gets
                // false. It must run after _caseInfoType is updated above.
                ShowExport = !SiCApplicationInformationManager.Instance.IsCerec || (CaseInfoType != SiECaseInfoType.CaseTransferOrderFromOC && CaseInfoType != SiECaseInfoType.CaseShippedFromOC);

                this.UpdateRestorationList(caseInfo.m_aRestorationList);
            }
        }
    }
}
