/*
 * Keeps a WPF list of selectable items in step with a config parameter and sends the user's choice
 * back. OnOriginalValueChanged makes sure the backing collection and its view source exist.
 * OnUpdate rebuilds or resyncs the item view models from each incoming update and sets
 * SelectedItem and ImageSource from the selected entry. ListItem_PropertyChanged turns a newly
 * selected item into a SET message. Each item's ItemIndex ties it to its position in the
 * parameter's item list, so both lists must keep the same order and length.
 */
using VelleVan.Consts;
using FenraNo.Base;
using FenraNo.Collection;
using FenraNo.Collections;
using FenraNo.Manager;
using VelleVan;
using SiCommonGUI.Helpers;
using System.Windows;
using System.Windows.Media.Imaging;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterEditorListViewModel : SiCParameterEditorItemViewModel
    {
        #region Dependency Properties
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
        nameof(SelectedItem), typeof(SiCParameterEditorListItemViewModel), typeof(SiCParameterEditorListViewModel), new FrameworkPropertyMetadata(null));


        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(
        nameof(ImageSource), typeof(BitmapImage), typeof(SiCParameterEditorItemViewModel), new FrameworkPropertyMetadata(null));
        #endregion

        /// <summary>
        /// Holds the item view models, and Items is the view source over it used for binding.
        /// OnOriginalValueChanged creates it when it is still null.
        /// </summary>
        private SiCObservableCollection<SiCParameterEditorListItemViewModel> _itemsVM;
        public SiCTypedCollectionViewSource<SiCParameterEditorListItemViewModel> Items { get; private set; }

        /// <summary>
        /// Gets or sets the selected item.<br />
        /// </summary>
        /// <value>The selected item.</value>
        public SiCParameterEditorListItemViewModel SelectedItem
        {
            get { return (SiCParameterEditorListItemViewModel)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image source.<br />
        /// </summary>
        /// <value>The image source.</value>
        public BitmapImage ImageSource
        {
            get { return (BitmapImage)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public SiCParameterEditorListViewModel() : this(null)
        {
            // Items wraps whatever _itemsVM holds at this point.
            Items = new SiCTypedCollectionViewSource<SiCParameterEditorListItemViewModel>(_itemsVM);
        }

        public SiCParameterEditorListViewModel(SiSConfigParametersInfo originalValue)
            : base(originalValue)
        {
            Items = new SiCTypedCollectionViewSource<SiCParameterEditorListItemViewModel>(_itemsVM);
        }

        /// <summary>
        /// Unhooks each item's PropertyChanged before clearing, so removed items no longer post
        /// selection messages through this handler.
        /// </summary>
        private void ClearItems()
        {
            foreach(var item in _itemsVM)
            {
                item.PropertyChanged -= ListItem_PropertyChanged;
            }

            _itemsVM.Clear();
        }

        /// <summary>
        /// Creates the collection and its view source only when they are missing, then runs the
        /// base handling, so both exist before it.
        /// </summary>
        protected override void OnOriginalValueChanged(SiSConfigParametersInfo oldValue, SiSConfigParametersInfo newValue)
        {            
            if(_itemsVM == null)
            {
                _itemsVM = new SiCObservableCollection<SiCParameterEditorListItemViewModel>();
            }

            if(Items == null)
            {
                Items = new SiCTypedCollectionViewSource<SiCParameterEditorListItemViewModel>(_itemsVM);
            }
            
            base.OnOriginalValueChanged(oldValue, newValue);
        }

        protected override void OnUpdate(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdate(updateValue);

            // A null update is ignored once the base has seen it. A CLEAR action empties the list
            // but leaves SelectedItem and ImageSource as they were.
            if(updateValue == null)
                return;
            if(updateValue.eMsgAction == SiEMessageAction.CLEAR)
            {
                ClearItems();

                return;
            }

            int updateItemsCount = updateValue.m_ItemInfoList.Count;            
            bool isSelectedItemExist = false;
            
            // A different item count means entries can no longer be matched by index, so the list
            // is rebuilt. An equal count is resynced in place.
            if(updateItemsCount != _itemsVM.Count) //items count is changed
            {
                ClearItems();

                for(int i = 0; i < updateItemsCount; i++)
                {
                    string itemText = SiCLanguageManager.TranslateString(updateValue.m_ItemInfoList[i].m_sTextResourceKey, System.String.Empty);
                    // When the resource key has no translation, the item falls back to its index,
                    // e.g. the third entry shows "2".
                    if(System.String.IsNullOrWhiteSpace(itemText))
                    {
                        itemText = i.ToString();
                    }

                    // isSelected is read with .Value, so every entry must carry a value.
                    var listItem = new SiCParameterEditorListItemViewModel()
                    { 
                        ItemText = itemText, 
                        UniqueID = updateValue.m_ItemInfoList[i].m_sUniqueID,
                        IsSelected = updateValue.m_ItemInfoList[i].isSelected.Value
                    };

                    if(listItem.IsSelected)
                    {
                        isSelectedItemExist = true;

                        SelectedItem = listItem;
                        ImageSource = Application.Current.TryFindResource(updateValue.m_ItemInfoList[i].m_sImageResourceKey) as BitmapImage;
                    }

                    // The handler is attached after the initializer sets IsSelected, so building
                    // an item does not post a selection message.
                    listItem.PropertyChanged += ListItem_PropertyChanged;
                    listItem.ItemIndex = i;
                    listItem.ItemGroup = this.Header;

                    _itemsVM.Add(listItem);
                }

                // When no entry is selected, the first item is selected and its image is shown.
                // This IsSelected change goes through the hooked handler.
                if(!isSelectedItemExist && _itemsVM.Count > 0)
                {
                    _itemsVM[0].IsSelected = true;

                    SelectedItem = _itemsVM[0];
                    ImageSource = Application.Current.TryFindResource(updateValue.m_ItemInfoList[0].m_sImageResourceKey) as BitmapImage;
                }
            }
            else
            {                
                int index = 0;
                // Items are matched to update entries by position. If several entries are
                // selected, the last one ends up as SelectedItem and ImageSource.
                foreach(var listItem in _itemsVM)
                {
                    if(listItem.IsSelected != updateValue.m_ItemInfoList[index].isSelected.Value)
                    {
                        listItem.IsSelected = updateValue.m_ItemInfoList[index].isSelected.Value;
                    }

                    if(listItem.IsSelected)
                    {
                        SelectedItem = listItem;
                        ImageSource = Application.Current.TryFindResource(updateValue.m_ItemInfoList[index].m_sImageResourceKey) as BitmapImage;
                    }

                    index++;
                }                
            }
        }

        protected override double GetSelectionHeight()
        {
            // NaN is WPF's automatic size, so the selection area gets no fixed height and
            // stretches vertically instead.
            return double.NaN;
        }

        protected override VerticalAlignment GetSelectionVerticalAlignment()
        {
            return VerticalAlignment.Stretch;
        }

        private void ListItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SiCParameterEditorListItemViewModel item = sender as SiCParameterEditorListItemViewModel;
            if(item != null)
            {
                // Only a change to selected leads to a message. Deselection and changes to other
                // properties are ignored.
                if(item.IsSelected == true && e.PropertyName == nameof(item.IsSelected))
                {
                    SiSConfigParametersInfo listResponseObj = SiCDeepCopyHelper.DeepCopy<SiSConfigParametersInfo>(this.OriginalValue);
                    listResponseObj.eMsgAction = SiEMessageAction.SET;
                    
                    // No message is posted while IsUpdating is true.
                    if(IsUpdating == false)
                    {
                        var listItem = this.OriginalValue.m_ItemInfoList[item.ItemIndex];

                        listItem.isSelected = item.IsSelected;
                        listItem.eMsgAction = SiEMessageAction.SET;

                        // The deep copy keeps the parameter's other fields, but its list is cut
                        // down to the one entry at the item's index, marked selected with a SET
                        // action, so the message carries only that change.
                        listResponseObj.m_ItemInfoList.Clear();
                        listResponseObj.m_ItemInfoList.Add(listItem);

                        var additional = new SiCSelectionListKey(SiESelectionTarget.SCREENSELECTION);
                        new SiCAPIMessageWFASelectionListLevel2(listResponseObj, additional).Post();
                    }
                }
            }
        }
    }
}
