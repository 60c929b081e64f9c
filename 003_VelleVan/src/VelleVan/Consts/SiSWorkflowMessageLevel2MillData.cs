/*
 * Serializable payload: one mill workflow element and whether its window is enabled.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSWorkflowMessageLevel2MillData
    {
        public bool bEnableWindow;
        public EWorkflowMessageMapLevel2Mill eElement;
    }
}
