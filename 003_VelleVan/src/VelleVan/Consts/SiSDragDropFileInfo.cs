using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Files that the user dragged onto a target of the GUI.
    /// </summary>
    [Serializable]
    public class SiSDragDropFileInfo : SiSItemInfoBase
    {
        public SiEDragDropAction m_eDragDropAction;
        public SiEDragDropTarget m_eDragDropTarget;
        public List<string> m_sFileList;
    }
}
