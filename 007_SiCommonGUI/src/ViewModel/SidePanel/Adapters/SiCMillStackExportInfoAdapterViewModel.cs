/*
 * Adapts a mill stack-export record to the side panel and also serves as the items source for a
 * combo box. When the configuration asks for text-only export radio buttons and the record has
 * stack items, it builds a radio button with a combo box that reads ItemsView and SelectedItem
 * from this adapter. Otherwise it returns a text-only or plain radio button. A pick stored through
 * SelectedItem triggers the combo box's response, and FillResponseData then sends a deep copy of
 * the record with that pick in place of the application's selection. Update raises a guard flag,
 * so writes that come back while the view rebinds are not taken as user picks, then clears any
 * pending pick and rebuilds the items view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCMillStackExportInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSMillStackExportInfo>, SiIItemsProvider
    {
        private ListCollectionView _comboBoxItemsView;

        /// <summary>
        /// Holds the combo box variant only while one exists; while it is null, the SelectedItem
        /// setter ignores writes.
        /// </summary>
        private SiCRadioButtonWithComboBoxViewModel _radioButtonWithComboBoxViewModel;

        private bool _isUpdateRunning;

        /// <summary>
        /// Pending user pick; null means nothing has been picked since the last update.
        /// </summary>
        private string _selectedStackItem;

        public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.MillModeStackExport;

        public System.ComponentModel.ICollectionView ItemsView => _comboBoxItemsView;
        public object SelectedItem
        {
            // The getter reports the record's selection, not the pending pick.
            get => ItemInfo?.m_sSelectedStackItem;
            set
            {
                // Non-string values and writes made during Update are dropped without sending a
                // response.
                if (_isUpdateRunning == false && value is string selectedItem && _radioButtonWithComboBoxViewModel != null)
                {
                    _selectedStackItem = selectedItem;
                    _radioButtonWithComboBoxViewModel.ComboBoxVM.SendResponse();
                }
            }
        }

        public SiCMillStackExportInfoAdapterViewModel(SiSMillStackExportInfo itemInfo)
            : base(itemInfo, "IDS_{0}", "IDI_{0}32")
        {
            // Built at construction so ItemsView is set before any view binds to it.
            UpdateComboBoxItemsView();
        }

        protected override object GetIdentifier(SiSMillStackExportInfo info)
        {
            return info.m_eStackExport;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            if (SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.AreMillExportElementsAsTextOnlyRadioButtons)
            {
                // Cleared first so a rebuild without stack items leaves no stale combo box for the
                // SelectedItem setter to use.
                _radioButtonWithComboBoxViewModel = null;
                if (ItemInfo.m_aStackItemsList != null && ItemInfo.m_aStackItemsList.Count > 0)
                {
                    _radioButtonWithComboBoxViewModel = new SiCRadioButtonWithComboBoxViewModel(this, this);
                    return _radioButtonWithComboBoxViewModel;
                }

                return new SiCRadioButtonTextOnlyViewModel(this);
            }
            else
            {
                return new SiCRadioButtonViewModel(this);
            }
        }

        /// <inheritdoc />
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            // The deep copy keeps the pick written below from altering the held record.
            responseData.m_MillStackExportInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);

            // A pick made since the last update overrides the application's selection in the
            // response.
            if (_selectedStackItem != null)
            {
                responseData.m_MillStackExportInfo.m_sSelectedStackItem = _selectedStackItem;
            }
        }

        public override void Update(SiSMillStackExportInfo updateInfo)
        {
            _isUpdateRunning = true;
            base.Update(updateInfo);

            ItemInfo = updateInfo;
            // Cleared so a pick made before this update is not sent in responses for the new
            // record.
            _selectedStackItem = null;

            if (string.IsNullOrEmpty(ItemInfo.m_sSelectedStackItem) == false)
            {
                OnPropertyChanged(nameof(SelectedItem));
            }

            // When the update carries no list, the existing items view is kept.
            if (ItemInfo.m_aStackItemsList != null)
            {
                UpdateComboBoxItemsView();
            }

            _isUpdateRunning = false;
        }


        private void UpdateComboBoxItemsView()
        {
            if (ItemInfo.m_aStackItemsList != null)
            {
                _comboBoxItemsView = new ListCollectionView(ItemInfo.m_aStackItemsList);
            }
            else
            {
                // An empty list gives bindings an empty view instead of null.
                _comboBoxItemsView = new ListCollectionView(new List<string>().ToList());
            }

            OnPropertyChanged(nameof(ItemsView));
            // Re-notified after the view is replaced so the combo box selects against the new item
            // list.
            OnPropertyChanged(nameof(SelectedItem));
        }
    }
}
