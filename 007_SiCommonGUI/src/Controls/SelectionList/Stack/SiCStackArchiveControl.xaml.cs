/*
 * Presents the stack archive as one selection list that forwards to two singleton models, one for
 * jobs and one for orders. Single-item calls pick the model from the runtime type of the item.
 * Bulk adds split the incoming list by type and hand each model its share. Visibility is stored in
 * both models, and this control adds itself to or removes itself from the configuration layer
 * manager's item collection to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FenraNo.BaseControls;
using VelleVan.Consts;
using SiCommonGUI.Managers.Statistic;
using VelleVan.Data;
using SiCommonGUI.Controls.CustomElements;
using SiCommonGUI.Controls.CrystalLayer;
using VelleVan.Interfaces;
using VelleVan.Enum;
using FenraNo.SelectionList;
using FenraNo.Manager;
using VelleVan.Consts.IPS;
using VelleVan.Helpers;
using SiCommonGUI.Dialog.RestorationTypeDesignModeSelection;
using VelleVan.Documentation;
using VelleVan;
using System.Windows.Controls;
using System.Windows.Interop;
using SiCommonGUI.Communication;
using SiCommonGUI.Dialog.SwitchUser;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using VelleVan.Helper;
using FenraNo.CustomControls.ToothSelector;
using System.Windows.Threading;
using SiCommonGUI.Controls.SelectionList.GroupSelector;
using SiCommonGUI.Controls.SelectionList.TeethSelector;
using SiCommonGUI.ViewModel.Communication.Queue;
using SiCommonGUI.Helpers.IPS.BlockBasedSelector;
using SiCommonResources.Resources;
using SiCControls.Dialog.Base.DialogResult;
using SiCControls.Dialog;
using SiCommonGUI.ViewModels;
using SiCommonGui.App.Common;
using FenraNo.CustomControls;
using SiCommonGui.App.Modules.Sidebar;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Controls.SelectionList.RestorationSelector;
using VelleVan.Flags;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public partial class SiCStackArchiveControl : Control, SiISelectionList, SiISelectionList<SiSListItemInfoBase, SiESelectionListType>, SiIMonolithicList
    {
        /// <summary>
        /// Reads the key from the job model only. The setter writes it into both models, so the two
        /// agree as long as the key is changed through this property.
        /// </summary>
        public SiCSelectionListKey GuiElementKey
        {
            get
            {
                return SiCStackArchiveJobModel.Instance.GuiElementKey;
            }
            set
            {
                SiCStackArchiveJobModel.Instance.GuiElementKey = value;
                SiCStackArchiveOrderModel.Instance.GuiElementKey = value;
            }
        }

        /// <summary>
        /// True when at least one of the two models is visible. For example, hidden jobs and
        /// visible orders gives true.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return SiCStackArchiveJobModel.Instance.IsVisible || SiCStackArchiveOrderModel.Instance.IsVisible;
            }
            set
            {
                SiCStackArchiveJobModel.Instance.IsVisible = value;
                SiCStackArchiveOrderModel.Instance.IsVisible = value;
                // Both models have just received the same value. This call brings the control's
                // membership in the layer manager in line with that value.
                SetListVisibility();
            }
        }

        /// <summary>
        /// Explicit interface setter that forwards to the WPF IsEnabled property of this control.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<VelleVan.Consts.SiSListItemInfoBase, VelleVan.Consts.SiESelectionListType>.IsEnabled
        {
            set
            {
                this.IsEnabled = value;
            }
        }

        /// <summary>
        /// Sets the default style key to this type, so WPF looks up the theme style defined for
        /// SiCStackArchiveControl instead of the base Control style.
        /// </summary>
        static SiCStackArchiveControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackArchiveControl), new FrameworkPropertyMetadata(typeof(SiCStackArchiveControl)));
        }

        public void AddRange(IList list)
        {
            // OfType keeps only items of each type, so anything that is neither job nor order info
            // is dropped without notice. An empty input passes empty lists to both models.
            IList jobs = list.OfType<SiSStackJobInfo>().ToList();
            IList orders = list.OfType<SiSStackOrderInfo>().ToList();

            SiCStackArchiveJobModel.Instance.AddRange(jobs);
            SiCStackArchiveOrderModel.Instance.AddRange(orders);
        }

        public void AddItem(SiSListItemInfoBase info)
        {
            // The order type is tested first, so an object that is both order and job info goes
            // only to the order model. Items of any other type are ignored.
            if (info is SiSStackOrderInfo)
            {
                SiCStackArchiveOrderModel.Instance.AddItem(info);
            }
            else if (info is SiSStackJobInfo)
            {
                SiCStackArchiveJobModel.Instance.AddItem(info);
            }
        }

        public bool UpdateItem(SiSListItemInfoBase info)
        {
            // Stays false when info is neither order nor job info, so the caller sees no update
            // and neither model is touched.
            bool updateResult = false;
            if (info is SiSStackOrderInfo)
            {
                updateResult = SiCStackArchiveOrderModel.Instance.UpdateItem(info);
            }
            else if (info is SiSStackJobInfo)
            {
                updateResult = SiCStackArchiveJobModel.Instance.UpdateItem(info);
            }
            return updateResult;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            bool updateResult = false;
            // Same type dispatch as UpdateItem. The result is whatever the chosen model reports,
            // or false for other types.
            if(info is SiSStackOrderInfo)
            {
                updateResult = SiCStackArchiveOrderModel.Instance.RemoveItem(info);
            }
            else if (info is SiSStackJobInfo)
            {
                updateResult = SiCStackArchiveJobModel.Instance.RemoveItem(info);
            }
            return updateResult;
        }

        public void ClearItems()
        {
            SiCStackArchiveJobModel.Instance.ClearItems();
            SiCStackArchiveOrderModel.Instance.ClearItems();
        }

        public object GetSelectedItem()
        {
            return null;
        }

        public void SetListVisibility()
        {
            // The control is removed from the layer manager only when both models are hidden, and
            // added when either is visible. The Contains checks keep it from being added twice or
            // removed when it is absent.
            if (!SiCStackArchiveJobModel.Instance.IsVisible && !SiCStackArchiveOrderModel.Instance.IsVisible)
            {
                if (SiCConfigurationLayerManager.Instance.Items.Contains(this))
                {
                    SiCConfigurationLayerManager.Instance.Items.Remove(this);                 
                }
            }
            else if (!SiCConfigurationLayerManager.Instance.Items.Contains(this))
            {
                SiCConfigurationLayerManager.Instance.Items.Add(this);
            }

        }

        public void ListUpdateStarted()
        {
            // Notifies both models, job model first. ListUpdateCompleted below uses the same
            // order.
            SiCStackArchiveJobModel.Instance.ListUpdateStarted();
            SiCStackArchiveOrderModel.Instance.ListUpdateStarted();
        }

        public void ListUpdateCompleted()
        {
            SiCStackArchiveJobModel.Instance.ListUpdateCompleted();
            SiCStackArchiveOrderModel.Instance.ListUpdateCompleted();
        }
    }
}
