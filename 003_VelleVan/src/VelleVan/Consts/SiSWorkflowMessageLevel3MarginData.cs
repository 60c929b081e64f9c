/*
 * Serializable payload: one margin workflow element and whether its window is enabled.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSWorkflowMessageLevel3MarginData
    {
        public bool bEnableWindow;
        public EWorkflowMessageMapLevel3Margin eElement;
    }
}
