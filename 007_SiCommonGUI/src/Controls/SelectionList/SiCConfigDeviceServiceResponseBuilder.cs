/*
 * Fills the response's device service info from the chosen item's DeviceType property and reports
 * whether it did so. Null arguments or a missing property give false and leave the response
 * unchanged.
 */
using VelleVan.Consts;
using System;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCConfigDeviceServiceResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region Implementation of ISelectionListItemAutoModelResponseBuilder

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }
            object itemSource = item.GetProperty("DeviceType");

            if (itemSource != null)
            {
                // Parsing the ToString text accepts a stored SiEDeviceType, its member name, or a
                // numeric string such as "2". Text naming no member makes Enum.Parse throw
                // ArgumentException.
                response.m_DeviceServiceInfo = new SiSConfigDeviceServiceInfo // set device type here
                {
                    m_eDeviceType =
                        (SiEDeviceType)
                            Enum.Parse(typeof(SiEDeviceType), itemSource.ToString())
                };

                return true;
            }
            return false;
        }
        #endregion Implementation of ISelectionListItemAutoModelResponseBuilder
    }
}
