/*
 * Shows the configuration bubble for one BlueCam device in a selection list and sends each user
 * edit back as a level-2 selection-list message. Template parts are looked up by name on first use
 * and cached in fields: the description box, the slider, the two check boxes and the bubble stack.
 * When new item info arrives, OnItemInfoChanged loads its description, check box flags and
 * acquisition mode into those controls with their handlers detached, then reattaches the handlers.
 * Each later user edit rebuilds the message from the current control values through
 * GenerateMessageData and posts it with the list key.
 */
using System.Windows;
using System.Windows.Controls;

using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonConfigDeviceBlueCam : SiCIconPresenterButton
    {
        #region underlying fields
        /// <summary>
        /// Template parts, each null until its Validate method finds it by name; once found, the
        /// part is reused from then on.
        /// </summary>
        private SiCSlider _slider;
        private TextBox _descriptionTextBox;

        private StackPanel _BubbleContentStack;

        private CheckBox _autoDeleteCheckBox;
        private CheckBox _stitchingCheckBox;
        #endregion

        #region properties

        protected override string TemplateName
        {
            get { return "SiRIconPresenterTemplateConfigDeviceBlueCam"; }
        }

        public SiSConfigBlueCamInfo BlueCamDeviceInfo
        {
            get { return (SiSConfigBlueCamInfo) ItemInfo; }
        }
        #endregion

        #region methods

        /// <summary>
        /// Returns true at once if the box is cached, otherwise searches the presenter's template
        /// for "DeviceDescription"; a miss returns false and leaves the field null, so the next
        /// call searches again. The other Validate methods follow the same pattern with their own
        /// part names.
        /// </summary>
        private bool ValidateDescriptionTextBox()
        {
            if (_descriptionTextBox != null)
            {
                return true;
            }

            _descriptionTextBox = IconPresenter.Template.FindName("DeviceDescription", IconPresenter) as TextBox;

            return _descriptionTextBox != null;
        }

        private bool ValidateSlider()
        {
            if (_slider != null)
            {
                return true;
            }

            _slider = IconPresenter.Template.FindName("BlueCamSlider", IconPresenter) as SiCSlider;

            return _slider != null;
        }

        private bool ValidateBubbleContentStack()
        {
            if (_BubbleContentStack != null)
            {
                return true;
            }

            _BubbleContentStack = IconPresenter.Template.FindName("BubbleContentStack", IconPresenter) as StackPanel;

            return _BubbleContentStack != null;
        }

        private bool Validate_autoDeleteCheckBox()
        {
            if (_autoDeleteCheckBox != null)
            {
                return true;
            }
            _autoDeleteCheckBox = IconPresenter.Template.FindName("DeleteAutomatically", IconPresenter) as CheckBox;

            return _autoDeleteCheckBox != null;
        }

        private bool Validate_stitchingCheckBox()
        {
            if (_stitchingCheckBox != null)
            {
                return true;
            }
            _stitchingCheckBox = IconPresenter.Template.FindName("Stitching", IconPresenter) as CheckBox;

            return _stitchingCheckBox != null;
        }

        /// <summary>
        /// Gives the base the element whose enabled state it controls; when the bubble stack is not
        /// in the template, a new detached UIElement is returned so the caller never receives null.
        /// </summary>
        protected override UIElement GetEnableControl()
        {
            if (ValidateBubbleContentStack())
            {
                return _BubbleContentStack;
            }

            return new UIElement();
        }

        ~SiCIconPresenterButtonConfigDeviceBlueCam()
        {
            if (_slider != null)
            {
                _slider.SliderValueChanged -= SliderValueChanged;
            }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSConfigBlueCamInfo newItem = newItemInfo as SiSConfigBlueCamInfo;

            // The slider handler is attached on a configuration request and detached on a
            // device-removed message, so slider moves are forwarded from the request until the
            // device is removed.
            if (newItem.eMsgAction == SiEMessageAction.REQUEST_BLUECAM_CONFIGURATION &&
                ValidateSlider())
            {
                _slider.SliderValueChanged += SliderValueChanged;
            }
            if (newItem.eMsgAction == SiEMessageAction.RESPONSE_BLUECAM_DEVICE_REMOVED &&
                _slider != null)
            {
                _slider.SliderValueChanged -= SliderValueChanged;
            }

            // Both a request and an update refresh the controls from the item; any other action,
            // such as device removal, leaves them as they are.
            if (newItem.eMsgAction == SiEMessageAction.REQUEST_BLUECAM_CONFIGURATION
             || newItem.eMsgAction == SiEMessageAction.UPDATE_BLUECAM_CONFIGURATION)
            {
                SetupText(newItem.m_sDescription);
                SetupAutoDeleteCheckBox(newItem);
                SetupStitchingCheckBox2(newItem);
                if (ValidateSlider())
                {
                    _slider.SetupSlider(newItem.m_AcquisitionMode);
                }
            }

            SetIconName("BlueCam", "");
        }

        /// <summary>
        /// Handlers come off before IsChecked is set, so loading the item's value does not post a
        /// message as if the user had clicked; a null m_deleteAutomatically keeps the box's current
        /// state.
        /// </summary>
        private void SetupAutoDeleteCheckBox(SiSConfigBlueCamInfo info)
        {
            if (Validate_autoDeleteCheckBox())
            {
                _autoDeleteCheckBox.Checked -= onAutoDeleteCheckBox_checked_;
                _autoDeleteCheckBox.Unchecked -= onAutoDeleteCheckBox_checked_;

                if (info.m_deleteAutomatically.HasValue)
                {
                    _autoDeleteCheckBox.IsChecked = info.m_deleteAutomatically.Value;
                }

                _autoDeleteCheckBox.Checked += onAutoDeleteCheckBox_checked_;
                _autoDeleteCheckBox.Unchecked += onAutoDeleteCheckBox_checked_;
            }
        }

        /// <summary>
        /// Shared by Checked and Unchecked, so either way the whole current configuration is
        /// posted, not just this flag.
        /// </summary>
        private void onAutoDeleteCheckBox_checked_(object sender, RoutedEventArgs e)
        {
            new SiCAPIMessageWFASelectionListLevel2(new SiSMessageWFASelectionListData
                                                    {
                                                        m_ConfigBlueCamInfo = GenerateMessageData(),
                                                        selectionListKey = ListKey
                                                    }
                                                    ).Post();
        }

        private void SetupStitchingCheckBox2(SiSConfigBlueCamInfo info)
        {
            if (Validate_stitchingCheckBox())
            {
                _stitchingCheckBox.Checked -= onStitchingCheckBox_checked_;
                _stitchingCheckBox.Unchecked -= onStitchingCheckBox_checked_;

                if (info.m_registerWithAll.HasValue)
                {
                    _stitchingCheckBox.IsChecked = info.m_registerWithAll.Value;
                }

                _stitchingCheckBox.Checked += onStitchingCheckBox_checked_;
                _stitchingCheckBox.Unchecked += onStitchingCheckBox_checked_;
            }
        }
        
        private void onStitchingCheckBox_checked_(object sender, RoutedEventArgs e)
        {
            new SiCAPIMessageWFASelectionListLevel2(new SiSMessageWFASelectionListData
                {
                    m_ConfigBlueCamInfo = GenerateMessageData(),
                    selectionListKey = ListKey
                }
                ).Post();
        }

        /// <summary>
        /// Builds the message from the current controls, then overrides the acquisition mode with
        /// the value carried by the event, so the posted mode is the one just chosen rather than
        /// the one stored in the item.
        /// </summary>
        private void SliderValueChanged(object sender, SiSRangeInfoEventArgs e)
        {
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.m_ConfigBlueCamInfo = GenerateMessageData();
            data.m_ConfigBlueCamInfo.m_AcquisitionMode = e.Info;
            data.selectionListKey = ListKey;
            new SiCAPIMessageWFASelectionListLevel2(data).Post();
        }

        /// <summary>
        /// Skips the update when the box is missing or when SiSStringTemplates.IsIgnore flags the
        /// text, which keeps the box's current text. Otherwise the text is set with TextChanged
        /// detached, so the programmatic change posts nothing.
        /// </summary>
        private void SetupText(string descriptionText)
        {
            if (ValidateDescriptionTextBox() &&
                !SiSStringTemplates.IsIgnore(descriptionText))
            {
                _descriptionTextBox.TextChanged -= target_TextChanged;
                _descriptionTextBox.Text = descriptionText;
                _descriptionTextBox.TextWrapping = TextWrapping.NoWrap;
                _descriptionTextBox.TextChanged += target_TextChanged;
            }         
        }

        private void target_TextChanged(object sender, TextChangedEventArgs e)
        {
            new SiCAPIMessageWFASelectionListLevel2(new SiSMessageWFASelectionListData
            {
                m_ConfigBlueCamInfo = GenerateMessageData(),
                selectionListKey = ListKey
            }
            ).Post();
        }

        /// <summary>
        /// Writes the description and both check box states into the object returned by
        /// BlueCamDeviceInfo and returns it; a field whose control is not found keeps the item's
        /// value. IsChecked is bool?, so an indeterminate box yields null.
        /// </summary>
        private SiSConfigBlueCamInfo GenerateMessageData()
        {
            var info = BlueCamDeviceInfo;
            if (ValidateDescriptionTextBox())
            {
                info.m_sDescription = _descriptionTextBox.Text;
            }
            if (Validate_autoDeleteCheckBox())
            {
                info.m_deleteAutomatically = _autoDeleteCheckBox.IsChecked;
            }
            if (Validate_stitchingCheckBox())
            {
                info.m_registerWithAll = _stitchingCheckBox.IsChecked;
            }

            return info;
        }

        /// <summary>
        /// Any BlueCam config item matches, whatever its contents; null or any other type does not.
        /// </summary>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSConfigBlueCamInfo item = info as SiSConfigBlueCamInfo;

            return item != null;
        }
        
        #endregion
    }
}
