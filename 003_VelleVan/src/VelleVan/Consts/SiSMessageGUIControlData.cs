using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Shows or hides the control of the key.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIControlData : SiSItemInfoBase
    {
        public SiCControlKey controlKey;
    }
}
