using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIInstrumentsChangeData : SiSItemInfoBase
    {
    }
}
