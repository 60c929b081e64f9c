/*
 * A context bar control that keeps keyed bar items in an observable dictionary, plus a parallel
 * dictionary of reduced copies for a hidden variant. Six collection views split each dictionary
 * into a left group (Back items), a right group (Next items) and a center group with everything
 * else, sorted by type and then by sort index. AddItem and RemoveItem keep both dictionaries in
 * step and then refresh every view. Each refresh also checks whether the lock-screen process is
 * running and shows or hides the lock button and its command accordingly. An item raising
 * StartHighlight has its type, text and icon flag copied to a template part, and the highlight
 * panel is shown for one second. The lock command posts a message to the windows of that process
 * and reports through NotifyScreenLockEvent whether the process was found.
 */
using FenraNo.Collections;
using FenraNo.Commands;
using FenraNo.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Klasse für die SiCContextBarContainer
    /// </summary>
    [TemplatePart(Name = _highlightedItemName, Type = typeof(SiCContextBarItem))]
    public class SiCContextBar : Control
    {
        #region FIELDS
        /// <summary>
        /// Time in milliseconds that the highlight panel stays visible after an item raises
        /// StartHighlight: 1 * 1000 = 1000 ms.
        /// </summary>
        private const int _highlightDelay = 1 * 1000; //1s
        /// <summary>
        /// Message id posted to every window of the lock-screen process by
        /// ExecuteLockScreenCommand; the next constant is passed with it as the first message
        /// parameter.
        /// </summary>
        private const uint _showAppMessage = 44287;
        private const long _appRequestSuspendParam = 65482;
        /// <summary>
        /// Visible items by caller key; each entry has the matching reduced copy under the same key
        /// in _contextBarItemsHidden.
        /// </summary>
        readonly SiCObservableDictionary<object, SiCContextBarItem> _contextBarItems;
        readonly SiCObservableDictionary<object, SiCContextBarItem> _contextBarItemsHidden;
        /// <summary>
        /// Template part found in OnApplyTemplate; stays null until a template containing it is
        /// applied, and in that case highlighting only toggles the panel flag.
        /// </summary>
        private SiCContextBarItem _highlightedItem;
        private const string _highlightedItemName = "PART_ClickedItem";

        /// <summary>
        /// Left and right views hold only Back and Next items respectively; the center view holds
        /// all other types. The Hidden views apply the same split to the reduced copies.
        /// </summary>
        public ICollectionView ContextBarItemsViewLeft { get; private set; }
        public ICollectionView ContextBarItemsViewCenter { get; private set; }
        public ICollectionView ContextBarItemsViewRight { get; private set; }
        public ICollectionView ContextBarItemsViewLeftHidden { get; private set; }
        public ICollectionView ContextBarItemsViewCenterHidden { get; private set; }
        public ICollectionView ContextBarItemsViewRightHidden { get; private set; }

        public static readonly DependencyProperty ServerStatusProperty =
            DependencyProperty.Register("ServerStatus", typeof(DependencyObject), typeof(SiCContextBar));

        public static readonly DependencyProperty PortalChatProperty =
            DependencyProperty.Register("PortalChat", typeof(DependencyObject), typeof(SiCContextBar));
        public static readonly DependencyProperty IsPortalChatVisibleProperty = DependencyProperty.Register(nameof(IsPortalChatVisible), typeof(bool), typeof(SiCContextBar), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty LockScreenCommandProperty =
            DependencyProperty.Register("LockScreenCommand", typeof(ICommand), typeof(SiCContextBar), new FrameworkPropertyMetadata());

        public static readonly DependencyProperty LockScreenVisibilityProperty =
            DependencyProperty.Register("LockScreenVisibility", typeof(Visibility), typeof(SiCContextBar), new FrameworkPropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty BatteryIconGeometryProperty =
            DependencyProperty.Register("BatteryIconGeometry", typeof(Geometry), typeof(SiCContextBar), new FrameworkPropertyMetadata());
        public static readonly DependencyProperty BatteryIconGeometryLayer2Property =
            DependencyProperty.Register("BatteryIconGeometryLayer2", typeof(Geometry), typeof(SiCContextBar), new FrameworkPropertyMetadata());

        /// <summary>
        ///  Die Property für den Batterie-Text.
        /// </summary>
        public static readonly DependencyProperty IconLabelFrontTextProperty =
            DependencyProperty.Register("BatteryStateText", typeof(string), typeof(SiCContextBar), null);

        /// <summary>
        /// Defaults to Ignore, the first value of the nested enum.
        /// </summary>
        public static readonly DependencyProperty BatteryWarningLevelProperty =
            DependencyProperty.Register("BatteryWarningLevel", typeof(SiEBatteryWarningLevel), typeof(SiCContextBar), new FrameworkPropertyMetadata(SiEBatteryWarningLevel.Ignore));

        /// <summary>
        /// Turned on and off by Item_StartHighlight through SetCurrentValue, so a binding on it
        /// stays in place.
        /// </summary>
        public static readonly DependencyProperty ShowHighlightedItemPanelProperty =
            DependencyProperty.Register("ShowHighlightedItemPanel", typeof(bool), typeof(SiCContextBar), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsFeatureHintsButtonShownProperty =
            DependencyProperty.Register(nameof(IsFeatureHintsButtonShown), typeof(bool), typeof(SiCContextBar), new FrameworkPropertyMetadata(false));

        #endregion //FIELDS

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Der Server Status Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"Informationen für den ServerStatus")]
        public DependencyObject ServerStatus
        {
            get
            {
                return (DependencyObject)GetValue(ServerStatusProperty);
            }
            set
            {
                SetValue(ServerStatusProperty, value);
            }
        }

        /// <summary>
        /// Der PortalChat Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"Informationen für den PortalChat")]
        public DependencyObject PortalChat
        {
            get
            {
                return (DependencyObject)GetValue(PortalChatProperty);
            }
            set
            {
                SetValue(PortalChatProperty, value);
            }
        }

        /// <summary>
        /// Der IsPortalChatVisible Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"Gibt an, ob der Portal Chat sichtbar ist.")]
        public bool IsPortalChatVisible
        {
            get
            {
                return (bool)GetValue(IsPortalChatVisibleProperty);
            }
            set
            {
                SetValue(IsPortalChatVisibleProperty, value);
            }
        }

        /// <summary>
        /// Der LockScreenCommand Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"Command für den Click auf den LockScreen-Button")]
        public ICommand LockScreenCommand
        {
            get
            {
                return (ICommand)GetValue(LockScreenCommandProperty);
            }
            set
            {
                SetValue(LockScreenCommandProperty, value);
            }
        }

        /// <summary>
        /// Der LockScreenVisibility Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"Sichtbarkeit des LockScreen-Buttons")]
        public Visibility LockScreenVisibility
        {
            get
            {
                return (Visibility)GetValue(LockScreenVisibilityProperty);
            }
            set
            {
                SetValue(LockScreenVisibilityProperty, value);
            }
        }

        /// <summary>
        /// The BatteryIconGeometry Dependency Property.
        /// </summary>
        public Geometry BatteryIconGeometry
        {
            get { return GetValue(BatteryIconGeometryProperty) as Geometry; }
            set { SetValue(BatteryIconGeometryProperty, value); }
        }

        /// <summary>
        /// Die 2. Ebene eines Batterie-Icons, wird bei Anzeige einer zweiten Farbe verwendet.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"Die 2. Ebene eines Batterie-Icons, wird bei Anzeige einer zweiten Farbe verwendet.")]        
        public Geometry BatteryIconGeometryLayer2
        {
            get
            {
                return (Geometry)GetValue(BatteryIconGeometryLayer2Property);
            }
            set
            {
                SetValue(BatteryIconGeometryLayer2Property, value);
            }
        }

        /// <summary>
        /// Der Text für die Batterie-Anzeige.
        /// </summary>
        public string BatteryStateText
        {
            get
            {
                return GetValue(IconLabelFrontTextProperty) as string;
            }
            set
            {
                SetValue(IconLabelFrontTextProperty, value);
            }
        }

        /// <summary>
        /// Gibt an, mit welcher Priorität die NotificationGlocke bzw. der Batterie-Status-Text aufleuchtet.
        /// </summary>
        public SiEBatteryWarningLevel BatteryWarningLevel
        {
            get { return (SiEBatteryWarningLevel)GetValue(BatteryWarningLevelProperty); }
            set { SetValue(BatteryWarningLevelProperty, value); }
        }

		/// <summary>
		/// The ShowHighlightedItemPanel Dependency Property.
		/// </summary>
		[Browsable(true)]
		[Category(SiConstants.EvvovikCategoryName)]
		[Description(@"Wenn true, Zeigt das Panel mit dem angeklickten Item")]
		public bool ShowHighlightedItemPanel
        {
            get { return (bool)GetValue(ShowHighlightedItemPanelProperty); }
            set { SetValue(ShowHighlightedItemPanelProperty, value); }
        }

        /// <summary>
        /// Die Sichtbarkeit des Buttons, der die FeatureHints zeigt.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"Steuert die Sichtbarkeit des Buttons, der die FeatureHints zeigt.")]
        public bool IsFeatureHintsButtonShown
        {
            get { return  (bool)GetValue(IsFeatureHintsButtonShownProperty); }
            set { SetValue(IsFeatureHintsButtonShownProperty, value); }
        }
        #endregion //PUBLIC PROPERTIES

        #region ADDED EVENTS
        /// <summary>
        /// Raised by the lock command with true when the message was posted to at least one window,
        /// and with false when no lock-screen process exists.
        /// </summary>
        public event EventHandler<SiCEventArgs<bool>> NotifyScreenLockEvent;
        #endregion  //ADDED EVENTS

        #region CONSTRUCTORS

        /// <summary>
        /// The static constructor for this custom control.
        /// </summary>
        /// <summary>
        /// Whether the left, centre, right and other groups of items are locked, and the tool tip
        /// of the lock screen button.
        /// </summary>
        public static readonly DependencyProperty IsLeftItemsLockedProperty =
            DependencyProperty.Register(nameof(IsLeftItemsLocked), typeof(bool), typeof(SiCContextBar), new FrameworkPropertyMetadata(false));

        public bool IsLeftItemsLocked
        {
            get { return (bool)GetValue(IsLeftItemsLockedProperty); }
            set { SetValue(IsLeftItemsLockedProperty, value); }
        }

        public static readonly DependencyProperty IsCenterItemsLockedProperty =
            DependencyProperty.Register(nameof(IsCenterItemsLocked), typeof(bool), typeof(SiCContextBar), new FrameworkPropertyMetadata(false));

        public bool IsCenterItemsLocked
        {
            get { return (bool)GetValue(IsCenterItemsLockedProperty); }
            set { SetValue(IsCenterItemsLockedProperty, value); }
        }

        public static readonly DependencyProperty IsRightItemsLockedProperty =
            DependencyProperty.Register(nameof(IsRightItemsLocked), typeof(bool), typeof(SiCContextBar), new FrameworkPropertyMetadata(false));

        public bool IsRightItemsLocked
        {
            get { return (bool)GetValue(IsRightItemsLockedProperty); }
            set { SetValue(IsRightItemsLockedProperty, value); }
        }

        public static readonly DependencyProperty IsOtherItemsLockedProperty =
            DependencyProperty.Register(nameof(IsOtherItemsLocked), typeof(bool), typeof(SiCContextBar), new FrameworkPropertyMetadata(false));

        public bool IsOtherItemsLocked
        {
            get { return (bool)GetValue(IsOtherItemsLockedProperty); }
            set { SetValue(IsOtherItemsLockedProperty, value); }
        }

        public static readonly DependencyProperty LockScreenToolTipProperty =
            DependencyProperty.Register(nameof(LockScreenToolTip), typeof(string), typeof(SiCContextBar), new FrameworkPropertyMetadata(null));

        public string LockScreenToolTip
        {
            get { return (string)GetValue(LockScreenToolTipProperty); }
            set { SetValue(LockScreenToolTipProperty, value); }
        }

        /// <summary>
        /// Makes WPF look up the default style under this type's own key.
        /// </summary>
        static SiCContextBar()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCContextBar),
                new FrameworkPropertyMetadata(typeof(SiCContextBar)));
        }

        public SiCContextBar()
        {
            _contextBarItems = new SiCObservableDictionary<object, SiCContextBarItem>();
            // The center view is the shared default view of the Values collection. The left and
            // right views are built from separate CollectionViewSource instances, so each can
            // carry its own filter without overwriting the others on the same source.
            ContextBarItemsViewCenter = CollectionViewSource.GetDefaultView(_contextBarItems.Values);
            // Ordering is by ItemType's enum number first, then SortIndex. For example, a Custom
            // item (0) with SortIndex 5 comes before a Positive item (2) with SortIndex 0.
            ContextBarItemsViewCenter.SortDescriptions.Add(new SortDescription("ItemType", ListSortDirection.Ascending));
            ContextBarItemsViewCenter.SortDescriptions.Add(new SortDescription("SortIndex", ListSortDirection.Ascending));
            ContextBarItemsViewCenter.Filter = item =>
            {
                // NextWithLabel is a separate enum value from Next, so such items land in the
                // center group, not the right one.
                if (item is SiCContextBarItem &&
                    (item as SiCContextBarItem).ItemType != SiCContextBarItem.SiEContextBarItemType.Next &&
                    (item as SiCContextBarItem).ItemType != SiCContextBarItem.SiEContextBarItemType.Back)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };

            ContextBarItemsViewLeft = new CollectionViewSource() { Source = _contextBarItems.Values }.View;
            ContextBarItemsViewLeft.Filter = item =>
            {
                if (item is SiCContextBarItem && ((SiCContextBarItem)item).ItemType == SiCContextBarItem.SiEContextBarItemType.Back)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };
            ContextBarItemsViewRight = new CollectionViewSource() { Source = _contextBarItems.Values }.View;
            ContextBarItemsViewRight.Filter = item =>
            {
                if (item is SiCContextBarItem && ((SiCContextBarItem)item).ItemType == SiCContextBarItem.SiEContextBarItemType.Next)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };
            // Bindings in the control's template that have no explicit source resolve against the
            // control itself.
            DataContext = this;

            // The same three-way split is set up again over the reduced copies, using the same
            // filters and sort order as above.
            _contextBarItemsHidden = new SiCObservableDictionary<object, SiCContextBarItem>();
            ContextBarItemsViewCenterHidden = CollectionViewSource.GetDefaultView(_contextBarItemsHidden.Values);
            ContextBarItemsViewCenterHidden.SortDescriptions.Add(new SortDescription("ItemType", ListSortDirection.Ascending));
            ContextBarItemsViewCenterHidden.SortDescriptions.Add(new SortDescription("SortIndex", ListSortDirection.Ascending));
            ContextBarItemsViewCenterHidden.Filter = item =>
            {
                if (item is SiCContextBarItem &&
                    (item as SiCContextBarItem).ItemType != SiCContextBarItem.SiEContextBarItemType.Next &&
                    (item as SiCContextBarItem).ItemType != SiCContextBarItem.SiEContextBarItemType.Back)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };

            ContextBarItemsViewLeftHidden = new CollectionViewSource() { Source = _contextBarItemsHidden.Values }.View;
            ContextBarItemsViewLeftHidden.Filter = item =>
            {
                if (item is SiCContextBarItem && ((SiCContextBarItem)item).ItemType == SiCContextBarItem.SiEContextBarItemType.Back)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };
            ContextBarItemsViewRightHidden = new CollectionViewSource() { Source = _contextBarItemsHidden.Values }.View;
            ContextBarItemsViewRightHidden.Filter = item =>
            {
                if (item is SiCContextBarItem && ((SiCContextBarItem)item).ItemType == SiCContextBarItem.SiEContextBarItemType.Next)
                {
                    return true;
                } 
                else
                {
                    return false;
                }
            };
            DataContext = this;
        }
        #endregion //CONSTRUCTORS

        #region PUBLIC METHODS

        /// <summary>
        /// Fügt einen neuen Eintrag der Liste hinzu.
        /// </summary>
        /// <param name="key">Der Schlüsselwert.</param>
        /// <param name="item">Der dazugehörige Eintrag.</param>
        public void AddItem(object key, SiCContextBarItem item)
        {
            // A null key or item is ignored silently, with no exception.
            if (key == null || item == null)
            {
                return;
            }

            // Re-adding an existing key replaces the entry in both dictionaries, so the visible
            // and reduced entries stay paired by key.
            if (_contextBarItems.ContainsKey(key))
            {
                _contextBarItems.Remove(key);
                _contextBarItemsHidden.Remove(key);
            }

            // The bar subscribes before storing the item, so a click on any item added here can
            // trigger the highlight panel.
            item.StartHighlight += Item_StartHighlight;
            _contextBarItems.Add(key, item);

            // The reduced copy carries only OnlyIcon, ContentGeometry, ItemType and IconText. Its
            // SortIndex stays at the default 0, so the hidden center view orders by ItemType
            // alone. The Geometry object is shared by reference, not cloned, and the copy gets no
            // StartHighlight subscription.
            SiCContextBarItem newItemHidden = new SiCContextBarItem();
            newItemHidden.OnlyIcon = item.OnlyIcon;
            newItemHidden.ContentGeometry = item.ContentGeometry;
            newItemHidden.ItemType = item.ItemType;
            newItemHidden.IconText = item.IconText;
            _contextBarItemsHidden.Add(key, newItemHidden);
            RefreshViews();
        }

        /// <summary>
        /// Handler for StartHighlight from any item added through AddItem. It is async void so the
        /// one-second wait does not block the UI thread, and the code after the await resumes on
        /// the UI thread.
        /// </summary>
        private async void Item_StartHighlight(object sender, EventArgs e)
        {
            SiCContextBarItem item = sender as SiCContextBarItem;
            if (item != null)
            {
                // The template part mirrors the clicked item's type, text and icon flag. Its
                // content geometry is not copied.
                if (_highlightedItem != null)
                {
                    _highlightedItem.ItemType = item.ItemType;
                    _highlightedItem.IconText = item.IconText;
                    _highlightedItem.OnlyIcon = item.OnlyIcon;
                }

                SetCurrentValue(ShowHighlightedItemPanelProperty, true);
                await Task.Delay(_highlightDelay);
                SetCurrentValue(ShowHighlightedItemPanelProperty, false);
            }
        }

        /// <summary>
        /// Löscht einen Eintrag der Liste.
        /// </summary>
        /// <param name="key">Der Schlüsselwert des zu löschenden Eintrag der Liste.</param>
        public void RemoveItem(object key)
        {
            // An unknown key is a no-op. Otherwise the item is fetched before removal so its
            // handler can still be detached afterwards.
            if (!_contextBarItems.ContainsKey(key))
            {
                return;
            }
            SiCContextBarItem item = GetItem(key);

            _contextBarItems.Remove(key);
            _contextBarItemsHidden.Remove(key);
            item.StartHighlight -= Item_StartHighlight;

            RefreshViews();
        }

        /// <summary>
        /// Prüft, ob die Liste den angegebenen Schlüsselwert enthält.
        /// </summary>
        /// <param name="key">Der zu prüfenden Schlüsselwert.</param>
        /// <returns></returns>
        public bool ContainsItem(object key)
        {
            if (_contextBarItems.ContainsKey(key))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Re-applies filter and sort on all six views after a change. It also re-checks for the
        /// lock-screen process, so every add or remove enumerates running processes.
        /// </summary>
        private void RefreshViews()
        {
            ContextBarItemsViewCenter.Refresh();
            ContextBarItemsViewLeft.Refresh();
            ContextBarItemsViewRight.Refresh();

            ContextBarItemsViewCenterHidden.Refresh();
            ContextBarItemsViewLeftHidden.Refresh();
            ContextBarItemsViewRightHidden.Refresh();
            VerifyLockScreenAppRunning();
        }

        /// <summary>
        /// Gibt den zum angegebenen Schlüsselwert zugeordneten Eintrag zurück.
        /// </summary>
        /// <param name="key">Der Schlüsselwert.</param>
        /// <returns></returns>
        public SiCContextBarItem GetItem(object key)
        {
            // Returns null for an unknown key instead of throwing.
            if (_contextBarItems.ContainsKey(key))
            {
                return _contextBarItems[key];
            }

            return null;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The cast with as yields null when the part is missing or of another type.
            _highlightedItem = GetTemplateChild(_highlightedItemName) as SiCContextBarItem;

            // Checking here makes the lock button reflect the running processes as soon as the
            // template exists, even before any item is added.
            VerifyLockScreenAppRunning();
        }
        #endregion //PUBLIC METHODS

        #region PRIVATE METHODS

        /// <summary>
        /// Collects the handles of the windows belonging to the given process id. Each FindWindowEx
        /// call starts after the previous handle, and a zero result ends the loop. The array is
        /// trimmed to the number of matches before it is returned.
        /// </summary>
        private static IntPtr[] GetProcessWindows(int process)
        {
            IntPtr[] apWindows = new IntPtr[256];
            int iCount = 0;
            IntPtr hwnd = IntPtr.Zero;
            do
            {
                hwnd = SiCWin32Helper.FindWindowEx(IntPtr.Zero, hwnd, null, null);
                uint hwndProcess;
                SiCWin32Helper.GetWindowThreadProcessId(hwnd, out hwndProcess);
                if (hwndProcess == process) apWindows[iCount++] = hwnd;
            } while (hwnd != IntPtr.Zero);
            Array.Resize(ref apWindows, iCount);
            return apWindows;
        }
        private void ExecuteLockScreenCommand(object obj)
        {
            Process touchinputLockProcess = null;
            IntPtr[] currentHandles = null;
            // The loop ends after the first match, so only the first process with this name is
            // used.
            Process[] touchinputLockProcesses = Process.GetProcessesByName("TouchinputLock");
            for (int i = 0; i < touchinputLockProcesses.Length; i++)
            {
                touchinputLockProcess = touchinputLockProcesses[i];
                currentHandles = GetProcessWindows(touchinputLockProcess.Id);
                break;
            }

            // When the process is found but has no windows, nothing is posted and neither event
            // value is raised.
            if (touchinputLockProcess != null && currentHandles != null && currentHandles.Length > 0)
            {
                for (int i = 0; i < currentHandles.Length; i++)
                {
                    SiCWin32Helper.PostMessage(
                        currentHandles[i],
                        _showAppMessage,
                        _appRequestSuspendParam,
                        0);
                }
                if (NotifyScreenLockEvent != null)
                {
                    NotifyScreenLockEvent(this, new SiCEventArgs<bool>(true));
                }
            }

            // Reports false only when no process with that name exists at all.
            if (touchinputLockProcess == null)
            {
                if (NotifyScreenLockEvent != null)
                {
                    NotifyScreenLockEvent(this, new SiCEventArgs<bool>(false));
                }
            }
        }

        /// <summary>
        /// Things like the SUG or the touchinput lock may be installed seperately.
        /// </summary>
        void VerifyLockScreenAppRunning()
        {
            // Sets local values with SetValue, so any binding on these two properties is replaced.
            // A new relay command is created on every check while the process is running.
            if (Process.GetProcessesByName("TouchinputLock").Length > 0)
            {
                this.LockScreenVisibility = System.Windows.Visibility.Visible;
                this.LockScreenCommand = new SiCRelayCommand(ExecuteLockScreenCommand);
            }
            else
            {
                this.LockScreenVisibility = System.Windows.Visibility.Collapsed;
                this.LockScreenCommand = null;
            }
        }
        #endregion //PRIVATE METHODS
        /// <summary>
        /// The e-prefixed names are aliases with the same numbers as the earlier members (for
        /// example eNone equals Ignore, which is 0), so comparisons and switches treat each pair as
        /// a single value.
        /// </summary>
        public enum SiEBatteryWarningLevel
        {
            Ignore,
            Info,
            NoWarning,
            Warning,
            Critical,
            NoBattery,
            Full,
            Charging,
            Discharging,
            // Names other callers give the levels above.
            eNone = Ignore,
            eNormal = NoWarning,
            eWarning = Warning,
            eCritical = Critical,
            eFullyCharged = Full
        }
    }
}
