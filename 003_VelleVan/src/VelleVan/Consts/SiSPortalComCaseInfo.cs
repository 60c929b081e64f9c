/*
 * Case ID and order number, held by SiSPortalComOrder as m_infoCase.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComCaseInfo
    {
        public string m_sCaseID;
        public string m_sOrdernumber;
    }
}
