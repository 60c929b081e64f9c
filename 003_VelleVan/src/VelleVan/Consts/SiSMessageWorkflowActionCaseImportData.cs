using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// File of the case to import; none: the user picks it.
    /// </summary>
    [Serializable]
    public class SiSMessageWorkflowActionCaseImportData : SiSItemInfoBase
    {
        public string m_sFileName;
    }
}
