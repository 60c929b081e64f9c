/*
 * Drives a configuration dock icon from selection-list notifications: while the control is loaded
 * it listens to the shared SiCSelectionListManager, and each change picks a branch from the target
 * of the list key. Most targets go through SetDockIcon, which marks the icon selected and looks up
 * its label key and brush in static tables. The branch then sets the SiCPositionAnchor keys that
 * tie the icon to step-menu targets. Targets that carry devices read the event's device data
 * instead: Config_Common takes brush and label from the selected device view model, while MCXL and
 * MCL use the first entry of their configuration lists. The one instance field, _item, remembers
 * the last selected device so that a repeated notification for the same object changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Events;
using SiCommonGUI.ViewModel.Data;
using FenraNo;
using FenraNo.Position;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Dock icon for configuration areas; it adds the selection-list subscription and the
    /// per-target icon, label and anchor logic to SiCDockIconPresenterControl.
    /// </summary>
    public class SiCDockIconPresenterControlConfiguration : SiCDockIconPresenterControl
    {
        /// <summary>
        /// Last selected Config_Common device entry, compared by reference so that a notification
        /// naming the same object again is skipped.
        /// </summary>
        protected SiSConfigDeviceInfo _item = null;
        /// <summary>
        /// Built once, when the type is first used, so Application.Current must exist by then.
        /// TryFindResource yields null for a missing key, and the as-cast yields null for a
        /// resource that is not a Brush, so any value here may be null. Read only through
        /// TranslateAreaTypeToIconDeviceBrush on the Config_Common path.
        /// </summary>
        private static Dictionary<SiEDeviceType, Brush> dictTypeToIconDeviceBrush = new Dictionary<SiEDeviceType, System.Windows.Media.Brush>()
        {
            { SiEDeviceType.eBlueCamS5, Application.Current.TryFindResource("IDI_Dockbar_BlueCam") as Brush },
            { SiEDeviceType.eInEos, Application.Current.TryFindResource("IDI_Dockbar_InEosBlue") as Brush },
            { SiEDeviceType.eCCTCamS6, Application.Current.TryFindResource("IDI_Dockbar_CCTCam") as Brush },
            { SiEDeviceType.eInEos2, Application.Current.TryFindResource("IDI_Dockbar_InEos2") as Brush },
            { SiEDeviceType.eInEos2M, Application.Current.TryFindResource("IDI_Dockbar_InEos2M") as Brush },
            { SiEDeviceType.eMCXL, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_CS") as Brush },
            { SiEDeviceType.eMCXLLS, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_LS") as Brush },
            { SiEDeviceType.eMCL, Application.Current.TryFindResource("IDI_Dockbar_MC_L_CS") as Brush },
            { SiEDeviceType.eMCLLS, Application.Current.TryFindResource("IDI_Dockbar_MC_L_LS") as Brush },
            { SiEDeviceType.eMCXLHE, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_HE") as Brush },
            { SiEDeviceType.eMCXLLAB15, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_LAB_15") as Brush },
            { SiEDeviceType.eMCXLVA, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_VA") as Brush },
            { SiEDeviceType.eMCXLVX, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_VX") as Brush },
            { SiEDeviceType.eMCD12, Application.Current.TryFindResource("IDI_Dockbar_MC_D12") as Brush },
            { SiEDeviceType.eMCDMagX, Application.Current.TryFindResource("IDI_Dockbar_DMUMag") as Brush },
            { SiEDeviceType.eLinkBoxCommanderCEREC_Rocket, Application.Current.TryFindResource("IDI_Dockbar_HTC_Rocket") as Brush },
            { SiEDeviceType.ePrimeScan, Application.Current.TryFindResource("IDI_Dockbar_MC_XL2") as Brush },
            { SiEDeviceType.ePrimeScanCP, Application.Current.TryFindResource("IDI_Dockbar_PC_P17") as Brush }
        };

        /// <summary>
        /// Resource keys are the prefix plus the enum name, for example eConfig_Scan gives
        /// "IDI_Dockbar_eConfig_Scan". eConfig_MCXL and eConfig_MCL both reuse the
        /// eConfig_Config_Common resource. eConfig_ParametersMenu_QCCCamS7 has no entry, so its
        /// brush lookup returns null.
        /// </summary>
        private static Dictionary<SiESelectionTarget, Brush> dictTypeToIconBrush = new Dictionary<SiESelectionTarget, System.Windows.Media.Brush>()
        {
            { SiESelectionTarget.eConfig_Scan, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_Scan) as Brush },
            {SiESelectionTarget.eConfig_Settings,Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_Settings) as Brush },
            { SiESelectionTarget.eConfig_Tools, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_Tools) as Brush },
            { SiESelectionTarget.eMiniConfigContainer, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eMiniConfigContainer) as Brush },
            { SiESelectionTarget.eConfig_Config_Common, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_Config_Common) as Brush },
            { SiESelectionTarget.eConfig_MCXL, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_Config_Common) as Brush },
            { SiESelectionTarget.eConfig_MCL, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_Config_Common) as Brush },
            { SiESelectionTarget.eConfig_ParametersMenu, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_ParametersMenu) as Brush },
            { SiESelectionTarget.eConfig_ParametersMenuNoDockIcon, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_ParametersMenuNoDockIcon) as Brush },
            { SiESelectionTarget.eConfig_ParametersMenu_BlueCamS5, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_ParametersMenu_BlueCamS5) as Brush },
            { SiESelectionTarget.eConfig_ParametersMenu_InEosBlue, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_ParametersMenu_InEosBlue) as Brush },
            { SiESelectionTarget.eConfig_ParametersMenu_InEos2, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_ParametersMenu_InEos2) as Brush },
            { SiESelectionTarget.eConfig_ParametersMenu_InEos2M, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_ParametersMenu_InEos2M) as Brush },
            { SiESelectionTarget.eConfig_ParametersMenu_CCTCamS6, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_ParametersMenu_CCTCamS6) as Brush },
            { SiESelectionTarget.eConfig_UseCamera, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_UseCamera) as Brush },
            { SiESelectionTarget.eConfig_Gateway, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_Gateway) as Brush },
            { SiESelectionTarget.eConfig_Plugin, Application.Current.TryFindResource("IDI_Dockbar_" + SiESelectionTarget.eConfig_Plugin) as Brush },
        };

        /// <summary>
        /// Label resource keys for SetDockIcon. Some follow the "IDS_Dockbar_" plus enum-name
        /// pattern and others are literal; both parameters-menu targets share one key. MCXL and MCL
        /// have no entry because their branches write the device description directly.
        /// </summary>
        private static Dictionary<SiESelectionTarget, string> dictTypeToIconTextKey = new Dictionary<SiESelectionTarget, string>()
        {
            { SiESelectionTarget.eConfig_Scan,"IDS_Dockbar_" + SiESelectionTarget.eConfig_Scan},
            { SiESelectionTarget.eConfig_Settings,"IDS_Dockbar_" + SiESelectionTarget.eConfig_Settings},
            { SiESelectionTarget.eConfig_Tools, "IDS_Dockbar_" + SiESelectionTarget.eConfig_Tools},
            { SiESelectionTarget.eMiniConfigContainer, "IDS_Dockbar_" + SiESelectionTarget.eMiniConfigContainer},
            { SiESelectionTarget.eConfig_Config_Common, "IDS_Dockbar_" + SiESelectionTarget.eConfig_Config_Common},
            { SiESelectionTarget.eConfig_ParametersMenu, "IDS_Dockbar_eST_ConfigParametersMenu"},
            { SiESelectionTarget.eConfig_ParametersMenuNoDockIcon, "IDS_Dockbar_eST_ConfigParametersMenu"},
            { SiESelectionTarget.eConfig_ParametersMenu_BlueCamS5,"IDS_BlueCam"},
            { SiESelectionTarget.eConfig_ParametersMenu_InEosBlue, "IDS_InEosBlue"},
            { SiESelectionTarget.eConfig_ParametersMenu_InEos2, "IDS_InEos2"},
            { SiESelectionTarget.eConfig_ParametersMenu_InEos2M, "IDS_InEos2M"},
            { SiESelectionTarget.eConfig_ParametersMenu_CCTCamS6, "IDS_CCTCam"},
            { SiESelectionTarget.eConfig_ParametersMenu_QCCCamS7, "IDS_QCCCam"},
            { SiESelectionTarget.eConfig_UseCamera, "IDS_Dockbar_" + SiESelectionTarget.eConfig_UseCamera},
            { SiESelectionTarget.eConfig_Gateway, "IDS_Dockbar_Plugin"},
            { SiESelectionTarget.eConfig_Plugin, "IDS_eC_Settings"}
        };

        /// <summary>
        /// The manager is a shared singleton, so its event keeps a reference to this control until
        /// OnUnloaded removes the handler; each load adds one subscription and each unload removes
        /// one.
        /// </summary>
        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);
            SiCSelectionListManager.Instance.SelectionListChanged += SelectionList_Changed;
        }

        /// <summary>
        /// Removes the handler added in OnLoaded so that notifications stop once the control leaves
        /// the visual tree.
        /// </summary>
        protected override void OnUnloaded(RoutedEventArgs e)
        {
            base.OnUnloaded(e);
            SiCSelectionListManager.Instance.SelectionListChanged -= SelectionList_Changed;
        }

        /// <summary>
        /// Selection Changed
        /// </summary>
        private void SelectionList_Changed(object sender, SiCSelectionListChangedEventArgs e)
        {
            // On the Config_Common path these are applied even when they keep these initial
            // values, so an unmapped device type gives a null brush and an unusable device name
            // gives empty labels.
            Brush br = null;
            // load icon label text
            string strText = "";

            var data = e.Data;
            // The target selects the branch; a target with no case below leaves the icon
            // unchanged.
            var tgtKey = data.selectionListKey.GetTarget();
            switch (tgtKey)
            {
                // Device selection: the icon reflects the selected configured device, or falls
                // back to the generic Config_Common icon once the last selection is removed.
                case SiESelectionTarget.eConfig_Config_Common:
                {
                    bool found = false;
                    // If several entries are marked selected, each new object is applied in turn,
                    // so the last one wins; an entry that is the same object as _item is skipped.
                    foreach (var item in data.aConfigDeviceList.Where(x => (x.isSelected == true)))
                    {
                        found = true;
                        // Reference comparison, not value equality: an equal but newly created
                        // entry still counts as a change and refreshes the icon.
                        if (!ReferenceEquals(_item, item))
                        {
                            _item = item;
                            // Selection is marked before the device type is checked, so an
                            // eUnknown entry is still shown as selected.
                            SetSelected(true);

                            // Only known device types take the view-model path that sets the
                            // brush, label and anchors. An eUnknown entry is marked selected and
                            // nothing else changes.
                            if (_item.m_eDeviceType != SiEDeviceType.eUnknown)
                            {
                                // Brush and name come from the list's currently selected view
                                // model, not from the loop entry. A null list, or a selection that
                                // is not a SiCConfigDeviceInfoViewModel, leaves brush, labels and
                                // anchors unchanged.
                                SiISelectionList sellist = SiCSelectionListManager.Instance.GetSelectionList(data.selectionListKey, data.eSelectionListKeyFilter);
                                if (sellist != null)
                                {
                                    SiCConfigDeviceInfoViewModel vwItem = sellist.GetSelectedItem() as SiCConfigDeviceInfoViewModel;
                                    if (vwItem != null)
                                    {
                                        SiEDeviceType itemType = vwItem.DeviceType;
                                        // Looks up the brush by the view model's DeviceType, not
                                        // by _item.m_eDeviceType.
                                        br = TranslateAreaTypeToIconDeviceBrush(itemType);

                                        string tmpDescription = vwItem.DeviceName;
                                        // A null name, or one that SiSStringTemplates reports as
                                        // ignorable, leaves strText as "", so both label faces are
                                        // cleared rather than kept.
                                        if ((tmpDescription != null) && (SiSStringTemplates.IsIgnore(tmpDescription) == false))
                                        {
                                            strText = tmpDescription;
                                        }

                                        // Front and back faces of the icon label always receive
                                        // the same text here.
                                        DockIcon.IconLabelFrontText = strText;
                                        DockIcon.IconLabelBackText = strText;

                                        SetDockItemBrush(br);
                                        // The removal fallback below sets the same two keys, so
                                        // both paths leave identical anchors.
                                        SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ConfigParametersMenu));
                                        SiCPositionAnchor.AddKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_Dock, SiEMenuTargetKind.eEquipment_Pushbutton_Plain), true);
                                    }
                                }

                            }
                        }
                    }

                    // Runs only for a removal that leaves no selected entry; SetDockIcon then
                    // binds the key "IDS_Dockbar_eConfig_Config_Common" and the matching table
                    // brush. A non-removal message with nothing selected changes nothing.
                    if ((e.Data.eMsgAction == SiEMessageAction.eRemove) && (found == false))
                    {
                        SetDockIcon(tgtKey);
                        SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ConfigParametersMenu));
                        SiCPositionAnchor.AddKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_Dock, SiEMenuTargetKind.eEquipment_Pushbutton_Plain), true);
                    }
                }
                break;

                // Icon only; this branch sets no anchor keys.
                case SiESelectionTarget.eConfig_ParametersMenuNoDockIcon:
                {
                    SetDockIcon(tgtKey);
                }
                break;

                // Each AddKey result here gets Fixed set to true, unlike the additions in the
                // other branches.
                case SiESelectionTarget.eConfig_UseCamera:
                {
                    SetDockIcon(tgtKey);

                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_CaptureModeSettings));
                    SiCPositionAnchor.AddKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_CaptureModeSettings_Extended), true).Fixed = true;
                    SiCPositionAnchor.AddKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_AcquisitionSettings), true).Fixed = true;
                    SiCPositionAnchor.AddKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_AcquisitionSettings), true).Fixed = true;

                }
                break;

                // Icon plus a single anchor key for the AI model selection menu.
                case SiESelectionTarget.eConfig_Plugin:
                {
                    SetDockIcon(tgtKey);

                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_AIModelsSelection));
                }
                break;

                // The scan icon anchors to the scan settings and to their extended variant.
                case SiESelectionTarget.eConfig_Scan:
                {
                    SetDockIcon(tgtKey);
                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ScanSettings));
                    SiCPositionAnchor.AddKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ScanSettings_Extended), true);
                }
                break;

                // Icon plus a single anchor key for the tools settings menu.
                case SiESelectionTarget.eConfig_Tools:
                {
                    SetDockIcon(tgtKey);
                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ToolsSettings));
                }
                break;

                // The parameters menu icon also anchors to the main dock, added after the primary
                // key.
                case SiESelectionTarget.eConfig_ParametersMenu:
                {
                    SetDockIcon(tgtKey);

                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ParametersMenu));
                    SiCPositionAnchor.AddKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_MainDock), true);
                }
                break;

                // Icon plus a single anchor key for the preferences settings menu.
                case SiESelectionTarget.eConfig_Settings:
                {
                    SetDockIcon(tgtKey);
                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_PreferencesSettings));
                }
                break;

                // This case and the following per-camera cases differ only in target and anchor
                // key.
                case SiESelectionTarget.eConfig_ParametersMenu_BlueCamS5:
                {
                    SetDockIcon(tgtKey);

                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ParametersMenu_BlueCamS5));
                }
                break;

                case SiESelectionTarget.eConfig_ParametersMenu_InEosBlue:
                {
                    SetDockIcon(tgtKey);

                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ParametersMenu_InEosBlue));
                }
                break;

                case SiESelectionTarget.eConfig_ParametersMenu_InEos2:
                {
                    SetDockIcon(tgtKey);

                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ParametersMenu_InEos2));
                }
                break;

                case SiESelectionTarget.eConfig_ParametersMenu_InEos2M:
                {
                    SetDockIcon(tgtKey);

                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ParametersMenu_InEos2M));
                }
                break;

                case SiESelectionTarget.eConfig_ParametersMenu_CCTCamS6:
                {
                    SetDockIcon(tgtKey);

                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ParametersMenu_CCTCamS6));
                }
                break;

                // This target has a label key ("IDS_QCCCam") but no brush entry, so SetDockIcon
                // receives a null brush for it.
                case SiESelectionTarget.eConfig_ParametersMenu_QCCCamS7:
                {
                    SetDockIcon(tgtKey);

                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_ParametersMenu_QCCCamS7));
                }
                break;

                // The gateway label key is "IDS_Dockbar_Plugin", while eConfig_Plugin uses
                // "IDS_eC_Settings".
                case SiESelectionTarget.eConfig_Gateway:
                {
                    SetDockIcon(tgtKey);
                    SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eST_SiPluginGateway));
                }
                break;

                // Only the first MCXL configuration entry is used; an empty list leaves everything
                // unchanged. Unlike SetDockIcon, this branch does not call SetSelected, sets no
                // anchors and binds no label key.
                case SiESelectionTarget.eConfig_MCXL:
                {
                    if (data.aDeviceConfigurationMCXL.Count > 0)
                    {
                        string tmpDescription = data.aDeviceConfigurationMCXL[0].m_sDescription;

                        SetDockItemBrush(TranslateAreaTypeToIconBrush(tgtKey));

                        // A null, empty or ignorable description keeps whatever label text was
                        // shown before, whereas the Config_Common branch clears it.
                        if ((String.IsNullOrEmpty(tmpDescription) == false) &&
                            (SiSStringTemplates.IsIgnore(tmpDescription) == false))
                        {
                            DockIcon.IconLabelFrontText = tmpDescription;
                            DockIcon.IconLabelBackText = tmpDescription;
                        }


                        // This device type gets its own geometry key,
                        // "FLAT_ToolbarSelector_eLinkBoxCommanderCEREC_Rocket"; every other MCXL
                        // type uses the target's key.
                        if (data.aDeviceConfigurationMCXL[0].m_eMCXLType == SiEDeviceType.eLinkBoxCommanderCEREC_Rocket)
                        {
                            SetDockItemGeometry(string.Format("FLAT_ToolbarSelector_{0}", data.aDeviceConfigurationMCXL[0].m_eMCXLType));
                        }
                        else
                        {
                            // Gives "FLAT_ToolbarSelector_eConfig_MCXL". Geometry is set here
                            // whatever the theme, while SetDockIcon sets it only in the flat
                            // style.
                            SetDockItemGeometry(string.Format("FLAT_ToolbarSelector_{0}", tgtKey.ToString()));
                        }
                    }
                }
                break;

                // Same steps as eConfig_MCXL on the MCL list, without the device-specific geometry
                // case.
                case SiESelectionTarget.eConfig_MCL:
                {
                    if (data.aDeviceConfigurationMCL.Count > 0)
                    {
                        string tmpDescription = data.aDeviceConfigurationMCL[0].m_sDescription;

                        SetDockItemBrush(TranslateAreaTypeToIconBrush(tgtKey));

                        if ((String.IsNullOrEmpty(tmpDescription) == false) &&
                            (SiSStringTemplates.IsIgnore(tmpDescription) == false))
                        {
                            DockIcon.IconLabelFrontText = tmpDescription;
                            DockIcon.IconLabelBackText = tmpDescription;
                        }

                        // Always "FLAT_ToolbarSelector_eConfig_MCL", set regardless of the current
                        // theme.
                        SetDockItemGeometry(string.Format("FLAT_ToolbarSelector_{0}", tgtKey.ToString()));
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Shared icon setup for most targets: selected state, label key, brush, flat-theme
        /// geometry and automation id. The calling branch sets its anchor keys afterward.
        /// </summary>
        private void SetDockIcon(SiESelectionTarget config)
        {
            // Set the IconSelectedProperty to selected.
            SetSelected(true);

            // The label is bound through a resource key rather than set as text; a target missing
            // from the text table passes "".
            BindIconLabelFrontTextProperty(TranslateAreaTypeToIconTextKey(config));

            // A target missing from the brush table, or whose resource was not found, passes null.
            SetDockItemBrush(TranslateAreaTypeToIconBrush(config));

            // for the flat theme load only image icons
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.SLICKER_FLAT)
            {
                // For example, eConfig_Tools gives "FLAT_ToolbarSelector_eConfig_Tools".
                SetDockItemGeometry(string.Format("FLAT_ToolbarSelector_{0}", config.ToString()));
            }

            // Every target gets the same automation id, so UI automation cannot tell targets apart
            // by this id.
            System.Windows.Automation.AutomationProperties.SetAutomationId(DockIcon, "DockIconPresenterControlConfiguration");
        }

        /// <summary>
        /// Translate the areaType to the toggle on toolbar icon.
        /// </summary>
        /// <param name="itemType"> Toolbar setting view</param>
        private static Brush TranslateAreaTypeToIconDeviceBrush(SiEDeviceType itemType)
        {
            // Returns null both for a device type without an entry and for an entry whose resource
            // lookup produced null.
            if (dictTypeToIconDeviceBrush.ContainsKey(itemType))
            {
                return dictTypeToIconDeviceBrush[itemType];
            }
            return null;
        }

        /// <summary>
        /// Translate the areaType to the toggle on toolbar icon.
        /// </summary>
        /// <param name="itemType"> Toolbar setting view</param>
        private static Brush TranslateAreaTypeToIconBrush(SiESelectionTarget itemType)
        {
            // Returns null for a target absent from dictTypeToIconBrush, for example
            // eConfig_ParametersMenu_QCCCamS7.
            if (dictTypeToIconBrush.ContainsKey(itemType))
            {
                return dictTypeToIconBrush[itemType];
            }
            return null;
        }

        /// <summary>
        /// Translate the areaType to the toggle on toolbar icon.
        /// </summary>
        /// <param name="itemType"> Toolbar setting view</param>
        private static string TranslateAreaTypeToIconTextKey(SiESelectionTarget itemType)
        {
            // Falls back to "" rather than null for a target absent from dictTypeToIconTextKey,
            // for example eConfig_MCXL.
            if (dictTypeToIconTextKey.ContainsKey(itemType))
            {
                return dictTypeToIconTextKey[itemType];
            }
            return "";
        }
    }
}
