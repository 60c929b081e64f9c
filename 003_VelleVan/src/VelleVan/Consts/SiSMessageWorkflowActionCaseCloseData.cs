using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Closes the case, or with m_bActiveJobOnly only its active job.
    /// </summary>
    [Serializable]
    public class SiSMessageWorkflowActionCaseCloseData : SiSItemInfoBase
    {
        public bool m_bActiveJobOnly;
    }
}
