using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Registers or unregisters the shortcut of an action.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIShortcutActionData : SiSItemInfoBase
    {
        public SiEShortcutAction m_eAction;
        public SiERegisterMode m_eMode;
    }
}
