using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SystemMenu;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// The selection list of the system menu: keeps a view model for each of its top items, of
    /// the kind the item's info names.
    /// </summary>
    public class SiCSystemMenuManager : DependencyObject, SiISelectionList
    {
        private static SiCSystemMenuManager _instance;

        public static SiCSystemMenuManager Instance
        {
            get { return _instance ?? (_instance = new SiCSystemMenuManager()); }
        }

        public ObservableCollection<SiCSystemMenuItemViewModel> Items { get; } = new ObservableCollection<SiCSystemMenuItemViewModel>();

        public bool HasSystemMenu
        {
            get { return Items.Count > 0; }
        }

        public static SiCSystemMenuItemViewModel CreateSystemMenuItemVM(SiSSystemMenuItemInfo info)
        {
            return (SiCSystemMenuItemViewModel)Activator.CreateInstance(GetSystemMenuItemVMType(info), info);
        }

        /// <summary>
        /// The view model of the same kind whose item the info names, or null.
        /// </summary>
        public static SiCSystemMenuItemViewModel GetMatchingItemVM(SiSSystemMenuItemInfo info, IEnumerable<SiCSystemMenuItemViewModel> items)
        {
            Type type = GetSystemMenuItemVMType(info);
            return items.FirstOrDefault(item => item.GetType() == type && item.DoesInfoMatch(info));
        }

        /// <summary>
        /// A config, plugin or separator info has its own view model; any other info is a
        /// workflow message item.
        /// </summary>
        private static Type GetSystemMenuItemVMType(SiSSystemMenuItemInfo info)
        {
            return info.m_configItem != null ? typeof(SiCSystemMenuItemConfigViewModel)
                : info.m_pluginItem != null ? typeof(SiCSystemMenuItemPluginViewModel)
                : info.m_separatorItem != null ? typeof(SiCSystemMenuItemSeparatorViewModel)
                : typeof(SiCSystemMenuItemWorkflowMessageViewModel);
        }

        #region SiISelectionList

        public SiCSelectionListKey GuiElementKey
        {
            get { return SiCSelectionListManager.GetSelectionListKey(this); }
            set { SiCSelectionListManager.SetSelectionListKey(this, value); }
        }

        public SiESelectionListType SelectionListType { get; set; }

        public bool IsEnabled { get; set; } = true;

        public bool IsVisible { get; set; } = true;

        public Type ContainerType
        {
            get { return null; }
        }

        public void AddItem(SiSListItemInfoBase info)
        {
            Items.Add(CreateSystemMenuItemVM((SiSSystemMenuItemInfo)info));
        }

        public void AddRange(IList list)
        {
            foreach (SiSListItemInfoBase info in list)
            {
                AddItem(info);
            }
        }

        public bool UpdateItem(SiSListItemInfoBase info)
        {
            SiCSystemMenuItemViewModel item = GetMatchingItemVM((SiSSystemMenuItemInfo)info, Items);
            item?.Update((SiSSystemMenuItemInfo)info);
            return item != null;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            SiCSystemMenuItemViewModel item = GetMatchingItemVM((SiSSystemMenuItemInfo)info, Items);
            item?.Cleanup();
            return item != null && Items.Remove(item);
        }

        public void ClearItems()
        {
            foreach (SiCSystemMenuItemViewModel item in Items)
            {
                item.Cleanup();
            }
            Items.Clear();
        }

        public bool ShowOnCrystalLayer()
        {
            return false;
        }

        public object GetSelectedItem()
        {
            return null;
        }

        #endregion
    }
}
