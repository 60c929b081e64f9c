/*
 * List entry for a portal lab profile, adding only a name to the shared list item base.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalLabProfileInfo : SiSListItemInfoBase
    {
        public string m_Name;
    }
}
