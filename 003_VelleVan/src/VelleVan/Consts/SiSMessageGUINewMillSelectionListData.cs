/*
 * Fills one mill selection list named by its key and list type: title, status message, a nullable
 * flag for allowing changes, the id of a restoration element, and separate lists of bur sets, used
 * burs, block holders, list buttons and device services. Each kind of content has its own List
 * field, left null unless filled.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Selection list of the mill: bur sets, used burs, block holders.
    /// </summary>
    [Serializable]
    public class SiSMessageGUINewMillSelectionListData : SiSItemInfoBase
    {
        public SiCNewMillSelectionListKey selectionListKey;
        public SiENewMillSelectionListType eSelectionListType;
        public string sTitle;
        public string sStatusMessage;
        public bool? m_TsModifyAllowed;
        public List<SiSNewMillSelectBurSets> aSelectBurSetsList;
        public List<SiSNewMillUsedBur> aUsedBursList;
        public List<SiSBlockHolderInfo> aBlockHolderInfo;
        public List<SiSNewMillSelectionListButton> aSelectionListButtons;
        public List<SiSConfigDeviceServiceInfo> aDeviceServiceList;
        public string sRestorationElementID;
    }
}
