/*
 * Serializable payload: one stack-collect workflow element and whether its window is enabled.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSWorkflowMessageLevel2StackCollectData
    {
        public bool bEnableWindow;
        public EWorkflowMessageMapLevel2StackCollect eElement;
    }
}
