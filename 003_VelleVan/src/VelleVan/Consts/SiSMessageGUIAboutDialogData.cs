using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIAboutDialogData : SiSItemInfoBase
    {
    }
}
