using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// One entry of a selection list: its key and the text shown for it.
    /// </summary>
    [Serializable]
    public class SiSKeyValuePair : SiSListItemInfoBase
    {
        public int m_iKey;
        public string m_sValue;
    }
}
