using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Saves the case, or with m_bActiveOnly only its active job.
    /// </summary>
    [Serializable]
    public class SiSMessageWorkflowActionSaveData : SiSItemInfoBase
    {
        public bool m_bActiveOnly;
    }
}
