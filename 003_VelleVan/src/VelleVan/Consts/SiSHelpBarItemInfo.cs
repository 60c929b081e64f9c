/*
 * One help bar entry: the help context it belongs to and the numeric id of its help info.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSHelpBarItemInfo : SiSItemInfoBase
    {
        public SiEHelpContext m_eHelpItemContext;
        public int m_nHelpInfoID;
    }
}
