/*
 * Server status on the shared item base: a status kind with a description and a details text.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSServerStatusInfo : SiSItemInfoBase
    {
        public SiEServerStatusType m_eServerStatusType;
        public string m_sDescription;
        public string m_sDetails;
    }
}
