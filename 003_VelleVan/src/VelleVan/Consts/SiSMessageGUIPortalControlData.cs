using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIPortalControlData : SiSPortalItemInfoBase
    {
    }
}
