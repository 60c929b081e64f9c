/*
 * Picks, from the exact runtime type of a selection-list info object, a comparer that decides
 * whether a list item model and an info object describe the same entry. The factory takes the type
 * either from the item's InitType or from the info's GetType, then walks an if/else chain of exact
 * type tests; a type with no branch throws NotImplementedException. Each comparer checks both
 * arguments for null, casts the info with as, reads one named property from the item through
 * GetProperty, and compares it with one key field of the info. It returns false as soon as any of
 * these steps fails. Some comparers read no property and match on the info's type alone.
 */
using System;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    using System;
    using VelleVan.Consts;
    using FenraNo.Controls;

    /// <summary>
    /// Both public overloads feed the private Type-based chain, so an item model and an info object
    /// get the same comparer class whenever they resolve to the same Type.
    /// </summary>
    static class SiCItemAutoModelComparerFactory
    {
        /// <summary>
        /// A null item throws NullReferenceException when InitType is read, before any comparer is
        /// chosen.
        /// </summary>
        public static SiISelectionListItemAutoModelComparer CreateComparer(SiCSelectionListItemAutoModel item)
        {
            return CreateComparer(item.InitType);
        }

        /// <summary>
        /// Dispatches on the runtime type, not the declared one. An info object whose class only
        /// derives from a listed type matches no branch and throws.
        /// </summary>
        public static SiISelectionListItemAutoModelComparer CreateComparer(SiSListItemInfoBase info)
        {
            return CreateComparer(info.GetType());
        }

        /// <summary>
        /// Every test uses ==, so at most one branch can match and the order of the branches does
        /// not change the result. Each call builds a new comparer instance; nothing is cached
        /// between calls.
        /// </summary>
        private static SiISelectionListItemAutoModelComparer CreateComparer(Type type)
        {
            SiISelectionListItemAutoModelComparer result;

            if (type == typeof(SiSPatient))
            {
                result = new SiCItemAutoModelComparerPatient();
            }
            else if (type == typeof(SiSBlockShadeColorInfo))
            {
                result = new SiCItemAutoModelComparerBlockShadeColor();
            }
            else if (type == typeof(SiSScanbodyTypeInfo))
            {
                result = new SiCItemAutoModelComparerScanbodyType();
            }
            else if (type == typeof(SiSConfigPluginInfo))
            {
                result = new SiCItemAutoModelComparerPlugin();
            }
            else if (type == typeof(SiSTiScanInfo))
            {
                result = new SiCItemAutoModelComparerTiScan();
            }
            else if (type == typeof(SiSRestorationElementSelectorInfo))
            {
                result = new SiCItemAutoModelComparerMultiLayer();
            }
            else if (type == typeof(SiSTiBaseInfo))
            {
                result = new SiCItemAutoModelComparerTiBase();
            }
            else if (type == typeof(SiSTiBaseCompanyInfo))
            {
                result = new SiCItemAutoModelComparerTiBaseCompany();
            }
            else if (type == typeof(SiSConfigOptionInfo))
            {
                result = new SiCItemAutoModelComparerConfigOption();
            }
            else if (type == typeof(SiSConfigInfo))
            {
                result = new SiCItemAutoModelComparerConfig();
            }
            else if (type == typeof(SiSParameterGroupItemInfo))
            {
                result = new SiCItemAutoModelComparerParameterGroup();
            }
            else if (type == typeof(SiSModelGenBasePlateInfo))
            {
                result = new SiCItemAutoModelComparerModelGenBase();
            }
            else if (type == typeof(SiSMaterialProcessing))
            {
                result = new SiCItemAutoModelComparerMaterialProcessing();
            }
            else if (type == typeof(SiSMaterial))
            {
                result = new SiCItemAutoModelComparerMaterial();
            }
            else if (type == typeof(SiSBlockCompanyInfo))
            {
                result = new SiCItemAutoModelComparerBlockCompany();
            }
            else if (type == typeof(SiSMaterialClassInfo))
            {
                result = new SiCItemAutoModelComparerMaterialClass();
            }
            else if (type == typeof(SiSShadeColorInfo))
            {
                result = new SiCItemAutoModelComparerShadeColor();
            }
            else if (type == typeof(SiSShadeGroupInfo))
            {
                result = new SiCItemAutoModelComparerShadeGroup();
            }
            else if (type == typeof(SiSShadeGuideInfo))
            {
                result = new SiCItemAutoModelComparerShadeGuide();
            }
            else if (type == typeof(SiSBlockColorInfo))
            {
                result = new SiCItemAutoModelComparerBlockColor();
            }
            else if (type == typeof(SiSMillStackExportInfo))
            {
                result = new SiCItemAutoModelComparerMillStackExport();
            }
            else if (type == typeof(SiSMillModeInfo))
            {
                result = new SiCItemAutoModelComparerMillMode();
            }
            else if (type == typeof(SiSMillOptionsInfo))
            {
                result = new SiCItemAutoModelComparerMillOptions();
            }
            else if (type == typeof(SiSDeviceInfo))
            {
                result = new SiCItemAutoModelComparerDevice();
            }
            else if (type == typeof(SiSConfigDeviceInfo))
            {
                result = new SiCItemAutoModelComparerConfigDevice();
            }
            else if (type == typeof(SiSBlockInfo))
            {
                result = new SiCItemAutoModelComparerBlock();
            }
            else if (type == typeof(SiSDeviceConfigurationMCXL))
            {
                result = new SiCItemAutoModelComparerDeviceMCXL();
            }
            else if (type == typeof(SiSDeviceConfigurationMCL))
            {
                result = new SiCItemAutoModelComparerDeviceMCL();
            }
            else if (type == typeof(SiSAcqAreaInfo))
            {
                result = new SiCItemAutoModelComparerAcqArea();
            }
            else if (type == typeof(SiSThumbnailInfo))
            {
                result = new SiCItemAutoModelComparerThumbnail();
            }
            else if (type == typeof(SiSThumbnailFilterInfo))
            {
                result = new SiCItemAutoModelComparerThumbnailFilter();
            }
            else if (type == typeof(SiSThumbnailOptionsInfo))
            {
                result = new SiCItemAutoModelComparerThumbnailOptions();
            }
            else if (type == typeof(SiSThumbnailSelectInfo))
            {
                result = new SiCItemAutoModelComparerThumbnailSelect();
            }
            else if (type == typeof(SiSThumbnailModifyInfo))
            {
                result = new SiCItemAutoModelComparerThumbnailModify();
            }
            else if (type == typeof(SiSAcqAddAreaInfo))
            {
                result = new SiCItemAutoModelComparerAcqAddArea();
            }
            else if (type == typeof(SiSConfigBlueCamInfo))
            {
                result = new SiCItemAutoModelComparerConfigBlueCam();
            }
            else if (type == typeof(SiSConfigCCTCamInfo))
            {
                result = new SiCItemAutoModelComparerConfigCCTCam();
            }
            else if (type == typeof(SiSConfigInEos2Info))
            {
                result = new SiCItemAutoModelComparerConfigInEos2();
            }
            else if (type == typeof(SiSConfigInEos2MInfo))
            {
                result = new SiCItemAutoModelComparerConfigInEos2M();
            }
            else if (type == typeof(SiSConfigInEosBlueInfo))
            {
                result = new SiCItemAutoModelComparerConfigInEosBlue();
            }
            else if (type == typeof(SiSAddDeviceInfo))
            {
                result = new SiCItemAutoModelComparerAddDevice();
            }
            else if (type == typeof(SiSCerecGuideTypeInfo))
            {
                result = new SiCItemAutoModelComparerCerecGuideType();
            }
            else if (type == typeof(SiSOrthoExportInfo))
            {
                result = new SiCItemAutoModelComparerOrthoExport();
            }
            else if (type == typeof(SiSScanBodyOnePieceInfo))
            {
                result = new SiCItemAutoModelComparerScanBodyOnePiece();
            }
            else if (type == typeof(SiSStackBlockInfo))
            {
                result = new SiCItemAutoModelComparerStackBlockInfo();
            }
            else if (type == typeof(SiSMultiblockAdapterItemInfo))
            {
                result = new SiCItemAutoModelComparerMultiblockAdapterItemInfo();
            }
            else if (type == typeof(SiSConfigDeviceServiceInfo))
            {
                result = new SiCItemAutoModelComparerDeviceService();
            }
            else if (type == typeof(SiSImplantInfo))
            {
                result = new SiCItemAutoModelComparerImplant();
            }
            else if (type == typeof(SiSMultiUnitAbutmentInfo))
            {
                result = new SiCItemAutoModelComparerMultiUnitAbutment();
            }
            else if (type == typeof(SiSAdhesiveCapInfo))
            {
                result = new SiCItemAutoModelComparerAdhesiveCap();
            }
            else if (type == typeof(SiSTiBaseConnectionInfo))
            {
                result = new SiCItemAutoModelComparerTiBaseConnection();
            }
            else if (type == typeof(SiSPickPointInfo))
            {
                result = new SiCItemAutoModelComparerPickPoint();
            }
            else
            {
                // A null Type fails every == test and also ends here, so callers get an exception
                // rather than a null comparer.
                throw new NotImplementedException();
            }

            return result;
        }
    }

    /// <summary>
    /// Matches an item to an area info object by the item's AreaType property against the info's
    /// area type field.
    /// </summary>
    class SiCItemAutoModelComparerAcqArea : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSAcqAreaInfo info = y as SiSAcqAreaInfo;

                if (null != info)
                {
                    object property = x.GetProperty("AreaType");

                    if (null != property)
                    {
                        // Equals on the field takes the boxed property as an object. For enum and
                        // built-in value-type fields the property must box the same type as well
                        // as the same value: a boxed int 2 does not equal an enum member whose
                        // value is 2. Later comparers that call Equals on a field follow the same
                        // rule.
                        result = info.m_eAreaType.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the same AreaType property as the area comparer above, but only against
    /// SiSAcqAddAreaInfo, so one item model can be tested against either info type.
    /// </summary>
    class SiCItemAutoModelComparerAcqAddArea : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSAcqAddAreaInfo info = y as SiSAcqAddAreaInfo;

                if (null != info)
                {
                    object property = x.GetProperty("AreaType");

                    if (null != property)
                    {
                        result = info.m_eAreaType.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Type-only match: any non-null item equals any SiSAddDeviceInfo, because no item property is
    /// read.
    /// </summary>
    class SiCItemAutoModelComparerAddDevice : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSAddDeviceInfo info = y as SiSAddDeviceInfo;

                if (null != info)
                {
                    result = true;
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the item's BagelItemType property against m_eBagelItemType, using the typed
    /// Equals rule described at the area comparer.
    /// </summary>
    class SiCItemAutoModelComparerBagelItem : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSBagelItemInfo info = y as SiSBagelItemInfo;

                if (null != info)
                {
                    object property = x.GetProperty("BagelItemType");

                    if (null != property)
                    {
                        result = info.m_eBagelItemType.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a block by numeric ID.
    /// </summary>
    class SiCItemAutoModelComparerBlock : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSBlockInfo info = y as SiSBlockInfo;

                if (null != info)
                {
                    object property = x.GetProperty("ID");

                    if (null != property)
                    {
                        // The cast unboxes, so the ID property must hold exactly a boxed int. A
                        // boxed long or uint throws InvalidCastException instead of producing
                        // false.
                        result = info.nID.Equals((int)property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by block color ID.
    /// </summary>
    class SiCItemAutoModelComparerBlockColor : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSBlockColorInfo info = y as SiSBlockColorInfo;

                if (null != info)
                {
                    object property = x.GetProperty("BlockColorID");

                    if (null != property)
                    {
                        // Unboxing to uint requires BlockColorID to be a boxed uint. A boxed int
                        // 5, for example, throws InvalidCastException rather than matching an ID
                        // of 5.
                        result = info.m_uiBlockColorID.Equals((uint)property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the item's UiID property against the info's m_uiID.
    /// </summary>
    class SiCItemAutoModelComparerBlockCompany : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSBlockCompanyInfo info = y as SiSBlockCompanyInfo;

                if (null != info)
                {
                    object property = x.GetProperty("UiID");

                    if (null != property)
                    {
                        // The unboxing rule is the same as for block colors: only a boxed uint is
                        // accepted, and any other runtime type throws.
                        result = info.m_uiID.Equals((uint)property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the item's Config property against m_eConfig, using typed Equals.
    /// </summary>
    class SiCItemAutoModelComparerConfig : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSConfigInfo info = y as SiSConfigInfo;

                if (null != info)
                {
                    object property = x.GetProperty("Config");

                    if (null != property)
                    {
                        result = info.m_eConfig.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Type-only match: any non-null item equals any SiSConfigBlueCamInfo.
    /// </summary>
    class SiCItemAutoModelComparerConfigBlueCam : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSConfigBlueCamInfo info = y as SiSConfigBlueCamInfo;

                if (null != info)
                {
                    result = true;
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Type-only match: any non-null item equals any SiSConfigCCTCamInfo.
    /// </summary>
    class SiCItemAutoModelComparerConfigCCTCam : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSConfigCCTCamInfo info = y as SiSConfigCCTCamInfo;

                if (null != info)
                {
                    result = true;
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a configured device by serial number.
    /// </summary>
    class SiCItemAutoModelComparerConfigDevice : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSConfigDeviceInfo info = y as SiSConfigDeviceInfo;

                if (null != info)
                {
                    object property = x.GetProperty("DeviceSerialNo");

                    if (null != property)
                    {
                        // The property is unboxed to uint, so DeviceSerialNo must hold a boxed
                        // uint. This differs from the device comparer below, which goes through
                        // text.
                        result = info.m_uiDeviceSerialNo.Equals((uint)property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Type-only match: any non-null item equals any SiSConfigInEos2Info.
    /// </summary>
    class SiCItemAutoModelComparerConfigInEos2 : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSConfigInEos2Info info = y as SiSConfigInEos2Info;

                if (null != info)
                {
                    result = true;
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Type-only match: any non-null item equals any SiSConfigInEos2MInfo.
    /// </summary>
    class SiCItemAutoModelComparerConfigInEos2M : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSConfigInEos2MInfo info = y as SiSConfigInEos2MInfo;

                if (null != info)
                {
                    result = true;
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Type-only match: any non-null item equals any SiSConfigInEosBlueInfo.
    /// </summary>
    class SiCItemAutoModelComparerConfigInEosBlue : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSConfigInEosBlueInfo info = y as SiSConfigInEosBlueInfo;

                if (null != info)
                {
                    result = true;
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the guide type, but compares text rather than values.
    /// </summary>
    class SiCItemAutoModelComparerCerecGuideType : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSCerecGuideTypeInfo info = y as SiSCerecGuideTypeInfo;
                if (null != info)
                {
                    object property = x.GetProperty("CerecGuideType");
                    if (null != property)
                    {
                        // Both sides go through ToString, and String.Compare with true ignores
                        // case. The property may therefore be a string or any object whose text
                        // equals the field's text in another case, for example "abc" against
                        // "ABC".
                        result = (0 == String.Compare(info.m_eCerecGuideType.ToString(), property.ToString(), true));
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the item's Option property against m_eOption, using typed Equals.
    /// </summary>
    class SiCItemAutoModelComparerConfigOption : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSConfigOptionInfo info = y as SiSConfigOptionInfo;

                if (null != info)
                {
                    object property = x.GetProperty("Option");

                    if (null != property)
                    {
                        result = info.m_eOption.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a device by serial number parsed from text.
    /// </summary>
    class SiCItemAutoModelComparerDevice : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSDeviceInfo info = y as SiSDeviceInfo;

                if (null != info)
                {
                    object property = x.GetProperty("SerialNumber");

                    if (null != property)
                    {
                        // Using ToString accepts a boxed number or a string alike. Both a boxed
                        // int 1234 and the string "1234" become 1234 and match a serial number of
                        // 1234.
                        string value = property.ToString();
                        uint intValue;
                        // Text that is negative, fractional, empty or above uint.MaxValue fails
                        // TryParse and leaves the result false without throwing.
                        if (uint.TryParse(value, out intValue))
                        {
                            result = (info.uiSerialNumber == intValue);
                        }
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches an MCL device configuration by serial-number string.
    /// </summary>
    class SiCItemAutoModelComparerDeviceMCL : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSDeviceConfigurationMCL info = y as SiSDeviceConfigurationMCL;

                if (null != info)
                {
                    // as string turns a missing or non-string property into null instead of
                    // throwing.
                    string property = x.GetProperty("SerialNumber") as string;
                    // The comparison ignores case, so "ab12" matches "AB12". String.Compare treats
                    // two nulls as equal, so an info with a null serial number matches an item
                    // without a string SerialNumber, while null against any non-null string does
                    // not match.
                    result = (0 == string.Compare(info.m_sSerialNumber, property, true));
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Uses the same logic as the MCL comparer, including case-insensitive text and
    /// null-equals-null, applied to SiSDeviceConfigurationMCXL.
    /// </summary>
    class SiCItemAutoModelComparerDeviceMCXL : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSDeviceConfigurationMCXL info = y as SiSDeviceConfigurationMCXL;

                if (null != info)
                {
                    string property = x.GetProperty("SerialNumber") as string;
                    result = (0 == string.Compare(info.m_sSerialNumber, property, true));
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a material by ID parsed from the item's MaterialID text.
    /// </summary>
    class SiCItemAutoModelComparerMaterial : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSMaterial info = y as SiSMaterial;

                if (null != info)
                {
                    object property = x.GetProperty("MaterialID");

                    if (null != property)
                    {
                        string value = property.ToString();
                        int intValue;
                        // Parses as int rather than uint. "7" gives 7 and matches a material ID of
                        // 7, while text beyond int range, such as 3000000000, fails to parse and
                        // yields false.
                        if (int.TryParse(value, out intValue))
                        {
                            result = (info.m_uiMaterialID == intValue);
                        }
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a material class by the item's ID text parsed as int.
    /// </summary>
    class SiCItemAutoModelComparerMaterialClass : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSMaterialClassInfo info = y as SiSMaterialClassInfo;

                if (null != info)
                {
                    object property = x.GetProperty("ID");
                    int value;

                    // The null test and the parse share one condition. && short-circuits, so
                    // ToString is never reached on a null property, and unparsable text such as
                    // "x1" gives false.
                    if (null != property && int.TryParse(property.ToString(), out value))
                    {
                        result = (info.m_nID == value);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the item's ProcessingMode property against eProcessingMode, using typed Equals.
    /// </summary>
    class SiCItemAutoModelComparerMaterialProcessing : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSMaterialProcessing info = y as SiSMaterialProcessing;

                if (null != info)
                {
                    object property = x.GetProperty("ProcessingMode");

                    if (null != property)
                    {
                        result = info.eProcessingMode.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the item's MillMode property against eMillMode, using typed Equals.
    /// </summary>
    class SiCItemAutoModelComparerMillMode : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSMillModeInfo info = y as SiSMillModeInfo;

                if (null != info)
                {
                    object property = x.GetProperty("MillMode");

                    if (null != property)
                    {
                        result = info.eMillMode.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the item's MillOptions property against eMillOptions, using typed Equals.
    /// </summary>
    class SiCItemAutoModelComparerMillOptions : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSMillOptionsInfo info = y as SiSMillOptionsInfo;

                if (null != info)
                {
                    object property = x.GetProperty("MillOptions");

                    if (null != property)
                    {
                        result = info.eMillOptions.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the item's StackExport property against m_eStackExport, using typed Equals.
    /// </summary>
    class SiCItemAutoModelComparerMillStackExport : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSMillStackExportInfo info = y as SiSMillStackExportInfo;

                if (null != info)
                {
                    object property = x.GetProperty("StackExport");

                    if (null != property)
                    {
                        result = info.m_eStackExport.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the item's PlateType property against m_ePlateType, using typed Equals.
    /// </summary>
    class SiCItemAutoModelComparerModelGenBase : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSModelGenBasePlateInfo info = y as SiSModelGenBasePlateInfo;

                if (null != info)
                {
                    object property = x.GetProperty("PlateType");

                    if (null != property)
                    {
                        result = info.m_ePlateType.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a restoration element selector by its ID string.
    /// </summary>
    class SiCItemAutoModelComparerMultiLayer : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSRestorationElementSelectorInfo info = y as SiSRestorationElementSelectorInfo;

                if (null != info)
                {
                    // A non-string or missing property becomes null. The case-insensitive compare
                    // then matches only an info whose element ID is also null.
                    string property = x.GetProperty("RestorationElementID") as string;
                    result = (0 == string.Compare(info.m_sRestorationElementID, property, true));
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches by the item's ParameterGroupType property against m_eParameterGroupType, using typed
    /// Equals.
    /// </summary>
    class SiCItemAutoModelComparerParameterGroup : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSParameterGroupItemInfo info = y as SiSParameterGroupItemInfo;

                if (null != info)
                {
                    object property = x.GetProperty("ParameterGroupType");

                    if (null != property)
                    {
                        result = info.m_eParameterGroupType.Equals(property);
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a patient by UUID string.
    /// </summary>
    class SiCItemAutoModelComparerPatient : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSPatient info = y as SiSPatient;

                if (null != info)
                {
                    string property = x.GetProperty("UUID") as string;
                    // Case is ignored, so "ab-1" and "AB-1" match. As with the other string
                    // comparers, a null UUID on both sides also counts as a match.
                    result = (0 == string.Compare(info.m_sUUID, property, true));
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a shade color by the item's ID property, converted to text and parsed as int.
    /// </summary>
    class SiCItemAutoModelComparerShadeColor : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSShadeColorInfo info = y as SiSShadeColorInfo;

                if (null != info)
                {
                    object property = x.GetProperty("ID");

                    if (null != property)
                    {
                        int value;
                        // Parsing accepts a boxed number or numeric text, so a boxed int 3 and the
                        // string "3" both match an m_nID of 3. Unparsable text gives false.
                        if (int.TryParse(property.ToString(), out value))
                        {
                            result = (info.m_nID == value);
                        }
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a shade group by ID, using the same text-then-int parsing as the shade color
    /// comparer.
    /// </summary>
    class SiCItemAutoModelComparerShadeGroup : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSShadeGroupInfo info = y as SiSShadeGroupInfo;

                if (null != info)
                {
                    object property = x.GetProperty("ID");

                    if (null != property)
                    {
                        int value;
                        // If parsing fails, the result stays false, so an empty or non-numeric ID
                        // never matches, not even an m_nID of 0.
                        if (int.TryParse(property.ToString(), out value))
                        {
                            result = (info.m_nID == value);
                        }
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a shade guide by ID, parsed as int from text the same way as shade colors and
    /// groups.
    /// </summary>
    class SiCItemAutoModelComparerShadeGuide : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSShadeGuideInfo info = y as SiSShadeGuideInfo;

                if (null != info)
                {
                    object property = x.GetProperty("ID");

                    if (null != property)
                    {
                        int value;
                        // TryParse with its default style allows surrounding whitespace and a
                        // leading sign, so " 12 " parses to 12 and matches an m_nID of 12.
                        if (int.TryParse(property.ToString(), out value))
                        {
                            result = (info.m_nID == value);
                        }
                    }
                }
            }

            return result;
        }
    }
    /// <summary>
    /// Matches a thumbnail by the item's GUID property against m_sGUID.
    /// </summary>
    class SiCItemAutoModelComparerThumbnail : SiISelectionListItemAutoModelComparer
    {
        public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
        {
            bool result = false;

            if (null != x && null != y)
            {
                SiSThumbnailInfo info = y as SiSThumbnailInfo;

                if (null != info)
                {
                    object property = x.GetProperty("GUID");

                    if (null != property)
                    {
                        // Equals is called on the info's field with the raw property object. No
                        // ToString, parsing or case folding happens here, unlike the UUID and
                        // serial-number comparers.
                        result = info.m_sGUID.Equals(property);
                    }
                }
            }

            return result;
        }
    }
}
