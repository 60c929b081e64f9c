/*
 * Answer from a mill selection list: the list key, the button pressed, two bur sets and two bur
 * IDs, plus a magazine object and a service item that stay null unless set.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSNewMillSelectionListResponse
    {
        public SiSDMUMagazine aDMUMagazine;
        public SiSConfigDeviceServiceInfo aServiceItem;
        public SiENewMillBurSet eBurSet1;
        public SiENewMillBurSet eBurSet2;
        public SiENewMillSelectionListButtonType eButtonType;
        public int iBurID1;
        public int iBurID2;
        public SiCNewMillSelectionListKey selectionListKey;
    }
}
