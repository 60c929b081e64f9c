/*
 * Response builders for block, block color, block company, config device, guide type, config
 * option and plugin list items. Each rejects a null item or response and reads named properties
 * with GetProperty. On success it writes a new info object or a value into one response field and
 * returns true. Optional strings fall back to empty or keep the info's defaults, while IDs and
 * flags are unboxed directly and throw when present with the wrong type or, where unchecked,
 * missing. Enum-typed properties are rebuilt with Enum.Parse from their text, so either an enum
 * value or its name is accepted.
 */
using System;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.BackgroundExtensions;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCBlockResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            // All properties are fetched up front, but only ID decides success. Attrs is unboxed
            // without a check, so once ID is present it must also be a boxed int.
            object lID = item.GetProperty("ID");
            object lAttrs = item.GetProperty("Attrs");
            object lBlockCompanyName = item.GetProperty("BlockCompanyName");
            object lBlockMaterialName = item.GetProperty("BlockMaterialName");
            object lName = item.GetProperty("Name");
            object lTsShowCheckbox = item.GetProperty("TsShowCheckbox");
            object lTsIsChecked = null;

            if (lID != null)
            {
                SiSBlockInfo lInfo = new SiSBlockInfo();
                lInfo.nID = (int)lID;
                lInfo.nAttrs = (int)lAttrs;
                // Null names become string.Empty, so these three fields never carry null strings.
                lInfo.sBlockCompanyName = lBlockCompanyName != null ? lBlockCompanyName.ToString() : string.Empty;
                lInfo.sBlockMaterialName = lBlockMaterialName != null ? lBlockMaterialName.ToString() : string.Empty;
                lInfo.sName = lName != null ? lName.ToString() : string.Empty;
                // Casting to bool? keeps a missing TsShowCheckbox as null instead of throwing,
                // which a plain bool cast would do.
                lInfo.tsShowCheckbox = (bool?)lTsShowCheckbox;
                // The checked state starts unset.
                lInfo.m_tsIsChecked = (bool?)lTsIsChecked;

                response.m_BlockInfo = lInfo;
                return true;
            }

            return false;
        }

        #endregion
    }

    internal class SiCBlockColorResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            object lBlockColorID = item.GetProperty("BlockColorID");

            if (lBlockColorID != null)
            {
                // BlockColorID must be a boxed uint; a missing one returns false and leaves
                // m_uiBlockColorID untouched.
                response.m_uiBlockColorID = (uint)lBlockColorID;
                return true;
            }

            return false;
        }

        #endregion
    }

    internal class SiCBlockCompanyResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            object lID = item.GetProperty("UiID");
            object lName = item.GetProperty("Name");
            object lImgID = item.GetProperty("ImageID");
            object lTsShowCheckbox = item.GetProperty("TsShowCheckbox");
            object lTsIsChecked = null;

            if (lID != null)
            {
                SiSBlockCompanyInfo lInfo = new SiSBlockCompanyInfo();
                lInfo.m_uiID = (uint)lID;
                // Name is not null-checked, so a present UiID with a missing Name throws here.
                lInfo.m_Name = lName.ToString();
                if (lImgID != null)
                {
                    // ImageID is optional; without it the info keeps its default image ID.
                    lInfo.m_ImageID = lImgID.ToString();
                }
                lInfo.m_tsShowCheckbox = (bool?)lTsShowCheckbox;
                // TsIsChecked is never read from the item, so the checked state is always sent as
                // null.
                lInfo.m_tsIsChecked = (bool?)lTsIsChecked;


                response.m_BlockCompanyInfo = lInfo;

                return true;
            }

            return false;
        }

        #endregion
    }

    internal class SiCConfigDeviceResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            object lSerialNo = item.GetProperty("DeviceSerialNo");
            object lDeviceType = item.GetProperty("DeviceType");

            if (lSerialNo != null)
            {
                // The serial is written first, so if the DeviceType parse throws, the response
                // already holds the new serial.
                response.m_uiDeviceSerialNo = (uint)lSerialNo;
                // Enum.Parse works on the text. A boxed SiEDeviceType prints its member name and
                // parses back to the same value, numeric text also parses, and text naming no
                // member throws ArgumentException.
                response.m_eConfigDeviceType = (SiEDeviceType)Enum.Parse(typeof(SiEDeviceType), lDeviceType.ToString());
                return true;
            }

            return false;
        }

        #endregion
    }

    internal class SiCCerecGuideTypeResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            object lGuideType = item.GetProperty("CerecGuideType");

            if (lGuideType != null)
            {
                // Same text round trip as the device type: the property may hold the enum value
                // itself or its member name.
                response.m_CerecGuideTypeInfo = new SiSCerecGuideTypeInfo { m_eCerecGuideType = (SiECerecGuideType)Enum.Parse(typeof(SiECerecGuideType), lGuideType.ToString())};
                return true;
            }

            return false;
        }

        #endregion
    }

    internal class SiCConfigOptionResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item,
                                         ref VelleVan.Consts.SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            object lOption = item.GetProperty("Option");
            // These three bools are unboxed before Option is checked, so they must be present as
            // boxed bools even when the method ends up returning false.
            bool lValueAdditional = (bool)item.GetProperty("AdditionalBoolValue");
            bool lIsDetailView = (bool)item.GetProperty("IsDetailView");
            bool lValue = (bool)item.GetProperty("BoolValue");
            object lCustomData = item.GetProperty("CustomData");
            object lCustomData2 = item.GetProperty("CustomData2");
            object lDefaultPath = item.GetProperty("DefaultPath");

            if (lOption != null)
            {
                response.m_ConfigOptionInfo = new SiSConfigOptionInfo();
                // Option is parsed by name from its text. Text naming no SiEConfigOptions member
                // throws ArgumentException after m_ConfigOptionInfo has already been replaced with
                // the new info.
                response.m_ConfigOptionInfo.m_eOption = (SiEConfigOptions)Enum.Parse(typeof(SiEConfigOptions), lOption.ToString());
                response.m_ConfigOptionInfo.m_additionalBoolValue = lValueAdditional;
                response.m_ConfigOptionInfo.m_bIsDetailView = lIsDetailView;
                response.m_ConfigOptionInfo.m_boolValue = lValue;
                // The three optional strings are copied only when present; otherwise the new
                // info's defaults stay.
                if (lCustomData != null)
                {
                    response.m_ConfigOptionInfo.m_sCustomData = lCustomData.ToString();
                }
                if (lCustomData2 != null)
                {
                    response.m_ConfigOptionInfo.m_sCustomData2 = lCustomData2.ToString();
                }
                if (lDefaultPath != null)
                {
                    response.m_ConfigOptionInfo.m_sDefaultPath = lDefaultPath.ToString();
                }

                return true;
            }

            return false;
        }

        #endregion
    }

    internal class SiCConfigPluginResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            response.m_ConfigPluginInfo = new SiSConfigPluginInfo();
            // A reference cast: a missing PluginName stores null, a non-string value throws, and
            // the method returns true whether or not a name was found.
            response.m_ConfigPluginInfo.m_sPluginName = (string)item.GetProperty("PluginName");
            return true;
        }

        #endregion
    }
}
