/*
 * Handles the stack-job selection list's routed commands and keeps the current selection as a list
 * of job IDs, which it sends to the selection list manager. The static constructor builds one
 * shared instance, creates the five commands and registers them as class bindings on DataGrid and
 * Button, so any grid or button that raises them reaches this instance's handlers. Grid selection
 * and deselection rebuild or clear the shared SelectedView, and the add and remove buttons select
 * a single job. All of these paths end in SendSelectedElements, which wraps the selection in a
 * stack-job message. The collapse command toggles the bound visibility and width properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class SiCStackElementControl : ItemsControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to Visibility.Visible, the enum's zero value, so the first collapse command
        /// collapses the element.
        /// </summary>
        private Visibility elementVisibility;

        public Visibility ElementVisibility
        {
            get { return elementVisibility; }
            set
            {
                elementVisibility = value;
                OnPropertyChanged("ElementVisibility");
            }
        }
        
        /// <summary>
        /// Every collapse command sets this to 0, and nothing in this class sets it back to 800.
        /// </summary>
        private double contentBubbleMinWidth = 800;
        
        public double ContentBubbleMinWidth
        {
            get { return contentBubbleMinWidth; }
            set
            {
                contentBubbleMinWidth = value;
                OnPropertyChanged("ContentBubbleMinWidth");
            }
        }

        /// <summary>
        /// Starts at 800, and the collapse command switches it between 210 and 400.
        /// </summary>
        private double elementMaxWidth = 800;

        public double ElementMaxWidth
        {
            get { return elementMaxWidth; }
            set
            {
                elementMaxWidth = value;
                OnPropertyChanged("ElementMaxWidth");
            }
        }

        /// <summary>
        /// The jobs currently selected, each with isSelected set to true. Every command handler
        /// shares this list because all bindings target the single instance.
        /// </summary>
        private List<SiSStackJobInfo> selectedView;

        private List<SiSStackJobInfo> SelectedView
        {
            get { return selectedView; }
            set { selectedView = value; }
        }

        /// <summary>
        /// Created first in the static constructor, before the command bindings that take its
        /// methods as handlers.
        /// </summary>
        private static readonly SiCStackElementControl _instance;

        public static SiCStackElementControl Instance
        {
            get { return _instance; }
        }

        private SiCStackElementControl()
        {
           selectedView = new List<SiSStackJobInfo>();
        }

        static SiCStackElementControl()
        {
            _instance = new SiCStackElementControl();

            selectionChangedCommand 
                = new RoutedUICommand("stackJob", "SelectionChangedCommand", typeof(SiCStackElementControl));

            collapseButtonClickedCommand 
                = new RoutedUICommand("CollapseButtonClicked", "CollapseButtonClickedCommand", typeof(SiCStackElementControl));

            addButtonClickedCommand
                = new RoutedUICommand("AddButtonClicked", "AddButtonClickedCommand", typeof(SiCStackElementControl));

            removeButtonClickedCommand
                = new RoutedUICommand("RemoveButtonClicked", "RemoveButtonClickedCommand", typeof(SiCStackElementControl));

            deselectionCommand
                = new RoutedUICommand("stackJob", "DeselectionCommand", typeof(SiCStackElementControl));

            // Lets a theme style keyed on this type supply the control's template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackElementControl)
                , new FrameworkPropertyMetadata(typeof(SiCStackElementControl)));

            // These class bindings attach to every DataGrid, not to this control, so the grid that
            // raised the command arrives as sender and the handlers read its SelectedItems.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid),
                new CommandBinding(SelectionChangedCommand,
                    _instance.DoSelectionChanged, _instance.CanDoSelectionChanged));

            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button),
                new CommandBinding(AddButtonClickedCommand,
                    _instance.DoAddButtonClickedCommand, _instance.CanDoAddButtonClickCommand));

            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button),
                new CommandBinding(RemoveButtonClickedCommand,
                    _instance.DoRemoveButtonClickedCommand, _instance.CanDoRemoveButtonClickCommand));

            // This binding has no CanExecute handler, so WPF treats the collapse command as always
            // executable.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.Button),
                new CommandBinding(CollapseButtonClickedCommand,
                    _instance.DoCollapseButtonClickedCommand));

            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Controls.DataGrid),
                new CommandBinding(DeselectionCommand,
                    _instance.DoDeselection, _instance.CanDeselection));
        }
        
        private static readonly RoutedUICommand selectionChangedCommand;
        
        private static readonly RoutedUICommand collapseButtonClickedCommand;

        private static readonly RoutedUICommand addButtonClickedCommand;
        
        private static readonly RoutedUICommand removeButtonClickedCommand;

        private static readonly RoutedUICommand deselectionCommand;

        public static RoutedUICommand SelectionChangedCommand
        {
            get { return selectionChangedCommand; }
        }
        
        public static RoutedUICommand CollapseButtonClickedCommand
        {
            get { return collapseButtonClickedCommand; }
        }
        
        public static RoutedUICommand RemoveButtonClickedCommand
        {
            get { return removeButtonClickedCommand; }
        }
        
        public static RoutedUICommand AddButtonClickedCommand
        {
            get { return addButtonClickedCommand; }
        }
        
        public static RoutedUICommand DeselectionCommand
        {
            get { return deselectionCommand; }
        }

        private void CanDoSelectionChanged(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        
        /// <summary>
        /// Enabled only when the parameter is a SiCStackJobInfoViewModel whose IsAddEnabled is
        /// true. A null parameter or one of another type disables the button.
        /// </summary>
        private void CanDoAddButtonClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            if (e.Parameter != null)
            {
                SiCStackJobInfoViewModel itemModel = e.Parameter as SiCStackJobInfoViewModel;
                if (itemModel != null)
                {
                    e.CanExecute = itemModel.IsAddEnabled;
                }
            }
        }
        
        /// <summary>
        /// Needs both a positive RestorationCounter and IsRemoveEnabled. For example, a counter of
        /// 0 disables removal even when IsRemoveEnabled is true.
        /// </summary>
        private void CanDoRemoveButtonClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            if (e.Parameter != null)
            {
                SiCStackJobInfoViewModel itemModel = e.Parameter as SiCStackJobInfoViewModel;
                if (itemModel != null)
                {
                    e.CanExecute = itemModel.RestorationCounter > 0 && itemModel.IsRemoveEnabled;
                }
            }
        }
        
        /// <summary>
        /// Sets CanExecute to true only while SelectedView holds at least one job; otherwise
        /// CanExecute keeps the value it arrived with.
        /// </summary>
        private void CanDeselection(object sender, CanExecuteRoutedEventArgs e)
        {
            if (SelectedView.Count > 0)
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Clears the grid's own selection and the mirrored list together. If the sender is not a
        /// DataGrid, neither is cleared, but the current selection is still sent.
        /// </summary>
        private void DoDeselection(object sender, ExecutedRoutedEventArgs e)
        {
            var grid = sender as System.Windows.Controls.DataGrid;
            var selectedItems = grid?.SelectedItems;
            if (selectedItems != null)
            {
                selectedItems.Clear();
                SelectedView.Clear();
            }
            
            SendSelectedElements(SiESelectionClickType.userClick);
        }

        /// <summary>
        /// Rebuilds SelectedView from the grid before sending, so the message carries the grid's
        /// new selection.
        /// </summary>
        private void DoSelectionChanged(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectionView(sender);
            SendSelectedElements(SiESelectionClickType.userClick);
        }

        /// <summary>
        /// Replaces SelectedView with one entry per selected row that is an enabled
        /// SiCStackJobInfoViewModel. For example, three selected rows with one disabled give two
        /// entries. A sender that is not a grid leaves SelectedView unchanged.
        /// </summary>
        private void SetSelectionView(object sender)
        {
            var grid = sender as System.Windows.Controls.DataGrid;
            var selectedItems = grid?.SelectedItems;
            if (selectedItems != null)
            {
                SelectedView.Clear();
                foreach (var selectedElement in selectedItems)
                {
                    SiCStackJobInfoViewModel element = selectedElement as SiCStackJobInfoViewModel; 
                    if (element != null && element.IsEnabled)
                    {
                        SiSStackJobInfo jobInfo = new SiSStackJobInfo();
                        jobInfo.m_sStackJobID = element.StackJobID;
                        jobInfo.isSelected = true;
                        SelectedView.Add(jobInfo);
                    }
                }
            }
        }

        /// <summary>
        /// When the selection has entries, the message gets the SelectedView list object itself, so
        /// handlers that later clear or refill that list change the one the message holds. An empty
        /// selection is sent as a new empty list.
        /// </summary>
        private void SendSelectedElements(SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData messageWFASelectionListData = new SiSMessageWFASelectionListData();
            messageWFASelectionListData.selectionClickType = clickType;
            messageWFASelectionListData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.stackJob);
            if (SelectedView.Count > 0)
            {
                messageWFASelectionListData.aStackJobInfo = SelectedView;
            }
            else
            {
                messageWFASelectionListData.aStackJobInfo = new List<SiSStackJobInfo>();
            }
            SiCSelectionListManager.Instance.Send(messageWFASelectionListData);
        }

        private void DoAddButtonClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectedChange(e.Parameter as SiCStackJobInfoViewModel, SiESelectionClickType.addButton);
        }

        /// <summary>
        /// If the item's job ID is already selected, the selection is left as it is and resent with
        /// the button's click type. Otherwise an enabled item replaces the whole selection with
        /// itself. A null item, or a disabled one that is not selected, sends nothing.
        /// </summary>
        private void SetSelectedChange(SiCStackJobInfoViewModel itemModel, SiESelectionClickType clickType)
        {
            bool isSelected = false;
                
            if (itemModel != null)
            {
                foreach (SiSStackJobInfo selectedItem in SelectedView)
                {
                    // The static string.Equals overload compares null IDs without throwing.
                    if (string.Equals(itemModel.StackJobID, selectedItem.m_sStackJobID))
                    {
                        isSelected = true;
                        break;
                    }
                }

                if (isSelected)
                {
                    SendSelectedElements(clickType);
                    return;
                }

                if (itemModel.IsEnabled)
                {
                    SelectedView.Clear();
                    SiSStackJobInfo jobInfo = new SiSStackJobInfo();
                    jobInfo.m_sStackJobID = itemModel.StackJobID;
                    jobInfo.isSelected = true;
                    SelectedView.Add(jobInfo);

                    SendSelectedElements(clickType);
                }
            }
        }

        private void DoRemoveButtonClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SetSelectedChange(e.Parameter as SiCStackJobInfoViewModel, SiESelectionClickType.removeButton);
        }

        /// <summary>
        /// Visible collapses the element to a width of 210, and Collapsed restores it at 400.
        /// Hidden matches neither branch, so only the bubble width changes.
        /// </summary>
        private void DoCollapseButtonClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (this.ElementVisibility == Visibility.Visible)
            {
                this.ElementVisibility = Visibility.Collapsed;
                this.ElementMaxWidth = 210;
            }
            else if (this.ElementVisibility == Visibility.Collapsed)
            {
                this.ElementVisibility = Visibility.Visible;
                this.ElementMaxWidth = 400;
            }
            this.ContentBubbleMinWidth = 0;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copies the handler to a local so that an unsubscribe between the null check and the
            // call cannot leave it null.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
