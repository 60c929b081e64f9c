/*
 * Wraps each filter option in a SiCFilterOptionsViewItem container and turns a left-button press
 * on an item's icon area into a toggle request for the selection list manager.
 * GetContainerForItemOverride builds each container and hooks it to OnPreviewMouseLeftButtonDown.
 * When the DataContext is a SiCFilterOptionsManagerVM whose key targets FILTER_OPTION_CHIPMOVING,
 * it also gives the container a fixed icon and horizontal text. The click handler takes the list
 * key from that view model and the option and checked state from the item's dynamic data, then
 * sends the inverted state; nothing here writes that state back.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.FilterOptions
{
    /// <summary>
    /// Repräsentiert eine Sammlung von Optionen zur Filterung von Patienten.
    /// </summary>
    public class SiCFilterOptionsItemsControl : ItemsControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Points the default style key at this type, so WPF applies the theme style keyed by this
        /// class instead of the plain ItemsControl style.
        /// </summary>
        static SiCFilterOptionsItemsControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFilterOptionsItemsControl), new FrameworkPropertyMetadata(typeof(SiCFilterOptionsItemsControl)));
        }

        /// <summary>
        /// erzeugt und liefert den neuen Container (SiCFilterOptionsViewItem).
        /// </summary>
        /// <returns></returns>
        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            // WPF calls this only for items that are not their own container, as decided by
            // IsItemItsOwnContainerOverride.
            var filterOptionsViewItem = new SiCFilterOptionsViewItem();

            // The preview (tunneling) event reaches the handler before the ListViewItem's own
            // mouse handling; the handler never marks it handled, so normal item selection still
            // follows.
            filterOptionsViewItem.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;

            // The DataContext is read when the container is created, so containers made earlier
            // keep the icon and orientation they got then.
            SiCFilterOptionsManagerVM filterOptionsManagerVM = DataContext as SiCFilterOptionsManagerVM;
            if (filterOptionsManagerVM != null 
                && filterOptionsManagerVM.GuiElementKey.GetTarget() == SiESelectionTarget.FILTER_OPTION_CHIPMOVING)
            {                
                // set a fixed icon
                var img = SiCResourceHelper.FindImageSource("IDI_FilterOption");
                // If the resource is not found, Icon keeps its registered default of null.
                if (img != null)
                {
                    filterOptionsViewItem.Icon = img;
                }

                // OrientationText otherwise stays at its registered default, Vertical.
                filterOptionsViewItem.OrientationText = System.Windows.Controls.Orientation.Horizontal;
            }

            return filterOptionsViewItem;
        }

        /// <summary>
        /// stellt sicher, dass das gegebene Element mit seinem eigenen Container (SiCFilterOptionsViewItem) dargestellt wird.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            bool isItemItsOwnContainerOverride = false;
            // Items that are already SiCFilterOptionsViewItem are shown as they are and never pass
            // through GetContainerForItemOverride, so they get no click handler.
            if (item is SiCFilterOptionsViewItem)
            {
                isItemItsOwnContainerOverride = true;
            }
            return isItemItsOwnContainerOverride;
        }

        /// <summary>
        /// handled das MouseLeftButtonDown event 
        /// und sendet bei einem Klick auf das Icon die umgeschaltete Filteroption an den SiCSelectionListManager.
        /// </summary>
        protected void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A disabled control ignores the press completely and sends nothing.
            if (IsEnabled)
            {
                // SiCFilterOptionsViewItem derives from ListViewItem, so containers created above
                // pass this cast.
                ListViewItem listViewItem = sender as ListViewItem;
                if (listViewItem != null)
                {
                    Point pos = e.GetPosition(listViewItem);

                    // The position is relative to the item's top-left corner, in
                    // device-independent units; for example, (40, 20) sends a message and (70, 10)
                    // does nothing.
                    if (pos.X <= 69d && pos.Y <= 66d) //click on icon of filter option item
                    {
                        SiCFilterOptionsManagerVM filterOptionsManagerVM = DataContext as SiCFilterOptionsManagerVM;
                        if (filterOptionsManagerVM != null)
                        {
                            // The key tells the manager which selection list the click came from.
                            SiSMessageWFASelectionListData message =
                                new SiSMessageWFASelectionListData
                                {
                                    selectionListKey = filterOptionsManagerVM.GuiElementKey,
                                    selectionClickType =
                                        SiESelectionClickType.SELECTIONCLICKTYPE_FILTER_OPTION_ITEM_CLICK
                                };

                            FrameworkElement viewItem = sender as FrameworkElement;
                            // This is the data item WPF assigned to the container; any other type
                            // sends nothing.
                            SiCSelectionListItemDynamicModel viewItemDataContext = viewItem.DataContext as SiCSelectionListItemDynamicModel;
                            if (viewItemDataContext != null)
                            {
                                // This is a direct cast, so a Data object that is not an
                                // IDictionary<string, object> throws. A missing "FilterOption" or
                                // "TsChecked" key also throws, from the indexer.
                                var viewItemInfo = (System.Collections.Generic.IDictionary<string, object>)(object)viewItemDataContext.Data;
                                if (viewItemInfo != null)
                                {
                                    var filterOption = new SiSFilterOptionsItemInfo();
                                    filterOption.m_eFilterOption = (SiEFilterOption)viewItemInfo["FilterOption"];
                                    // For example, TsChecked true is sent as m_tsChecked false;
                                    // the item's own data stays as it is.
                                    filterOption.m_tsChecked = !(bool)viewItemInfo["TsChecked"]; // toggle selection
                                    message.m_FilterOptionItemInfo = filterOption;
                                    SiCSelectionListManager.Instance.Send(message);
                                }
                            }                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event für Propertyänderungen.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Event für schreibgeschützte Propertyänderungen.
        /// Das Event wird, üblicherweise von Klassen abgeleiteten Klassen, aufgerufen.
        /// </summary>
        /// <param name="e">Ereignisargumente</param>
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            // A local copy keeps the delegate from becoming null between the check and the call if
            // the last subscriber leaves meanwhile.
            var ph = PropertyChanged;
            if (ph != null)
            {
                ph(this, e);
            }
        }
    }
}
