using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIPortalLogoutData : SiSPortalItemInfoBase
    {
    }
}
