using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// The notification bubble m_sId was closed: by a button (m_sClickedButtonId), or by its header button.
    /// </summary>
    [Serializable]
    public class SiSMessageWFANotificationBubbleData : SiSItemInfoBase
    {
        public SiSMessageWFANotificationBubbleData(string id)
        {
            m_sId = id;
        }

        public string m_sId;
        public List<SiSControlDefinition> m_aControls;
        public string m_sClickedButtonId;
        public bool m_bIsClosedViaHeaderButton;
    }
}
