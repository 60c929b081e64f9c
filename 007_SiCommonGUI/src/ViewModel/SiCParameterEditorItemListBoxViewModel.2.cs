/*
 * Shows a configuration parameter as a list of selectable entries, one for each whole number from
 * 0 up to the reported maximum. OnUpdate copies incoming range values into the dependency
 * properties and rebuilds the entries when their count no longer matches Maximum. It then selects
 * the entry whose position equals the current value. When the user moves the current entry or
 * toggles the banner, SendCurrentState posts a deep copy of the original parameter, carrying the
 * chosen position and the unlock flag, as a level-2 selection-list message for machine settings.
 * The entry list and its view are created on the first original-value change.
 */
using System;
using System.Windows;
using System.Windows.Data;
using VelleVan;
using SiCommonGUI.Helpers;
using VelleVan.Consts;
using FenraNo.Collection;
using FenraNo.Collections;
using FenraNo.CustomControls;
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterEditorItemListBoxViewModel : SiCParameterEditorItemViewModel
    {
        /// <summary>
        /// Backing list behind the Items view; it is created once in OnOriginalValueChanged, and
        /// OnUpdate only clears and refills it.
        /// </summary>
        private SiCObservableCollection<SiCParameterEditorItemListBoxItemViewModel> _itemsVM;

        public SiCTypedCollectionViewSource<SiCParameterEditorItemListBoxItemViewModel> Items { get; private set; }


        [System.ComponentModel.Browsable(false)]
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// Defaults to false and is reset to false whenever the item loses selection.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(SiCParameterEditorItemListBoxViewModel), new FrameworkPropertyMetadata(false));

        [System.ComponentModel.Browsable(false)]
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            private set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Defaults to 0 and is only written by OnUpdate from a non-NaN range minimum.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(SiCParameterEditorItemListBoxViewModel), new FrameworkPropertyMetadata(0.0));

        [System.ComponentModel.Browsable(false)]
        public bool TickFrequencyEnabled
        {
            get { return (bool)GetValue(TickFrequencyEnabledProperty); }
            private set { SetValue(TickFrequencyEnabledProperty, value); }
        }

        /// <summary>
        /// Defaults to true; it is changed only when the incoming snap-to-tick flag has a value.
        /// </summary>
        public static readonly DependencyProperty TickFrequencyEnabledProperty =
            DependencyProperty.Register("TickFrequencyEnabled", typeof(bool), typeof(SiCParameterEditorItemListBoxViewModel), new FrameworkPropertyMetadata(true));


        [System.ComponentModel.Browsable(false)]
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            private set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Besides the upper limit, this sets the number of entries: a maximum of 4 yields entries
        /// 0 to 3.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(SiCParameterEditorItemListBoxViewModel), new FrameworkPropertyMetadata(100.0));

        [System.ComponentModel.Browsable(false)]
        public double CurrentValue
        {
            get { return (double)GetValue(CurrentValueProperty); }
            set { SetValue(CurrentValueProperty, value); }
        }

        /// <summary>
        /// Holds the position of the current entry, which doubles as the parameter value.
        /// </summary>
        public static readonly DependencyProperty CurrentValueProperty =
            DependencyProperty.Register("CurrentValue", typeof(double), typeof(SiCParameterEditorItemListBoxViewModel), new FrameworkPropertyMetadata(0.0));

        #region construction
        public SiCParameterEditorItemListBoxViewModel() : this(null) { }

        public SiCParameterEditorItemListBoxViewModel(SiSConfigParametersInfo originalValue) : base(originalValue) { }
        #endregion


        /// <summary>
        /// Nothing is posted while IsUpdating is set, so values pushed in by OnUpdate do not go
        /// back out as messages. A supplied range replaces the one in the deep copy, leaving
        /// OriginalValue itself untouched.
        /// </summary>
        private void SendCurrentState(VelleVan.Consts.SiSRangeInfo info = null)
        {
            if (!IsUpdating)
            {

                VelleVan.Consts.SiSMessageWFASelectionListData sMessageData =
                    new VelleVan.Consts.SiSMessageWFASelectionListData();

                sMessageData.m_ParameterInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue);

                if (info != null)
                {
                    sMessageData.m_ParameterInfo.m_rangeInfo = info;
                }
                // A parameter with no unlock state keeps none in the message; otherwise the banner
                // checkbox decides it.
                if (!this.OriginalValue.m_bIsUnlocked.HasValue)
                {
                    sMessageData.m_ParameterInfo.m_bIsUnlocked = null;
                }

                else
                {
                    sMessageData.m_ParameterInfo.m_bIsUnlocked = IsBannerChecked;
                }

                sMessageData.selectionListKey =
                    new VelleVan.Consts.SiCSelectionListKey(SiESelectionTarget.WFAMachineSettings);

                new SiCAPIMessageWFASelectionListLevel2(sMessageData).Post();
            }
        }

        protected override void OnOriginalValueChanged(SiSConfigParametersInfo oldValue, SiSConfigParametersInfo newValue)
        {
            #region instances
            // Both objects are made only once, so the CurrentItemChanged handler is attached a
            // single time.
            if (_itemsVM == null)
            {
                _itemsVM = new SiCObservableCollection<SiCParameterEditorItemListBoxItemViewModel>();
            }
            if (Items == null)
            {
                Items = new SiCTypedCollectionViewSource<SiCParameterEditorItemListBoxItemViewModel>(_itemsVM);
                Items.CurrentItemChanged += Items_CurrentItemChanged;
            }
            #endregion

            base.OnOriginalValueChanged(oldValue, newValue);

            if (newValue != null)
            {
                if (newValue.m_eControlType == SiEParameterControlType.ListBoxBanner)
                {
                    // Nullable .Value requires a read-only flag for a list-box-banner parameter;
                    // the banner is shown only when the parameter is writable.
                    if (!newValue.m_tsIsReadOnly.Value)
                    {
                        IsBannerVisible = true;
                    }
                }
            }
        }

        protected override void OnUpdate(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdate(updateValue);

            if (updateValue != null)
            {
                // NaN in a range field means the field was not supplied and leaves the matching
                // property as it is.
                if (updateValue.m_rangeInfo != null)
                {
                    if (!double.IsNaN(updateValue.m_rangeInfo.m_dMaximum))
                        Maximum = updateValue.m_rangeInfo.m_dMaximum;
                    if (!double.IsNaN(updateValue.m_rangeInfo.m_dMinimum))
                        Minimum = updateValue.m_rangeInfo.m_dMinimum;
                    if (!double.IsNaN(updateValue.m_rangeInfo.m_dValue))
                        CurrentValue = updateValue.m_rangeInfo.m_dValue;
                    if (updateValue.m_rangeInfo.m_bIsSnapToTickEnabled.HasValue)
                        TickFrequencyEnabled = updateValue.m_rangeInfo.m_bIsSnapToTickEnabled.Value;

                    // The list is rebuilt only on a size mismatch: Maximum 3 with 3 entries keeps
                    // the list and its selection, while Maximum 5 rebuilds it.
                    if (Maximum != _itemsVM.Count)
                    {
                        // Clearing moves the current entry and so overwrites CurrentValue; the
                        // selection below uses the value from before.
                        double selectedValue = CurrentValue;
                        _itemsVM.Clear();
                        // Runs while i is below Maximum, so a non-integer maximum such as 2.5
                        // gives entries 0, 1 and 2.
                        for (int i = 0; i < Maximum; i++)
                        {
                            // The key is "IDS_" plus the parameter enum name plus the index; with
                            // no translation, the bare index is shown as the header.
                            string searchKey = "IDS_" + updateValue.m_eParameters + String.Format("{0}", i);
                            string header = SiCLanguageManager.TranslateString(searchKey, "");
                            if (String.IsNullOrWhiteSpace(header))
                            {
                                header = String.Format("{0}", i);
                            }

                            SiCParameterEditorItemListBoxItemViewModel item = new SiCParameterEditorItemListBoxItemViewModel();
                            item.Header = header;

                            _itemsVM.Add(item);
                            // Position and value are the same number, so the entry equal to
                            // the selected value becomes the current one.
                            if (selectedValue == i)
                            {
                                (Items as CollectionViewSource).View.MoveCurrentToPosition(i);
                            }
                        }
                    }
                }
            }
        }

        protected override void OnIsBannerCheckedChanged()
        {
            base.OnIsBannerCheckedChanged();
            // Posts the new unlock state together with the unchanged range.
            SendCurrentState();
        }

        protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);

            if (!IsSelected)
            {
                // Collapses the list when the item is deselected; selecting the item does not
                // expand it.
                IsExpanded = false;
            }
        }

        void Items_CurrentItemChanged(object sender, SiCCurrentItemChangedEventArgs<SiCParameterEditorItemListBoxItemViewModel> e)
        {
            // The entry position becomes the value; only a deep copy of the range gets the new
            // m_dValue, so OriginalValue stays as it was.
            CurrentValue = e.CurrentPositionIndex;
            VelleVan.Consts.SiSRangeInfo ri = SiCDeepCopyHelper.DeepCopy(OriginalValue.m_rangeInfo);
            ri.m_dValue = e.CurrentPositionIndex;
            SendCurrentState(ri);
        }

    }
}
