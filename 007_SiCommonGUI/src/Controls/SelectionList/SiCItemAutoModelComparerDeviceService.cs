/*
 * Decides whether a selection list item matches a device service info by comparing the item's
 * DeviceType property with the info's m_eDeviceType. Null arguments, another info type, or a
 * missing property give false.
 */
using VelleVan.Consts;
using System;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCItemAutoModelComparerDeviceService : SiISelectionListItemAutoModelComparer
    {
        #region ISelectionListItemAutoModelComparer implementation

        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            SiSConfigDeviceServiceInfo configDeviceServiceInfo = y as SiSConfigDeviceServiceInfo;

            if (configDeviceServiceInfo != null)
            {
                object itemId = x.GetProperty("DeviceType");
                // Equals on an enum needs the boxed property to be a SiEDeviceType with the same
                // value. Its name as a string or a plain int never matches.
                return itemId != null && configDeviceServiceInfo.m_eDeviceType.Equals(itemId);
            }
            return false;
        }
        #endregion ISelectionListItemAutoModelComparer implementation
    }
}
