/*
 * Models one entry in the bagel menu tree, with its type, command, shortcut key and child entries
 * kept in the inherited Items and SelectedItems. Update merges an incoming info and decides
 * whether the entry is a branch, which gets no command, or a leaf, which gets a SiCBagelCommand.
 * It then applies each child info's CREATE, UPDATE or DELETE action, recursing into child models.
 * Shortcut validity is recomputed in the OnPropertyChanged override whenever ShortcutKey changes.
 * Enabled changes are passed on to the command's CanExecuteChanged.
 */
namespace SiCommonGUI.Controls.Bagel {
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using VelleVan.Consts;

    using SiCommonGUI.Controls.SelectionList;

    using SiCommonSysResources;

    using FenraNo.Base;
    using FenraNo.Diagnostics;
    using FenraNo.SelectionList;

    public class SiCBagelItemModel : SiCSelectableItemsNotifyObject<SiCBagelItemModel>, SiISelectionListItem {
        #region Properties

        private const string PropBagelItemType = "BagelItemType";
        private const string PropCommand = "Command";
        public const string PropShortcutKey = "ShortcutKey";
        public const string PropShowSubItems = "ShowSubItems";
        public const string PropAllowSlidingByShortcut = "AllowSlidingByShortcut";
        public const string PropIsShortcutValid = "IsShortcutValid";
        public const string PropIsAnySubItemSelected = "IsAnySubItemSelected";
        private SiEBagelItemType _bagelItemType;
        private ICommand _command;
        /// <summary>
        /// -1 means no shortcut. Only 0 to 9 count as valid shortcuts, per OnPropertyChanged.
        /// </summary>
        private int _shortcutKey = -1;
        private bool _showSubItems;
        private bool _allowSlidingByShortcut;
        private bool _isShortcutValid;
        private bool _isAnySubItemSelected;

        public bool IsAnySubItemSelected {
            get {
                return this._isAnySubItemSelected; 
            }
            set {
                if (this._isAnySubItemSelected != value) {
                    this._isAnySubItemSelected = value;
                    OnPropertyChanged(PropIsAnySubItemSelected);
                }
            }
        }
        public bool AllowSlidingByShortcut {
            get {
                return this._allowSlidingByShortcut;
            }
            set {
                if (this._allowSlidingByShortcut != value) {
                    this._allowSlidingByShortcut = value;
                    OnPropertyChanged(PropAllowSlidingByShortcut);
                }
            }
        }

        public SiEBagelItemType BagelItemType {
            get {
                return this._bagelItemType;
            }
            private set {
                if (this._bagelItemType != value) {
                    this._bagelItemType = value;
                    OnPropertyChanged(PropBagelItemType);
                }
            }
        }

        public ICommand Command {
            get {
                return this._command;
            }
            protected set {
                if (this._command != value) {
                    this._command = value;
                    OnPropertyChanged(PropCommand);
                }
            }
        }

        public int ShortcutKey {
            get {
                return this._shortcutKey;
            }
            private set {
                if (this._shortcutKey != value) {
                    this._shortcutKey = value;
                    OnPropertyChanged(PropShortcutKey);
                }
            }
        }

        /// <summary>
        /// Set only by OnPropertyChanged. This setter raises the change notification every time,
        /// even when the value is unchanged.
        /// </summary>
        public bool IsShortcutValid {
            get {
                return this._isShortcutValid;
            }
            private set {
                this._isShortcutValid = value;
                OnPropertyChanged(PropIsShortcutValid);
            }
        }

        public bool ShowSubItems {
            get {
                return this._showSubItems;
            }
            private set {
                if (this._showSubItems != value) {
                    this._showSubItems = value;
                    OnPropertyChanged(PropShowSubItems);
                }
            }
        }

