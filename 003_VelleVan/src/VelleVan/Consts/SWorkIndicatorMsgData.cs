using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// A work indicator (progress of a task) that sID identifies.
    /// </summary>
    [Serializable]
    public class SWorkIndicatorMsgData : SiSItemInfoBase
    {
        public string sID;
        public EWorkIndicatorEvent eEvent;
        public EWorkIndicatorTask eTask;
        public string sDescShort;
        public int iProgress;
    }
}
