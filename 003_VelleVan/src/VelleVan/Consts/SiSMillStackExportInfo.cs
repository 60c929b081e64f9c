/*
 * List item for stack export: the stack items offered, the selected one, and the export kind.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMillStackExportInfo : SiSListItemInfoBase
    {
        public List<string> m_aStackItemsList;
        public SiEStackExport m_eStackExport;
        public string m_sSelectedStackItem;
    }
}
