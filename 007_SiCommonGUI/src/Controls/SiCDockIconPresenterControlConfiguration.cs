/*
 * Drives a dockbar icon that follows what the selection list manager reports, setting its label,
 * brush, vector geometry and position anchor keys for each selection target. While loaded, the
 * control listens to two singleton managers. Selection-list changes run through a large switch on
 * the message's target, while parameter-group selections overwrite only the label with the
 * manager's title. Three static dictionaries map device types and selection targets to brushes,
 * and targets to localization keys; they are filled once from application resources when the class
 * is first used. Small lookup helpers return null or an empty key when there is no entry, and the
 * configuration-menu branch also caches the last selected device and a hide flag exposed as a
 * dependency property.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Events;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Position;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Media;
using SiCommonGUI.Controls.StepMenu;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Handles the bevahior of the dockbar icon presenter for the configuration (SiCDockIconPresenterControlConfiguration).
    /// </summary>
    public class SiCDockIconPresenterControlConfiguration : SiCDockIconPresenterControl
    {
        /// <summary>
        /// Holds the <see cref="SiSConfigDeviceInfo"/> instance to be used for comparison.
        /// </summary>
        protected SiSConfigDeviceInfo _item;

        /// <summary>
        /// Backing dependency property for ShouldBeHidden, with a default of false, so the control
        /// reports itself as visible until a configuration-menu selection sets the flag.
        /// </summary>
        public static readonly DependencyProperty ShouldBeHiddenProperty = DependencyProperty.Register(nameof(ShouldBeHidden), typeof(bool), typeof(SiCDockIconPresenterControlConfiguration), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets whether the control should be hidden or not.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Whether or not the control should be hidden.")]
        public bool ShouldBeHidden
        {
            get { return (bool)GetValue(ShouldBeHiddenProperty); }
            // The setter is private, and within this class the value is written only in
            // SelectionList_Changed: from configuration when a device is selected, and back to
            // false when a delete message leaves no device selected.
            private set { SetValue(ShouldBeHiddenProperty, value); }
        }

        /// <summary>
        /// Overrides <see cref="FrameworkElement.OnLoaded(RoutedEventArgs)"/>.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnLoaded(RoutedEventArgs e)
        {
            // Subscribing in OnLoaded and unsubscribing in OnUnloaded keeps the pair balanced. The
            // singleton managers then hold no reference to an unloaded control, and a control that
            // is loaded again does not get its handlers attached twice.
            base.OnLoaded(e);
            SiCSelectionListManager.Instance.SelectionListChanged += SelectionList_Changed;
            SiCCompactParametersManager.Instance.ParameterGroupSelected += OnParameterGroupSelected;
        }

        /// <summary>
        /// Overrides <see cref="FrameworkElement.OnUnloaded(RoutedEventArgs)"/>.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnUnloaded(RoutedEventArgs e)
        {
            // Mirrors OnLoaded by detaching both handlers, so no selection or parameter-group
            // event reaches this control while it is out of the visual tree.
            base.OnUnloaded(e);
            SiCSelectionListManager.Instance.SelectionListChanged -= SelectionList_Changed;
            SiCCompactParametersManager.Instance.ParameterGroupSelected -= OnParameterGroupSelected;
        }

        /// <summary>
        /// Called when selection list has changed.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        private void SelectionList_Changed(object sender, SiCSelectionListChangedEventArgs e)
        {
            // Defaults used by the configuration-menu branch: a null brush and an empty label. The
            // label stays empty when the selected view model has no usable device name.
            Brush brush = null;
            string sFrontText = "";
            SiSMessageGUISelectionListData data = e.Data;
            SiESelectionTarget target = data.selectionListKey.GetTarget();

            // Each case handles one selection target. Most cases call SetDockIcon and then replace
            // the anchor keys, but the list-click cases and eST_Invalid change only brush, label
            // or geometry, and unlisted targets change nothing.
            switch (target)
            { 
                case SiESelectionTarget.eST_ConfigParametersMenu:
                    // Records whether the message holds at least one selected device. The delete
                    // handling after the loop depends on it.
                    var isAnyConfigured = false;
                    // Walks every selected device. The comparison below is against the device
                    // cached in the previous step, so with several selected devices the last one
                    // ends up cached in _item.
                    foreach (var configDevice in data.aConfigDeviceList.Where(x => x.isSelected == true))
                    {
                        isAnyConfigured = true;
                        // The hide flag is refreshed from configuration for every selected device,
                        // even when that device is already the cached one.
                        ShouldBeHidden = SiCConfigurationManager.Instance.Configuration.DockIconPresenterConfiguration.HideIconOnConfigDeviceSelected;
                        // Compares by reference, not by content. A new device instance carried by
                        // a later message counts as a change even if its fields are identical,
                        // while the same instance arriving again skips the whole refresh.
                        if (!ReferenceEquals(_item, configDevice))
                        {
                            _item = configDevice;
                            SetSelected(true);

                            // Only devices of a valid type refresh icon, label and anchors
                            // from the list's selected view model. An eDT_Invalid device is
                            // cached and marked selected, and the icon keeps its previous look.
                            if (_item.m_eDeviceType != SiEDeviceType.eDT_Invalid)
                            {
                                // The list is looked up with the same key and filter carried by
                                // the message. The icon data then comes from the list's selected
                                // view model, not from the configDevice entry being iterated.
                                var sList = SiCSelectionListManager.Instance.GetSelectionList(data.selectionListKey, data.eSelectionListKeyFilter);

                                if (sList != null)
                                {
                                    // The as-cast yields null when the selected item is not a
                                    // config device view model. In that case nothing visible
                                    // changes, although _item has already been replaced and
                                    // SetSelected(true) already called.
                                    var item = sList.GetSelectedItem() as SiCConfigDeviceInfoViewModel;

                                    if (item != null)
                                    {
                                        SiEDeviceType devType = item.DeviceType;
                                        // Returns null when the device type has no entry in the
                                        // device brush dictionary, and that null is passed on to
                                        // SetDockItemBrush unchanged.
                                        brush = TranslateAreaTypeToIconDeviceBrush(devType);


                                        var sName = item.DeviceName;
                                        // A null name, or one flagged by
                                        // SiSStringTemplates.IsIgnore, leaves sFrontText empty, so
                                        // both label sides are cleared rather than keeping the
                                        // previous text.
                                        if (sName != null && !SiSStringTemplates.IsIgnore(sName))
                                        {
                                            sFrontText = sName;
                                        }

                                        DockIcon.IconLabelFrontText = sFrontText;
                                        DockIcon.IconLabelBackText = sFrontText;
                                        SetDockItemBrush(brush);

                                        // The same base and selected dock-hosting key pair is
                                        // applied here and in the delete branch below, so both
                                        // paths leave the control with identical anchor keys.
                                        SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eMT_DockHosting));
                                        SiCPositionAnchor.AddKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.eMT_DockHostingSelected, SiEMenuTargetKind.eMTK_Selected), true);
                                    }
                                }
                            }
                        }
                    }
                    // Resets to the generic configuration-menu icon only when a delete message
                    // leaves no selected device in the list. A delete that still has a selected
                    // device is handled by the loop above. The cached _item is left as it is.
                    if (e.Data.eMsgAction == SiEMessageAction.eMA_Delete && !isAnyConfigured)
                    {
                        // With target eST_ConfigParametersMenu this binds the text key
                        // "IDS_Dockbar_eST_ConfigParametersMenu" and the brush resource
                        // "IDI_Dockbar_eST_ConfigParametersMenu".
                        SetDockIcon(target);
                        
                        SiCPositionAnchor.SetKey(this,
                            new SiCStepMenuPositionKey(SiEMenuTarget.eMT_DockHosting));
                        SiCPositionAnchor.AddKey(this,
                            new SiCStepMenuPositionKey(SiEMenuTarget.eMT_DockHostingSelected, SiEMenuTargetKind.eMTK_Selected), true);
            
                        // Clears the hide flag that the loop may have set for an earlier
                        // selection, so the icon is shown again once no device is selected.
                        ShouldBeHidden = false;
                    }
                    break;
                
                case SiESelectionTarget.eST_ConfigParameters:
                    // Only the icon is refreshed here. The anchor keys are not touched, so they
                    // keep whatever an earlier case set. The text key maps to the
                    // configuration-menu label.
                    SetDockIcon(target);
                    break;
                    
                // The literal value passed here equals target. The keys added after SetKey have
                // their Fixed flag set on the object AddKey returns.
                case SiESelectionTarget.eST_CustomerInfo:
                    SetDockIcon(SiESelectionTarget.eST_CustomerInfo);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_Customer));
                    SiCPositionAnchor.AddKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_CI_Parameters_Customer_Edit), true).Fixed = true;
                    SiCPositionAnchor.AddKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_CI_Parameters_Customer_Fullscreen),
                       true).Fixed = true;
                    SiCPositionAnchor.AddKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_CI_Parameters_Customer_Fullscreen),
                        true).Fixed = true;
                    break;
                
                case SiESelectionTarget.eST_TransferMedia:
                    // For the transfer-media target, the icon uses the keys built from the enum
                    // name, and the anchors move to the export menu plus its media entry.
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_Export));
                    SiCPositionAnchor.AddKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_Export_Media), true);
                    break;
                
                case SiESelectionTarget.eST_DSU_Settings:
                    // The text key for this target is "IDS_eC_Settings", not the pattern derived
                    // from the enum name that the neighbouring targets use.
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_DSU_Settings));
                    break;
                
                case SiESelectionTarget.eST_ShortCutMenu:
                    // Only a single anchor key is set, with no second AddKey, so the control ends
                    // up with just the shortcut menu key.
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_ShortCut));
                    break;
                
                case SiESelectionTarget.eST_HintsMenu:
                    // The icon uses the hints-menu keys, and the anchor is the message display
                    // menu target rather than a key named after the hints menu.
                    SetDockIcon(target);
                    
                   SiCPositionAnchor.SetKey(this,
                       new SiCStepMenuPositionKey(SiEMenuTarget.eMT_MessageDisplay));
                    break;
                
                case SiESelectionTarget.eST_BlueCam:
                    // Example: eST_BlueCam gives the text key "IDS_BlueCam", the brush resource
                    // "IDI_Dockbar_eST_BlueCam" and, in flat style, the geometry key
                    // "FLAT_ToolbarSelector_eST_BlueCam".
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_BlueCam));
                    break;
                
                case SiESelectionTarget.eST_CameraQuickSettingsMenu:
                    // The camera quick settings target shares the configuration-menu text key but
                    // has its own brush, and it anchors to the camera menu plus its quick menu.
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_Camera));
                    SiCPositionAnchor.AddKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_Camera_QuickMenu), true);
                    break;
                
                case SiESelectionTarget.eST_InEosBlue:
                    // The icon and anchor both use the InEosBlue target, and the label key is
                    // "IDS_InEosBlue".
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_InEosBlue));
                    break;
                
                case SiESelectionTarget.eST_CERECCam:
                    // The label key for this target is "IDS_CCTCam", and the anchor is the
                    // matching CERECCam menu target.
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_CERECCam));
                    break;
                
                case SiESelectionTarget.eST_QCCCam:
                    // The brush dictionary has no eST_QCCCam entry, so SetDockIcon passes a null
                    // brush here, while the text key "IDS_QCCCam" is found.
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_QCCCam));
                    break;
                
                case SiESelectionTarget.eST_InEos2:
                    // The label key for this target is "IDS_InEos2", and its brush comes from
                    // "IDI_Dockbar_eST_InEos2".
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_InEos2));
                    break;
                
                case SiESelectionTarget.eST_InEos2M:
                    // The label key for this target is "IDS_InEos2M", and its brush comes from
                    // "IDI_Dockbar_eST_InEos2M".
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_InEos2M));
                    break;
                
                case SiESelectionTarget.eST_ToothPartner:
                    // The label key for this target is "IDS_Dockbar_Plugin", not one derived from
                    // the enum name.
                    SetDockIcon(target);
                    
                    SiCPositionAnchor.SetKey(this,
                        new SiCStepMenuPositionKey(SiEMenuTarget.eMT_ToothPartner));
                    break;

                // selectionTarget for Eos2

                case SiESelectionTarget.eST_Eos2_list_Clicked:
                    // Only the first MCXL configuration entry is read. An empty list changes
                    // nothing, and unlike SetDockIcon this branch does not call SetSelected and
                    // leaves the anchor keys alone.
                    if (data.aDeviceConfigurationMCXL.Count > 0)
                    {
                        var sBackText = data.aDeviceConfigurationMCXL[0].m_sDescription;
                        // The brush dictionary maps this target to the configuration-menu
                        // resource, so the list-click icon is painted like the configuration menu.
                        SetDockItemBrush(TranslateAreaTypeToIconBrush(target));

                        // The labels are overwritten only by a non-empty description that is not
                        // flagged by IsIgnore. Otherwise the previous label text stays visible.
                        if (!string.IsNullOrEmpty(sBackText) && !SiSStringTemplates.IsIgnore(sBackText))
                        {
                            DockIcon.IconLabelFrontText = sBackText;
                            DockIcon.IconLabelBackText = sBackText;
                        }

                        // Only the HTC Rocket device type gets a device-specific geometry. Its
                        // interpolated key becomes "FLAT_ToolbarSelector_eDT_HTCRocket", because
                        // enum interpolation uses the member name.
                        if (data.aDeviceConfigurationMCXL[0].m_eMCXLType == SiEDeviceType.eDT_HTCRocket)
                        {
                            SetDockItemGeometry($"FLAT_ToolbarSelector_{data.aDeviceConfigurationMCXL[0].m_eMCXLType}");
                        }
                        else
                        {
                            // Every other device type uses
                            // "FLAT_ToolbarSelector_eST_Eos2_list_Clicked". Unlike SetDockIcon,
                            // this branch applies the geometry without checking the control style.
                            SetDockItemGeometry("FLAT_ToolbarSelector_" + target);

                        }
                    }

                    break;

                // selectionTarget for MCL
                case SiESelectionTarget.eST_Mobile_list_Clicked:
                    // Same flow as the Eos2 list case, but it reads the MCL configuration list and
                    // always uses the target-based geometry
                    // "FLAT_ToolbarSelector_eST_Mobile_list_Clicked".
                    if (data.aDeviceConfigurationMCL.Count > 0)
                    {
                        var sBackText = data.aDeviceConfigurationMCL[0].m_sDescription;
                        SetDockItemBrush(TranslateAreaTypeToIconBrush(target));

                        if (!string.IsNullOrEmpty(sBackText) && !SiSStringTemplates.IsIgnore(sBackText))
                        {
                            DockIcon.IconLabelFrontText = sBackText;
                            DockIcon.IconLabelBackText = sBackText;
                        }

                        SetDockItemGeometry("FLAT_ToolbarSelector_" + target);
                    }

                    break;

               
                // dummy state only used to configure the icons produced on selection list changed, since the icons are the same for both selection target and ConfigParameter any update belongs to config parameter manager
                case SiESelectionTarget.eST_Invalid:
                    // Only the brush is changed to the generic MCL device resource. Label,
                    // geometry and anchors stay as they are.
                    brush = TranslateAreaTypeToIconDeviceBrush(SiEDeviceType.eDT_MCL_Generic); //set the generic icon as default, selection event happens only once, after initialization
                    SetDockItemBrush(brush);
                    break;

                // These targets and any target not listed fall through to a bare break and leave
                // the icon unchanged, even though eST_MaintenanceTool has entries in the brush and
                // text dictionaries.
                case SiESelectionTarget.eST_MaintenanceTool:
                case SiESelectionTarget.eST_BotDisplay:
                case SiESelectionTarget.eST_DoctorTool:
                default:

                    break;
                    
                    
            }
        }
        
        /// <summary>
        /// Configures the icon based on the selection target provided.
        /// </summary>
        /// <param name="config">The selection target.</param>
        private void SetDockIcon(SiESelectionTarget config)
        {
            // The order is: mark the icon selected, bind the localized label key, set the brush,
            // then apply the geometry in flat style only. A target missing from the text
            // dictionary binds an empty key, and one missing from the brush dictionary passes a
            // null brush.
            SetSelected(true);
            BindIconLabelFrontTextProperty(TranslateAreaTypeToIconTextKey(config));
            SetDockItemBrush(TranslateAreaTypeToIconBrush(config));
            // In non-flat styles the geometry is not touched, so whatever geometry was set earlier
            // stays on the icon.
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.eCS_Flat)
            {
                SetDockItemGeometry($"FLAT_ToolbarSelector_{config.ToString()}");
            }

            // The same automation id is assigned on every call, whatever the target, so UI
            // automation sees one stable identifier for this icon.
            AutomationProperties.SetAutomationId(DockIcon, "DockIconPresenterControlConfiguration");
        }

        /// <summary>
        /// Built once when the type is initialized, so resources added or replaced later are not
        /// seen. An entry holds null when TryFindResource finds nothing or the resource is not a
        /// Brush.
        /// </summary>
        private static Dictionary<SiEDeviceType, Brush> dictTypeToIconDeviceBrush = new Dictionary<SiEDeviceType, Brush>()
        {
            {SiEDeviceType.eDT_BlueCam, Application.Current.TryFindResource("IDI_Dockbar_BlueCam") as Brush},
            {SiEDeviceType.eDT_InEosBlue, Application.Current.TryFindResource("IDI_Dockbar_InEosBlue") as Brush},
            {SiEDeviceType.eDT_CEREC_BlueCam, Application.Current.TryFindResource("IDI_Dockbar_CCTCam") as Brush},
            {SiEDeviceType.eDT_InEos2, Application.Current.TryFindResource("IDI_Dockbar_InEos2") as Brush},
            {SiEDeviceType.eDT_InEos2M, Application.Current.TryFindResource("IDI_Dockbar_InEos2M") as Brush},
            {SiEDeviceType.eDT_MCL_Generic, Application.Current.TryFindResource("IDI_Dockbar_MC_Gerneric") as Brush},
            {SiEDeviceType.eDT_MCXL_CS, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_CS") as Brush},
            {SiEDeviceType.eDT_MCXL_LS, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_LS") as Brush},
            {SiEDeviceType.eDT_MCL_CS, Application.Current.TryFindResource("IDI_Dockbar_MC_L_CS") as Brush},
            {SiEDeviceType.eDT_MCL_LS, Application.Current.TryFindResource("IDI_Dockbar_MC_L_LS") as Brush},
            {SiEDeviceType.eDT_MCXL_HE, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_HE") as Brush},
            {SiEDeviceType.eDT_MCXL_LAB_15, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_LAB_15") as Brush},
            {SiEDeviceType.eDT_MCXL_VA, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_VA") as Brush},
            {SiEDeviceType.eDT_MCXL_VX, Application.Current.TryFindResource("IDI_Dockbar_MC_XL_VX") as Brush},
            {SiEDeviceType.eDT_DMUMag, Application.Current.TryFindResource("IDI_Dockbar_DMUMag") as Brush},
            {SiEDeviceType.eDT_MCXL_MC_D12, Application.Current.TryFindResource("IDI_Dockbar_MC_D12") as Brush},
            {SiEDeviceType.eDT_HTCRocket, Application.Current.TryFindResource("IDI_Dockbar_HTC_Rocket") as Brush},
            {SiEDeviceType.eDT_MCXL2, Application.Current.TryFindResource("IDI_Dockbar_MC_XL2") as Brush},
            {SiEDeviceType.eDT_P17, Application.Current.TryFindResource("IDI_Dockbar_PC_P17") as Brush},
            { SiEDeviceType.eDT_P17Media, Application.Current.TryFindResource("IDI_Dockbar_PrintMedia") as Brush },
        };
        
        /// <summary>
        /// Most keys follow "IDI_Dockbar_" plus the enum member name. The Eos2 and Mobile
        /// list-click targets reuse the configuration-menu resource, and eST_QCCCam has no entry.
        /// </summary>
        private static Dictionary<SiESelectionTarget, Brush> dictTypeToIconBrush = new Dictionary<SiESelectionTarget, Brush>()
        {
            {SiESelectionTarget.eST_CustomerInfo, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_CustomerInfo}") as Brush },
            {SiESelectionTarget.eST_MaintenanceTool, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_MaintenanceTool}") as Brush },
            {SiESelectionTarget.eST_ConfigParametersMenu, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_ConfigParametersMenu.ToString()}") as Brush},
            {SiESelectionTarget.eST_Eos2_list_Clicked, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_ConfigParametersMenu.ToString()}") as Brush },
            {SiESelectionTarget.eST_Mobile_list_Clicked, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_ConfigParametersMenu.ToString()}") as Brush },
            {SiESelectionTarget.eST_HintsMenu, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_HintsMenu}") as Brush },
            {SiESelectionTarget.eST_ShortCutMenu, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_ShortCutMenu}") as Brush },
            {SiESelectionTarget.eST_TransferMedia, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_TransferMedia}") as Brush },
            {SiESelectionTarget.eST_ConfigParameters, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_ConfigParameters}") as Brush },
            {SiESelectionTarget.eST_CameraQuickSettingsMenu, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_CameraQuickSettingsMenu}") as Brush },
            {SiESelectionTarget.eST_BlueCam, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_BlueCam}") as Brush },
            {SiESelectionTarget.eST_InEosBlue, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_InEosBlue}") as Brush },
            {SiESelectionTarget.eST_InEos2, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_InEos2}") as Brush },
            {SiESelectionTarget.eST_InEos2M, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_InEos2M}") as Brush },
            {SiESelectionTarget.eST_CERECCam, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_CERECCam}") as Brush },
            {SiESelectionTarget.eST_ToothPartner, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_ToothPartner}") as Brush },
            {SiESelectionTarget.eST_DSU_Settings, Application.Current.TryFindResource($"IDI_Dockbar_{SiESelectionTarget.eST_DSU_Settings}") as Brush },
        };

        /// <summary>
        /// Localization keys bound by SetDockIcon. Several targets share keys or use fixed names,
        /// for example eST_ConfigParameters and eST_CameraQuickSettingsMenu both map to the
        /// configuration-menu label.
        /// </summary>
        private static Dictionary<SiESelectionTarget, string> dictTypeToIconTextKey = new Dictionary<SiESelectionTarget, string>()
        {
            {SiESelectionTarget.eST_CustomerInfo, $"IDS_Dockbar_{SiESelectionTarget.eST_CustomerInfo}"},
            {SiESelectionTarget.eST_MaintenanceTool, $"IDS_Dockbar_{SiESelectionTarget.eST_MaintenanceTool}"},
            {SiESelectionTarget.eST_ConfigParametersMenu, $"IDS_Dockbar_{SiESelectionTarget.eST_ConfigParametersMenu.ToString()}"},
            {SiESelectionTarget.eST_HintsMenu, $"IDS_Dockbar_{SiESelectionTarget.eST_HintsMenu}"},
            {SiESelectionTarget.eST_ShortCutMenu, $"IDS_Dockbar_{SiESelectionTarget.eST_ShortCutMenu}"},
            {SiESelectionTarget.eST_TransferMedia, $"IDS_Dockbar_{SiESelectionTarget.eST_TransferMedia}"},
            {SiESelectionTarget.eST_ConfigParameters, "IDS_Dockbar_eST_ConfigParametersMenu"},
            {SiESelectionTarget.eST_CameraQuickSettingsMenu, "IDS_Dockbar_eST_ConfigParametersMenu"},
            {SiESelectionTarget.eST_BlueCam, "IDS_BlueCam"},
            {SiESelectionTarget.eST_InEosBlue, "IDS_InEosBlue"},
            {SiESelectionTarget.eST_InEos2, "IDS_InEos2"},
            {SiESelectionTarget.eST_InEos2M, "IDS_InEos2M"},
            {SiESelectionTarget.eST_CERECCam, "IDS_CCTCam"},
            {SiESelectionTarget.eST_QCCCam, "IDS_QCCCam"},
            {SiESelectionTarget.eST_ToothPartner, "IDS_Dockbar_Plugin"},
            {SiESelectionTarget.eST_DSU_Settings, "IDS_eC_Settings"},
        };

        /// <summary>
        /// Translates the <see cref="SiEDeviceType"/> to the suitable fitting icon brush.
        /// </summary>
        /// <param name="itemType">The <see cref="SiEDeviceType"/> to be translated.</param>
        /// <returns>The suitable icon brush for the <see cref="SiEDeviceType"/>, otherwise null.</returns>
        private static Brush TranslateAreaTypeToIconDeviceBrush(SiEDeviceType itemType)
        {
            // Returns null both for a type with no entry and for an entry whose resource was not
            // found at initialization, so callers cannot tell the two apart.
            if (dictTypeToIconDeviceBrush.ContainsKey(itemType))
            {
                return dictTypeToIconDeviceBrush[itemType];
            }

            return null;
        }

        /// <summary>
        /// Translates the <see cref="SiESelectionTarget"/> to the suitable fitting icon brush.
        /// </summary>
        /// <param name="itemType">The <see cref="SiESelectionTarget"/> to be translated.</param>
        /// <returns>The suitable icon brush for the <see cref="SiESelectionTarget"/>, otherwise null.</returns>
        private static Brush TranslateAreaTypeToIconBrush(SiESelectionTarget itemType)
        {
            // Returns null for targets without an entry, such as eST_QCCCam or eST_Invalid, as
            // well as for entries whose resource lookup failed.
            if (dictTypeToIconBrush.ContainsKey(itemType))
            {
                return dictTypeToIconBrush[itemType];
            }

            return null;
        }

        /// <summary>
        /// Translates the <see cref="SiESelectionTarget"/> to the suitable fitting icon text key.
        /// </summary>
        /// <param name="itemType">The <see cref="SiESelectionTarget"/> to be translated.</param>
        /// <returns>The suitable icon text key for the <see cref="SiESelectionTarget"/>, otherwise empty.</returns>
        private static string TranslateAreaTypeToIconTextKey(SiESelectionTarget itemType)
        {
            // Falls back to an empty string instead of null, so BindIconLabelFrontTextProperty
            // always receives a non-null key.
            if (dictTypeToIconTextKey.ContainsKey(itemType))
            {
                return dictTypeToIconTextKey[itemType];
            }
            return "";

        }

        /// <summary>
        /// Called when parameter group selected.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnParameterGroupSelected(object sender, EventArgs e)
        {
            // Only events raised by SiCCompactParametersManager are handled. Any other sender is
            // ignored without changing the icon.
            var controller = sender as SiCCompactParametersManager;
            if (controller != null)
            {
                // Both label sides take the manager's title. The icon, brush and anchors are
                // untouched, so whichever of the two subscribed events fires last decides the
                // label.
                DockIcon.IconLabelFrontText = controller.Title;
                DockIcon.IconLabelBackText = controller.Title;
            }

        }
    }
}
