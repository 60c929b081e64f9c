using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Asks the core to create a restoration of eType from aElements, or from a click on a tooth.
    /// </summary>
    [Serializable]
    public class SRestorationCreateData : SiSItemInfoBase
    {
        public List<SRestorationElementInfo> aElements;
        public SiEMouseClick m_eMouseClick;
        public uint m_uiToothNumber;
        public EInterfaceRestorationType eType;
        public uint uiSerialNumber;
    }
}
