using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIPortalUserContextData : SiSPortalItemInfoBase
    {
    }
}
