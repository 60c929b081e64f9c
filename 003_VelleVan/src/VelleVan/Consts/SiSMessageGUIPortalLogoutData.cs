using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Logs out of the portal.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIPortalLogoutData : SiSPortalItemInfoBase
    {
    }
}
