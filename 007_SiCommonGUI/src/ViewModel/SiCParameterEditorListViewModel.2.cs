/*
 * Turns a selection-list parameter from the configuration message into a list of selectable item
 * view models, and reports user choices back. OnUpdate either rebuilds the items when the
 * message's entry count differs from the current item count, or otherwise copies only the
 * selection flags by position. Each item keeps its position in the message's entry list. When a
 * user selects an item, ListItem_PropertyChanged uses that position to pick the matching entry of
 * OriginalValue and posts it as a single-entry refresh message. SelectedItem and ImageSource
 * follow the selected items seen during an update.
 */
namespace SiCommonGUI.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using VelleVan;
    using VelleVan.Consts;
    using SiCommonGUI.Helpers;
    using SiCommonGUI.Presentation;
    using SiCommonGUI.ViewModel.Command;
    using FenraNo;
    using FenraNo.Base;
    using FenraNo.Collection;
    using FenraNo.Collections;
    using FenraNo.Manager;
    using FenraNo.Sound;

    /// <summary>
    /// ListItem for <see cref="SiCParameterEditorListViewModel"/>
    /// </summary>
    public class SiCParameterEditorListItemViewModel : SiCSelectableItemNotifyObject
    {
        #region member

        #endregion member

        #region property

        /// <summary>
        /// Item index in property collection
        /// </summary>
        public int ItemIndex { get; set; }

        /// <summary>
        /// Item Group
        /// </summary>
        public string ItemGroup { get; set; }

        /// <summary>
        /// Item text dependency property
        /// </summary>
        public static readonly DependencyProperty ItemTextProperty =
            DependencyProperty.Register(
                "ItemText",
                typeof(string),
                typeof(SiCParameterEditorListItemViewModel),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Item text
        /// </summary>
        public string ItemText
        {
            // Holds the translated text, or the item's position as text when the translation is
            // blank; it is stored in a dependency property so views can bind to it.
            get { return (string)this.GetValue(ItemTextProperty); }
            set { this.SetValue(ItemTextProperty, value); }
        }

        /// <summary>
        /// Item ID dependency property
        /// </summary>
        public static readonly DependencyProperty UniqueIDProperty =
            DependencyProperty.Register(
                "UniqueID",
                typeof(string),
                typeof(SiCParameterEditorListItemViewModel),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Item ID
        /// </summary>
        public string UniqueID
        {
            // Copied from the message entry when the list is rebuilt; later selection-only updates
            // leave it as it is.
            get { return (string)this.GetValue(UniqueIDProperty); }
            set { this.SetValue(UniqueIDProperty, value); }
        }

        #endregion property
    }

    /// <summary>
    /// List-ParameterEditorItem
    /// </summary>
    public class SiCParameterEditorListViewModel : SiCParameterEditorItemViewModel
    {
        #region mmember

        /// <summary>
        /// Backing collection of the list items, created on first use in OnOriginalValueChanged;
        /// Items is a typed view over it, and every item added here stays subscribed to
        /// ListItem_PropertyChanged until ClearItems detaches it.
        /// </summary>
        private SiCObservableCollection<SiCParameterEditorListItemViewModel> _itemsVM;

        #endregion mmember

        #region public properties

        /// <summary>
        /// Items
        /// </summary>
        public SiCTypedCollectionViewSource<SiCParameterEditorListItemViewModel> Items { get; private set; }

        /// <summary>
        /// Selected item
        /// </summary>
        public SiCParameterEditorListItemViewModel SelectedItem
        {
            // Set during OnUpdate to the selected item, or to the first item when the message
            // marks no entry as selected.
            get { return (SiCParameterEditorListItemViewModel)this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(SiCParameterEditorListItemViewModel), typeof(SiCParameterEditorListViewModel), new FrameworkPropertyMetadata(null));


        /// <summary>
        /// Image source
        /// </summary>
        public BitmapImage ImageSource
        {
            // Image found by the selected entry's image resource key; null when no resource with
            // that key exists or the resource is not a BitmapImage.
            get { return (BitmapImage)this.GetValue(ImageSourceProperty); }
            set { this.SetValue(ImageSourceProperty, value); }
        }
        public static readonly DependencyProperty ImageSourceProperty =
           DependencyProperty.Register("ImageSource", typeof(BitmapImage), typeof(SiCParameterEditorItemViewModel), new FrameworkPropertyMetadata(null));
        #endregion public properties
        #region ctor/dtor

        /// <summary>
        /// Standard constructor
        /// </summary>
        public SiCParameterEditorListViewModel():this(null)
        {
            Items = new SiCTypedCollectionViewSource<SiCParameterEditorListItemViewModel>(_itemsVM);
        }

        /// <summary>
        /// Constructor with OriginalValue
        /// </summary>
        public SiCParameterEditorListViewModel(SiSConfigParametersInfo originalValue)
            : base(originalValue)
        {
            // Items wraps whatever _itemsVM refers to at this point; OnOriginalValueChanged
            // creates both when they are still null.
            Items = new SiCTypedCollectionViewSource<SiCParameterEditorListItemViewModel>(_itemsVM);
        }

        #endregion ctor/dtor

        #region public methods

        #endregion public methods

        #region private Methods

        /// <summary>
        /// Detaches the change handler from each item before emptying the collection, so removed
        /// items can no longer post selection messages through this list.
        /// </summary>
        private void ClearItems()
        {
            foreach (var i in _itemsVM)
            {
                i.PropertyChanged -= ListItem_PropertyChanged;
            }

            _itemsVM.Clear();
        }

        #endregion private Methods

        #region Overrides

        /// <summary>
        /// OnOriginalValueChanged
        /// </summary>
        protected override void OnOriginalValueChanged(
            SiSConfigParametersInfo oldValue,
            SiSConfigParametersInfo newValue)
        {
            // Creates the collection and its view before the base class handles the new value, so
            // the base handling and later updates find them present.
            if (_itemsVM == null)
            {
                _itemsVM = new SiCObservableCollection<SiCParameterEditorListItemViewModel>();
            }

            if (Items == null)
            {
                Items = new SiCTypedCollectionViewSource<SiCParameterEditorListItemViewModel>(_itemsVM);
            }

            base.OnOriginalValueChanged(oldValue, newValue);
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="updateValue"></param>
        protected override void OnUpdate(SiSConfigParametersInfo updateValue)
        {
            // The base handling runs first, even for a null message; a null message then leaves
            // the items unchanged.
            base.OnUpdate(updateValue);

            if (updateValue == null)
            {
                return;
            }

            Debug.Assert(updateValue != null);
            // A Remove action empties the list and ignores the entries in the message.
            if (updateValue.eMsgAction == SiEMessageAction.Remove)
            {
                ClearItems();
            }
            else
            {
                // hasAnySelectedItem records whether the message marked at least one entry as
                // selected, so the first item can be chosen as a fallback.
                int count = updateValue.m_ItemInfoList.Count;
                bool hasAnySelectedItem = false;

                // if item count is changed we have to redraw the whole collection
                if (count != _itemsVM.Count)
                {
                    ClearItems();

                    for (int ii = 0; ii < count; ii++)
                    {
                        string itemsStr = SiCLanguageManager.TranslateString(updateValue.m_ItemInfoList[ii].m_sTextResourceKey);

                        // Example: if the third entry's resource key translates to blank text,
                        // itemsStr becomes "2", its zero-based index.
                        if (string.IsNullOrWhiteSpace(itemsStr))
                        {
                            itemsStr = ii.ToString();
                        }

                        SiCParameterEditorListItemViewModel item =
                            new SiCParameterEditorListItemViewModel();

                        item.ItemText = itemsStr;
                        item.UniqueID = updateValue.m_ItemInfoList[ii].m_sUniqueID;
                        // isSelected is nullable and is read with .Value, so each entry must carry
                        // a selection flag here; otherwise an InvalidOperationException is thrown.
                        item.IsSelected = updateValue.m_ItemInfoList[ii].isSelected.Value;
                        // When several entries are selected, each one overwrites SelectedItem and
                        // ImageSource, so the last selected entry wins.
                        if (item.IsSelected)
                        {
                            hasAnySelectedItem = true;
                            this.SelectedItem = item;
                            this.ImageSource = Application.Current.TryFindResource(updateValue.m_ItemInfoList[ii].m_sImageResourceKey) as BitmapImage;
                        }

                        // The handler is attached only after IsSelected is set, so the initial
                        // selection taken from the message does not reach
                        // ListItem_PropertyChanged.
                        item.PropertyChanged += ListItem_PropertyChanged;

                        // Short cut to remember additional information needed
                        item.ItemIndex = ii;
                        // ItemIndex must equal the entry's position, because
                        // ListItem_PropertyChanged uses it to index OriginalValue.m_ItemInfoList;
                        // ItemGroup takes this list's Header.
                        item.ItemGroup = this.Header;

                        _itemsVM.Add(item);
                    }

                    // Fallback when there are items but no selected entry: the first item is
                    // selected and entry 0's image is used. Because the handler is already
                    // attached, this selection reaches ListItem_PropertyChanged, which posts only
                    // if IsUpdating is false at that moment.
                    if (!hasAnySelectedItem
                        && this._itemsVM.Count > 0)
                    {
                        // Default selected item is the first one
                        this._itemsVM[0].IsSelected = true;
                        this.SelectedItem = this._itemsVM[0];
                        this.ImageSource = Application.Current.TryFindResource(updateValue.m_ItemInfoList[0].m_sImageResourceKey) as BitmapImage;
                    }
                }
                else
                {
                    // only update IsSelected of items
                    int ii = 0;
                    // The count is unchanged, so positions are assumed to match the message one to
                    // one. Only the selection flags, selected item and image are refreshed, and the
                    // items are not recreated.
                    foreach (SiCParameterEditorListItemViewModel item in _itemsVM)
                    {
                        // Relies on m_ItemInfoList having the same order as _itemsVM; a flag is
                        // written only when it differs from the item's current value.
                        if (item.IsSelected != updateValue.m_ItemInfoList[ii].isSelected.Value)
                        {
                            item.IsSelected = updateValue.m_ItemInfoList[ii].isSelected.Value;
                        }
                        // Each selected item in order overwrites SelectedItem and ImageSource, so
                        // the last one is kept.
                        if (item.IsSelected)
                        {
                            this.SelectedItem = item;
                            this.ImageSource = Application.Current.TryFindResource(updateValue.m_ItemInfoList[ii].m_sImageResourceKey) as BitmapImage;
                        }
                        ii++;
                    }
                }
            }
        }

        /// <summary>
        /// Get item height
        /// </summary>
        /// <returns></returns>
        protected override double GetSelectionHeight()
        {
            // NaN lets the list size itself to its content instead of using a fixed height.
            return double.NaN;
        }

        /// <summary>
        /// Get item vertical alignment
        /// </summary>
        /// <returns></returns>
        protected override VerticalAlignment GetSelectionVerticalAlignment()
        {
            // Stretch makes the list fill the space the container gives it.
            return VerticalAlignment.Stretch;
        }

        #endregion Overrides

        #region ListItem Events

        /// <summary>
        /// Reacts only when an item becomes selected; deselection changes are ignored.
        /// </summary>
        private void ListItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SiCParameterEditorListItemViewModel itemVM = sender as SiCParameterEditorListItemViewModel;

            if (itemVM != null
                && itemVM.IsSelected)
            {
                if (e.PropertyName == "IsSelected")
                {
                    // create new item, base item for one which was send before by frontend,
                    // by default all items are deselected
                    SiSConfigParametersInfo newValue = SiCDeepCopyHelper.DeepCopy<SiSConfigParametersInfo>(this.OriginalValue);
                    newValue.eMsgAction = SiEMessageAction.Refresh;

                    // send selection only if selection was done be User (not UpdateMessage)
                    if (!this.IsUpdating)
                    {
                        // The entry at the item's index in OriginalValue takes the new selection
                        // and becomes the only entry of the outgoing message. Example: selecting
                        // the item with ItemIndex 2 posts a message whose m_ItemInfoList holds
                        // just entry 2 with isSelected true.
                        SiSParameterListItemInfo itemInfo = this.OriginalValue.m_ItemInfoList[itemVM.ItemIndex];
                        itemInfo.isSelected = itemVM.IsSelected;
                        itemInfo.eMsgAction = SiEMessageAction.Refresh;

                        newValue.m_ItemInfoList.Clear();
                        newValue.m_ItemInfoList.Add(itemInfo);
                        // The message is addressed with the PresetEditor selection target and
                        // posted.
                        SiCSelectionListKey key = new SiCSelectionListKey(SiESelectionTarget.PresetEditor);
                        
                        new SiCAPIMessageWFASelectionListLevel2(newValue, key).Post();
                    }
                }
            }
        }

        #endregion ListItem Events
    }
}
