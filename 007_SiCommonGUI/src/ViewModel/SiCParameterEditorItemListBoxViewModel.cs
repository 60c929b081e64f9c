/*
 * Drives a parameter that is edited by picking one entry from a list. Range updates rebuild the
 * list of translated entries and move the selection to the received value, and a user selection is
 * sent back as a message. OnOriginalValueChanged creates the backing collection and its view
 * before the base handler runs. OnUpdate then fills them from the range info, using Maximum as the
 * entry count and CurrentValue as the selected index. When the view's current item changes,
 * Items_CurrentItemChanged copies the range info with the new index and SendCurrentState posts it;
 * toggling the banner posts the same state without a range change.
 */
using System;
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using FenraNo.Collections;
using FenraNo.Manager;
using FenraNo.Collection;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterEditorItemListBoxViewModel : SiCParameterEditorItemViewModel
    {
        /// <summary>
        /// Bound to the open state of the list; OnIsSelectedChanged closes it when this item is
        /// deselected.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded",
            typeof (Boolean), typeof (SiCParameterEditorItemListBoxViewModel), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum",
            typeof(double), typeof(SiCParameterEditorItemListBoxViewModel), new FrameworkPropertyMetadata (0d));

        public static readonly DependencyProperty TickFrequencyEnabledProperty = DependencyProperty.Register("TickFrequencyEnabled",
            typeof(bool), typeof(SiCParameterEditorItemListBoxViewModel), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// OnUpdate reads Maximum as the number of list entries, not as an upper slider bound.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum",
            typeof (double), typeof (SiCParameterEditorItemListBoxViewModel), new FrameworkPropertyMetadata (100d));

        /// <summary>
        /// Holds the selected entry's index as a double; OnUpdate and Items_CurrentItemChanged
        /// write it.
        /// </summary>
        public static readonly DependencyProperty CurrentValueProperty = DependencyProperty.Register("CurrentValue",
            typeof(double), typeof(SiCParameterEditorItemListBoxViewModel), new FrameworkPropertyMetadata(0d));


        /// <summary>
        /// Backing list behind Items; created once in OnOriginalValueChanged and rebuilt in
        /// OnUpdate only when its count no longer matches Maximum.
        /// </summary>
        private SiCObservableCollection<SiCParameterEditorItemListBoxItemViewModel> _itemsVM;

        public SiCTypedCollectionViewSource<SiCParameterEditorItemListBoxItemViewModel> Items { get; private set; }
        public bool ShowExpandButtonText
        {
            // Looked up in the configuration for this parameter type on every read, not cached.
            get { return  SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetShowExpandButtonText(ParameterType);}
        }

        [System.ComponentModel.Browsable(false)]
        public Boolean IsExpanded
        {
            get { return (Boolean) GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }



        [System.ComponentModel.Browsable(false)]
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            private set { SetValue(MinimumProperty, value);}
            
        }
        [System.ComponentModel.Browsable(false)]
        public double Maximum
        {
            get { return (double) GetValue(MaximumProperty); }
            private set { SetValue(MaximumProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool TickFrequencyEnabled
        {
            get { return (bool)GetValue(TickFrequencyEnabledProperty); }
            private set { SetValue(TickFrequencyEnabledProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public double CurrentValue
        {
            get { return (double)GetValue(CurrentValueProperty); }
            set { SetValue(CurrentValueProperty, value); }
        }

        public SiCParameterEditorItemListBoxViewModel() : this(null)
        {
        }

        public SiCParameterEditorItemListBoxViewModel(SiSConfigParametersInfo originalValue) : base(originalValue)
        {
        }

        

        /// <summary>
        /// Posts nothing while IsUpdating is true. A deep copy of OriginalValue is sent, so setting
        /// range info and the unlock flag on the copy leaves OriginalValue itself untouched.
        /// </summary>
        private void SendCurrentState(SiSRangeInfo info = null)
        {
            if (!IsUpdating)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                data.m_ParameterInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue);

                if (info != null)
                {
                    data.m_ParameterInfo.m_rangeInfo = info;
                }

                // The unlock flag is sent only when the parameter has one (non-null); it then
                // carries the banner checkbox state.
                if (OriginalValue.m_bIsUnlocked != null)
                {
                    data.m_ParameterInfo.m_bIsUnlocked = IsBannerChecked;
                }

                // The selection list key is always ObjectContrastKind, whatever the parameter
                // type.
                data.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.ObjectContrastKind);
                new SiCAPIMessageWFASelectionListLevel2(data).Post();
            }
        }

        /// <summary>
        /// Compares a double with an int within 0.001: 2.9999 matches 3, while 3.002 does not.
        /// </summary>
        private bool EqualsDoubleInt(double d, int i)
        {
            return Math.Abs(d - i) < 0.001;
        }

        protected override void OnOriginalValueChanged(SiSConfigParametersInfo oldValue, SiSConfigParametersInfo newValue)
        {

            // Created lazily and only once, because OnUpdate and Items_CurrentItemChanged use
            // _itemsVM and Items without null checks. Creating Items once also means the
            // CurrentItemChanged handler is attached a single time.
            if (_itemsVM == null)
            {
                _itemsVM = new SiCObservableCollection<SiCParameterEditorItemListBoxItemViewModel>();
            }

            if (Items == null)
            {
                Items = new SiCTypedCollectionViewSource<SiCParameterEditorItemListBoxItemViewModel>(_itemsVM);
                Items.CurrentItemChanged += Items_CurrentItemChanged;
            }

            base.OnOriginalValueChanged(oldValue, newValue);

            // A writable listbox parameter shows its banner; nothing here hides it again if a
            // later value is read-only.
            if (newValue != null && newValue.m_eControlType == SiEParameterControlType.Listbox && newValue.m_tsIsReadOnly.Value == false)
            {
                IsBannerVisible = true;   
            }
        }



        protected override void OnUpdate(SiSConfigParametersInfo updateValue)
        {
            base.OnUpdate(updateValue);

            // Range fields that are NaN, or a null snap flag, leave that property unchanged, so a
            // partial range update only overwrites what it carries.
            if (updateValue != null && updateValue.m_rangeInfo != null)
            {
                if (!double.IsNaN(updateValue.m_rangeInfo.m_dMaximum))
                {
                    Maximum = updateValue.m_rangeInfo.m_dMaximum;
                }
                if (!double.IsNaN(updateValue.m_rangeInfo.m_dMinimum))
                {
                    Minimum = updateValue.m_rangeInfo.m_dMinimum;
                }
                if (!double.IsNaN(updateValue.m_rangeInfo.m_dValue))
                {
                    CurrentValue = updateValue.m_rangeInfo.m_dValue;
                }
                if (updateValue.m_rangeInfo.m_bIsSnapToTickEnabled != null)
                {
                    TickFrequencyEnabled = (bool)updateValue.m_rangeInfo.m_bIsSnapToTickEnabled;
                }

                // The list is rebuilt only when the entry count differs from Maximum. With 4
                // entries and Maximum 4, the items are kept and only the selection moves; with
                // Maximum 5, all items are cleared and five are recreated.
                bool addingPossible = !EqualsDoubleInt(Maximum, _itemsVM.Count);
                double selectedValue = CurrentValue;
                if (addingPossible)
                {
                    _itemsVM.Clear();
                }
                // Indices run from 0 while below Maximum, and the break stops at an index within
                // 0.001 of Maximum. So Maximum 3.0005 gives three entries (0, 1, 2), not four.
                for (int index = 0; index < Maximum; index++)
                {
                    if(EqualsDoubleInt(Maximum, index))
                    {break;}
                    
                    if (addingPossible)
                    {
                        // Entry text comes from the key "IDS_" plus the parameter name plus the
                        // index; a blank translation falls back to the index itself, e.g. "2".
                        var translatedItem = SiCLanguageManager.TranslateString("IDS_" + updateValue.m_eParameters + index, "");
                        if (string.IsNullOrWhiteSpace(translatedItem))
                        {
                            translatedItem = index.ToString();
                        }
                        _itemsVM.Add(new SiCParameterEditorItemListBoxItemViewModel
                        {
                            Header = translatedItem,
                          
                        });
                    }

                    // The view's current position moves to the entry matching the received value
                    // even when the list was kept. A CurrentValue that matches no index leaves the
                    // position as it was.
                    if (EqualsDoubleInt(selectedValue, index))
                    {
                        Items.View.MoveCurrentToPosition(index);
                    }
                }

                
            }


        }

        /// <summary>
        /// A banner toggle sends the unlock state together with the unchanged range info.
        /// </summary>
        protected override void OnIsBannerCheckedChanged()
        {
            base.OnIsBannerCheckedChanged();
            SendCurrentState();
        }

        /// <summary>
        /// Deselecting the item closes the list; selecting it does not open it.
        /// </summary>
        protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);
            if (IsSelected == false)
            {
                IsExpanded = false;
            }

        }

        /// <summary>
        /// Fixed height of 60 when selected, whatever the number of entries.
        /// </summary>
        protected override double GetSelectionHeight()
        {
            return 60d;
        }

        /// <summary>
        /// The new entry's position becomes CurrentValue and is sent in a copy of the range info,
        /// so OriginalValue.m_rangeInfo itself is not modified.
        /// </summary>
        private void Items_CurrentItemChanged(object sender, SiCCurrentItemChangedEventArgs<SiCParameterEditorItemListBoxItemViewModel> e)
        {
            CurrentValue = e.CurrentPositionIndex;
            SiSRangeInfo rangeInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue.m_rangeInfo);
            rangeInfo.m_dValue = e.CurrentPositionIndex;
            SendCurrentState(rangeInfo);
        }
    }
}
