/*
 * Two classes work together here. The first is a selection-list model of config plugin entries
 * that shows its Items through a CollectionView. The second is a WPF control that owns one such
 * model and keeps itself in the configuration layer manager's Items according to the model's
 * state, checked again on every collection change. Link and toggle routed commands are bound when
 * the control loads. Both commands build a SiSMessageWFASelectionListData from the first item
 * through a response builder and send it via the selection list manager; the link command can
 * instead open a hyperlink's URI.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel.Description;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Documents;
using System.Resources;

using SiCommonResources;
using FenraNo.SelectionList;
using System.Collections.Specialized;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Controls.CrystalLayer;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCConfigPluginDetailModel : SiCSelectionListModel<SiSConfigPluginInfo>, SiIMonolithicList
    {
        /// <summary>
        /// Created once in the constructor over this.Items, so it reflects that same collection;
        /// being readonly, the view object is never swapped and callers can keep a reference to it.
        /// </summary>
        private readonly CollectionView _itemCollection;

        public CollectionView ItemCollection
        {
            get { return _itemCollection; }
        }

        public SiCConfigPluginDetailModel()
        {
            _itemCollection = new CollectionView(this.Items);
        }

        /// <summary>
        /// Each call produces a new, empty view model; nothing from info is copied in this method.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSConfigPluginInfo info)
        {
            SiCConfigPluginInfoViewModel result = new SiCConfigPluginInfoViewModel(); 

            return result;
        }

        /// <summary>
        /// Finds the existing view model for info. A comparer is chosen from info, and with no
        /// comparer the lookup yields null. Otherwise Items are scanned in order and the first one
        /// the comparer accepts is returned, or null when none match; the foreach casts each item
        /// to SiCConfigPluginInfoViewModel.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSConfigPluginInfo info)
        {
            SiISelectionListItemViewModelComparer comprarer = SiCItemViewModelComparerFactory.CreateComparer(info);

            if (comprarer == null)
            {
                return null;
            }

            foreach (SiCConfigPluginInfoViewModel item in this.Items)
            {
                if (comprarer.Compare(item, info))
                {
                    return item;
                }
            }

            return null;
        }

        public override bool ShowOnCrystalLayer()
        {
            return false;
        }

        protected override void OnSortDirectionChanged(System.ComponentModel.ListSortDirection sortDirection)
        {
            base.OnSortDirectionChanged(sortDirection);
        }

        #region SiIUpdateableList Members

        public void ListUpdateStarted()
        {
        }

        /// <summary>
        /// After an update, a non-empty view is moved to its first item and refreshed so it
        /// re-reads Items; the ItemCollection notice is raised even for an empty list, so bindings
        /// re-read the view either way.
        /// </summary>
        public void ListUpdateCompleted()
        {
            if (ItemCollection.Count > 0)
            {
                ItemCollection.MoveCurrentToFirst();
                ItemCollection.Refresh();
            }
            OnPropertyChanged("ItemCollection");
        }

        #endregion
    }


    public class SiCConfigPluginDetail : Control
    {
        public SiCConfigPluginDetailModel PluginModel
        {
            get { return (SiCConfigPluginDetailModel)GetValue(PluginModelProperty); }
            set { SetValue(PluginModelProperty, value); }
        }

        public static readonly DependencyProperty PluginModelProperty;
        /// <summary>
        /// Command objects belong to each control instance and take effect only after OnLoaded adds
        /// bindings that route them to the handlers below.
        /// </summary>
        private readonly RoutedUICommand _linkCommand = new RoutedUICommand("link", "LinkCommand", typeof(SiCConfigPluginDetail));
        private readonly RoutedUICommand _toggleCommand = new RoutedUICommand("toggle", "ToggleCommand", typeof(SiCConfigPluginDetail));

        #region constructors & destructor
        static SiCConfigPluginDetail()
        {
            PluginModelProperty = DependencyProperty.Register("PluginModel", typeof(SiCConfigPluginDetailModel), typeof(SiCConfigPluginDetail));
            // Makes WPF look up this control's default style by its own type instead of by
            // Control's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCConfigPluginDetail), new FrameworkPropertyMetadata(typeof(SiCConfigPluginDetail)));
        }

        public SiCConfigPluginDetail()
	    {
            PluginModel = new SiCConfigPluginDetailModel();
            PluginModel.Items.CollectionChanged += this.Items_CollectionChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
	    }
        #endregion

        #region override
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Add(new CommandBinding(this.LinkCommand, this.DoLinkCommand, this.CanDoLinkCommand));
            this.CommandBindings.Add(new CommandBinding(this.ToggleCommand, this.DoToggleCommand, this.CanDoToggleCommand));
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Remove(new CommandBinding(this.LinkCommand, this.DoLinkCommand, this.CanDoLinkCommand));
            this.CommandBindings.Remove(new CommandBinding(this.ToggleCommand, this.DoToggleCommand, this.CanDoToggleCommand));
        }

        /// <summary>
        /// Keeps one rule: the control is in SiCConfigurationLayerManager.Instance.Items exactly
        /// while the model is visible and holds at least one item. The Contains checks stop a
        /// second add on repeated changes and skip removing an absent entry; for example, a change
        /// that empties Items removes the control.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (PluginModel.IsVisible && PluginModel.Items.Count > 0)
            {
                if (!SiCConfigurationLayerManager.Instance.Items.Contains(this))
                {
                    SiCConfigurationLayerManager.Instance.Items.Add(this);
                }
            }
            else
            {
                if(SiCConfigurationLayerManager.Instance.Items.Contains(this))
                {
                    SiCConfigurationLayerManager.Instance.Items.Remove(this);
                }
            }
        }
 
        #endregion

        #region LinkCommand

        public RoutedUICommand LinkCommand
        {
            get { return _linkCommand; }
        }

        private void CanDoLinkCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DoLinkCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // OriginalSource matters only for the second branch; when it isn't a Hyperlink, link
            // is null and that branch does nothing.
            Hyperlink link = e.OriginalSource as Hyperlink;

            // Any Parameter whose text is non-empty takes the download path; the URI is opened
            // only when Parameter is null or its text is empty.
            if (e.Parameter != null && e.Parameter.ToString().Length > 0)
            {
                SiSMessageWFASelectionListData msgInfo = new SiSMessageWFASelectionListData();
            
                msgInfo.selectionListKey = PluginModel.GuiElementKey;

                SiCConfigPluginInfoViewModel info = PluginModel.Items[0] as SiCConfigPluginInfoViewModel;
                SiIItemViewModelResponseBuilder responseBuilder = SiCItemViewModelResponseFactory.CreateResponseBuilder(info);
                // Nothing is sent unless a builder exists for the first item and reports success;
                // m_bStartDownload is set after building, so the sent message asks for the
                // download whatever the builder filled in.
                if (responseBuilder != null && responseBuilder.BuildResponseMessage(info, ref msgInfo))
                {
                    msgInfo.m_ConfigPluginInfo.m_bStartDownload = true;
                    SiCSelectionListManager.Instance.Send(msgInfo);
                }
            }
            else if (link != null && link.NavigateUri != null && link.NavigateUri.AbsoluteUri != null)
            {
                Process p = new Process();

                try
                {
                    // Shell execution hands the absolute URI to the operating system's default
                    // handler, such as a browser for an http address; a failure is caught and only
                    // its message goes to the console.
                    p.StartInfo.UseShellExecute = true;
                    p.StartInfo.FileName =  link.NavigateUri.AbsoluteUri.ToString();
                    p.Start();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }
        #endregion

        #region ToggleCommand

        public RoutedUICommand ToggleCommand
        {
            get { return _toggleCommand; }
        }

       private void CanDoToggleCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DoToggleCommand(object sender, ExecutedRoutedEventArgs e)
        {
            ToggleButton btn = e.OriginalSource as ToggleButton;

            // A null IsChecked, the indeterminate state of a three-state button, is sent as
            // inactive.
            bool isChecked = false;

            if (btn.IsChecked.HasValue)
                isChecked = btn.IsChecked.Value;

            SiSMessageWFASelectionListData msgInfo = new SiSMessageWFASelectionListData();

            msgInfo.selectionListKey = PluginModel.GuiElementKey;

            SiCConfigPluginInfoViewModel info = PluginModel.Items[0] as SiCConfigPluginInfoViewModel;
            SiIItemViewModelResponseBuilder responseBuilder = SiCItemViewModelResponseFactory.CreateResponseBuilder(info);
            if (responseBuilder != null && responseBuilder.BuildResponseMessage(info, ref msgInfo))
            {
                // Written after BuildResponseMessage so the button's state replaces whatever the
                // builder set; nothing is sent when no builder exists or building fails.
                msgInfo.m_ConfigPluginInfo.m_bIsActive = isChecked;
                SiCSelectionListManager.Instance.Send(msgInfo);
            }
        }
        #endregion

    }
}
