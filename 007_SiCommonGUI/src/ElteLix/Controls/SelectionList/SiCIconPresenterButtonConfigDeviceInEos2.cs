/*
 * Displays the InEos2 device configuration entry of a selection list as a size-420 icon with an
 * acquisition-mode slider and two reconstruction radio buttons. Template parts are found by name
 * the first time they are needed and then kept in fields. OnItemInfoChanged pushes the incoming
 * SiSConfigInEos2Info into the slider and radio buttons, and it attaches or detaches the slider
 * handler according to the message action. When the user checks a radio button or moves the
 * slider, GenerateMessageData builds the message data from the current info, and the result is
 * posted as a SiCAPIMessageWFASelectionListLevel2.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Automation;
using SiCommonGUI.Converters;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonConfigDeviceInEos2 : SiCIconPresenterButton
    {
        /// <summary>
        /// Template parts filled by the Validate methods; each stays null until its named element
        /// has been found in the applied IconPresenter template.
        /// </summary>
        private SiCSlider _slider;
        private StackPanel _BubbleContentStack;
        private RadioButton _completeReconstruction;
        private RadioButton _reducedReconstruction;

        /// <summary>
        /// Template this button uses; the radio buttons, slider and bubble stack are looked up
        /// inside it by name.
        /// </summary>
        protected override String TemplateName
        {
            get { return "SiRIconPresenterTemplateConfigDeviceInEos2"; }
        }

        /// <summary>
        /// Current item info cast to the InEos2 type; the hard cast throws if ItemInfo holds
        /// another info type.
        /// </summary>
        public SiSConfigInEos2Info InEos2DeviceInfo
        {
            get { return (SiSConfigInEos2Info)ItemInfo; }
        }

        /// <summary>
        /// Finds the complete-reconstruction radio button and keeps it; returns false while the
        /// template lacks it, so callers skip the button and a later call tries the lookup again.
        /// </summary>
        private bool ValidateCompleteReconstructionRadioButton()
        {
            // already validated?
            if (_completeReconstruction != null)
            {
                return true;
            }

            _completeReconstruction = IconPresenter.Template.FindName("completeReconstructionRadioButton", IconPresenter) as RadioButton;

            // not available
            if (_completeReconstruction == null)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same lookup for the reduced-reconstruction radio button.
        /// </summary>
        private bool ValidateReducedReconstructionRadioButton()
        {
            // already validated?
            if (_reducedReconstruction != null)
            {
                return true;
            }

            _reducedReconstruction = IconPresenter.Template.FindName("reducedReconstructionRadioButton", IconPresenter) as RadioButton;

            // not available
            if (_reducedReconstruction == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same lookup for the slider; an element with that name but not of type SiCSlider counts
        /// as not available.
        /// </summary>
        private bool ValidateSlider()
        {
            // already validated?
            if (_slider != null)
            {
                return true;
            }

            _slider = IconPresenter.Template.FindName("InEos2Slider", IconPresenter) as SiCSlider;

            // not available
            if (_slider == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same lookup for the bubble content stack.
        /// </summary>
        private bool ValidateBubbleContentStack()
        {
            // already validated?
            if (_BubbleContentStack != null)
            {
                return true;
            }

            _BubbleContentStack =
                IconPresenter.Template.FindName("BubbleContentStack", IconPresenter) as StackPanel;

            // not available
            if (_BubbleContentStack == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gives the base class the bubble content stack as the element to enable; if the template
        /// lacks it, a new detached UIElement is returned so the caller still gets a non-null
        /// element.
        /// </summary>
        protected override UIElement GetEnableControl()
        {
            if (ValidateBubbleContentStack())
            {
                return _BubbleContentStack;
            }

            return new UIElement();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~SiCIconPresenterButtonConfigDeviceInEos2()
        {
            // Runs at finalization and detaches the slider handler only if the slider was ever
            // found; removing a newly created delegate works because delegate equality compares
            // target and method.
            if (_slider != null)
            {
                _slider.SliderValueChanged -= new EventHandler<SiSRangeInfoEventArgs>(SliderValueChanged);
            }
        }

        /// <summary>
        /// SortItemInfo has been changed
        /// </summary>
        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            // The base class handles the change first; the rest of this method reacts to the
            // message action carried by the new info.
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSConfigInEos2Info inEos2Info = newItemInfo as SiSConfigInEos2Info;

            // The handler is attached on eAdded and detached on eRemoved, so the slider reports
            // changes only between those two actions.
            if (inEos2Info.eMsgAction == SiEMessageAction.eAdded)
            {
                if (ValidateSlider())
                {
                    _slider.SliderValueChanged += new EventHandler<SiSRangeInfoEventArgs>(SliderValueChanged);
                }
            }
            if (inEos2Info.eMsgAction == SiEMessageAction.eRemoved && _slider != null)
            {
                _slider.SliderValueChanged -= new EventHandler<SiSRangeInfoEventArgs>(SliderValueChanged);
            }

            // Added and updated items both push the acquisition mode into the slider; removed
            // items leave the slider as it was.
            if ((inEos2Info.eMsgAction == SiEMessageAction.eAdded) ||
                (inEos2Info.eMsgAction == SiEMessageAction.eUpdated))
            {
                if (ValidateSlider())
                {
                    _slider.SetupSlider(inEos2Info.m_AcquisitionMode);
                }
            }

            // Size, icon and radio states are applied for every action, including eRemoved.
            Size = IconPresenterSize.Size420;
            
            string strDeviceID = "InEos2";
            SetIconName(strDeviceID, ""); 

            // Both buttons read the same nullable m_completeReconstruction: true checks the
            // complete button, false checks the reduced one, and null leaves both unchanged.
            SetupCompleteReconstructionRadioButton(inEos2Info);
            SetupReducedReconstructionRadioButton(inEos2Info);
        }

        private void SetupCompleteReconstructionRadioButton(SiSConfigInEos2Info info)
        {
            // text available?
            if (ValidateCompleteReconstructionRadioButton())
            {
                // The handler is removed before it is added again, so repeated info updates keep
                // exactly one subscription; setting IsChecked in code between these steps does not
                // raise Click, so no message is posted for it.
                _completeReconstruction.Click -= new RoutedEventHandler(OnCompleteReconstructionButtonClick);
                if (info.m_completeReconstruction.HasValue)
                {
                    _completeReconstruction.IsChecked = info.m_completeReconstruction.Value;
                }
                _completeReconstruction.Click += new RoutedEventHandler(OnCompleteReconstructionButtonClick);
            }
        }

        private void SetupReducedReconstructionRadioButton(SiSConfigInEos2Info info)
        {
            // text available?
            if (ValidateReducedReconstructionRadioButton())
            {
                _reducedReconstruction.Click -= new RoutedEventHandler(OnReducedReconstructionButtonClick);
                if (info.m_completeReconstruction.HasValue)
                {
                    // This button shows the inverse of the complete flag; for example,
                    // m_completeReconstruction false sets IsChecked to true here.
                    _reducedReconstruction.IsChecked = !info.m_completeReconstruction.Value;
                }
                _reducedReconstruction.Click += new RoutedEventHandler(OnReducedReconstructionButtonClick);
            }
        }
        
        /// <summary>
        /// Posts only when the click left this button checked; the data carries the info with the
        /// radio state written back, plus the list key.
        /// </summary>
        private void OnCompleteReconstructionButtonClick(object sender, RoutedEventArgs e)
        {
            if (_completeReconstruction.IsChecked == true)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                data.m_ConfigInEos2Info = GenerateMessageData();
                data.selectionListKey = ListKey;

                SiCAPIMessageWFASelectionListLevel2 message =
                    new SiCAPIMessageWFASelectionListLevel2(data);
                message.Post();
            }
        }

        /// <summary>
        /// Mirrors the complete-reconstruction handler. GenerateMessageData reads only the complete
        /// button, so when the reduced button is checked and the complete one is unchecked, the
        /// message carries m_completeReconstruction false.
        /// </summary>
        private void OnReducedReconstructionButtonClick(object sender, RoutedEventArgs e)
        {
            if (_reducedReconstruction.IsChecked == true)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                data.m_ConfigInEos2Info = GenerateMessageData();
                data.selectionListKey = ListKey;

                SiCAPIMessageWFASelectionListLevel2 message =
                    new SiCAPIMessageWFASelectionListLevel2(data);
                message.Post();
            }
        }

        /// <summary>
        /// Posts on every slider change, with no check of the radio state; the new acquisition mode
        /// from the event replaces the one on the generated info before the message is built.
        /// </summary>
        private void SliderValueChanged(object sender, SiSRangeInfoEventArgs e)
        {
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.m_ConfigInEos2Info = GenerateMessageData();
            data.m_ConfigInEos2Info.m_AcquisitionMode = e.Info;
            data.selectionListKey = ListKey;

            SiCAPIMessageWFASelectionListLevel2 message =
                new SiCAPIMessageWFASelectionListLevel2(data);
            message.Post();
        }

        /// <summary>
        /// Writes the complete button's IsChecked value (true, false or null) into the object
        /// returned by InEos2DeviceInfo and returns that same object. If the button is not found,
        /// the info is returned as it was.
        /// </summary>
        public SiSConfigInEos2Info GenerateMessageData()
        {
            SiSConfigInEos2Info info = InEos2DeviceInfo;
            if (ValidateCompleteReconstructionRadioButton())
            {
                info.m_completeReconstruction = _completeReconstruction.IsChecked;
            }
            return info;
        }



        /// <summary>
        /// Is the given info a more specialized one for this control?
        /// </summary>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            // Matches any info of the InEos2 type, whatever its fields; null or another type gives
            // false.
            SiSConfigInEos2Info inEos2Info = info as SiSConfigInEos2Info;

            if (inEos2Info != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the automation identification for automation test tools
        /// </summary>
        protected override object GetAutomationIdentification()
        {
            // Automation tools identify this button by the sort index of its info; null is
            // returned when no info is set.
            if (InEos2DeviceInfo != null)
            {
                return InEos2DeviceInfo.m_uiSortIndex;
            }

            return null;
        }
    }
}
