/*
 * Names an action on an item of a given kind, found by GUID, with a device group type as an int.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSStorageServerItemInfo
    {
        public SiEItemAction m_eItemAction;
        public SiEItemKind m_eItemKind;
        public int m_iDeviceGroupTypeEnum;
        public string m_sGUID;
    }
}
