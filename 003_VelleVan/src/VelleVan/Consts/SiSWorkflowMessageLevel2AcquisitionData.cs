/*
 * Serializable payload: one acquisition workflow element and whether its window is enabled.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSWorkflowMessageLevel2AcquisitionData
    {
        public bool bEnableWindow;
        public EWorkflowMessageMapLevel2Acquisition eElement;
    }
}
