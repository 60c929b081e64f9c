/*
 * A serializable item holds an acquisition device's kind, status and description, plus three bool?
 * flags that may stay null.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSAcqDeviceInfo : SiSItemInfoBase
    {
        public bool? tsShowInDockBar;
        public string m_sDescription;
        public EGUIAcquireDevice eAcqDevice;
        public bool? tsIsStarted;
        public EGUIAcquireDeviceStatus eAcqDeviceStatus;
        public bool? tsIsLocked;
    }
}
