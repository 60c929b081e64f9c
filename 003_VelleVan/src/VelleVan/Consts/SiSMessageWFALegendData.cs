using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// The user's action on the tool bar of a legend: the action and the percentile that was selected.
    /// </summary>
    [Serializable]
    public class SiSMessageWFALegendData : SiSItemInfoBase
    {
        public SiELegendToolBarAction m_eChangedItem;
        public string m_sSelectedItem;
    }
}
