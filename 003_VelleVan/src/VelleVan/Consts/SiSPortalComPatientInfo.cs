/*
 * Patient details of a portal order; the fields match SiSPatient's by name, most with an added s,
 * plus m_sUniqueID.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComPatientInfo
    {
        public string m_DentistUUID;
        public string m_sDateOfBirth;
        public string m_sDentist;
        public string m_sExtId;
        public string m_sFirstName;
        public string m_sLastName;
        public string m_sPictureGUID;
        public string m_sUniqueID;
    }
}
