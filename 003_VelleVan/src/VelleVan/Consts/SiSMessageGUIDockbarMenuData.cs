using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Shows or hides the dockbar; null keeps its state.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIDockbarMenuData : SiSItemInfoBase
    {
        public bool? m_tsIsDockbarActive;
    }
}
