using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIPortalCaseInfoData : SiSPortalItemInfoBase
    {
    }
}
