/*
 * Content of one bubble: header text and header icon key, content text, where the texts come as
 * plain strings or resource keys, and a list of control definitions for what the bubble holds.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Notification bubble with the id m_sId.
    /// </summary>
    [Serializable]
    public class SiSMessageGUINotificationBubbleData : SiSItemInfoBase
    {
        public string m_sId;
        public string m_sHeaderText;
        public string m_sHeaderTextResourceKey;
        public string m_sHeaderIconResourceKey;
        public string m_sContentText;
        public string m_sContentTextResourceKey;
        public List<SiSControlDefinition> m_aControls;
    }
}
