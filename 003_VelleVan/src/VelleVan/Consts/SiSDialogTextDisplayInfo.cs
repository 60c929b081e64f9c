/*
 * Text for a dialog with an optional deep link and a disable option, each shown through nullable
 * flags.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDialogTextDisplayInfo
    {
        public string m_sText;
        public string m_sDeeplinkText;
        public string m_sDeeplinkTarget;
        public bool? m_tsIsDisabled;
        public bool? m_tsShowDeeplink;
        public bool? m_tsShowDisable;
    }
}
