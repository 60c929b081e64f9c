/*
 * Shows the tooth selector as a selection list that a workflow fills and updates with SiSToothInfo
 * items, matched to buttons by tooth number. The buttons are collected from the logical tree on
 * first use and cached. Adding an item resets its button to visible, enabled and unchecked before
 * the info's optional flags are applied; removing or clearing resets it to visible but disabled.
 * Clicking a tooth posts a level-3 CAI set-value response: 0 when deselecting, otherwise the tooth
 * number, with a tristate value telling contralateral copy from biogeneric reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo;
using FenraNo.Manager;
using System.Windows;
using SiCommonGUI.Managers;
using VelleVan;
using SiCommonGUI.Windows;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls
{
    public class SiCToothSelectorControlSelectionList : SiCToothSelectorControl, SelectionList.SiISelectionList, SiISelectionList<SiSListItemInfoBase, SiESelectionListType>
    {
        /// <summary>
        /// Filled once by ToothButtons and never refreshed, so buttons added to the tree after the
        /// first access are not found.
        /// </summary>
        private List<SiCToothSelectorToothButtonControl> toothButtons;

        public SiCToothSelectorControlSelectionList()
        {
        }

        public SiCToothSelectorControlSelectionList(bool reset)
            : base()
        {
        }

        /// <summary>
        /// An unchecked button that allows neither contralateral copy nor biogeneric reference
        /// sends nothing when clicked.
        /// </summary>
        internal override void OnButtonClick(SiCToothSelectorToothButtonControl button)
        {
            if (button.IsChecked == true)
            {
                // button is about to be deselected
                SendMessage(button, SiESelectionStates.NotSelected);
            }
            else
            {
                if (button.CanContralateralCopy && button.CanBiogenRef)
                {
                    SiSMessageBoxData _messageData = new SiSMessageBoxData();
                    // The ?? operators fall back to built-in English text when no translation is
                    // returned; the tooth number is converted to the active odontogram's numbering
                    // for display only, while the message sent carries the raw ToothNumber.
                    _messageData.sCaption = SiCLanguageManager.TranslateString("IDS_eIRDM_BioReference") ?? "Biogeneric reference";
                    _messageData.sText = string.Format(SiCLanguageManager.TranslateString("IDS_ContralateralCopy_BioReference_Question") ?? "Is tooth {0} a source for contralateral copy <Yes> or a biogeneric reference <No> ?", SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint) button.ToothNumber));
                    _messageData.eType = EMessageBoxType.QuestionContralateralCopyBiogenRef;
                    _messageData.eFlags = EMessageBoxFlags.MesageBoxFlagUseActiveWorkflow | EMessageBoxFlags.MesageBoxFlagSendResult;
                    SiCMessageBoxWindow.Show(Application.Current.MainWindow, _messageData, IntPtr.Zero);
                    // The answer is read from _messageData after Show returns; a result other than
                    // Yes or No sends nothing.
                    switch (_messageData.eResult)
                    {
                        case EMessageBoxResult.Yes:
                            SendMessage(button, SiESelectionStates.ContralateralCopy);
                            break;
                        case EMessageBoxResult.No:
                            SendMessage(button, SiESelectionStates.BioGenrericRef);
                            break;
                    }
                }
                else if (button.CanContralateralCopy)
                    SendMessage(button, SiESelectionStates.ContralateralCopy);
                else if (button.CanBiogenRef)
                    SendMessage(button, SiESelectionStates.BioGenrericRef);
            }
        }

        internal override void OnButtonDoubleClick(SiCToothSelectorToothButtonControl button)
        {
        }

        /// <summary>
        /// Every case reports the NumberSelection data object as an integer, and deselection is
        /// sent as value 0. The tristate bit is ORed into uiDataTypes only when the button allows
        /// contralateral copy, so a biogeneric reference on a tooth without that option goes out as
        /// a plain number. Example: tooth 14 answered No on a button with both options gives iVal
        /// 14, integer plus tristate type, tsVal false. Any other selection state sends nothing.
        /// </summary>
        private void SendMessage(SiCToothSelectorToothButtonControl button, SiESelectionStates msg)
        {
            SiSCAISetValueResponse _valueResponse = new SiSCAISetValueResponse();
            _valueResponse.ValueData = new SiSCAIValueData();
            _valueResponse.ValueData.uiDataTypes = (uint)ECAIValueType.ValueInteger;

            switch (msg)
            {
                case SiESelectionStates.NotSelected:
                    _valueResponse.eDataObject = ECAIValueDataObject.NumberSelection;
                    _valueResponse.ValueData.iVal = 0;
                    new SiCAPIMessageGUICAISetValueResponseLevel3(_valueResponse).Post();
                    break;

                case SiESelectionStates.ContralateralCopy:
                    _valueResponse.eDataObject = ECAIValueDataObject.NumberSelection;
                    _valueResponse.ValueData.iVal = button.ToothNumber;
                    if (button.CanContralateralCopy)
                    {
                        _valueResponse.ValueData.uiDataTypes |= (uint)ECAIValueType.ValueTristateBool;
                        _valueResponse.ValueData.tsVal = true;
                    }
                    new SiCAPIMessageGUICAISetValueResponseLevel3(_valueResponse).Post();
                    break;

                case SiESelectionStates.BioGenrericRef:
                    _valueResponse.eDataObject = ECAIValueDataObject.NumberSelection;
                    _valueResponse.ValueData.iVal = button.ToothNumber;
                    if (button.CanContralateralCopy)
                    {
                        _valueResponse.ValueData.uiDataTypes |= (uint)ECAIValueType.ValueTristateBool;
                        _valueResponse.ValueData.tsVal = false;
                    }
                    new SiCAPIMessageGUICAISetValueResponseLevel3(_valueResponse).Post();
                    break;

            }

        }

        /// <summary>
        /// The key is stored by SiCSelectionListManager against this instance rather than in a
        /// field.
        /// </summary>
        public SiCSelectionListKey GuiElementKey
        {
            get { return SiCSelectionListManager.GetSelectionListKey(this); }
            set { SiCSelectionListManager.SetSelectionListKey(this, value); }
        }

        /// <summary>
        /// Items that are not SiSToothInfo, or that have no matching tooth button, are dropped
        /// silently. The reset before UpdateItem makes flags left null in the info fall back to
        /// enabled, visible, unchecked and not selected; CanBiogenRef and CanContralateralCopy are
        /// not reset and keep earlier values.
        /// </summary>
        public void AddItem(SiSListItemInfoBase info)
        {
            SiCToothSelectorToothButtonControl child = FindButton(info);
            if (child == null)
            {
                return;
            }
            child.SelectionState = SiESelectionStates.NotSelected;
            child.IsChecked = false;
            child.IsEnabled = true;
            child.Visibility = Visibility.Visible;

            UpdateItem(info);
        }
        /// <summary>
        /// The typed foreach casts each entry, so a non-SiSListItemInfoBase entry throws
        /// InvalidCastException, while a null entry passes the cast and is dropped by FindButton.
        /// </summary>
        public void AddRange(IList list)
        {
            foreach (SiSListItemInfoBase info in list)
            {
                AddItem(info);
            }
        }

        /// <summary>
        /// Only non-null flags are applied, so an update can change one property without touching
        /// the others. isVisible false uses Hidden, which keeps the tooth's layout slot. Returns
        /// false when the info is not tooth info or no button has that tooth number.
        /// </summary>
        public bool UpdateItem(SiSListItemInfoBase info)
        {
            SiSToothInfo toothInfo = info as SiSToothInfo;
            if (toothInfo == null)
            {
                return false;
            }
            SiCToothSelectorToothButtonControl child = FindButton(info);
            if (child == null)
            {
                return false;
            }

            if (toothInfo.isEnabled != null)
            {
                child.IsEnabled = (bool)toothInfo.isEnabled;
            }
            if (toothInfo.isVisible != null)
            {
                child.Visibility = ((bool)toothInfo.isVisible) ? Visibility.Visible : Visibility.Hidden;
            }
            if (toothInfo.isSelected != null)
            {
                child.IsChecked = (bool)toothInfo.isSelected;
            }
            if (toothInfo.m_canBiogenRef != null)
            {
                child.CanBiogenRef = (bool)toothInfo.m_canBiogenRef;
            }
            if (toothInfo.m_canContralateralCopy != null)
            {
                child.CanContralateralCopy = (bool)toothInfo.m_canContralateralCopy;
            }
            // Contralateral copy is shown with the single-restoration look and biogeneric
            // reference with the bridge look; any tooth state not listed leaves SelectionState
            // unchanged.
            switch (toothInfo.m_eToothState)
            {
                case SiEToothState.ToothStateNotSelected:
                    child.SelectionState = SiESelectionStates.NotSelected;
                    break;
                case SiEToothState.ToothStateSingleRestoration:
                    child.SelectionState = SiESelectionStates.SingleRestoration;
                    break;
                case SiEToothState.ToothStateBridgeRestoration:
                    child.SelectionState = SiESelectionStates.BridgeRestoration;
                    break;
                case SiEToothState.ToothStateContralateralCopy:
                    child.SelectionState = SiESelectionStates.SingleRestoration;
                    break;
                case SiEToothState.ToothStateBiogenRef:
                    child.SelectionState = SiESelectionStates.BridgeRestoration;
                    break;
            }
            return true;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            SiCToothSelectorToothButtonControl child = FindButton(info);
            if (child == null)
            {
                return false;
            }
            // The button is reset rather than hidden: it stays visible but disabled.
            ResetToothButton(child);
            return true;
        }

        public void ClearItems()
        {
            foreach (SiCToothSelectorToothButtonControl control in ToothButtons)
            {
                ResetToothButton(control);
            }
        }

        /// <summary>
        /// The capability flags CanBiogenRef and CanContralateralCopy are left as they were.
        /// </summary>
        private void ResetToothButton(SiCToothSelectorToothButtonControl button)
        {
            button.IsChecked = false;
            button.IsEnabled = false;
            button.Visibility = Visibility.Visible;
            button.SelectionState = SiESelectionStates.NotSelected;
        }

        private List<SiCToothSelectorToothButtonControl> ToothButtons
        {
            get
            {
                if (toothButtons == null)
                {
                    toothButtons = new List<SiCToothSelectorToothButtonControl>();
                    // FindChildren walks the logical tree below this control, so the button order
                    // here is the order those children are found in.
                    toothButtons.AddRange(SiCLogicalTreeTools.FindChildren<SiCToothSelectorToothButtonControl>(this));
                }
                return toothButtons;
            }
        }

        /// <summary>
        /// Returns the first button whose ToothNumber equals m_uiToothNo; later buttons with the
        /// same number are never reached.
        /// </summary>
        private SiCToothSelectorToothButtonControl FindButton(object info)
        {
            SiSToothInfo toothInfo = info as SiSToothInfo;
            if (toothInfo == null)
            {
                return null;
            }
            foreach (SiCToothSelectorToothButtonControl control in ToothButtons)
            {
                if (control.ToothNumber == toothInfo.m_uiToothNo)
                {
                    return control;
                }
            }
            return null;
        }

        /// <summary>
        /// Defaults to Multi. Changing it calls UpdateSelection(null), which in Single mode
        /// unchecks every tooth, since no button equals null; switching to Multi leaves the checks
        /// as they are.
        /// </summary>
        public static readonly DependencyProperty SelectionListTypeProperty = DependencyProperty.Register("SelectionListType", typeof(SiESelectionListType), typeof(SiCToothSelectorControlSelectionList), new FrameworkPropertyMetadata(SiESelectionListType.Multi, SelectionListTypePropertyChanged));

        public SiESelectionListType SelectionListType
        {
            get { return (SiESelectionListType)GetValue(SelectionListTypeProperty); }
            set { SetValue(SelectionListTypeProperty, value); }
        }

        private static void SelectionListTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCToothSelectorControlSelectionList _selector = sender as SiCToothSelectorControlSelectionList;
            if (_selector != null)
            {
                _selector.UpdateSelection(null);
            }
        }

        /// <summary>
        /// Implemented explicitly because the inherited UIElement.IsVisible is read-only; setting
        /// false collapses the control, so it gives up its layout space.
        /// </summary>
        bool SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsVisible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }


        /// <summary>
        /// In Single mode only the given tooth stays checked; in Multi mode the call changes
        /// nothing.
        /// </summary>
        private void UpdateSelection(SiCToothSelectorToothButtonControl tooth)
        {
            if (SelectionListType == SiESelectionListType.Single)
            {
                foreach (SiCToothSelectorToothButtonControl control in ToothButtons)
                {
                    control.IsChecked = (control == tooth);
                }
            }
        }

        public bool ShowOnCrystalLayer()
        {
            return true;
        }

        public Type ContainerType
        {
            get { return null; }
        }

        /// <summary>
        /// Selections are not reported through this method; they go out as messages from
        /// SendMessage.
        /// </summary>
        public object GetSelectedItem()
        {
            return null;
        }

        /// <summary>
        /// Set-only explicit implementation that forwards to the inherited IsEnabled.
        /// </summary>
        bool SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled
        {
            set { IsEnabled = value; }
        }
    }
}
