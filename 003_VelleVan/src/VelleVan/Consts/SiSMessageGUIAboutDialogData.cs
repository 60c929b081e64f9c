using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Data of the about dialog: the component versions; m_bUpdateOnly only updates the list of components.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIAboutDialogData : SiSItemInfoBase
    {
        public List<SiSComponentVersionInfo> m_aVersionInfoList;
        public bool m_bIsDemoMode;
        public bool m_bUpdateOnly;
    }
}
