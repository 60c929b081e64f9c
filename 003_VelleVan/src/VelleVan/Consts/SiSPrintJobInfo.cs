using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// The print job of the stack: its GUID and the blank it prints.
    /// </summary>
    [Serializable]
    public class SiSPrintJobInfo : SiSItemInfoBase
    {
        public string m_sPrintJobGUID;
        public uint m_uiBlankID;
    }
}
