/*
 * A serializable user-management record of string fields plus an action code; m_eActionType
 * defaults to eAT_Ignore, the zero value, on a new instance.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSUsersManagementInfo : SiSItemInfoBase
    {
        public string m_sGuid;
        public SiEActionType m_eActionType;

        public string m_sHubIP;
        public string m_sRefreshToken;

        public string m_sAccessToken;
        public string m_sTokenExpiration;
        public string m_sSecret;

        public string m_sScope;
    }
}
