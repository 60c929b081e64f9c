/*
 * Milled state of a job group: a state enum, the job name and a uint time stamp.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSStackJobMilledState
    {
        public SiEElementMilledState m_eElementMilledState;
        public string m_strJobName;
        public uint m_uiTimeStamp;
    }
}
