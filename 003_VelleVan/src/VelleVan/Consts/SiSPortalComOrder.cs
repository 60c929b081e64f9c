/*
 * Order for the portal: a new object starts with case, file and patient info created, while the
 * image area and restoration lists start null and need assigning before use.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComOrder : SiSPortalItemInfoBase
    {
        public SiSPortalComCaseInfo m_infoCase = new SiSPortalComCaseInfo();
        public SiSPortalComFileInfo m_infoFile = new SiSPortalComFileInfo();
        public SiSPortalComPatientInfo m_infoPatient = new SiSPortalComPatientInfo();
        public List<string> m_lstImageAreas;
        public List<SiSPortalComRestorationInfo> m_lstRestorations;
        public string m_sFavoriteLabExternalUid;
        public string m_sTempFolder;
    }
}
