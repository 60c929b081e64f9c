/*
 * Describes one configuration option, with a detail view flag, a disabled text and an extended
 * info value. Its generic slots, three bool? values, three custom strings and two uint values,
 * have no fixed meaning in the type itself, so each reader gives them one. Database settings
 * follow: the patient database choice, enable and check flags, server and database lists and
 * default paths.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigOptionInfo : SiSListItemInfoBase
    {
        public SiEConfigOptions m_eOption;
        public bool m_bIsDetailView;
        public bool? m_boolValue;
        public bool? m_additionalBoolValue;
        public bool? m_thirdBoolValue;
        public string m_sCustomData;
        public string m_sCustomData2;
        public string m_sCustomData3;
        public SiEDisabledConfigText m_eDisabledConfigText;
        public bool m_bIsAttachedToSelection;
        public uint m_uiCustomInt;
        public uint m_uiCustomInt2;
        public SiEExtendedConfigInfo m_eExtendedInfo;
        public bool m_bBlankDbVisible;
        public SiEDatabaseSelection m_ePatientDatabaseSelection;
        public bool? m_tsIsEvvovikServerEnabled;
        public bool? m_tsIsSidexisDBEnabled;
        public bool? m_tsIsAlternativeDBChecked;
        public bool? m_tsIsAlternativeDBEnabled;
        public List<SiSConfigServerInfo> m_ServerList;
        public List<SiSConfigServerInfo> m_DatabaseList;
        public string m_sDefaultPathPatientDB;
        public string m_sDefaultPathBlankDB;
        public string m_sDefaultPathToolDB;
        public string m_sDefaultPath;
    }
}
