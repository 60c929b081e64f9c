using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SWorkflowMessageMapLevel1Data : SiSItemInfoBase
    {
    }
}
