/*
 * Models one entry of a bagel selection tree, holding its children in Items plus a command, a
 * shortcut digit and display flags, each with change notification. Item info enters through the
 * SiISelectionListItem.Update entry point and reaches the protected Update. Update merges the base
 * data, decides whether the item is a leaf that gets a command, and then creates, updates or
 * deletes child models by BagelItemType. It also mirrors each child's selection into SelectedItems
 * and IsAnySubItemSelected. Shortcut validity is derived in the OnPropertyChanged override, and a
 * change of the enabled state re-raises the command's CanExecute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Base;
using FenraNo.Diagnostics;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.Bagel
{
    public class SiCBagelItemModel : SiCSelectableItemsNotifyObject<SiCBagelItemModel>, SiISelectionListItem
    {
        /// <summary>
        /// Key of the item among its siblings: Update matches child infos to child models by this
        /// value, so at most one child per type may exist.
        /// </summary>
        private SiEBagelItemType _bagelItemType;
        private ICommand _command;
        /// <summary>
        /// -1 is the default and counts as invalid; only 0 through 9 are valid, see
        /// OnPropertyChanged.
        /// </summary>
        private int _shortcutKey = -1;
        private bool _showSubItems;
        private bool _allowSlidingByShortcut;
        private bool _isShortcutValid;
        private bool _isAnySubItemSelected;
        private string _bagelItemtText;
        private bool _recreateOnPositionChange;

        /// <summary>
        /// True when a child is selected or a child reports a selected sub item; Update sets it
        /// while applying child infos and clears it only when a delete leaves SelectedItems empty.
        /// </summary>
        public bool IsAnySubItemSelected
        {
            get { return _isAnySubItemSelected; }

            set
            {
                if (_isAnySubItemSelected != value)
                {
                    _isAnySubItemSelected = value;
                    OnPropertyChanged("IsAnySubItemSelected");
                }
            }
        }

        public bool AllowSlidingByShortcut
        {
            get { return _allowSlidingByShortcut; }

            set
            {
                if (_allowSlidingByShortcut != value)
                {
                    _allowSlidingByShortcut = value;
                    OnPropertyChanged("AllowSlidingByShortcut");
                }
            }
        }
        public SiEBagelItemType BagelItemType
        {
            get { return _bagelItemType; }
            private set
            {
                if (_bagelItemType != value)
                {
                    _bagelItemType = value;
                    OnPropertyChanged("BagelItemType");
                }
            }
        }

        /// <summary>
        /// Update builds a command only for leaf items and sets it to null for all others; derived
        /// classes may also set it.
        /// </summary>
        public ICommand Command
        {
            get { return _command; }
            protected set
            {
                if (!ReferenceEquals(_command, value))
                {
                    _command = value;
                    OnPropertyChanged("Command");
                }
            }
        }

        public int ShortcutKey
        {
            get { return _shortcutKey; }
            private set
            {
                if (_shortcutKey != value)
                {
                    _shortcutKey = value;
                    OnPropertyChanged("ShortcutKey");
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one notifies even when the value is unchanged.
        /// </summary>
        public bool IsShortcutValid
        {
            get { return _isShortcutValid; }
            private set
            {
                _isShortcutValid = value;
                OnPropertyChanged("IsShortcutValid");
            }
        }

        public bool ShowSubItems
        {
            get { return _showSubItems; }
            private set
            {
                if (_showSubItems != value)
                {
                    _showSubItems = value;
                    OnPropertyChanged("ShowSubItems");
                }
            }
        }

        public string BagelItemText
        {
            get { return _bagelItemtText; }
            private set
            {
                if (_bagelItemtText!=value)
                {
                    _bagelItemtText = value;
                    OnPropertyChanged("BagelItemText");
                }
            }
        }

        /// <summary>
        /// SiCBagelManager.RecreateOnPositionChange becomes true when any top item has this set.
        /// </summary>
        public bool RecreateOnPositionChange
        {
            get { return _recreateOnPositionChange; }
            private set 
            {
                if (_recreateOnPositionChange != value)
                {
                    _recreateOnPositionChange = value;
                    OnPropertyChanged("RecreateOnPositionChange");
                }
            }
        }

        /// <summary>
        /// Defaults to false; Update sets it from the info's separator flag.
        /// </summary>
        public static readonly DependencyProperty IsSeparatorVisibleProperty =
            DependencyProperty.Register("IsSeparatorVisible", typeof(Boolean), typeof(SiCBagelItemModel),
                new FrameworkPropertyMetadata(false));

        #region Evvovik Design Properties
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Sichtbarkeit des Separators oberhalb des Items")]
        public bool IsSeparatorVisible
        {
            get { return (bool)GetValue(IsSeparatorVisibleProperty); }
            set { SetValue(IsSeparatorVisibleProperty, value); }
        }
        #endregion


        /// <summary>
        /// ShortcutKey goes through its setter so the validity check runs, while the sub-item flag
        /// is written without notification. Example: the default -1 equals the field's initial -1,
        /// so no change is raised and IsShortcutValid stays false; passing 5 raises the change and
        /// makes it true.
        /// </summary>
        public SiCBagelItemModel(int shortcutKey = -1, bool showSubItems = true)
            : base()
        {
            ShortcutKey = shortcutKey;
            _showSubItems = showSubItems;
        }

        /// <summary>
        /// A bagel command is told to re-raise CanExecuteChanged, so controls bound to it re-query
        /// whether it can run; other ICommand types are left alone.
        /// </summary>
        protected override void OnIsEnabledChanged(EventArgs args)
        {
            base.OnIsEnabledChanged(args);

            SiCBagelCommand bCommand = Command as SiCBagelCommand;
            if (bCommand != null)
                bCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Derives IsShortcutValid from ShortcutKey: 3 gives true, while -1 or 10 gives false. The
        /// base call runs first, so listeners see the key change before the validity change.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "ShortcutKey")
            {
                if (_shortcutKey < 0 || _shortcutKey > 9)
                {
                    IsShortcutValid = false;
                }
                else
                {
                    IsShortcutValid = true;
                }
            }
        }

        public override string ToString()
        {
            return "SiCBagelItemModel: BagelItemType=" + BagelItemType.ToString();
        }

        /// <summary>
        /// Does nothing when there is no command (a non-leaf item) or when the command refuses to
        /// run; null is passed as the parameter.
        /// </summary>
        public virtual void ExecuteCommand()
        {
            if ((Command != null) && (Command.CanExecute(null)))
            {
                Command.Execute(null);
            }
        }

        /// <summary>
        /// Applies one info record to this item; this is recursive, since each child model is
        /// updated with its own child info.
        /// </summary>
        protected virtual void Update(SiSItemInfoBase infoBase)
        {
            SiCSelectionListManager.MergeItemInfoBase(this, infoBase);

            if (infoBase is SiSBagelItemInfo)
            {
                // in dieser Version nur das Ende eines Baums kann Command besitzen
                SiSBagelItemInfo info = infoBase as SiSBagelItemInfo;
                // An item is a leaf when it has no child list, an empty one, or was created with
                // sub items hidden. Only leaves keep a command; all others have it cleared.
                if (info.m_aBagelItemList == null ||
                    info.m_aBagelItemList.Count <= 0 ||
                    _showSubItems == false)
                {
                    // The command is rebuilt only when the type changes or no command exists. A
                    // repeated update of the same type keeps the existing command instance.
                    if ((BagelItemType != info.m_eBagelItemType) || (Command == null))
                    {
                        // The command gets a fresh info holding only type and text, so the message
                        // it sends carries no child list.
                        SiSBagelItemInfo infoCommand = new SiSBagelItemInfo(info.m_eBagelItemType);
                        infoCommand.m_sBagelItemText = info.m_sBagelItemText;

                        Command = new SiCBagelCommand(this, new SiCAPIMessageWFASelectionListLevel2(infoCommand));
                    }
                }
                else
                {
                    Command = null;
                }

                // The type is assigned after the command check, so the comparison above still sees
                // the previous type.
                BagelItemType = info.m_eBagelItemType;

                // The ##ignore## marker keeps the current text; any other value, null included,
                // replaces it.
                if (info.m_sBagelItemText!="##ignore##")
                {
                    BagelItemText = info.m_sBagelItemText;
                }

                // The nullable flags here and the separator flag below are applied only when the
                // info carries a value.
                if (info.m_tsRecreateOnPositionChange != null)
                {
                    RecreateOnPositionChange = info.m_tsRecreateOnPositionChange.Value;
                }

                // Children are processed only when a list exists and sub items are shown, so an
                // item constructed with showSubItems false never builds children.
                if ((info.m_aBagelItemList != null) && _showSubItems)
                {
                    foreach (SiSBagelItemInfo child in info.m_aBagelItemList)
                    {
                        // SingleOrDefault throws if two children share a type, so types must stay
                        // unique within Items.
                        SiCBagelItemModel existingItem = Items.SingleOrDefault(i => i.BagelItemType == child.m_eBagelItemType);

                        switch (child.eMsgAction)
                        {
                            case SiEMessageAction.eMsgActionCreate:
                                // A create for a type that already exists is logged when
                                // development logging is on and is then treated as an update, so
                                // the child is not duplicated.
                                if (existingItem != null)
                                {
                                    if (SiCLogger.IsDevelopmentLoggingEnabled)
                                        SiCDebugHelper.WarningWithSource(this, "Item {0} is always in Items to Create", child.m_eBagelItemType);
                                    existingItem.Update(child);
                                }
                                else
                                {
                                    existingItem = new SiCBagelItemModel();
                                    existingItem.Update(child);
                                    Items.Add(existingItem);
                                }

                                // A selected child joins SelectedItems once, and a selected child
                                // or one with a selected sub item marks this item as having a
                                // selected sub item.
                                if (existingItem.IsSelected && !SelectedItems.Contains(existingItem))
                                {
                                    SelectedItems.Add(existingItem);
                                }
                                if (existingItem.IsAnySubItemSelected || existingItem.IsSelected)
                                {
                                    IsAnySubItemSelected = true;
                                }
                                break;
                            case SiEMessageAction.eMsgActionUpdate:
                                if (existingItem != null)
                                {
                                    existingItem.Update(child);

                                    // On update the selection can change either way, so the child
                                    // is added to or removed from SelectedItems to match its
                                    // IsSelected.
                                    if (existingItem.IsSelected)
                                    {
                                        if (!SelectedItems.Contains(existingItem))
                                        {
                                            SelectedItems.Add(existingItem);
                                        }
                                    }
                                    else if (SelectedItems.Contains(existingItem))
                                    {
                                        SelectedItems.Remove(existingItem);
                                    }

                                    if (existingItem.IsAnySubItemSelected || existingItem.IsSelected)
                                    {
                                        IsAnySubItemSelected = true;
                                    }
                                }
                                else if (SiCLogger.IsDevelopmentLoggingEnabled)
                                {
                                    SiCDebugHelper.ErrorWithSource(this, "Cannot find item {0} to Update", child.m_eBagelItemType);
                                }
                                break;
                            case SiEMessageAction.eMsgActionDelete:
                                if (existingItem != null)
                                {
                                    // The child leaves Items in every case, but the flag is reset
                                    // only when removing a selected child empties SelectedItems.
                                    // Example: with two selected children, deleting one keeps the
                                    // flag true, and deleting the second clears it.
                                    Items.Remove(existingItem);

                                    if (existingItem.IsSelected)
                                    {
                                        if (SelectedItems.Contains(existingItem))
                                        {
                                            SelectedItems.Remove(existingItem);
                                            if (SelectedItems.Count == 0)
                                            {
                                                IsAnySubItemSelected = false;
                                            }
                                        }
                                    }
                                }
                                else if (SiCLogger.IsDevelopmentLoggingEnabled)
                                {
                                    SiCDebugHelper.ErrorWithSource(this, "Cannot find item {0} to Delete", child.m_eBagelItemType);
                                }
                                break;
                        }
                    }
                }
                if (info.m_tsHasSeparatorOnTop != null)
                    IsSeparatorVisible = info.m_tsHasSeparatorOnTop.Value;
            }
        }

        /// <summary>
        /// Any argument that is not an SiSItemInfoBase, null included, is ignored.
        /// </summary>
        void SiISelectionListItem.Update(object info)
        {
            if (info is SiSItemInfoBase)
            {
                Update(info as SiSItemInfoBase);
            }
        }
    }
}
