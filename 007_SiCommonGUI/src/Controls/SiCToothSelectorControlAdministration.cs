/*
 * Drives a tooth-selector panel from workflow messages and reports tooth clicks back as
 * restoration-create requests. While loaded, the control listens to three MessageDelegatesHandler
 * events. Init data and update data are stored in properties whose setters at once push enabled
 * and selected states onto the tooth buttons in canvasButtons. Administration enable messages show
 * or collapse the whole control. Init data also attaches a restoration element info to each
 * matching button, and the update path finds buttons only through that attached info, so an update
 * reaches only teeth that an earlier init message tagged. Single and double clicks post a level-2
 * restoration-create message with the tooth number and click kind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Managers;
using SiCommonGUI.MessageHandler;

namespace SiCommonGUI.Controls
{
    public class SiCToothSelectorControlAdministration : SiCToothSelectorControl

    {
        /// <summary>
        /// Last init data received; the buttons are updated from it once, in the property setter,
        /// and the field only serves later reads of the property.
        /// </summary>
        private SiSRestorationElementSelectionCtrlInitMsgData _restorationCreatedInitData;
        private SiSRestorationCreatedUpdateData _restorationCreatedUpdateData;
        private const int toothNumberConnector = -1;
        private int start;
        private int end;

        /// <summary>
        /// Assigning this property is what applies the data: the setter stores the value and then
        /// pushes it onto every tooth button, so assigning the same value twice applies it twice.
        /// </summary>
        public SiSRestorationElementSelectionCtrlInitMsgData RestorationCreatedInitData
        {
            get { return _restorationCreatedInitData; }
            set
            {
                _restorationCreatedInitData = value;
                RestorationCreatedDataPropertyChanged(value);
            }
        }
        /// <summary>
        /// Same pattern as RestorationCreatedInitData, but matched by element ID instead of tooth
        /// number, so it only reaches buttons tagged by an earlier init.
        /// </summary>
        public SiSRestorationCreatedUpdateData RestorationCreatedUpdateData
        {
            get { return _restorationCreatedUpdateData; }
            set
            {
                _restorationCreatedUpdateData = value;
                RestorationCreatedUpdateDataPropertyChanged(value);
            }
        }

        public SiCToothSelectorControlAdministration()
        {
            // Message subscriptions follow the visual lifetime: they are added on Loaded and
            // removed on Unloaded, so messages that arrive while the control is not loaded are not
            // applied to its buttons.
            Loaded += (a, b) =>
            {
                MessageDelegatesHandler.RestorationElementSelectionCtrlInitMsgData += MessageDelegatesHandler_RestorationElementSelectionCtrlInitMsgData;
                MessageDelegatesHandler.InterfaceRestorationCreatedUpdateData += MessageDelegatesHandler_InterfaceRestorationCreatedUpdateData;
                MessageDelegatesHandler.EnableWindowAdministrationLevel2 += MessageDelegatesHandler_EnableWindowAdministrationLevel2;
            };

            Unloaded += (a, b) =>
            {
                MessageDelegatesHandler.RestorationElementSelectionCtrlInitMsgData -= MessageDelegatesHandler_RestorationElementSelectionCtrlInitMsgData;
                MessageDelegatesHandler.InterfaceRestorationCreatedUpdateData -= MessageDelegatesHandler_InterfaceRestorationCreatedUpdateData;
                MessageDelegatesHandler.EnableWindowAdministrationLevel2 -= MessageDelegatesHandler_EnableWindowAdministrationLevel2;
            };

            // This handler stays attached across Unloaded, so the shared visibility flag keeps
            // following this control's IsVisible for the object's whole lifetime.
            IsVisibleChanged += SiCToothSelectorControlAdministration_IsVisibleChanged;
        }

        /// <summary>
        /// IsVisible is a bool dependency property, so NewValue always unboxes to bool; with
        /// several selector instances, the one whose visibility changed last decides the shared
        /// flag.
        /// </summary>
        void SiCToothSelectorControlAdministration_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SiCSubsystemManager.Instance.ToothselectorVisibility = (bool)e.NewValue;
        }

        /// <summary>
        /// Only the two tooth-selection elements of the level-2 administration map affect this
        /// control; every other element falls through the switch. Disabling collapses rather than
        /// hides, so the control gives up its layout space.
        /// </summary>
        private void MessageDelegatesHandler_EnableWindowAdministrationLevel2(object sender, EnableWindowAdministrationLevel2EventArgs e)
        {
            switch (e.Element)
            {
                case EWorkflowMessageMapLevel2Administration.EnableAdministrationToothSelectionOperatingField:
                case EWorkflowMessageMapLevel2Administration.EnableSoftkeyToothselector:
                    Visibility = e.EnableWindow ? Visibility.Visible : Visibility.Collapsed;
                    break;
            }
        }

        private void MessageDelegatesHandler_InterfaceRestorationCreatedUpdateData(object sender, RestorationCreatedUpdateDataEventArgs e)
        {
            // Going through the property setter, not the field, is what applies the update to the
            // buttons.
            RestorationCreatedUpdateData = e.Data;
        }

        private void MessageDelegatesHandler_RestorationElementSelectionCtrlInitMsgData(object sender, RestorationElementSelectionCtrlInitMsgDataEventArgs e)
        {
            RestorationCreatedInitData = e.Data;
        }

        /// <summary>
        /// Only a message of type SiESelectionMessageInitialize first resets the buttons; any other
        /// type changes only the buttons named in the element list.
        /// </summary>
        private void RestorationCreatedDataPropertyChanged(SiSRestorationElementSelectionCtrlInitMsgData value)
        {
            SetToothInfosInit(value.eMessageType == ERestorationElementSelectionMessageType.SiESelectionMessageInitialize, value.aElementList);
        }
        private void RestorationCreatedUpdateDataPropertyChanged(SiSRestorationCreatedUpdateData value)
        {
            SetToothInfosUpdate(value.aElementList);
        }

        /// <summary>
        /// Matches update entries to buttons by restoration element ID, using the info attached
        /// during init; buttons without attached info are skipped. For each flag, Do_Not_Change
        /// leaves that state alone, True sets it and any other value clears it. Example: an entry
        /// with eSelected False and eActive Do_Not_Change unchecks the matched button, sets
        /// NotSelected and detaches its info, while IsEnabled stays as it was.
        /// </summary>
        public void SetToothInfosUpdate(List<SiSRestorationCreatedUpdateInfo> toothList)
        {
            foreach (var child in canvasButtons.Children)
            {
                if (child is SiCToothSelectorToothButtonControl)
                {
                    var childButton = (SiCToothSelectorToothButtonControl)child;
                    foreach (var tooth in toothList)
                    {
                        var toothInfo = GetRestorationElementInfo(childButton);
                        if (toothInfo != null && tooth.sRestorationElementID == toothInfo.sRestorationElementID)
                        {
                            if (tooth.eSelected != ETSCUBoolType.SICommon_SiE_TSCU_Do_Not_Change)
                            {
                                SetToothSelected(childButton, tooth.eSelected == ETSCUBoolType.SICommon_SiE_TSCU_True);
                            }
                            if (tooth.eActive != ETSCUBoolType.SICommon_SiE_TSCU_Do_Not_Change)
                            {
                                SetToothEnabled(childButton, tooth.eActive == ETSCUBoolType.SICommon_SiE_TSCU_True);
                            }
                            // Only the first entry whose ID matches is applied to this button;
                            // later entries with the same ID are ignored.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches elements to buttons by tooth number. With init true every button is first
        /// enabled and deselected, and then every element whose nToothNumber equals the button's
        /// tooth number is applied in list order. If several elements share a tooth number, each
        /// one attaches its info in turn, so the last one's info remains.
        /// </summary>
        public void SetToothInfosInit(bool init, List<SiSRestorationElementSelectionInfo> elementList)
        {
            foreach (var child in canvasButtons.Children)
            {
                if (child is SiCToothSelectorToothButtonControl)
                {
                    var childButton = (SiCToothSelectorToothButtonControl)child;
                    if (init)
                    {
                        SetToothEnabled(childButton, true);
                        // This deselect acts only on buttons that still carry element info from an
                        // earlier message: SetToothSelected returns early without info, so an
                        // untagged button keeps its IsChecked and SelectionState. For tagged
                        // buttons it also detaches the old info, so stale IDs cannot match later
                        // updates.
                        SetToothSelected(childButton, false);
                    }
                    foreach (SiSRestorationElementSelectionInfo info in elementList)
                    {
                        if (info.nToothNumber == childButton.ToothNumber)
                        {
                            // The info is attached before the flags because SetToothSelected does
                            // nothing without it and reads the bridge ID from it.
                            SetRestorationElementInfo(childButton, info);

                            if (info.isEnabled != null)
                            {
                                SetToothEnabled(childButton, (bool)info.isEnabled);
                            }
                            // An isSelected of false detaches the info just attached, so that
                            // tooth then drops out of ID-based updates until the next init.
                            if (info.isSelected != null)
                            {
                                SetToothSelected(childButton, (bool)info.isSelected);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null button trips the assertion in debug builds and is quietly ignored in release
        /// builds, where Debug.Assert is compiled out.
        /// </summary>
        private void SetToothEnabled(SiCToothSelectorToothButtonControl btn, bool isEnabled)
        {
            if (btn == null)
            {
                Debug.Assert(false);
                return;
            }
            btn.IsEnabled = isEnabled;
        }
        /// <summary>
        /// Does nothing at all for a button without attached element info. Selecting marks the
        /// tooth as a single restoration when its bridge ID is empty or equals its own element ID,
        /// otherwise as part of a bridge; for example, bridge ID "B1" on element "E3" gives
        /// BridgeRestoration. Deselecting also detaches the info.
        /// </summary>
        private void SetToothSelected(SiCToothSelectorToothButtonControl btn, bool isSelected)
        {
            var info = GetRestorationElementInfo(btn);
            if (info != null)
            {
                btn.IsChecked = isSelected;

                if (isSelected)
                {
                    if (info.sBridgeID.Length == 0 || info.sBridgeID == info.sRestorationElementID)
                    {
                        btn.SelectionState = SiESelectionStates.SingleRestoration;
                    }
                    else
                    {
                        btn.SelectionState = SiESelectionStates.BridgeRestoration;
                    }
                }
                else
                {
                    btn.SelectionState = SiESelectionStates.NotSelected;
                    SetRestorationElementInfo(btn, null);
                }
            }
        }

        private SiCToothSelectorToothButtonControl GetButtonControl(int iToothNo)
        {
            foreach (SiCToothSelectorToothButtonControl child in canvasButtons.Children)
            {
                int toothNumber = child.ToothNumber;
                if (toothNumber == iToothNo)
                {
                    return child;
                }
            }
            return null;
        }

        private SiCToothSelectorToothButtonControl GetButtonControl(string sRestorationElementID)
        {
            foreach (var child in canvasButtons.Children)
            {
                if (child is SiCToothSelectorToothButtonControl)
                {
                    var childButton = (SiCToothSelectorToothButtonControl)child;
                    if (GetRestorationElementInfo(childButton).sRestorationElementID == sRestorationElementID)
                    {
                        return childButton;
                    }
                }
            }
            foreach (SiCToothSelectorToothButtonControl child in canvasButtons.Children)
            {
                if (GetRestorationElementInfo(child).sRestorationElementID == sRestorationElementID)
                {
                    return child;
                }
            }
            return null;
        }

        internal override bool UseDoubleClickDelay
        {
            get { return true; }
        }

        /// <summary>
        /// Only single clicks are limited to non-negative tooth numbers; the check also keeps the
        /// uint cast below from receiving a negative value.
        /// </summary>
        internal override void OnButtonClick(SiCToothSelectorToothButtonControl button)
        {
            if (button.ToothNumber >= 0)
            {
                // The request carries an empty element list and sets no restoration type; only the
                // click kind and the tooth number say what was clicked.
                SRestorationCreateData data = new SRestorationCreateData();
                data.aElements = new List<SRestorationElementInfo>();
                data.m_eMouseClick = SiEMouseClick.SINGLE_CLICK;
                data.m_uiToothNumber = (uint)button.ToothNumber;
                SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionRestorationCreateLevel2(data));
            }
        }

        /// <summary>
        /// Unlike OnButtonClick, there is no tooth number check here, and the message differs only
        /// in m_eMouseClick being DOUBLE_CLICK.
        /// </summary>
        internal override void OnButtonDoubleClick(SiCToothSelectorToothButtonControl button)
        {
            SRestorationCreateData data = new SRestorationCreateData();
            data.aElements = new List<SRestorationElementInfo>();
            data.m_eMouseClick = SiEMouseClick.DOUBLE_CLICK;
            data.m_uiToothNumber = (uint)button.ToothNumber;
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionRestorationCreateLevel2(data));
        }

        private void CheckBridgeMode(SiCToothSelectorToothButtonControl button)
        {
            start = SiCAPIOdontogramm.InternationalToAmerican(start);
            end = SiCAPIOdontogramm.InternationalToAmerican(button.ToothNumber);

            //deselect first tooth
            if (start == end)
            {
                button.SelectionState = SiESelectionStates.NotSelected;
                return;
            }

            if ((start >= 17 && end >= 17) || (start <= 16 && end <= 16))
            {
                BridgeRestoration();
            }

            start = 0;
            end = 0;
        }

        private void BridgeRestoration()
        {
            //clear up selection and send data to CAP interface
            SRestorationCreateData data = new SRestorationCreateData();
            data.aElements = new List<SRestorationElementInfo>();
            data.eType = EInterfaceRestorationType.RestorationBridge;
            data.uiSerialNumber = Convert.ToUInt32(DeviceSerialNo);

            if (start > end)
            {
                int temp = start;
                start = end;
                end = temp;
            }

            for (int i = start; i <= end; i++)
            {
                SRestorationElementInfo newInfo = new SRestorationElementInfo();
                newInfo.eType = EInterfaceRestorationType.NoRestorationType;
                newInfo.eDesignMode = EInterfaceRestorationDesignMode.NoDesignMode;
                newInfo.iToothNumber = Convert.ToInt32(SiCAPIOdontogramm.AmericanToInternational(i));
                data.aElements.Add(newInfo);

                //add spacer elements
                SRestorationElementInfo spaceInfo = new SRestorationElementInfo();
                if (i != end)
                {
                    spaceInfo.eType = EInterfaceRestorationType.NoneSpecific;
                    spaceInfo.eDesignMode = EInterfaceRestorationDesignMode.NoDesignMode;
                    spaceInfo.iToothNumber = toothNumberConnector;
                    data.aElements.Add(spaceInfo);

                }
            }

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionRestorationCreateLevel2(data));
            start = 0;
            end = 0;
        }

        private void SingleRestoration(SiCToothSelectorToothButtonControl button)
        {
            //clear up selection and send data to CAP interface
            SRestorationCreateData data = new SRestorationCreateData();
            data.aElements = new List<SRestorationElementInfo>();
            data.eType = EInterfaceRestorationType.NoRestorationType;

            SRestorationElementInfo newInfo = new SRestorationElementInfo();
            newInfo.iToothNumber = button.ToothNumber;
            newInfo.eDesignMode = EInterfaceRestorationDesignMode.NoDesignMode;
            newInfo.eType = EInterfaceRestorationType.NoRestorationType;

            data.aElements.Add(newInfo);
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionRestorationCreateLevel2(data));
        }
    }
}
