/*
 * Tracks which restoration element IDs are selected and which are visible, fed by level-2
 * selection-list messages, and reports each update through two events. The singleton subscribes at
 * construction and only enqueues each arriving message. A command queue then calls
 * OnMessageQueue_ProcessCommand, which snapshots both ID lists, applies the message, and raises
 * both events with the new and old lists. A message-level RESET clears everything. A global
 * visibility flag masks the visible list: while it is false, listeners receive an empty list even
 * though per-ID visibilities are still kept.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Events;
using SiCommonGUI.Helpers;
using FenraNo;
using FenraNo.Base;

namespace SiCommonGUI.Managers
{
    public class SiCRestorationManager : DependencyObject
    {
        /// <summary>
        /// Arriving messages are only queued; all state changes happen in the queue's
        /// ProcessCommand handler.
        /// </summary>
        private SiCCommandQueue<SiSMessageGUISelectionListData> messageQueueMsgData;

        public event EventHandler<SiCRestorationSelectionChangedEventArgs> RestorationSelectionChanged;
        public event EventHandler<SiCRestorationVisibilityChangedEventArgs> RestorationVisibilityChanged;

        /// <summary>
        /// Starts false, so the visibility event reports an empty list until a message sets
        /// isVisible to true.
        /// </summary>
        private bool _globalRestorationVisibility;

        private static SiCRestorationManager instance;

        public static SiCRestorationManager Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }

        internal static void InitInstance()
        {
            if (instance == null) { instance = new SiCRestorationManager(); }
        }

        /// <summary>
        /// The Set methods keep both lists free of duplicates, in order of first addition.
        /// </summary>
        private List<String> _selectedRestorationIDs = new List<string>();
        private List<String> _visibleRestorationIDs = new List<string>();

        public SiCRestorationManager()
        {
            RegisterMessages();
            messageQueueMsgData = new SiCCommandQueue<SiSMessageGUISelectionListData>();
            messageQueueMsgData.ProcessCommand += OnMessageQueue_ProcessCommand;
        }

        private void RegisterMessages()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof (SiCAPIMessageGUISelectionListLevel2)).Register(
                new SiCAPIMessageHandler<SiSMessageGUISelectionListData>.MsgDelegate(OnMessageArrived));
        }

        private void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof (SiCAPIMessageGUISelectionListLevel2)).Unregister(
                new SiCAPIMessageHandler<SiSMessageGUISelectionListData>.MsgDelegate(OnMessageArrived));
        }

        public void OnMessageArrived(SiSMessageGUISelectionListData data)
        {
            messageQueueMsgData.Enqueue(data);
        }

        private void OnMessageQueue_ProcessCommand(object sender, SiCHandledEventArgs<SiSMessageGUISelectionListData> args)
        {
            SiSMessageGUISelectionListData data = args.Data;
            // Null messages or those for other targets are ignored and raise no events.
            if (data != null && data.selectionListKey.GetTarget() == SiESelectionTarget.RestorationList)
            {
                // Copies are taken before any change so the old lists reflect the prior state.
                // Both events fire for every matching message, even if nothing changed.
                List<string> oldSelectionValues  = new List<string>(_selectedRestorationIDs);
                List<string> oldVisibilityValues = new List<string>(_visibleRestorationIDs);

                if (data.eMsgAction == SiEMessageAction.RESET)
                {
                    ClearRestorationSelections();
                    ClearRestorationVisibilities();
                    _globalRestorationVisibility = false;
                }
                else
                {
                    // A null isVisible keeps the previous global flag.
                    if (data.isVisible != null)
                    {
                        _globalRestorationVisibility = (bool) data.isVisible;
                    }

                    foreach (SiSRestorationElementSelectorInfo info in data.aRestorationElementSelectorList)
                    {
                        switch (info.eMsgAction)
                        {
                            case SiEMessageAction.ADD:
                            case SiEMessageAction.RENAME:
                            case SiEMessageAction.SET:
                                // Each nullable flag is applied independently, and null means
                                // leave unchanged. For example, isSelected true with a null bridge
                                // flag adds only the element ID.
                                if (info.isSelected != null)
                                {
                                    SetRestorationSelection(info.m_sRestorationElementID, (bool)info.isSelected);
                                }
                                if (info.m_isBridgeSelected != null)
                                {
                                    SetRestorationSelection(info.m_sBridgeID, (bool)info.m_isBridgeSelected);
                                }
                                if (info.isVisible != null)
                                {
                                    // For a bridge element, the bridge ID and the element ID
                                    // receive the same visibility.
                                    if (SiCRestorationElementHelper.IsBridgeElement(info.m_sRestorationElementID,
                                                                                    info.m_sBridgeID))
                                    {
                                        SetRestorationVisibility(info.m_sBridgeID, (bool)info.isVisible);
                                        SetRestorationVisibility(info.m_sRestorationElementID, (bool)info.isVisible);
                                    }
                                    else
                                    {
                                        SetRestorationVisibility(info.m_sRestorationElementID, (bool)info.isVisible);
                                    }
                                }
                                break;
                            case SiEMessageAction.RESET:
                                // A per-entry RESET clears selection and visibility for both the
                                // element ID and its bridge ID.
                                SetRestorationSelection(info.m_sRestorationElementID, false);
                                SetRestorationSelection(info.m_sBridgeID, false);
                                SetRestorationVisibility(info.m_sRestorationElementID, false);
                                SetRestorationVisibility(info.m_sBridgeID, false);
                                break;
                            default:
                                // Any other action throws, which abandons the remaining entries
                                // and skips both events, although earlier entries are already
                                // applied.
                                throw new NotSupportedException();
                        }
                    }
                }

                // The new list passed is the live field itself, while the old list is the snapshot
                // copy.
                NotifyRestorationSelectionChanged(_selectedRestorationIDs, oldSelectionValues);
                if (!_globalRestorationVisibility)
                {
                    // With the global flag off, listeners see nothing visible, but the per-ID list
                    // is kept for when the flag turns back on.
                    NotifyRestorationVisibilityChanged(new List<string>(), oldVisibilityValues);
                }
                else
                {
                    NotifyRestorationVisibilityChanged(_visibleRestorationIDs, oldVisibilityValues);
                }
            }
        }

        private void SetRestorationSelection(string id, bool selected)
        {
            if (selected)
            {
                if (!_selectedRestorationIDs.Contains(id))
                {
                    _selectedRestorationIDs.Add(id);
                }
            }
            else
            {
                // Removing an ID that is not present does nothing.
                _selectedRestorationIDs.Remove(id);
            }
        }

        private bool GetRestorationSelection(string id)
        {
            return _selectedRestorationIDs.Contains(id);
        }

        private void SetRestorationVisibility(string id, bool visible)
        {
            if (visible)
            {
                if (!_visibleRestorationIDs.Contains(id))
                {
                    _visibleRestorationIDs.Add(id);
                }
            }
            else
            {
                _visibleRestorationIDs.Remove(id);
            }
        }

        private bool GetRestorationVisibility(string id)
        {
            // Visibility requires both the global flag and the ID's own entry.
            return _globalRestorationVisibility && _visibleRestorationIDs.Contains(id);
        }

        private void ClearRestorationSelections()
        {
            _selectedRestorationIDs.Clear();
        }

        private void ClearRestorationVisibilities()
        {
            _visibleRestorationIDs.Clear();
        }

        public void NotifyRestorationSelectionChanged(List<string> newList, List<string> oldList)
        {
            // Raised synchronously on the thread running the queue handler; with no subscribers
            // nothing happens.
            if (RestorationSelectionChanged != null)
            {
                RestorationSelectionChanged(this,
                                            new SiCRestorationSelectionChangedEventArgs(newList, oldList));
            }
        }

        public void NotifyRestorationVisibilityChanged(List<string> newList, List<string> oldList)
        {
            if (RestorationVisibilityChanged != null)
            {
                RestorationVisibilityChanged(this,
                                             new SiCRestorationVisibilityChangedEventArgs(newList, oldList));
            }
        }
    }
}
