using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Base of the data that the core and the GUI exchange. A null flag means "not sent": the
    /// receiver keeps its current state.
    /// </summary>
    [Serializable]
    public class SiSItemInfoBase
    {
        public SiEMessageAction eMsgAction;
        public bool? isEnabled;
        public bool? isSelected;
        public bool? isVisible;
        public bool m_bHighlight;
    }
}
