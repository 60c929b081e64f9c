using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Acquisition area that the user chose.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIAcqFieldControlData : SiSItemInfoBase
    {
        public ECAIAreaType m_eAreaType;
    }
}
