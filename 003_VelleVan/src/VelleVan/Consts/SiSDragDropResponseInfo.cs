using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// The core's answer to dragged files: the effect to show.
    /// </summary>
    [Serializable]
    public class SiSDragDropResponseInfo : SiSListItemInfoBase
    {
        public SiEDragDropEffect m_eDragDropEffect;
    }
}
