/*
 * Reports a device change: an action, a device GUID string and a native notification handle.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDeviceChangeData
    {
        public EDeviceChangeAction eAction;
        public string sDeviceGUID;
        public IntPtr hDevNotify;
    }
}
