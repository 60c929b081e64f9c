using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// A place of a block holder and the blank in it (GUID, name, details, colour).
    /// </summary>
    [Serializable]
    public class SiSBlockHolderUsage
    {
        public SiEMultiBlockAdapterPosition m_ePos;
        public string m_sBlankGUID;
        public string m_sBlankName;
        public string m_sBlankDetails;
        public string m_sBlankColorHEXRGB;
        public string m_sBlankDetails;
    }
}
