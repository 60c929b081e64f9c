using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIPortalCommonContextData : SiSPortalItemInfoBase
    {
    }
}
