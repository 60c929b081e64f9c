/*
 * Hosts the multi-layer bridge selection list. A converter maps a restoration layer to a Dock
 * side. The control owns its model and joins or leaves the configuration layer manager as the
 * model's items change. It also turns an item click into a selection message: the click command
 * bubbles up to the control's binding, which walks up to the image item, reads its view model and
 * sends the element ID with the model's GUI element key to the selection list manager.
 */
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections.Specialized;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Usable inline in XAML as a markup extension, since ProvideValue hands back this same
    /// instance instead of needing a resource.
    /// </summary>
    internal class SiCMultiLayerToDockPositionConverter : System.Windows.Markup.MarkupExtension,
    IValueConverter
    {

        public override object
        ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// Parses the value's text into a layer, so both the enum and its name string work.
        /// Framework and Connector dock to the bottom and Veneer to the top. Any other layer, an
        /// unparsable string or null yields UnsetValue, letting the binding fall back to its
        /// default.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                VelleVan.Consts.SiERestorationElementLayer layer;
                bool isParsed = Enum.TryParse(value.ToString(), out layer);

                if (isParsed)
                    switch (layer)
                    {
                        case VelleVan.Consts.SiERestorationElementLayer.Framework:
                        case VelleVan.Consts.SiERestorationElementLayer.Connector:
                            return Dock.Bottom;
                        case VelleVan.Consts.SiERestorationElementLayer.Veneer:
                            return Dock.Top;
                        default:
                            return DependencyProperty.UnsetValue;
                    }
            }


            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// One-way only; a two-way binding through this converter throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class SiCMultiLayerBridgeDefinitionControl : ItemsControl, INotifyPropertyChanged
    {
        public static readonly DependencyProperty MultiLayerBridgeModelProperty = DependencyProperty.Register("MultiLayerBridgeModel",
            typeof(SiCMultiLayerBridgeDefinitionModel), typeof(SiCMultiLayerBridgeDefinitionControl));

        public SiCMultiLayerBridgeDefinitionModel MultiLayerBridgeModel
        {
            get { return (SiCMultiLayerBridgeDefinitionModel)GetValue(MultiLayerBridgeModelProperty); }
            set { SetValue(MultiLayerBridgeModelProperty, value); }
        }

        public RoutedUICommand SingleClickCommand
        {
            get { return _singleClickCommand; }
        }

        readonly RoutedUICommand _singleClickCommand = new RoutedUICommand("SingleClickCommand", "SingleClickCommand",
           typeof(SiCMultiLayerBridgeDefinitionControl));

        /// <summary>
        /// The collection handler is attached to the model instance created here.
        /// </summary>
        public SiCMultiLayerBridgeDefinitionControl()
        {
            this.MultiLayerBridgeModel = new SiCMultiLayerBridgeDefinitionModel();
            this.MultiLayerBridgeModel.Items.CollectionChanged += Items_CollectionChanged;

            // Bound on this control, so the click command of an item bubbles up to it; the
            // Executed handler finds the item from the command's original source.
            this.CommandBindings.Add(new CommandBinding(SingleClickCommand, DoSingleClickCommand, CanDoClickCommand));
        }

        /// <summary>
        /// Re-evaluated on each collection change. While the model is visible and holds items, the
        /// control is registered with the layer manager once, since the Contains check prevents
        /// duplicates; otherwise it is removed if present. A change of IsVisible alone, without a
        /// collection change, is not seen here.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (MultiLayerBridgeModel.IsVisible && MultiLayerBridgeModel.Items.Count > 0)
            {
                if (!SiCConfigurationLayerManager.Instance.Items.Contains(this))
                    SiCConfigurationLayerManager.Instance.Items.Add(this);
            }
            else
            {
                if (SiCConfigurationLayerManager.Instance.Items.Contains(this))
                    SiCConfigurationLayerManager.Instance.Items.Remove(this);
            }
        }

        /// <summary>
        /// Clicks are never blocked by CanExecute.
        /// </summary>
        private void CanDoClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Clicks that don't come from inside an image item, or whose item has no restoration view
        /// model, are ignored and nothing is sent.
        /// </summary>
        private void DoSingleClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var listBoxItem = FenraNo.SiCVisualTreeTools.FindParent<SiCMultiLayerImageControlItem>(e.OriginalSource as DependencyObject, true);
            if (listBoxItem == null)
                return;

            var model = listBoxItem.DataContext as SiCRestorationElementSelectorInfoViewModel;
            if (model == null)
                return;

            // Each click sends isSelected as true; this handler never sends a deselection.
            VelleVan.Consts.SiSMessageWFASelectionListData messageData = new VelleVan.Consts.SiSMessageWFASelectionListData
            {
                m_sRestorationElementID = model.RestorationElementID,
                isSelected = true,
                selectionListKey = MultiLayerBridgeModel.GuiElementKey
            };

            SiCSelectionListManager.Instance.Send(messageData);
        }

        /// <summary>
        /// Separate from the model's notifications; it is raised only through
        /// InvokePropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, e);
        }
    }
}
