/*
 * Builders for device and camera configuration list items, each copying named properties of a
 * selected item into one field of the selection-list response. All share one shape: return false
 * if the item or response is null, otherwise read properties with GetProperty, cast them to the
 * expected types and write them into a newly created info object. The config builders return true
 * whenever both arguments are non-null, or throw on a bad cast. The device builders return false
 * when SerialNumber is missing. Casts to bool or uint need the property to hold a boxed value of
 * exactly that type.
 */
using System.Collections.Generic;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCConfigBlueCamResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref VelleVan.Consts.SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            // None of these three is checked for null: DeleteAutomatically and RegisterWithAll
            // must be boxed bools and Description must be non-null. Otherwise the casts and
            // ToString below throw after m_ConfigBlueCamInfo has already been replaced with the
            // new, empty info.
            object lDeleteAutomatically = item.GetProperty("DeleteAutomatically");
            object lRegisterWithAll = item.GetProperty("RegisterWithAll");
            object lDescription = item.GetProperty("Description");

            response.m_ConfigBlueCamInfo = new SiSConfigBlueCamInfo();
            response.m_ConfigBlueCamInfo.m_deleteAutomatically = (bool)lDeleteAutomatically;
            response.m_ConfigBlueCamInfo.m_registerWithAll = (bool)lRegisterWithAll;
            response.m_ConfigBlueCamInfo.m_sDescription = lDescription.ToString();

            return true;
        }

        #endregion
    }

    internal class SiCConfigCCTCamResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref VelleVan.Consts.SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }
            // The info is created before the properties are read, so if either bool unboxing below
            // throws, the response already holds this new, empty info.
            response.m_ConfigCCTCamInfo = new SiSConfigCCTCamInfo();
            bool lPlaySound = (bool)item.GetProperty("PlaySound");
            // The as-cast turns a missing or non-string Description into null, which leaves the
            // info's own default description in place.
            string lDescription = item.GetProperty("Description") as string;
            bool lTsAcquisitionHints = (bool)item.GetProperty("TsAcquisitionHints");

            if (lDescription != null)
            {
                response.m_ConfigCCTCamInfo.m_sDescription = lDescription;
            }

            response.m_ConfigCCTCamInfo.m_bPlaySound = lPlaySound;
            response.m_ConfigCCTCamInfo.m_tsAcquisitionHints = lTsAcquisitionHints;

            return true;
        }

        #endregion
    }

    internal class SiCConfigInEos2ResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref VelleVan.Consts.SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            // No item properties are needed; a non-null item always yields an empty info and true.
            response.m_ConfigInEos2Info = new SiSConfigInEos2Info();

            return true;
        }

        #endregion
    }

    internal class SiCConfigInEos2MResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref VelleVan.Consts.SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            // Same as the InEos2 builder: an empty InEos2M info is the whole result.
            response.m_ConfigInEos2MInfo = new SiSConfigInEos2MInfo();

            return true;
        }

        #endregion
    }

    internal class SiCConfigInEosBlueResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref VelleVan.Consts.SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }
            
            response.m_ConfigInEosBlueInfo = new SiSConfigInEosBlueInfo();
            // These reference casts pass null through but throw for a list of another element
            // type, for example a List<int> where a List<uint> is expected.
            List<uint> lBaudrates = (List<uint>)item.GetProperty("ABaudrateList");
            List<string> lComPorts = (List<string>)item.GetProperty("ACOMPortList");
            object lDescription = item.GetProperty("Description");
            // UBaudrate is unboxed without a check, so it must be present as a boxed uint or the
            // build throws.
            uint lBaudrate = (uint)item.GetProperty("UBaudrate");

            response.m_ConfigInEosBlueInfo = new SiSConfigInEosBlueInfo();

            // Null lists or a null description leave the info's defaults as they are instead of
            // overwriting them with null.
            if (lBaudrates != null)
            {
                response.m_ConfigInEosBlueInfo.m_aBaudrateList = lBaudrates;
            }
            if (lComPorts != null)
            {
                response.m_ConfigInEosBlueInfo.m_aCOMPortList = lComPorts;
            }
            if (lDescription != null)
            {
                response.m_ConfigInEosBlueInfo.m_sDescription = lDescription.ToString();
            }
            response.m_ConfigInEosBlueInfo.m_uBaudrate = lBaudrate;
            
            return true;
        }

        #endregion
    }

    internal class SiCDeviceMCLResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref VelleVan.Consts.SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            object lSerialNumber = item.GetProperty("SerialNumber");

            if (lSerialNumber != null)
            {
                SiSDeviceConfigurationMCL lConfig = new SiSDeviceConfigurationMCL();

                // A non-string SerialNumber passes the null check but becomes null through the
                // as-cast, and the method still returns true.
                lConfig.m_sSerialNumber = lSerialNumber as string;

                response.m_DeviceConfigurationMCL = lConfig;
                return true;
            }

            return false;
        }

        #endregion
    }

    internal class SiCDeviceMCXLResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref VelleVan.Consts.SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            object lSerialNumber = item.GetProperty("SerialNumber");

            if (lSerialNumber != null)
            {
                // Same flow as the MCL builder, filling the MCXL configuration field instead.
                SiSDeviceConfigurationMCXL lConfig = new SiSDeviceConfigurationMCXL();

                lConfig.m_sSerialNumber = lSerialNumber as string;

                response.m_DeviceConfigurationMCXL = lConfig;
                return true;
            }

            return false;
        }

        #endregion
    }

    internal class SiCDeviceResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref VelleVan.Consts.SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            object lSerialNumber = item.GetProperty("SerialNumber");

            if (lSerialNumber != null)
            {
                // The same SerialNumber property is read here as a boxed uint, while the MCL and
                // MCXL builders read it as a string; a string value would make this unboxing
                // throw.
                response.m_uiMillDeviceSerialNo = (uint)lSerialNumber;
                return true;
            }

            return false;
        }

        #endregion
    }
}
