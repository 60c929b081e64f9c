using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Shortcut of an action that the user pressed, with its activation mode.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAShortcutActionData : SiSItemInfoBase
    {
        public SiEShortcutAction m_eAction;
        public SiEActivationMode m_eCurrentActivationMode;
    }
}
