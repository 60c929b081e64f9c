using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Text of the patient search.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPatientSearchData : SiSItemInfoBase
    {
        public string m_sSearchText;
    }
}
