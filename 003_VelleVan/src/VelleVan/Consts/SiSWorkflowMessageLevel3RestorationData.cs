/*
 * Serializable payload: one restoration workflow element and whether its window is enabled.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSWorkflowMessageLevel3RestorationData
    {
        public bool bEnableWindow;
        public EWorkflowMessageMapLevel3Restoration eElement;
    }
}
