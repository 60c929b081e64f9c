/*
 * Tooth selector entry on the shared list item base, spanning teeth from m_nStartTooth to
 * m_nStopTooth, with restoration type and design mode and their combined value, a message mode, a
 * selection mode and group, layers with the current one, bridge and element IDs, and material
 * data.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSToothSelectorItemInfo : SiSListItemInfoBase
    {
        public bool? m_bIsContextMenuEnabled;
        public EInterfaceRestorationDesignMode m_eDesignMode;
        public SiEToothSelectorMessageMode m_eMessageMode;
        public EInterfaceRestorationType m_eRestorationType;
        public SiERestorationTypeDesignModeCombination m_eRestorationTypeDesignModeCombination;
        public SiEToothSelectorElementSelectionMode m_eSelectionMode;
        public bool? m_HasLayerWithRestoration;
        public int m_iCurrentLayer;
        public int m_iSelectionGroupID;
        public List<SiSLayerInfo> m_layers;
        public int m_nStartTooth;
        public int m_nStopTooth;
        public string m_sBridgeID;
        public string m_sManufacturer;
        public string m_sMaterialName;
        public string m_sMaterialType;
        public string m_sRestorationElementID;
    }
}
