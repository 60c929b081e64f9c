/*
 * List model for tool aid items that keeps two derived values in step with its items. After any
 * collection change or item property change, it rescans the items for the first selected
 * power-user entry and caches that entry's function as SelectedToolAidFunction. On item property
 * changes it also adds selected collapsible items to nonCollapsingItems, which
 * CollapsedItemsViewSource exposes, and removes each item once a condition fails. A Reset of the
 * items empties that list. ShowHelpText reads and writes a user-scope configuration value
 * directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using VelleVan.Consts;

using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SidePanel.Controls;
using SiCommonGUI.Managers;

using FenraNo.Base;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SidePanel.Models
{
    public class SiCSidePanelToolAidListModel : SiCSelectionListCtrlModel<SiSToolAidItemInfo, SiCSidePanelToolAidButton>, SiISelectionList, SiISelectionList<SiSListItemInfoBase, SiESelectionListType>
    {
        #region Public Constructors

        /// <summary>
        /// The constructor is internal, so instances are created within this assembly. Subscribing
        /// to Items.CollectionChanged makes every add, remove or reset rescan the selected
        /// function.
        /// </summary>
        internal SiCSidePanelToolAidListModel()
        {
            ItemsViewSource.GroupDescriptions.Add(SiCSidePanelItemGroupDescription.Default);
            // ReSharper disable once VirtualMemberCallInConstructor
            Items.CollectionChanged += ItemsCollectionChanged;
        }
        #endregion Public Constructors

        private SiEToolAidFunction selectedToolAidFunction = SiEToolAidFunction.None;

        #region Public Properties

        public ObservableCollection<SiISelectionListItem> NonCollapsingItems
        {
            get
            {
                return nonCollapsingItems;
            }
        }

        public override bool ShowOnCrystalLayer()
        {
            return false;
        }
        #endregion Public Properties

        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ValidateSelectedToolAidFunction();
        }
        /// <summary>
        /// Takes the first item that is a SiCToolAidItemCtrlModel of type TypePowerUser and is
        /// selected. The cached value resets to None only when the list is empty. If items exist
        /// but none matches, the previously cached function is kept.
        /// </summary>
        private void ValidateSelectedToolAidFunction()
        {
            if (Items.Count > 0)
            {
                foreach (SiISelectionListItem item in Items)
                {
                    if (item is SiCToolAidItemCtrlModel)
                    {
                        SiCToolAidItemCtrlModel toolAidItem = item as SiCToolAidItemCtrlModel;
                        if (toolAidItem.ToolAidType == SiEToolAidItemType.TypePowerUser && toolAidItem.IsSelected)
                        {
                            selectedToolAidFunction = toolAidItem.ToolAidFunction;
                            break;
                        }
                    }
                }
            }
            else
            {
                selectedToolAidFunction = SiEToolAidFunction.None;
            }
        }
        #region "ISelectionList"

        public new void AddItem(SiSListItemInfoBase info)
        {
            base.AddItem((SiSToolAidItemInfo)info);
        }

        public new bool UpdateItem(SiSListItemInfoBase info)
        {
            return base.UpdateItem((SiSToolAidItemInfo)info);
        }

        public new bool RemoveItem(SiSListItemInfoBase info)
        {
            return base.RemoveItem((SiSToolAidItemInfo)info);
        }

        SiCSelectionListKey SiISelectionList.GuiElementKey { get => base.GuiElementKey; set => base.GuiElementKey = value; }

        #endregion "ISelectionList"

        /// <summary>
        /// Every item this model creates is a SiCToolAidItemCtrlModel, which the type checks in
        /// ValidateSelectedToolAidFunction and OnItemPropertyChanged rely on. A null info throws
        /// before any model is built.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSToolAidItemInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            var model = new SiCToolAidItemCtrlModel();
            model.Initialize(info);
            return model;
        }

        #region Protected Methods

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // Only a Reset clears nonCollapsingItems; removals of single items are not mirrored
            // here.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                nonCollapsingItems.Clear();
            }
        }

        protected override void OnItemPropertyChanged(SiIChildObject item, string propertyName)
        {
            // Check if any property of child notify object changes
            // When we have selected ToolAidItem, add to List so that it will not collapse when Tool is switched
            base.OnItemPropertyChanged(item, propertyName);
            if (item is SiCToolAidItemCtrlModel)
            {
                var toolAidItem = (SiCToolAidItemCtrlModel)item;
                // Example: a selected item with CanCollapse true, whose type is not
                // TypeNewBackupAccessory and whose function is neither UndoLastSoftwareUpdate nor
                // LoadProfileOptions, is added once because of the Contains guard. When it is
                // deselected, the next property change removes it. Remove on an absent item does
                // nothing.
                if (toolAidItem.CanCollapse &&
                    toolAidItem.IsSelected  &&
                    toolAidItem.ToolAidType             != SiEToolAidItemType.TypeNewBackupAccessory &&
                    toolAidItem.ToolAidFunction         != SiEToolAidFunction.UndoLastSoftwareUpdate &&
                    toolAidItem.ToolAidFunction         != SiEToolAidFunction.LoadProfileOptions) // add new item to the list if all conditions are true
                {
                    if (!nonCollapsingItems.Contains(toolAidItem))
                    {
                        nonCollapsingItems.Add(toolAidItem);
                    }
                }
                else // remove item from the list when on of the conditions is false
                {
                    nonCollapsingItems.Remove(toolAidItem);
                }
            }
            // Runs after every item property change, so a change of IsSelected also updates
            // SelectedToolAidFunction.
            ValidateSelectedToolAidFunction();
        }

        #endregion Protected Methods

        private readonly ObservableCollection<SiISelectionListItem> nonCollapsingItems = new ObservableCollection<SiISelectionListItem>();

        private readonly System.Windows.Data.CollectionViewSource collapsedItemsViewSource = new System.Windows.Data.CollectionViewSource();

        /// <summary>
        /// Binds the view source to nonCollapsingItems on first read; later reads return the same
        /// instance.
        /// </summary>
        public System.Windows.Data.CollectionViewSource CollapsedItemsViewSource
        {
            get
            {
                if (collapsedItemsViewSource.Source == null)
                {
                    collapsedItemsViewSource.Source = nonCollapsingItems;
                }
                return collapsedItemsViewSource;
            }
        }

        public SiEToolAidFunction SelectedToolAidFunction
        {
            get
            {
                return selectedToolAidFunction;
            }
        }

        /// <summary>
        /// Not cached: each get reads the ShowHelp entry of the ToolAid section in user scope, and
        /// each set writes it.
        /// </summary>
        public bool ShowHelpText
        {
            get
            {
                return SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.ToolAid, "ShowHelp", false, true);
            }
            set
            {
                SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.ToolAid, "ShowHelp", value);
            }
        }
    }
}
