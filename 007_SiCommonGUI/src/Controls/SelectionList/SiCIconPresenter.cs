using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// The plain list that shows the items of a selection list as icons: one icon presenter
    /// button a info, of the button type made for the info's type (the base button for others).
    /// A button finds the infos of its item (IsInfoMatchesTo) and answers its clicks to the core.
    /// </summary>
    public class SiCIconPresenter : ItemsControl, SiISelectionList
    {
        private static readonly Dictionary<Type, Func<SiCIconPresenterButton>> ButtonTypes = new Dictionary<Type, Func<SiCIconPresenterButton>>
        {
            { typeof(SiSAcqLiveViewOptionInfo), () => new SiCIconPresenterButtonAcqLiveViewOption() },
            { typeof(SiSBridgeElementInfo), () => new SiCIconPresenterButtonBridgeElement() },
            { typeof(SiSRestorationTypeInfo), () => new SiCIconPresenterButtonRestorationType() },
            { typeof(SiSDesignModeInfo), () => new SiCIconPresenterButtonDesignMode() },
            { typeof(SiSThumbnailInfo), () => new SiCIconPresenterButtonThumbnail() },
            { typeof(SiSRecentFileInfo), () => new SiCIconPresenterButtonRecentFiles() },
            { typeof(SiSConfigParametersInfo), () => new SiCIconPresenterButtonConfigParameters() },
            { typeof(SiSToolAidItemInfo), () => new SiCIconPresenterButtonToolAidContent() },
            { typeof(SiSToolAidAdminItemInfo), () => new SiCIconPresenterButtonToolAidContent() },
            { typeof(SiSMillOptionsInfo), () => new SiCIconPresenterButtonMillOptions() },
            { typeof(SiSMillStackExportInfo), () => new SiCIconPresenterButtonStackExport() },
        };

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
            Func<SiCIconPresenterButton> createButton;
            SiCIconPresenterButton button = ButtonTypes.TryGetValue(info.GetType(), out createButton) ? createButton() : new SiCIconPresenterButton();
            button.ListKey = GuiElementKey;
            button.ItemInfo = info;
            Items.Add(button);
        }

        public void AddRange(IList list)
        {
            foreach (SiSListItemInfoBase info in list)
            {
                AddItem(info);
            }
        }

        /// <summary>
        /// Returns false when the list holds no item for the info.
        /// </summary>
        public bool UpdateItem(SiSListItemInfoBase info)
        {
            SiCIconPresenterButton button = GetItem(info);
            if (button == null)
            {
                return false;
            }
            button.ItemInfo = info;
            return true;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            SiCIconPresenterButton button = GetItem(info);
            if (button == null)
            {
                return false;
            }
            Items.Remove(button);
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
        /// The first selected item, or null.
        /// </summary>
        public object GetSelectedItem()
        {
            foreach (SiCIconPresenterButton item in Items)
            {
                if (item.Selected)
                {
                    return item;
                }
            }
            return null;
        }

        private SiCIconPresenterButton GetItem(SiSListItemInfoBase info)
        {
            foreach (SiCIconPresenterButton item in Items)
            {
                if (item.IsInfoMatchesTo(info))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
