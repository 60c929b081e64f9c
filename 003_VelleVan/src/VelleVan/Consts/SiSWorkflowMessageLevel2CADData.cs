/*
 * Serializable payload: one CAD workflow element and whether its window is enabled.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSWorkflowMessageLevel2CADData
    {
        public bool bEnableWindow;
        public EWorkflowMessageMapCAD eElement;
    }
}
