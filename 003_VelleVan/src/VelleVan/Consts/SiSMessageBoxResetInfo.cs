using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Resets the remembered answers of the message boxes with the ids of m_idList.
    /// </summary>
    [Serializable]
    public class SiSMessageBoxResetInfo : SiSItemInfoBase
    {
        public List<string> m_idList;
    }
}
