/*
 * Interface lock data: id, mode and flags of the lock, a cursor delay time and a thread id, with
 * no base class.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSLockInterfaceData
    {
        public int cursorDelayTime;
        public ELockInterfaceFlags eFlags;
        public ELockInterfaceID eID;
        public ELockInterfaceMode eMode;
        public uint uiThreadID;
    }
}
