/*
 * List entry for a recent file: a description and an identification string on the shared list item
 * base.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSRecentFileInfo : SiSListItemInfoBase
    {
        public string m_sDescription;
        public string m_sIdentifikation;
    }
}
