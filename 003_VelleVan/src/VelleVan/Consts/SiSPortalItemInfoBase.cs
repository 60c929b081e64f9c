using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Base of the portal data; sPortalClientId names the portal client the data belongs to.
    /// </summary>
    [Serializable]
    public class SiSPortalItemInfoBase
    {
        public SiEMessageAction eMsgAction;
        public string sPortalClientId;
    }
}
