using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.Controls.SelectionList;
using VelleVan.Consts;

namespace FenraNo
{
    /// <summary>
    /// The plain list that shows the items of a selection list as icons; its items are the infos
    /// of the list.
    /// </summary>
    public class SiCIconPresenter : ItemsControl, SiISelectionList
    {
        public SiCIconPresenter()
        {
            Loaded += (sender, e) => OnLoaded(e);
            Unloaded += (sender, e) => OnUnloaded(e);
        }

        protected virtual void OnLoaded(RoutedEventArgs e)
        {
        }

        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
        }

        public SiCSelectionListKey GuiElementKey { get; set; }

        public SiESelectionListType SelectionListType { get; set; }

        bool FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsVisible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// The type of the containers the list wants for its items; null for the default ones.
        /// </summary>
        public Type ContainerType
        {
            get { return null; }
        }

        public void AddItem(SiSListItemInfoBase info)
        {
            Items.Add(info);
        }

        public void AddRange(IList list)
        {
            foreach (SiSListItemInfoBase info in list)
            {
                AddItem(info);
            }
        }

        /// <summary>
        /// Returns false when the list holds no item equal to the info.
        /// </summary>
        public bool UpdateItem(SiSListItemInfoBase info)
        {
            int index = Items.IndexOf(info);
            if (index < 0)
            {
                return false;
            }
            Items[index] = info;
            return true;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            if (!Items.Contains(info))
            {
                return false;
            }
            Items.Remove(info);
            return true;
        }

        public void ClearItems()
        {
            Items.Clear();
        }

        /// <summary>
        /// Whether the list is pinned to the crystal layer.
        /// </summary>
        public virtual bool ShowOnCrystalLayer()
        {
            return true;
        }

        /// <summary>
        /// The first item whose info is selected, or null.
        /// </summary>
        public object GetSelectedItem()
        {
            foreach (object item in Items)
            {
                if ((item as SiSListItemInfoBase)?.isSelected == true)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
