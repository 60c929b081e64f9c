/*
 * Describes one case entry for a list: its name and name error text, ids and jaw GUIDs, time
 * stamps kept as strings, product and tab, media details and its restorations. m_eLoadPermission
 * starts at -1 through its initializer. The other fields declared here start at their type
 * defaults: null, zero or false.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCaseInfo : SiSListItemInfoBase
    {
        public string m_sCasename;
        public string m_sCasenameError;
        public string m_sCaseID;
        public string m_sArchiveCaseGuid;
        public string m_sGUID_UpperJaw;
        public string m_sGUID_LowerJaw;
        public string m_sTime;
        public string m_sModifiedAt;
        public bool m_bPayed;
        public SiETabName m_eTab;
        public SiEProductType m_eProductType;
        public string m_sProductName;
        public string m_ProductVersion;
        public int m_AcquireDevice;
        public string m_CreationDate;
        public SiECaseInfoType m_eCaseInfoType;
        public string m_sVideoLength;
        public string m_sVideoSize;
        public string m_sPictureSize;
        public string m_sMediaResolution;
        public string m_sMediaType;
        public string m_sToolTip;
        /// <summary>
        /// -1 means "not sent": the view keeps its permission.
        /// </summary>
        public SiECaseLoadPermission m_eLoadPermission = (SiECaseLoadPermission)(-1);
        /// <summary>
        /// One SiSCaseRestorationInfo per restoration of the case, each carrying material, device
        /// and elements.
        /// </summary>
        public List<SiSCaseRestorationInfo> m_aRestorationList;
        public SiEExtendedLicense m_eExtendedLicense;
        public bool? m_bAutoEdit;
        public bool? m_tsHasAdditionalInfo;
        public bool? m_tsIsLocked;
        public bool? m_tsIsUnlocking;
        public bool? m_tsIsUnseen;
    }
}
