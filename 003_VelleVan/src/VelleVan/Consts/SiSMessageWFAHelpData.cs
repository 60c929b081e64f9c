using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Function of the help menu that the user chose.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAHelpData : SiSItemInfoBase
    {
        public SiSMessageWFAHelpData(SiEHelpMenuFunction helpMenuFunction)
        {
            m_eHelpMenuFunction = helpMenuFunction;
        }

        public SiEHelpMenuFunction m_eHelpMenuFunction;
    }
}
