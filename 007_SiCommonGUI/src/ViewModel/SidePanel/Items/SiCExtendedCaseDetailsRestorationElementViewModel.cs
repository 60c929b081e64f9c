/*
 * Wraps one restoration element record for a side-panel list and exposes its fields as bindable
 * properties, most of which write straight into the shared ItemInfo object. Pushed data arrives
 * through Update, which copies only the fields that carry a value and mutes change notifications
 * while it runs. A selection from SelectCommand or SetMultiSelected is held as a pending request
 * and flags the item as changed. GetItemForResponse then turns that request into a deep-copied
 * modify message and clears it, and items order themselves by SortIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.ListTypes.SubViewModels;
using FenraNo;
using FenraNo.Collections;
using FenraNo.Commands;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Class that defines a item in the re-order list
    /// </summary>
    public class SiCExtendedCaseDetailsRestorationElementViewModel :
        SiCListItemInfoViewModel<SiSExtendedCaseDetailsRestorationElementInfo>,
        IComparable<SiCExtendedCaseDetailsRestorationElementViewModel>,
        SiIMultiSelectableItem
    {
        /// <summary>
        /// Restoration types for which IsConnector reports true.
        /// </summary>
        readonly static IEnumerable<SiERestorationTypeDesignModeCombination> connectorTypes = new[] { SiERestorationTypeDesignModeCombination.C_R_ModeConnector, SiERestorationTypeDesignModeCombination.C_R_ModeImplantLab, SiERestorationTypeDesignModeCombination.C_R_ModeImplantNonLab, SiERestorationTypeDesignModeCombination.C_R_ModeScanbodyLab, SiERestorationTypeDesignModeCombination.C_R_ModeScanbodyNonLab };

        /// <summary>
        /// This is for ignoring change notifications while an update from external is running.
        /// </summary>
        bool _isUpdateRunning;

        #region Change Notifier

        /// <summary>
        /// Set by OnChangesOccurred and SetMultiSelected, and cleared only in GetItemForResponse
        /// when a selection request is pending.
        /// </summary>
        bool _hasChanges;
        public event EventHandler ChangesOccurred;
        /// <summary>
        /// Raises ChangesOccurred and marks the item changed only outside Update, so data pushed in
        /// from outside does not look like a user edit.
        /// </summary>
        public void OnChangesOccurred()
        {
            if (_isUpdateRunning == false)
            {
                _hasChanges = true;
                ChangesOccurred?.Invoke(this, null);
            }
        }
        #endregion

        /// <summary>
        /// Setters pass ItemInfo fields by ref to SetField, so values land in the same info object
        /// that was handed to the constructor.
        /// </summary>
        public string RestorationID
        {
            get => ItemInfo.m_sRestorationID;
            private set
            {
                SetField(ref ItemInfo.m_sRestorationID, value);
            }
        }

        public bool IsIncomplete
        {
            // An unset nullable flag reads as false.
            get => ItemInfo.m_tsIsIncomplete ?? false;
            private set
            {
                SetField(ref ItemInfo.m_tsIsIncomplete, value);
            }
        }

        public bool IsWarningActive
        {
            get => ItemInfo.m_tsIsWarningActive ?? false;
            private set
            {
                SetField(ref ItemInfo.m_tsIsWarningActive, value);
            }
        }

        public bool IsMultilayer
        {
            get => ItemInfo.m_tsIsMultiLayer ?? false;
            private set
            {
                SetField(ref ItemInfo.m_tsIsMultiLayer, value);
            }
        }

        public bool IsConnectedToPreviousItem
        {
            // Unlike the other flags, an unset value reads as true, so an item counts as connected
            // unless told otherwise.
            get => ItemInfo.m_tsIsConnectedToPreviousItem ?? true;
            set
            {
                SetField(ref ItemInfo.m_tsIsConnectedToPreviousItem, value);
            }

        }

        /// <summary>
        /// Stored on the view model itself rather than in ItemInfo.
        /// </summary>
        private SiERestorationLayer _elementLayer;
        public SiERestorationLayer ElementLayer
        {
            get => _elementLayer;
            internal set
            {
                SetField(ref _elementLayer, value);
            }

        }

        public int ToothNumber
        {
            get => ItemInfo.m_iToothNumber;
            private set
            {
                SetField(ref ItemInfo.m_iToothNumber, value);
            }
        }

        public bool HasToothNumber
        {
            // Zero or negative tooth numbers count as absent, matching Update, which ignores them.
            get => ItemInfo.m_iToothNumber > 0;
        }

        private SiCRestorationTypeDesignModeCombinationViewModel _restorationType;
        public SiCRestorationTypeDesignModeCombinationViewModel RestorationType
        {
            get => _restorationType;
            set
            {
                SetField(ref _restorationType, value);
            }
        }

        public bool IsObligatoryFieldRequiredAsSubelement
        {
            get
            {
                // True for the eight listed combinations; with a null RestorationType every
                // comparison fails and the result is false.
                return RestorationType?.Value == SiERestorationTypeDesignModeCombination.C_R_ModeST ||
                    RestorationType?.Value == SiERestorationTypeDesignModeCombination.C_R_ModeCN ||
                    RestorationType?.Value == SiERestorationTypeDesignModeCombination.C_R_ModeIN ||
                    RestorationType?.Value == SiERestorationTypeDesignModeCombination.C_R_ModeSCN ||
                    RestorationType?.Value == SiERestorationTypeDesignModeCombination.C_R_ModeCB ||
                    RestorationType?.Value == SiERestorationTypeDesignModeCombination.C_R_ModeSCB ||
                    RestorationType?.Value == SiERestorationTypeDesignModeCombination.C_R_ModeIB ||
                    RestorationType?.Value == SiERestorationTypeDesignModeCombination.C_R_ModeSB;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has changes.
        /// </summary>
        public bool HasChanges { get => _hasChanges; }

        private SiCRelayCommand _selectCommand;
        public System.Windows.Input.ICommand SelectCommand
        {
            get
            {
                // Created on first access and reused for every later get.
                return _selectCommand ?? (_selectCommand = new SiCRelayCommand(ExecuteSelectCommand, null));
            }
        }

        /// <summary>
        /// This is the method that will be executed when the select command is executed
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteSelectCommand(object obj)
        {
            // Requests the opposite of the current selection, so a selected item asks to be
            // deselected; IsSelected itself is not changed here, and the request only travels in
            // the next GetItemForResponse result.
            _isSelectRequested = !IsSelected;
            OnChangesOccurred();
        }

        /// <summary>
        /// Null means no selection request is pending.
        /// </summary>
        private bool? _isSelectRequested;

        /// <summary>
        /// A null RestorationType matches none of the connector types, so the result is false.
        /// </summary>
        public bool IsConnector { get => connectorTypes.Any(val => val == RestorationType?.Value); }

        public bool IsPlaceholder
        {
            get => ItemInfo.m_tsIsPlaceholder ?? false;
            private set
            {
                SetField(ref ItemInfo.m_tsIsPlaceholder, value);
            }
        }

        public SiCExtendedCaseDetailsRestorationElementViewModel(SiSExtendedCaseDetailsRestorationElementInfo listItemInfo) : base(listItemInfo)
        {
        }

        public override void Update(SiSExtendedCaseDetailsRestorationElementInfo updateInfo)
        {
            // Set before base.Update so that any OnChangesOccurred fired while copying is ignored;
            // the finally block clears it even if a step throws.
            _isUpdateRunning = true;
            try
            {
                base.Update(updateInfo);

                // Each field is copied only when the update carries a meaningful value (positive
                // tooth, non-null flag, defined layer, known type, non-empty ID), so partial
                // updates leave the other fields untouched; an update with tooth 0 and
                // IsIncomplete true changes only IsIncomplete.
                if (updateInfo.m_iToothNumber > 0)
                {
                    ToothNumber = updateInfo.m_iToothNumber;
                }
                if (updateInfo.m_tsIsWarningActive.HasValue)
                {
                    IsWarningActive = updateInfo.m_tsIsWarningActive.Value;
                }
                if (updateInfo.m_tsIsIncomplete.HasValue)
                {
                    IsIncomplete = updateInfo.m_tsIsIncomplete.Value;
                }
                if (updateInfo.m_eRestorationLayer != SiERestorationLayer.SiE_RESTORATION_LAYER_UNDEFINED)
                {
                    ElementLayer = updateInfo.m_eRestorationLayer;
                }
                if (updateInfo.m_tsIsConnectedToPreviousItem.HasValue)
                {
                    IsConnectedToPreviousItem = updateInfo.m_tsIsConnectedToPreviousItem.Value;
                }
                if (updateInfo.m_tsIsPlaceholder.HasValue)
                {
                    IsPlaceholder = updateInfo.m_tsIsPlaceholder.Value;
                }
                if (updateInfo.m_eRestorationType != SiERestorationTypeDesignModeCombination.C_R_ModeUnknown)
                {
                    // A new type view model is created only when the value differs, so an
                    // unchanged type keeps the existing instance and raises no property change.
                    if (RestorationType == null || RestorationType.Value != updateInfo.m_eRestorationType)
                    {
                        RestorationType = new SiCRestorationTypeDesignModeCombinationViewModel(updateInfo.m_eRestorationType);
                    }
                }
                if (!string.IsNullOrEmpty(updateInfo.m_sRestorationID))
                {
                    RestorationID = updateInfo.m_sRestorationID;
                }
            }
            finally
            {
                _isUpdateRunning = false;
            }
        }

        #region Dispose
        /// <summary>
        /// Holds nothing to release.
        /// </summary>
        public void Cleanup()
        {

        }
        #endregion

        internal SiSExtendedCaseDetailsRestorationElementInfo GetItemForResponse()
        {
            // Deep copy so that edits to the outgoing message do not reach the live ItemInfo.
            var result = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            result.eMsgAction = SiEMessageAction.SiE_MODIFY;
            // Requires RestorationType to be set, for example by an Update with a known type;
            // otherwise reading Value throws.
            result.m_eRestorationType = RestorationType.Value;
            // A pending request is sent exactly once: it is then cleared along with _hasChanges,
            // so a second call carries isSelected as copied from ItemInfo.
            if (_isSelectRequested.HasValue)
            {
                result.isSelected = _isSelectRequested;
                _isSelectRequested = null;
                _hasChanges = false;
            }

            return result;
        }

        #region Compare
        public int CompareTo(SiCExtendedCaseDetailsRestorationElementViewModel other)
        {
            // Null sorts before every item; otherwise items order by ascending SortIndex.
            if (other is null)
            {
                return 1;
            }

            return SortIndex.CompareTo(other.SortIndex);
        }
        #endregion

        #region SiIMultiSelectableItem implementation
        /// <summary>
        /// Explicit interface event stored in _selectionRequestedEvent and raised through
        /// OnSelectionRequested.
        /// </summary>
        event EventHandler<SiCHandledEventArgs> SiIMultiSelectableItem.SelectionRequested
        {
            add
            {
                _selectionRequestedEvent += value;
            }
            remove
            {
                _selectionRequestedEvent -= value;
            }
        }

        protected virtual void OnSelectionRequested(SiCHandledEventArgs args)
        {
            _selectionRequestedEvent?.Invoke(this, args);
        }

        EventHandler<SiCHandledEventArgs> _selectionRequestedEvent;
        /// <summary>
        /// Records the requested selection and marks the item changed, but unlike the select
        /// command it neither raises ChangesOccurred nor checks _isUpdateRunning.
        /// </summary>
        public void SetMultiSelected(bool isSelected)
        {
            _isSelectRequested = isSelected;
            _hasChanges = true;
        }

        /// <summary>
        /// The element has no sub-items and returns null rather than an empty sequence.
        /// </summary>
        IEnumerable SiIMultiSelectableItem.GetSubItems()
        {
            return null;
        }
        void SiIMultiSelectableItem.HandleMultiSelectionStarted()
        {
            // No Handler
        }

        void SiIMultiSelectableItem.HandleMultiSelectionFinished()
        {
            // No Handler
        }
        #endregion
    }
}
