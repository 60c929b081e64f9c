using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSWorkflowMessageLevel3MarginData
    {
    }
}
