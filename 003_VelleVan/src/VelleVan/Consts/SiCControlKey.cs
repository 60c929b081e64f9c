using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Key of a control (a mill part, by the serial number of its mill).
    /// </summary>
    [Serializable]
    public class SiCControlKey : SiCGuiElementKey<SiEControlTarget, SiEControlTargetKind>
    {
    }
}
