/*
 * One option of a GUI control: int id, description and tooltip settings.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSGUIControlOptionInfo : SiSListItemInfoBase
    {
        public int m_iOptionID;
        public string m_sDescription;
        public string m_sToolTipPath;
        public bool m_bIsToolTipEnabled;
    }
}