        public static readonly DependencyProperty IsSeparatorVisibleProperty =
            DependencyProperty.Register("IsSeparatorVisible", typeof(bool), typeof(SiCBagelItemModel), new FrameworkPropertyMetadata(false));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit des Separators oberhalb des Items")]
        public bool IsSeparatorVisible {
            get {
                return (bool)GetValue(IsSeparatorVisibleProperty);
            }
            set {
                SetValue(IsSeparatorVisibleProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// With the default -1 the ShortcutKey setter sees no change and raises nothing, so
        /// IsShortcutValid keeps its default false. With 5 the notification fires and
        /// IsShortcutValid becomes true.
        /// </summary>
        public SiCBagelItemModel(Int32 shortcutKey = -1, bool showSubItems = true) {
            ShortcutKey = shortcutKey;
            // Assigned to the field directly, so no ShowSubItems change notification is raised
            // during construction.
            this._showSubItems = showSubItems;
        }

        #region Events

        protected override void OnIsEnabledChanged(EventArgs args) {
            base.OnIsEnabledChanged(args);

            // Only a SiCBagelCommand can be told to re-query CanExecute; any other ICommand is
            // left alone.
            SiCBagelCommand cmd = this._command as SiCBagelCommand;
            if (cmd != null) {
                cmd.OnCanExecuteChanged();
            }
        }

        protected override void OnPropertyChanged(string propertyName) {
            base.OnPropertyChanged(propertyName);
            if (propertyName == PropShortcutKey) {
                // Example: 9 is valid, while 10 or -1 is not.
                if (this._shortcutKey < 0 || this._shortcutKey > 9) {
                    this.IsShortcutValid = false;
                } else {
                    this.IsShortcutValid = true;
                }
            }
        }

        public override string ToString() {
            return "SiCBagelItemModel: BagelItemType=" + BagelItemType;
        }

        #endregion

        /// <summary>
        /// Passes a null parameter both to the check and to Execute.
        /// </summary>
        public virtual void ExecuteCommand() {
            if (Command != null && Command.CanExecute(null)) {
                Command.Execute(null);
            }
        }

        /// <summary>
        /// Merges the common fields first through SiCSelectionListManager, then handles the
        /// bagel-specific data. Inputs that are not SiSBagelItemInfo get only that merge.
        /// </summary>
        protected virtual void Update(SiSItemInfoBase infoBase) {
            SiCSelectionListManager.MergeItemInfoBase(this, infoBase);
            if (infoBase is SiSBagelItemInfo) {
                SiSBagelItemInfo bagelItemInfo = infoBase as SiSBagelItemInfo;
                // An entry that has children and shows them is a branch and loses its command.
                // With ShowSubItems false, children are ignored and the entry stays an executable
                // leaf.
                if (bagelItemInfo.m_aBagelItemList != null && bagelItemInfo.m_aBagelItemList.Count > 0 && this._showSubItems) {
                    Command = null;
                } else {
                    if (Command == null || BagelItemType != bagelItemInfo.m_eBagelItemType) {
                        // A new command is built when none exists or the type changes. Its message carries a
                        // fresh info holding just the type, not the received data.
                        Command = new SiCBagelCommand(this, new VelleVan.SiCAPIMessageWFASelectionListLevel2(new SiSBagelItemInfo(bagelItemInfo.m_eBagelItemType)));
                    }
                }
                // Assigned after the command check so that check compares the old type with the
                // incoming one.
                BagelItemType = bagelItemInfo.m_eBagelItemType;
                // Unlike the branch test above, an empty but non-null list still enters the loop,
                // which then does nothing.
                if (bagelItemInfo.m_aBagelItemList != null && this._showSubItems) {
                    foreach (SiSBagelItemInfo info in bagelItemInfo.m_aBagelItemList) {
                        // Children are matched by type. SingleOrDefault throws if two children
                        // share a type.
                        SiCBagelItemModel model = Items.SingleOrDefault((i) => i.BagelItemType == info.m_eBagelItemType);
                        switch (info.eMsgAction) {
                            // A CREATE for a type already present updates the existing child
                            // instead of adding a duplicate, with a warning only when development
                            // logging is on.
                            case SiEMessageAction.CREATE:
                                if (model != null) {
                                    if (SiCLogger.IsDevelopmentLoggingEnabled) {
                                        SiCDebugHelper.WarningWithSource(this, "Item {0} is always in Items to Create", info.m_eBagelItemType);
                                    }
                                    model.Update(info);
                                } else {
                                    model = new SiCBagelItemModel();
                                    model.Update(info);
                                    Items.Add(model);
                                }
                                if (model.IsSelected && !SelectedItems.Contains(model)) {
                                    SelectedItems.Add(model);
                                }
                                // This flag is only raised here and in UPDATE. It is cleared only
                                // when a DELETE leaves SelectedItems empty.
                                if (model.IsAnySubItemSelected || model.IsSelected) {
                                    IsAnySubItemSelected = true;
                                }
                                break;
                            case SiEMessageAction.UPDATE:
                                if (model != null) {
                                    model.Update(info);
                                    // Keeps SelectedItems in step with the child's IsSelected in
                                    // both directions after its update.
                                    if (model.IsSelected) {
                                        if (!SelectedItems.Contains(model)) {
                                            SelectedItems.Add(model);
                                        }
                                    } else if (SelectedItems.Contains(model)) {
                                        SelectedItems.Remove(model);
                                    }
                                    if (model.IsAnySubItemSelected || model.IsSelected) {
                                        IsAnySubItemSelected = true;
                                    }
                                } else {
                                    if (SiCLogger.IsDevelopmentLoggingEnabled) {
                                        SiCDebugHelper.ErrorWithSource(this, "Cannot find item {0} to Update", info.m_eBagelItemType);
                                    }
                                }
                                break;
                            case SiEMessageAction.DELETE:
                                if (model != null) {
                                    Items.Remove(model);
                                    // The child is taken out of SelectedItems only if it still
                                    // reports IsSelected. Example: with one selected child
                                    // deleted, SelectedItems becomes empty and
                                    // IsAnySubItemSelected turns false.
                                    if (model.IsSelected && SelectedItems.Contains(model)) {
                                        SelectedItems.Remove(model);
                                        if (SelectedItems.Count == 0) {
                                            IsAnySubItemSelected = false;
                                        }
                                    }
                                } else {
                                    if (SiCLogger.IsDevelopmentLoggingEnabled) {
                                        SiCDebugHelper.ErrorWithSource(this, "Cannot find item {0} to Delete", info.m_eBagelItemType);
                                    }
                                }
                                break;
                        }
                    }
                }

                // The separator flag is optional; when it has no value, the current visibility is
                // kept.
                if (bagelItemInfo.m_tsHasSeparatorOnTop.HasValue) {
                    IsSeparatorVisible = bagelItemInfo.m_tsHasSeparatorOnTop.Value;
                }
            }
        }

        /// <summary>
        /// Inputs that are not SiSItemInfoBase are silently ignored.
        /// </summary>
        void SiISelectionListItem.Update(object info) {
            if (info is SiSItemInfoBase) {
                Update(info as SiSItemInfoBase);
            }
        }
    }
}
