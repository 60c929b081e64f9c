using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Target of a link that the user followed.
    /// </summary>
    [Serializable]
    public class SiSMessageWFARedirectData : SiSItemInfoBase
    {
        public string m_targetString;
    }
}
