/*
 * An ItemsControl that owns a multi-layer bridge definition model and registers itself with the
 * configuration layer manager while that model is visible and has items. Each change to the
 * model's Items collection rechecks this and adds the control to
 * SiCConfigurationLayerManager.Instance.Items, or removes it, without creating duplicates. Clicks
 * on items reach the control as the routed SingleClickCommand. The handler walks up from the
 * clicked element to the enclosing SiCMultiLayerImageControlItem, takes its restoration element
 * view model, and sends a selection message keyed by the model's GuiElementKey to
 * SiCSelectionListManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using VelleVan.Consts;
using FenraNo.SelectionList;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCMultiLayerBridgeDefinitionControl : ItemsControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The command is an instance field, so each control has its own command object; items must
        /// raise this instance (read through SingleClickCommand) for the constructor's binding to
        /// catch it.
        /// </summary>
        private readonly RoutedUICommand _singleClickCommand = new RoutedUICommand("SingleClickCommand", "SingleClickCommand", typeof(SiCMultiLayerBridgeDefinitionControl));
        public static readonly DependencyProperty MultiLayerBridgeModelProperty = DependencyProperty.Register("MultiLayerBridgeModel", typeof(SiCMultiLayerBridgeDefinitionModel), typeof(SiCMultiLayerBridgeDefinitionControl));

        public SiCMultiLayerBridgeDefinitionModel MultiLayerBridgeModel
        {
            get
            {
                return (SiCMultiLayerBridgeDefinitionModel)GetValue(MultiLayerBridgeModelProperty);
            }
            set
            {
                SetValue(MultiLayerBridgeModelProperty, value);
            }
        }

        public SiCMultiLayerBridgeDefinitionControl()
        {
            // The handler is attached to the Items of the model created here; assigning another
            // model through the dependency property later does not move the subscription.
            MultiLayerBridgeModel = new SiCMultiLayerBridgeDefinitionModel();
            MultiLayerBridgeModel.Items.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Items_CollectionChanged);
            // Bound on this control, so the click command of an item bubbles up to it; the
            // Executed handler finds the item from the command's original source.
            this.CommandBindings.Add(new CommandBinding(SingleClickCommand, DoSingleClickCommand, CanDoClickCommand));
        }
        
        /// <summary>
        /// Registration is rechecked only when Items changes, so a change of IsVisible alone does
        /// not add or remove the control. The Contains checks keep at most one entry for this
        /// control.
        /// </summary>
        void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if ((MultiLayerBridgeModel.IsVisible)  && (MultiLayerBridgeModel.Items.Count > 0))
            {
                if (!SiCConfigurationLayerManager.Instance.Items.Contains(this))
                {
                    SiCConfigurationLayerManager.Instance.Items.Add(this);
                }
            }
            else
            {
                if (SiCConfigurationLayerManager.Instance.Items.Contains(this))
                {
                    SiCConfigurationLayerManager.Instance.Items.Remove(this);
                }
            }

        }

        public System.Windows.Input.RoutedUICommand SingleClickCommand
        {
            get { return _singleClickCommand; }
        }

        /// <summary>
        /// The command can always execute; filtering happens in the Executed handler.
        /// </summary>
        private void CanDoClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
               

        /// <summary>
        /// The item is the one the command was raised on or in. Anything without a restoration
        /// element view model as DataContext is ignored.
        /// </summary>
        private void DoSingleClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Controls.ListBoxItem item = FenraNo.SiCVisualTreeTools.FindParent<SiCMultiLayerImageControlItem>(e.OriginalSource as DependencyObject, true);
            if (item == null)
            {
                return;
            }

            SiCRestorationElementSelectorInfoViewModel element = item.DataContext as SiCRestorationElementSelectorInfoViewModel;
            
            if (element == null)
            {
                return;
            }

            // The message always marks the element as selected, so a repeated click selects again
            // rather than toggling.
            SiSMessageWFASelectionListData messageData = new SiSMessageWFASelectionListData()
            {
                m_sRestorationElementID = element.RestorationElementID,
                isSelected = true,
                selectionListKey = MultiLayerBridgeModel.GuiElementKey
            };

            SiCSelectionListManager.Instance.Send(messageData);
        }

        #region --------------- INotifyPropertyChanged ------------------
        public event PropertyChangedEventHandler PropertyChanged;
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
