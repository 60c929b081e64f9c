/*
 * A serializable job record holds a blank ID, X, Y and Z blow factors with their barcode string,
 * and restoration GUIDs.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCAMJobAutomationInfo
    {
        public uint m_uiBlankID;
        public float m_fBlowFactorX;
        public float m_fBlowFactorY;
        public float m_fBlowFactorZ;
        public string m_sBlowFactorBarcode;
        public List<string> m_sRestorationGUIDList;
    }
}
