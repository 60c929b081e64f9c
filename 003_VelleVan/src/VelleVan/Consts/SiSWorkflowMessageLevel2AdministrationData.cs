/*
 * Serializable payload: an administration workflow element, its window's enabled and visible
 * flags, and a path string.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSWorkflowMessageLevel2AdministrationData
    {
        public bool bEnableWindow;
        public bool bIsVisible;
        public EWorkflowMessageMapLevel2Administration eElement;
        public string sPath;
    }
}
