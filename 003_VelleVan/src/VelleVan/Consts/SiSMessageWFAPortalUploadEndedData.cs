using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// End of an upload to the portal.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalUploadEndedData : SiSPortalItemInfoBase
    {
        public SiEPortalUploadEndedEvent m_ePortalUploadEndedEvent;
        public string m_sErrorMessage;
    }
}
