/*
 * Adapts administration tool-aid items for the side panel, choosing the identifier, selection
 * target kind, description and icon by the item's tool-aid function. For the restoration,
 * design-mode and combined-restoration functions, the identifier is the matching sub-enum, so
 * items of one function differ by that value. In the eProdCones product, a design-mode item
 * watches the side-panel selection for a restoration item and caches its restoration type. It then
 * re-raises Description and Icon, which can switch to resource keys that combine the restoration
 * type with the design mode.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCToolAidAdminItemInfoAdapterViewModel : SiCToolAidItemInfoAdapterViewModel<SiSToolAidAdminItemInfo>
    {
        #region ToolAid

        /// <summary>
        /// Restoration items map to the reminder-message kind, design-mode and combined items map
        /// to the admin-setting kind, and every other function falls back to the base default.
        /// </summary>
        public override SiESelectionTargetKind SelectionTargetKind
        {
            get
            {
                if (ItemInfo.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION)
                {
                    return SiESelectionTargetKind.SELTARGET_KIND_REMINDER_MESSAGE;
                }
                else if (ItemInfo.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION_DESIGN_MODE)
                {
                    return SiESelectionTargetKind.SELTARGET_KIND_ADMIN_SETTING;
                }
                else if (ItemInfo.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_SHOW_COMBINED_INTERFACE_RESTRORATION)
                {
                    return SiESelectionTargetKind.SELTARGET_KIND_ADMIN_SETTING;
                }

                return base.SelectionTargetKind;
            }
        }

        public override string Description
        {
            get
            {
                // Design-mode items describe themselves through GetDesignModeDescription with the
                // cached restoration type. Restoration and combined items look up "IDS_" plus the
                // identifier, and all others "IDS_SidePanel_" plus the identifier.
                if (ItemInfo.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION_DESIGN_MODE)
                {
                    return GetDesignModeDescription(ItemInfo.m_eDesignMode, _selectedRestorationType);
                }
                string mask = "IDS_SidePanel_{0}";
                if (ItemInfo.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION ||
                    ItemInfo.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_SHOW_COMBINED_INTERFACE_RESTRORATION)
                {
                    mask = "IDS_{0}";

                }
                return SiCSidePanelHelper.GetApplicationStringResource(mask, Identifier);
            }
        }

        public override Geometry IconGeometry
        {
            get
            {
                return SiCSidePanelHelper.GetApplicationGeometryResource(string.Format("FLAT_SidePanel_{0}", Identifier));
            }
        }

        public override ImageSource Icon
        {
            get
            {
                // The combined image applies only to a design-mode item whose design mode is
                // scanner-automatic while post-and-core is cached. Its key is "IDI_" followed by
                // the two enum names joined by an underscore.
                if (ItemInfo.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION_DESIGN_MODE &&
                    _selectedRestorationType == EInterfaceRestorationType.INTERFACE_RESTORATION_TYPE_POST_AND_CORE && ItemInfo.m_eDesignMode == EInterfaceRestorationDesignMode.INTERFACE_RESTORATION_DESIGN_MODE_SCANNER_AUTOMATIC)
                {
                    return SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}", string.Join("_", _selectedRestorationType, ItemInfo.m_eDesignMode));
                }
                else
                {
                    string mask;
                    switch (ItemInfo.m_eToolAidFunction)
                    {
                        case SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION_DESIGN_MODE:
                        case SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION:
                            // Restoration and design-mode items use this mask; for example,
                            // Identifier X gives "IDI_X32".
                            mask = "IDI_{0}32";
                            break;
                        default:
                            mask = "IDI_SidePanel_{0}";
                            break;
                    }
                    return SiCSidePanelHelper.GetApplicationImageResource(mask, Identifier);
                }
            }
        }
        #endregion

        /// <summary>
        /// The cast of -1 marks that no restoration item is selected; only
        /// HandleSelectionWithinSidePanelChanged changes this value.
        /// </summary>
        private EInterfaceRestorationType _selectedRestorationType = (EInterfaceRestorationType)(-1);

        public SiCToolAidAdminItemInfoAdapterViewModel(SiSToolAidAdminItemInfo itemInfo) : base(itemInfo)
        {
        }

        /// <summary>
        /// Restoration, design-mode and combined items are identified by their sub-enum; any other
        /// valid function is identified by the function value itself.
        /// </summary>
        protected override object GetIdentifier(SiSToolAidAdminItemInfo info)
        {
            if (info.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION)
            {
                return info.m_eRestorationType;
            }
            else if (info.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION_DESIGN_MODE)
            {
                return info.m_eDesignMode;
            }
            else if (info.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_SHOW_COMBINED_INTERFACE_RESTRORATION)
            {
                return info.m_eCombinedType;
            }
            else if (info.m_eToolAidFunction != SiEToolAidFunction.TOOLAID_FUNCTION_INVALID)
            {
                return info.m_eToolAidFunction;
            }

            // Reached only for TOOLAID_FUNCTION_INVALID; Identifier, AutomationId and
            // DoesInfoMatch all pass this exception on.
            throw new NotSupportedException();
        }

        public override void FillResponseData(VelleVan.Consts.SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, VelleVan.Consts.SiSRangeInfo newRangeInfo)
        {
            // The response receives the result of SiCDeepCopyHelper.DeepCopy of ItemInfo, and the
            // new selection status is written both on the response and on that result.
            responseData.m_ToolAidAdminItemInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            responseData.isSelected = newSelectionStatus;
            responseData.m_ToolAidAdminItemInfo.isSelected = newSelectionStatus;
        }

        public override void HandleSelectionWithinSidePanelChanged(IEnumerable<SiCSidePanelItemViewModel> selectedItems)
        {
            base.HandleSelectionWithinSidePanelChanged(selectedItems);

            // Only eProdCones design-mode items react. For all others the cached type stays at -1,
            // so Description and Icon keep their plain keys.
            if (SiCApplicationInformationManager.Instance.Product == EProduct.eProdCones && ItemInfo.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION_DESIGN_MODE)
            {
                // Takes the first selected adapter of this class whose function is restoration;
                // OfType skips any selected item whose Adapter is of another type.
                var adminItemAdapter = selectedItems.Select(itemVM => itemVM.Adapter).OfType<SiCToolAidAdminItemInfoAdapterViewModel>()
                    .FirstOrDefault(candidate => candidate.ItemInfo.m_eToolAidFunction == SiEToolAidFunction.TOOLAID_FUNCTION_ADMIN_CHANGE_INTERFACE_RESTORATION);
                if (adminItemAdapter != null)
                {
                    _selectedRestorationType = adminItemAdapter.ItemInfo.m_eRestorationType;
                }
                else
                {
                    _selectedRestorationType = (EInterfaceRestorationType)(-1);
                }
                // Raised even when the cached type did not change, so bindings re-read both
                // properties.
                OnPropertyChanged(nameof(Description));
                OnPropertyChanged(nameof(Icon));
            }
        }

        /// <summary>
        /// In eProdCones with post-and-core and the blocked or scanner-automatic mode, the key is
        /// "IDS_" plus the restoration type name, an underscore and the design mode name. Otherwise
        /// it is "IDS_" plus the design mode name.
        /// </summary>
        public static string GetDesignModeDescription(EInterfaceRestorationDesignMode designMode, EInterfaceRestorationType restorationType)
        {
            if (SiCApplicationInformationManager.Instance.Product == EProduct.eProdCones && restorationType == EInterfaceRestorationType.INTERFACE_RESTORATION_TYPE_POST_AND_CORE)
            {
                if (designMode == EInterfaceRestorationDesignMode.INTERFACE_RESTORATION_DESIGN_MODE_BLOCKED || designMode == EInterfaceRestorationDesignMode.INTERFACE_RESTORATION_DESIGN_MODE_SCANNER_AUTOMATIC)
                {
                    var key = string.Format("{0}_{1}", restorationType, designMode);
                    return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", key);
                }
            }
            return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", designMode);
        }
    }
}
