using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIShortcutActionData : SiSItemInfoBase
    {
    }
}
