/*
 * Builds the confirm-button items of a step menu from two bit sets, one for which buttons are
 * visible and one for which are enabled, with one bit per button. Each public visibility or
 * enabled property flips one bit and, only when the value actually changes, either rebuilds the
 * whole menu or sends an item update. CreateConfirmItems turns the visible bits into menu items.
 * It merges related buttons into two-button pair items, choosing which pairs to form in a fixed
 * order. When a menu item is clicked, OnExecute maps a pair item plus the OK or Cancel command
 * back to the single button that was pressed, then hands it to an overridable hook.
 */
using VelleVan.Consts;

using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.StepMenu
{
    /// <summary>
    /// Abstract base for step menus with a configurable set of confirm buttons. Derived classes set
    /// the visibility and enabled properties and react to clicks by overriding
    /// OnExecute(SiEMenuItemFunction).
    /// </summary>
    public abstract class SiCStepMenuAdapter : SiCStepMenuAdapterBase
    {
        /// <summary>
        /// Each member is a distinct single bit, so any set of buttons fits in one value and can be
        /// tested with a mask.
        /// </summary>
        [System.Flags]
        protected internal enum EButton : int
        {
            Ok = 1 << 0,
            Cancel = 1 << 1,
            Abort = 1 << 2,
            Retry = 1 << 3,
            Ignore = 1 << 4,
            Yes = 1 << 5,
            No = 1 << 6,
            Continue = 1 << 7,
            Start = 1 << 8,
            Stop = 1 << 9,
            Confirm = 1 << 10,
            Back = 1 << 11,
            OpenChuck = 1 << 12,
            CloseConfiguration = 1 << 13,
            /// <summary>
            /// Ors all 14 button bits together. It is the starting value for the enabled set, so
            /// every button starts enabled.
            /// </summary>
            All = Ok | Cancel | Abort | Retry | Ignore | Yes | No | Continue | Start | Stop | Confirm | Back | OpenChuck | CloseConfiguration
        }

        /// <summary>
        /// Starts at zero, so no confirm button appears until one of the visibility properties is
        /// set to true.
        /// </summary>
        private EButton _visibleFlags;
        /// <summary>
        /// Enabled state is stored apart from visibility. A button can be disabled while hidden,
        /// and that state still applies once it is shown.
        /// </summary>
        private EButton _enabledFlags = EButton.All;

        /// <summary>
        /// The OK bit of the visible set. Setting it to its current value does nothing; a real
        /// change rebuilds the menu through OnIsConfirmItemVisibleChanged.
        /// </summary>
        public bool IsOkVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Ok); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Ok) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Ok, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        /// <summary>
        /// The OK bit of the enabled set. A real change sends an item update instead of rebuilding
        /// the menu, and the same pattern holds for every other Is...Enabled property.
        /// </summary>
        public bool IsOkEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Ok); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Ok) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Ok, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        /// <summary>
        /// Cancel never gets an item of its own while Start is visible and Stop is not. In that
        /// case it is shown only in the StartCancel pair.
        /// </summary>
        public bool IsCancelVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Cancel); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Cancel) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Cancel, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsCancelEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Cancel); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Cancel) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Cancel, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        /// <summary>
        /// Yes pairs with No as one YesNo item when both are visible. Otherwise it gets a single
        /// item.
        /// </summary>
        public bool IsYesVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Yes); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Yes) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Yes, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsYesEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Yes); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Yes) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Yes, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        public bool IsNoVisible
        {
            get { return GetFlag(_visibleFlags, EButton.No); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.No) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.No, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsNoEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.No); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.No) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.No, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        /// <summary>
        /// Start pairs first with Stop, then with Cancel. It is left as a single item only when
        /// neither partner remains.
        /// </summary>
        public bool IsStartVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Start); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Start) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Start, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsStartEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Start); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Start) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Start, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        /// <summary>
        /// Stop can join only one pair, tried in this order: Start, then Continue, then Retry.
        /// Whichever partners it did not take are shown as single items.
        /// </summary>
        public bool IsStopVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Stop); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Stop) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Stop, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsStopEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Stop); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Stop) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Stop, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        public bool IsContinueVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Continue); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Continue) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Continue, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsContinueEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Continue); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Continue) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Continue, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        /// <summary>
        /// Abort has no pairing and always gets its own item when visible.
        /// </summary>
        public bool IsAbortVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Abort); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Abort) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Abort, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsAbortEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Abort); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Abort) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Abort, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        public bool IsRetryVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Retry); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Retry) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Retry, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsRetryEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Retry); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Retry) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Retry, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        public bool IsIgnoreVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Ignore); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Ignore) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Ignore, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsIgnoreEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Ignore); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Ignore) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Ignore, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        /// <summary>
        /// Confirm gets its own item when visible. It is placed after the OK/Cancel and Yes/No
        /// items.
        /// </summary>
        public bool IsConfirmVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Confirm); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Confirm) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Confirm, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsConfirmEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Confirm); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Confirm) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Confirm, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        /// <summary>
        /// Back is the only button put at the front of the item list. All the others are appended.
        /// </summary>
        public bool IsBackVisible
        {
            get { return GetFlag(_visibleFlags, EButton.Back); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.Back) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.Back, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsBackEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.Back); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.Back) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.Back, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        public bool IsOpenChuckVisible
        {
            get { return GetFlag(_visibleFlags, EButton.OpenChuck); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.OpenChuck) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.OpenChuck, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsOpenChuckEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.OpenChuck); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.OpenChuck) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.OpenChuck, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }
        /// <summary>
        /// CloseConfiguration is appended last, after all pairs and single items.
        /// </summary>
        public bool IsCloseConfigurationVisible
        {
            get { return GetFlag(_visibleFlags, EButton.CloseConfiguration); }
            set
            {
                if (GetFlag(_visibleFlags, EButton.CloseConfiguration) != value)
                {
                    SetFlag(ref _visibleFlags, EButton.CloseConfiguration, value);
                    OnIsConfirmItemVisibleChanged();
                }
            }
        }
        public bool IsCloseConfigurationEnabled
        {
            get { return GetFlag(_enabledFlags, EButton.CloseConfiguration); }
            set
            {
                if (GetFlag(_enabledFlags, EButton.CloseConfiguration) != value)
                {
                    SetFlag(ref _enabledFlags, EButton.CloseConfiguration, value);
                    OnIsConfirmItemEnabledChanged();
                }
            }
        }

        /// <summary>
        /// Both nullable options go unchanged to the base constructor. Nothing here sets any button
        /// flags.
        /// </summary>
        public SiCStepMenuAdapter(bool? isPrimaryVisibility = null, bool? isStatebarVisibleOnCreate = null)
            : base(isPrimaryVisibility, isStatebarVisibleOnCreate)
        {
        }

        /// <summary>
        /// True only when every bit of the mask is set. For example, testing Start|Stop against a
        /// set holding only Start gives (Start &amp; (Start|Stop)) == Start, which is not equal to
        /// Start|Stop, so the result is false.
        /// </summary>
        private bool GetFlag(EButton target, EButton flag)
        {
            return (target & flag) == flag;
        }
        /// <summary>
        /// Sets or clears all bits of the mask together. The pairing code uses this to remove both
        /// members of a pair in one call.
        /// </summary>
        private void SetFlag(ref EButton target, EButton flag, bool value)
        {
            if (value)
            {
                target = target | flag;
            }
            else
            {
                target = target & (~flag);
            }
        }

        /// <summary>
        /// Adds one item per visible button or button pair to menu.items, tagging every item with
        /// the given action. The order of the checks below decides both the order of the items and
        /// which pairs form. Items for hidden buttons are never added. Enabled state is copied into
        /// isEnabled for single items, and into isConfirmOkEnabled and isConfirmCancelEnabled for
        /// the left and right halves of pair items.
        /// </summary>
        private void CreateConfirmItems(SiSMessageGUIMenuData menu, SiEMessageAction action)
        {
            if (IsBackVisible)
            {
                // Inserting at index 0 puts Back ahead of any items already in the list, including
                // whatever the caller placed there before this method ran.
                menu.items.Insert(0, new SiSMenuItem { eMsgAction = action, m_sGroupID = "Back", eMenuItemFunction = SiEMenuItemFunction.ConfirmGoBack, isEnabled = IsBackEnabled });
            }

            // When Start is visible without Stop, Cancel is held back for the StartCancel pair
            // below. In that case this branch is skipped, and a visible OK falls through to the
            // single OK item.
            if (IsOkVisible && IsCancelVisible && !(IsStartVisible && !IsStopVisible))
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "OKCancel", eMenuItemFunction = SiEMenuItemFunction.ConfirmOkCancel, isConfirmOkEnabled = IsOkEnabled, isConfirmCancelEnabled = IsCancelEnabled });
            }
            else if (IsOkVisible)
            {
                // Reached when Cancel is hidden, or when Cancel is reserved for StartCancel. For
                // example, with OK, Cancel and Start visible and Stop hidden, OK is shown alone
                // here and Cancel joins Start further down.
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "OK", eMenuItemFunction = SiEMenuItemFunction.ConfirmOk, isEnabled = IsOkEnabled });
            }
            else if (IsCancelVisible && !(IsStartVisible && !IsStopVisible))
            {
                // Uses the same Start-without-Stop guard as the pair branch, so Cancel is never
                // shown twice.
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "Cancel", eMenuItemFunction = SiEMenuItemFunction.ConfirmCancel, isEnabled = IsCancelEnabled });
            }
            // Yes and No are paired whenever both are visible. Each half keeps its own enabled
            // flag.
            if (IsYesVisible && IsNoVisible)
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "YesNo", eMenuItemFunction = SiEMenuItemFunction.ConfirmYesNo, isConfirmOkEnabled = IsYesEnabled, isConfirmCancelEnabled = IsNoEnabled });
            }
            else if (IsYesVisible)
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "Yes", eMenuItemFunction = SiEMenuItemFunction.ConfirmYes, isEnabled = IsYesEnabled });
            }
            else if (IsNoVisible)
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "No", eMenuItemFunction = SiEMenuItemFunction.ConfirmNo, isEnabled = IsNoEnabled });
            }

            if (IsConfirmVisible)
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "Confirm", eMenuItemFunction = SiEMenuItemFunction.ConfirmConfirm, isEnabled = IsConfirmEnabled });
            }

            if (IsOpenChuckVisible)
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "OpenChuck", eMenuItemFunction = SiEMenuItemFunction.ConfirmOpenChuck, isEnabled = IsOpenChuckEnabled });
            }

            // A local copy of the visible bits, so each pair can clear the buttons it has used
            // without changing the stored visibility.
            EButton test = _visibleFlags;
            // Start+Stop is tried first. After it clears both bits, the Continue+Stop, Retry+Stop
            // and Cancel+Start checks cannot match. For example, with Start, Stop and Continue
            // visible, the result is a StartStop pair followed by a single Continue item.
            if (GetFlag(test, EButton.Start | EButton.Stop))
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "StartStop", eMenuItemFunction = SiEMenuItemFunction.ConfirmStartStop, isConfirmOkEnabled = IsStartEnabled, isConfirmCancelEnabled = IsStopEnabled });
                SetFlag(ref test, EButton.Start | EButton.Stop, false);
            }
            // This runs only if Stop is still in the copy, meaning Start was not visible alongside
            // it.
            if (GetFlag(test, EButton.Continue | EButton.Stop))
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "ContinueStop", eMenuItemFunction = SiEMenuItemFunction.ConfirmContinueStop, isConfirmOkEnabled = IsContinueEnabled, isConfirmCancelEnabled = IsStopEnabled });
                SetFlag(ref test, EButton.Continue | EButton.Stop, false);
            }
            // Retry gets Stop only if neither Start nor Continue has already taken it.
            if (GetFlag(test, EButton.Retry | EButton.Stop))
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "RetryStop", eMenuItemFunction = SiEMenuItemFunction.ConfirmRetryStop, isConfirmOkEnabled = IsRetryEnabled, isConfirmCancelEnabled = IsStopEnabled });
                SetFlag(ref test, EButton.Retry | EButton.Stop, false);
            }
            // Cancel joins this pair when Start is visible and not taken by Stop. The OK/Cancel
            // and Cancel items above leave Cancel out in that case, so Cancel is shown only once,
            // here in this StartCancel pair.
            if (GetFlag(test, EButton.Cancel | EButton.Start))
            {
                // Cancel is cleared from the copy along with Start, but Cancel has no single-item
                // check below. The OK/Cancel and Cancel items above are its only other outlet.
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "StartCancel", eMenuItemFunction = SiEMenuItemFunction.ConfirmCancelStart, isConfirmOkEnabled = IsStartEnabled, isConfirmCancelEnabled = IsCancelEnabled });
                SetFlag(ref test, EButton.Cancel | EButton.Start, false);
            }
            // Any button still set in the copy at this point was not paired, so it gets an item of
            // its own.
            if (GetFlag(test, EButton.Start))
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "Start", eMenuItemFunction = SiEMenuItemFunction.ConfirmStart, isEnabled = IsStartEnabled });
            }
            if (GetFlag(test, EButton.Continue))
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "Continue", eMenuItemFunction = SiEMenuItemFunction.ConfirmContinue, isEnabled = IsContinueEnabled });
            }
            // Reached only when Stop is visible and none of Start, Continue or Retry is visible to
            // pair with it.
            if (GetFlag(test, EButton.Stop))
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "Stop", eMenuItemFunction = SiEMenuItemFunction.ConfirmStop, isEnabled = IsStopEnabled });
            }
            if (GetFlag(test, EButton.Abort))
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "Abort", eMenuItemFunction = SiEMenuItemFunction.ConfirmAbort, isEnabled = IsAbortEnabled });
            }
            if (GetFlag(test, EButton.Retry))
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "Retry", eMenuItemFunction = SiEMenuItemFunction.ConfirmRetry, isEnabled = IsRetryEnabled });
            }
            if (GetFlag(test, EButton.Ignore))
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "Ignore", eMenuItemFunction = SiEMenuItemFunction.ConfirmIgnore, isEnabled = IsIgnoreEnabled });
            }

            // CloseConfiguration reads the stored visibility directly, since it takes no part in
            // pairing.
            if (IsCloseConfigurationVisible)
            {
                menu.items.Add(new SiSMenuItem { eMsgAction = action, m_sGroupID = "CloseConfiguration", eMenuItemFunction = SiEMenuItemFunction.ConfirmCloseConfiguration, isEnabled = IsCloseConfigurationEnabled });
            }
        }

        /// <summary>
        /// Called after any change of visibility, because adding or removing a button can change
        /// which pairs form. The whole menu is rebuilt unless the base class reports LockMenu.
        /// </summary>
        private void OnIsConfirmItemVisibleChanged()
        {
            // While LockMenu is true, no rebuild happens here. The new bits are still stored and
            // are used the next time the confirm items are created.
            if (!LockMenu)
            {
                ReCreateMenu();
            }
        }
        /// <summary>
        /// Enabled changes do not change the item layout, so the full item list is sent again as
        /// updates instead of being rebuilt.
        /// </summary>
        private void OnIsConfirmItemEnabledChanged()
        {
            // While the menu is not visible nothing is sent. The stored enabled bits take effect
            // when the items are next created.
            if (IsVisible)
            {
                // The menu data is created with the Config action, while every item below is
                // tagged with Update.
                SiSMessageGUIMenuData menu = CreateMenuData(SiEMessageAction.Config);
                CreateConfirmItems(menu, SiEMessageAction.Update);
                SendToMenuManager(menu, null);
            }
        }

        /// <summary>
        /// The base class calls this hook when it builds or refreshes the menu, and the confirm
        /// items are added to the data it passes in. This is also how stored flag changes made
        /// while the menu was locked or hidden finally reach the items.
        /// </summary>
        protected override void CreateAndUpdateMenuOverride(SiSMessageGUIMenuData menu, SiEMessageAction itemAction)
        {
            CreateConfirmItems(menu, itemAction);
        }

        /// <summary>
        /// Sealed so every click passes through the pair mapping below before derived code sees it.
        /// </summary>
        protected sealed override void OnExecute(SiCMenuKey key, SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand, SiEMenuItemFunction itemFunction)
        {
            // For pair items, OkClicked selects the left button and CancelClicked selects the
            // right one. For example, a CancelClicked on the ConfirmCancelStart item becomes
            // ConfirmCancel. Any other command leaves the pair function unchanged, and non-pair
            // functions pass through as they are.
            switch (itemFunction)
            {
                case SiEMenuItemFunction.ConfirmOkCancel:
                    switch (itemCommand)
                    {
                        case SiEMenuItemCommand.OkClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmOk;
                            break;
                        case SiEMenuItemCommand.CancelClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmCancel;
                            break;
                    }
                    break;
                case SiEMenuItemFunction.ConfirmStartStop:
                    switch (itemCommand)
                    {
                        case SiEMenuItemCommand.OkClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmStart;
                            break;
                        case SiEMenuItemCommand.CancelClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmStop;
                            break;
                    }
                    break;
                case SiEMenuItemFunction.ConfirmYesNo:
                    switch (itemCommand)
                    {
                        case SiEMenuItemCommand.OkClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmYes;
                            break;
                        case SiEMenuItemCommand.CancelClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmNo;
                            break;
                    }
                    break;
                case SiEMenuItemFunction.ConfirmContinueStop:
                    switch (itemCommand)
                    {
                        case SiEMenuItemCommand.OkClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmContinue;
                            break;
                        case SiEMenuItemCommand.CancelClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmStop;
                            break;
                    }
                    break;
                case SiEMenuItemFunction.ConfirmRetryStop:
                    switch (itemCommand)
                    {
                        case SiEMenuItemCommand.OkClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmRetry;
                            break;
                        case SiEMenuItemCommand.CancelClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmStop;
                            break;
                    }
                    break;
                case SiEMenuItemFunction.ConfirmCancelStart:
                    switch (itemCommand)
                    {
                        case SiEMenuItemCommand.OkClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmStart;
                            break;
                        case SiEMenuItemCommand.CancelClicked:
                            itemFunction = SiEMenuItemFunction.ConfirmCancel;
                            break;
                    }
                    break;
            }
            // Derived classes receive the single button function here whenever a pair click was
            // mapped.
            OnExecute(itemFunction);
        }
        /// <summary>
        /// Does nothing unless overridden.
        /// </summary>
        protected virtual void OnExecute(SiEMenuItemFunction itemFunction)
        {
        }

        /// <summary>
        /// A view of one button, or a mask of buttons, that reads and writes the adapter's private
        /// bit sets. It keeps no state of its own, so all views share the adapter's current flags.
        /// </summary>
        internal class StepMenuInternalButton
        {
            /// <summary>
            /// Set only by the constructor, and never checked for null before it is dereferenced.
            /// </summary>
            private SiCStepMenuAdapter _adapter;
            EButton _button;

            /// <summary>
            /// Same rule as the public visibility properties: a real change rebuilds the menu. With
            /// a mask of several bits, reading returns true only when all of them are visible, and
            /// writing sets or clears all of them together.
            /// </summary>
            public bool IsVisible
            {
                get { return _adapter.GetFlag(_adapter._visibleFlags, _button); }
                set
                {
                    if (value != _adapter.GetFlag(_adapter._visibleFlags, _button))
                    {
                        _adapter.SetFlag(ref _adapter._visibleFlags, _button, value);
                        _adapter.OnIsConfirmItemVisibleChanged();
                    }
                }
            }

            /// <summary>
            /// A real change sends an item update through the adapter, exactly as the public
            /// Is...Enabled setters do.
            /// </summary>
            public bool IsEnabled
            {
                get { return _adapter.GetFlag(_adapter._enabledFlags, _button); }
                set
                {
                    if (value != _adapter.GetFlag(_adapter._enabledFlags, _button))
                    {
                        _adapter.SetFlag(ref _adapter._enabledFlags, _button, value);
                        _adapter.OnIsConfirmItemEnabledChanged();
                    }
                }
            }

            /// <summary>
            /// Only stores the adapter and the button. No flags are read or changed here.
            /// </summary>
            internal StepMenuInternalButton(SiCStepMenuAdapter adapter, EButton button)
            {
                _adapter = adapter;
                _button = button;
            }
        }
        /// <summary>
        /// Returns a new wrapper on each call. Two wrappers for the same button act on the same
        /// adapter bits, so they always agree.
        /// </summary>
        internal StepMenuInternalButton GetButton(EButton button)
        {
            return new StepMenuInternalButton(this, button);
        }
    }
}
