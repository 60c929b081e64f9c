/*
 * Turns a tile in a selection list into a source of selection-list messages. Mouse clicks arrive
 * as three routed commands bound in the constructor. A keyboard shortcut arrives through a lazily
 * built relay command registered with the shortcut manager. Every path ends in OnItemClicked,
 * which pairs the item's data context with SelectionListKey and a click type, lets a response
 * builder fill the message and sends it through the selection list manager. Hovering reports enter
 * and leave only for the acquisition selection list, left-button presses drive IsPressed, and
 * assigning SelectionListKey tags the control with a connector-service source id.
 */
using VelleVan.Consts;
using SiCommonGUI.Managers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.CustomControls;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Represents a item in a tile presenter component
    /// </summary>
    public partial class SiCTilePresenterItemControl : ListViewItem
    #region region DependencyProperty Icon
    {
        /// <summary>
        /// Registered without metadata, so Icon stays null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
             DependencyProperty.Register("Icon", typeof(ImageSource), typeof(SiCTilePresenterItemControl));

        #region CLR-Property

        #region RelayCommand
        /// <summary>
        /// Built once and cached, so registering and unregistering a shortcut always pass the same
        /// command object to the shortcut manager.
        /// </summary>
        private SiCRelayCommand _relayCommand;
        /// <summary>
        /// Holds the last key the shortcut manager accepted; a rejected key never replaces it.
        /// </summary>
        private Enum _shortcutKey;
        private SiCRelayCommand RelayCommand
        {
            get
            {
                if (_relayCommand == null)
                {
                    // The parameter is ignored on both sides: executing acts as a left click on
                    // the data context, and can-execute follows this control's IsEnabled rather
                    // than the model's.
                    _relayCommand = new SiCRelayCommand(
                    (param) =>
                    {
                        RelayCommandExecute();
                    },
                    (param) =>
                    {
                        return IsEnabled;
                    }
                    );
                }
                return _relayCommand;
            }
        }
        #endregion

        #region ShortcutKey
        public Enum ShortcutKey
        {
            get
            {
                return _shortcutKey;
            }
            set
            {
                // The new key is registered before the old one is released, and the old one is
                // released only on success. If the manager refuses the new key, the old key stays
                // registered and the property keeps its old value. Setting the same key again
                // skips the unregister step, so the registration just made is not undone.
                if (value != null)
                {
                    if (SiCShortcutManager.Instance.RegisterShortcut(value, RelayCommand))
                    {
                        if (_shortcutKey != null && !_shortcutKey.Equals(value))
                        {
                            SiCShortcutManager.Instance.UnregisterShortcut(_shortcutKey, RelayCommand);
                        }
                        _shortcutKey = value;
                    }
                }
                else
                {
                    // Null releases whatever key is currently held for this command and clears the
                    // property.
                    SiCShortcutManager.Instance.UnregisterShortcut(_shortcutKey, RelayCommand);
                    _shortcutKey = value; // Kann auch null sein
                }
            }
        }

        /// <summary>
        /// Runs when the registered shortcut fires. It reports a LeftDown for the data context, so
        /// downstream a shortcut looks the same as a single click. Nothing happens when the data
        /// context is not a selection list item.
        /// </summary>
        private void RelayCommandExecute()
        {
            FenraNo.SelectionList.SiISelectionListItem modelPart = this.DataContext as FenraNo.SelectionList.SiISelectionListItem;
            if (modelPart != null)
            {
                OnItemClicked(modelPart, SiESelectionClickType.LeftDown);
            }
        }

        #endregion ShortcutKey
        #endregion CLR Property

        #region regular Property
        [Browsable(true)]
        [Category("Evvovik"), Description("The Iconsource")]
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        #endregion
    }
    #endregion

    #region region DependencyProperty Text
    public partial class SiCTilePresenterItemControl
    {
        /// <summary>
        /// Defaults to an empty string, so bindings and templates see an empty text rather than
        /// null before a value is set.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
             DependencyProperty.Register("Text", typeof(String), typeof(SiCTilePresenterItemControl), new FrameworkPropertyMetadata(String.Empty));
        #region regular Property
        [Browsable(true)]
        [Category("Evvovik"), Description("Textsource")]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        #endregion
    }
    #endregion

    #region region DependencyProperty IsReducedSize
    public partial class SiCTilePresenterItemControl
    {
        public static readonly DependencyProperty IsReducedSizeProperty =
             DependencyProperty.Register("IsReducedSize", typeof(bool), typeof(SiCTilePresenterItemControl));
        #region regular Property
        [Browsable(true)]
        [Category("Evvovik"), Description("reduizierte itemgröße")]
        public bool IsReducedSize
        {
            get { return (bool)GetValue(IsReducedSizeProperty); }
            set { SetValue(IsReducedSizeProperty, value); }
        }
        #endregion
    }
    #endregion

    #region region DependencyProperty IsPressed
    public partial class SiCTilePresenterItemControl
    {
        /// <summary>
        /// The mouse overrides below change this through SetCurrentValue, which changes the
        /// effective value without discarding a binding or style value set on the property.
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty =
                DependencyProperty.Register("IsPressed", typeof(bool), typeof(SiCTilePresenterItemControl), new FrameworkPropertyMetadata(false));
        #region regular Property
        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }
        #endregion
    }
    #endregion

    #region region DependencyProperty SelectionListKey
    public partial class SiCTilePresenterItemControl
    {
        public static readonly DependencyProperty SelectionListKeyProperty =
         DependencyProperty.Register("SelectionListKey", typeof(SiCSelectionListKey), typeof(SiCTilePresenterItemControl),
         new FrameworkPropertyMetadata(new PropertyChangedCallback(SelectionListKeyPropertyChanged)));
        #region regular Property
        [Browsable(true)]
        [Category("Evvovik"), Description("Beschreibung der DependencyProperty")]
        public SiCSelectionListKey SelectionListKey
        {
            get { return (SiCSelectionListKey)GetValue(SelectionListKeyProperty); }
            set { SetValue(SelectionListKeyProperty, value); }
        }
        #endregion

        /// <summary>
        /// Runs on every change. A non-null key becomes the source id through the name of its
        /// target; for example, target ACQUISITION_SELECTION_LIST gives that same text as id.
        /// Setting null leaves the previous source id in place.
        /// </summary>
        private static void SelectionListKeyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterItemControl presenterItem = sender as SiCTilePresenterItemControl;
            if (presenterItem != null && args.NewValue != null)
            {
                string sourceId = ((SiCSelectionListKey)args.NewValue).GetTarget().ToString();
                SiCConnectorService.SetSourceId(presenterItem, sourceId);
            }
        }
    }
    #endregion

    #region region user defined
    public partial class SiCTilePresenterItemControl
    #endregion region user defined
    {
        /// <summary>
        /// Each instance creates its own routed commands. WPF matches command bindings by command
        /// object, so only these instances, read through the properties below, reach this item's
        /// handlers. The owner type is the presenter control, not this item.
        /// </summary>
        readonly RoutedUICommand _singleClickCommand = new RoutedUICommand("SingleClickCommand", "SingleClickCommand", typeof(SiCTilePresenterControl));
        readonly RoutedUICommand _doubleClickCommand = new RoutedUICommand("DoubleClickCommand", "DoubleClickCommand", typeof(SiCTilePresenterControl));
        readonly RoutedUICommand _rightClickCommand = new RoutedUICommand("RightClickCommand", "RightClickCommand", typeof(SiCTilePresenterControl));

        /// <summary>
        /// Single and right click consult can-execute handlers. The double-click binding has none,
        /// so WPF treats it as executable whenever it reaches this item, whatever the model's
        /// IsEnabled.
        /// </summary>
        public SiCTilePresenterItemControl()
        {
            this.CommandBindings.Add(new CommandBinding(SingleClickCommand, DoSingleClickCommand, CanDoClickCommand));
            this.CommandBindings.Add(new CommandBinding(DoubleClickCommand, DoDoubleClickCommand));
            this.CommandBindings.Add(new CommandBinding(RightClickCommand, DoRightClickCommand, CanDoRightClickCommand));
        }

        /// <summary>
        /// A message is sent only when the item is non-null, a response builder exists for it and
        /// the builder reports success. The message is passed by ref, so the builder's changes are
        /// what gets sent.
        /// </summary>
        protected virtual void OnItemClicked(FenraNo.SelectionList.SiISelectionListItem item, SiESelectionClickType clickType)
        {
            if (item == null)
                return;

            SiSMessageWFASelectionListData clickData = new SiSMessageWFASelectionListData();
            clickData.selectionListKey = SelectionListKey;
            clickData.selectionClickType = clickType;

            SiIItemViewModelResponseBuilder responseBuilder = SiCItemViewModelResponseFactory.CreateResponseBuilder(item);
            if (responseBuilder != null)
            {
                if (responseBuilder.BuildResponseMessage(item, ref clickData))
                {
                    SiCSelectionListManager.Instance.Send(clickData);
                }
            }
        }

        public RoutedUICommand SingleClickCommand
        {
            get { return _singleClickCommand; }
        }

        public RoutedUICommand DoubleClickCommand
        {
            get { return _doubleClickCommand; }
        }

        public RoutedUICommand RightClickCommand
        {
            get { return _rightClickCommand; }
        }

        /// <summary>
        /// CanExecute starts false, so an early return (sender not a list item, or no
        /// selection-list model) leaves the command disabled. Otherwise the command needs both the
        /// model's IsEnabled and the overridable hook.
        /// </summary>
        private void CanDoClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var lvi = sender as ListViewItem;
            if (lvi == null)
                return;

            var model = lvi.DataContext as SiISelectionListItem;
            if (model == null)
                return;

            e.CanExecute = (model.IsEnabled && IsSingleClickEnabled());
        }

        /// <summary>
        /// Same rule as single click, but gated by IsRightClickEnabled.
        /// </summary>
        private void CanDoRightClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var lvi = sender as ListViewItem;
            if (lvi == null)
                return;

            var model = lvi.DataContext as SiISelectionListItem;
            if (model == null)
                return;

            e.CanExecute = (model.IsEnabled && IsRightClickEnabled());
        }

        /// <summary>
        /// Hook that lets subclasses block single clicks even on enabled models; here it never
        /// blocks.
        /// </summary>
        protected virtual bool IsSingleClickEnabled()
        {
            return true;
        }

        protected virtual bool IsRightClickEnabled()
        {
            return true;
        }

        /// <summary>
        /// The sender is the element that owns the binding, which is this item, so the model comes
        /// from its DataContext. Items without a selection-list model are ignored.
        /// </summary>
        private void DoSingleClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var lvi = sender as ListViewItem;
            if (lvi == null)
                return;

            var model = lvi.DataContext as SiISelectionListItem;
            if (model == null)
                return;

            OnItemClicked(model, SiESelectionClickType.LeftDown);
        }

        /// <summary>
        /// Reports DoubleLeftDown. With no can-execute check, this runs even for models whose
        /// IsEnabled is false.
        /// </summary>
        private void DoDoubleClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var lvi = sender as ListViewItem;
            if (lvi == null)
                return;

            var model = lvi.DataContext as SiISelectionListItem;
            if (model == null)
                return;

            OnItemClicked(model, SiESelectionClickType.DoubleLeftDown);
        }

        private void DoRightClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var lvi = sender as ListViewItem;
            if (lvi == null)
                return;

            var model = lvi.DataContext as SiISelectionListItem;
            if (model == null)
                return;

            // Right clicks are reported with the RigthDown click type.
            OnItemClicked(model, SiESelectionClickType.RigthDown);
        }


        /// <summary>
        /// Hover is reported only when the key targets the acquisition selection list. A data
        /// context that is not a selection-list item reaches OnItemClicked as null and sends
        /// nothing.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (SelectionListKey != null)
            {
                if (SelectionListKey.GetTarget() == SiESelectionTarget.ACQUISITION_SELECTION_LIST)
                {
                    OnItemClicked(this.DataContext as SiISelectionListItem, SiESelectionClickType.MouseEnter);
                }
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving clears the pressed state, so a press released outside the tile does not stay
            // shown as pressed.
            SetCurrentValue(IsPressedProperty, false);

            if (SelectionListKey != null)
            {
                if (SelectionListKey.GetTarget() == SiESelectionTarget.ACQUISITION_SELECTION_LIST)
                {
                    OnItemClicked(this.DataContext as SiISelectionListItem, SiESelectionClickType.MouseLeave);
                }
            }
        }

        /// <summary>
        /// The tunnelling preview event reaches this item before its child elements, so IsPressed
        /// is set even when a child consumes the click.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            SetCurrentValue(IsPressedProperty, true);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            // A release over the tile clears the pressed state here; a release elsewhere relies on
            // OnMouseLeave.
            SetCurrentValue(IsPressedProperty, false);
        }
    }
}
