/*
 * A ListViewItem tile that turns mouse clicks, a keyboard shortcut and hovering into
 * selection-list messages. The constructor binds three per-instance routed commands (single,
 * double and right click) whose handlers read the tile's DataContext as an SiISelectionListItem
 * and call OnItemClicked with a click type. OnItemClicked has a response builder fill a message
 * holding SelectionListKey and the click type, then sends it through SiCSelectionListManager.
 * Setting ShortcutKey registers a lazily created relay command with SiCShortcutManager, so the
 * hotkey behaves like a single click. Hover events are forwarded only for the sportMaterialList
 * target, and IsPressed follows the left mouse button.
 */
using VelleVan.Consts;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.CustomControls;
using FenraNo.MouseDevice;
using FenraNo.SelectionList;
using SiCommonGUI.Managers;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using FenraNo;
using System.Windows.Interactivity;
using System.Windows.Controls;


using System.ComponentModel;


namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// TilePresenter Item
    /// </summary>
    public class SiCTilePresenterItemControl : ListViewItem
    {
        #region Fields
        /// <summary>
        /// The Hotkey invoked _relayCommand
        /// </summary>
        private SiCRelayCommand _relayCommand;

        /// <summary>
        /// The <see cref="RelayCommand" />
        /// </summary>
        private SiCRelayCommand RelayCommand
        {
            // Created on first use and then reused, so registering and unregistering a shortcut
            // always pass the same command instance to the shortcut manager.
            get
            {
                if (_relayCommand == null)
                {
                    // The hotkey path takes no parameter and reports a "selected" click; it can
                    // run only while this control's own IsEnabled is true, unlike the mouse
                    // commands, which check the item's IsEnabled.
                    _relayCommand = new SiCRelayCommand(
                        param => RelayCommandExecute(),
                        param => IsEnabled);
                }

                return _relayCommand;
            }
        }

        /// <summary>
        /// Defines the _shortcutKey
        /// </summary>
        private Enum _shortcutKey;

        /// <summary>
        /// Gets or sets the ShortcutKey
        /// </summary>
        public Enum ShortcutKey
        {
            get { return _shortcutKey; }
            set
            {
                // A new key is kept only if the manager accepts its registration. If registration
                // fails, the previous key stays registered and ShortcutKey keeps its old value.
                if (value != null)
                {
                    if (SiCShortcutManager.Instance.RegisterShortcut(value, RelayCommand))
                    {
                        // The old key is released only after the new one registered successfully
                        // and only when it differs, so setting the same key again does not remove
                        // the registration it just made.
                        if (_shortcutKey != null && !_shortcutKey.Equals(value))
                        {
                            SiCShortcutManager.Instance.UnregisterShortcut(_shortcutKey, RelayCommand);
                        }
                        _shortcutKey = value;
                    }
                }
                else
                {
                    // Setting null releases whatever key is currently held and clears the field.
                    SiCShortcutManager.Instance.UnregisterShortcut(_shortcutKey, RelayCommand);
                    _shortcutKey = value;
                }
            }
        }
        #endregion
        #region Common methods
        /// <summary>
        /// The RelayCommandExecute
        /// </summary>
        private void RelayCommandExecute()
        {
            // Does nothing when the DataContext is not a selection-list item.
            if (DataContext is SiISelectionListItem datacontext)
            {
                OnItemClicked(datacontext, SiESelectionClickType.selected);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The Iconsource
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Evvovik"),
        System.ComponentModel.Description("The Iconsource")]
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Textsource
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Evvovik"),
        System.ComponentModel.Description("Textsource")]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// reduizierte itemgröße
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Evvovik"),
        System.ComponentModel.Description("reduizierte itemgröße")]
        public bool IsReducedSize
        {
            get { return (bool)GetValue(IsReducedSizeProperty); }
            set { SetValue(IsReducedSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsPressed
        /// </summary>
        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }

        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("Evvovik"),
        System.ComponentModel.Description("Beschreibung der DependencyProperty")]
        public SiCSelectionListKey SelectionListKey
        {
            get { return (SiCSelectionListKey)GetValue(SelectionListKeyProperty); }
            set { SetValue(SelectionListKeyProperty, value); }
        }
        /// <summary>
        /// SelectionListKeyPropertyChanged
        /// </summary>
        /// <param name="sender">Definies the sender where the event is thrown</param>
        /// <param name="args">Defines the those args which include the old and new value</param>
        private static void SelectionListKeyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {

            // Only a non-null SiCSelectionListKey updates the connector source id. For example, a
            // key whose target is materialList sets the id to the text "materialList". Clearing
            // the key leaves the previous id in place.
            if (sender is SiCTilePresenterItemControl senderControl && args.NewValue is SiCSelectionListKey selectionListKey)
            {
                string sourceId = selectionListKey.GetTarget().ToString();
                SiCConnectorService.SetSourceId(senderControl, sourceId);
            }
        }
        #endregion

        // Using a DependencyProperty as the backing store for Icon.
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(SiCTilePresenterItemControl));
        /// <summary>
        /// Defaults to an empty string, so bindings to Text never start out null.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SiCTilePresenterItemControl), new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsReducedSizeProperty =
           DependencyProperty.Register("IsReducedSize", typeof(bool), typeof(SiCTilePresenterItemControl));
        /// <summary>
        /// Set by the preview left-button handlers and cleared on mouse leave, so the tile can show
        /// a pressed state.
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty =
            DependencyProperty.Register("IsPressed", typeof(bool), typeof(SiCTilePresenterItemControl), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// The change callback keeps the connector source id in step with the key's target.
        /// </summary>
        public static readonly DependencyProperty SelectionListKeyProperty =
            DependencyProperty.Register("SelectionListKey", typeof(SiCSelectionListKey), typeof(SiCTilePresenterItemControl), new FrameworkPropertyMetadata(SelectionListKeyPropertyChanged));


        /// <summary>
        /// Each tile creates its own command objects, so the bindings below are matched only by
        /// commands taken from this instance's properties.
        /// </summary>
        private readonly System.Windows.Input.RoutedUICommand _singleClickCommand = new System.Windows.Input.RoutedUICommand(
            "SingleClickCommand", "SingleClickCommand", typeof(SiCTilePresenterControl));

        private readonly System.Windows.Input.RoutedUICommand _doubleClickCommand = new System.Windows.Input.RoutedUICommand(
            "DoubleClickCommand", "DoubleClickCommand", typeof(SiCTilePresenterControl));

        private readonly System.Windows.Input.RoutedUICommand _rightClickCommand = new System.Windows.Input.RoutedUICommand(
            "RightClickCommand", "RightClickCommand", typeof(SiCTilePresenterControl));

        /// <summary>
        /// Die Funktiona mit den Commands verbinden und diese hinzufuegen
        /// </summary>
        public SiCTilePresenterItemControl()
        {
            // Single and right click get CanExecute handlers that check the item's IsEnabled and
            // the virtual enable hooks.
            CommandBindings.Add(new System.Windows.Input.CommandBinding(this.SingleClickCommand, this.DoSingleClickCommand, this.CanDoClickCommand));
            // With no CanExecute handler, WPF treats this binding as executable whenever it has an
            // Executed handler, so double click is neither blocked by a disabled item nor by a
            // subclass hook.
            CommandBindings.Add(new System.Windows.Input.CommandBinding(this.DoubleClickCommand, this.DoDoubleClickCommand, null));
            CommandBindings.Add(new System.Windows.Input.CommandBinding(this.RightClickCommand, this.DoRightClickCommand, this.CanDoRightClickCommand));
        }

        /// <summary>
        /// Sendet den Klick auf ein Element an den SelectionList Manager
        /// </summary>
        /// <param name="item">SelctionListModell</param>
        /// <param name="clickType">Der Klick Mausbutton</param>
        protected virtual void OnItemClicked(SiISelectionListItem item, SiESelectionClickType clickType)
        {
            // The hover handlers pass DataContext through an "as" cast, so a tile without a
            // selection-list item arrives here as null and sends nothing.
            if (item == null)
            {
                return;
            }

            var listKey = SelectionListKey;
            // The message starts with only the list key and click type. The builder then fills in
            // the item-specific data.
            SiSMessageWFASelectionListData selectionDataContext = new SiSMessageWFASelectionListData
            {
                selectionListKey = listKey,
                selectionClickType = clickType
            };

            // The factory chooses a builder from the item's type. No message is sent when no
            // builder exists or the builder reports failure.
            SiIItemViewModelResponseBuilder builder = SiCItemViewModelResponseFactory.CreateResponseBuilder(item);
            if (builder != null && builder.BuildResponseMessage(item, ref selectionDataContext))
            {
                SiCSelectionListManager.Instance.Send(selectionDataContext);
            }
        }

        /// <summary>
        /// Gets single click command
        /// </summary>
        public System.Windows.Input.RoutedUICommand SingleClickCommand
        {
            get { return this._singleClickCommand; }
        }

        /// <summary>
        /// Gets double click commandd
        /// </summary>
        public System.Windows.Input.RoutedUICommand DoubleClickCommand
        {
            get { return this._doubleClickCommand; }
        }

        /// <summary>
        /// Gets right click command
        /// </summary>
        public System.Windows.Input.RoutedUICommand RightClickCommand
        {
            get { return this._rightClickCommand; }
        }

        /// <summary>
        /// ob das Kommanod gestartet werden kann f&#252;r einen linken Mausklick
        /// </summary>
        /// <param name="sender">Absender</param>
        /// <param name="e">args</param>
        private void CanDoClickCommand(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // On an early return, e.CanExecute keeps its default of false, so the command is
            // disabled for senders that are not ListViewItems or that lack a selection-list
            // DataContext.
            if (!(sender is System.Windows.Controls.ListViewItem item))
            {
                return;
            }
            if (!(item.DataContext is SiISelectionListItem itemData))
            {
                return;
            }

            // Both the item model and the subclass hook must allow the click.
            e.CanExecute = itemData.IsEnabled && this.IsSingleClickEnabled();
        }

        /// <summary>
        /// ob das Kommanod gestartet werden kann f&#252;r einen rechten Mausklick
        /// </summary>
        /// <param name="sender">Absender</param>
        /// <param name="e">args</param>
        private void CanDoRightClickCommand(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (!(sender is System.Windows.Controls.ListViewItem item))
            {
                return;
            }
            if (!(item.DataContext is SiISelectionListItem itemData))
            {
                return;
            }
            // Same rule as single click, but with the right-click hook.
            e.CanExecute = itemData.IsEnabled && this.IsRightClickEnabled();
        }



        /// <summary>
        /// zum setzen in subklassen m&#246;gliche werte true , false, Startet das SingleClick Kommando
        /// </summary>
        protected virtual bool IsSingleClickEnabled()
        {
            // Extension points: subclasses return false to disable single or right click on every
            // tile of that type.
            return true;
        }

        /// <summary>
        /// zum setzen in subklassen m&#246;gliche werte true , false, Sttartet das RightClick Kommando
        /// </summary>
        protected virtual bool IsRightClickEnabled()
        {
            return true;
        }
        
        /// <summary>
        /// Startet das SingleClick Kommando
        /// </summary>
        private void DoSingleClickCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (!(sender is System.Windows.Controls.ListViewItem item))
            {
                return;
            }
            if (!(item.DataContext is SiISelectionListItem itemData))
            {
                return;
            }
            // Single click reports "selected", the same click type the hotkey uses.
            OnItemClicked(itemData, SiESelectionClickType.selected);
        }

        /// <summary>
        /// Startet das Doppelclick Kommando
        /// </summary>
        private void DoDoubleClickCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (!(sender is System.Windows.Controls.ListViewItem item))
            {
                return;
            }
            if (!(item.DataContext is SiISelectionListItem itemData))
            {
                return;
            }
            OnItemClicked(itemData, SiESelectionClickType.doubleClick);
        }

        /// <summary>
        /// Startet das Rechts Click Kommando
        /// </summary>
        private void DoRightClickCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (!(sender is System.Windows.Controls.ListViewItem item))
            {
                return;
            }
            if (!(item.DataContext is SiISelectionListItem itemData))
            {
                return;
            }
            OnItemClicked(itemData, SiESelectionClickType.contextMenu);
        }

        /// <summary>
        /// Die Funktion bei einem Mouseentervorgang der maus
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            var listKey = SelectionListKey;
            // Enter and leave reach the manager only for lists targeting sportMaterialList. Other
            // lists ignore hovering.
            if (listKey != null && listKey.GetTarget() == SiESelectionTarget.sportMaterialList)
            {
                OnItemClicked(DataContext as SiISelectionListItem, SiESelectionClickType.mouseEnter);
            }
            
        }
        /// <summary>
        /// Die Funktion bei einem Mouseleavenvorgang der maus
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears the pressed state when the pointer leaves, so a tile does not stay pressed if
            // the button is released outside it.
            SetCurrentValue(IsPressedProperty, false);

            var listKey = SelectionListKey;
            if (listKey != null && listKey.GetTarget() == SiESelectionTarget.sportMaterialList)
            {
                OnItemClicked(DataContext as SiISelectionListItem, SiESelectionClickType.mouseLeave);
            }
        }
        /// <summary>
        /// Linke Maustaste mit Sender
        /// </summary>
        /// <param name="e">args</param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // The preview events fire before child elements handle the button, so IsPressed
            // updates even when the click lands on inner content. SetCurrentValue keeps any
            // existing binding on IsPressed.
            SetCurrentValue(IsPressedProperty, true);
        }
        /// <summary>
        /// Linke Maustaste wieder hoch
        /// </summary>
        /// <param name="e">args</param>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            SetCurrentValue(IsPressedProperty, false);
        }
    }
}
