/*
 * A text together with the unsigned id of its list; SiSMessageBoxData keeps its list entries as
 * this type.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSListTextData : SiSItemInfoBase
    {
        public string sTextData;
        public uint uiListId;
    }
}
