/*
 * Shows the configuration bubble for one InEos Blue device and posts each user change to its
 * description or acquisition mode as a level-2 selection-list message. Template parts are found by
 * name on first use and cached. OnItemInfoChanged attaches the slider handler on a configuration
 * request and detaches it on device removal. On a request or an update it also loads the mode and
 * description into the controls. The slider and text handlers then rebuild the message through
 * GenerateMessageData and post it with the list key.
 */
using System.Windows;
using System.Windows.Controls;

using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonConfigDeviceInEosBlue : SiCIconPresenterButton
    {
        #region underlying fields

        private SiCSlider _slider;
        private TextBox _descriptionTextBox;

        private StackPanel _BubbleContentStack;
        #endregion

        #region properties

        protected override string TemplateName
        {
            get { return "SiRIconPresenterTemplateConfigDeviceInEosBlue"; }
        }

        public SiSConfigInEosBlueInfo InEosBlueDeviceInfo
        {
            get { return (SiSConfigInEosBlueInfo) ItemInfo; }
        }
        #endregion

        #region methods

        private bool ValidateDescriptionTextBox()
        {
            if(_descriptionTextBox != null)
            {
                return true;
            }

            _descriptionTextBox = IconPresenter.Template.FindName("DeviceDescription", IconPresenter) as TextBox;

            return _descriptionTextBox != null;
        }

        private bool ValidateSlider()
        {
            if(_slider != null)
            {
                return true;
            }

            // The slider part name differs from the BlueCam template, while the description and
            // bubble stack parts share their names with it.
            _slider = IconPresenter.Template.FindName("InEosBlueSlider", IconPresenter) as SiCSlider;

            return _slider != null;
        }

        private bool ValidateBubbleContentStack()
        {
            if(_BubbleContentStack != null)
            {
                return true;
            }

            _BubbleContentStack = IconPresenter.Template.FindName("BubbleContentStack", IconPresenter) as StackPanel;

            return _BubbleContentStack != null;
        }

        /// <summary>
        /// Returns the bubble stack when present, else a fresh UIElement so the base always gets an
        /// element.
        /// </summary>
        protected override UIElement GetEnableControl()
        {
            if(ValidateBubbleContentStack())
            {
                return _BubbleContentStack;
            }

            return new UIElement();
        }

        /// <summary>
        /// Detaches the slider handler only if the slider was ever found.
        /// </summary>
        ~SiCIconPresenterButtonConfigDeviceInEosBlue()
        {
            if (_slider != null)
            {
                _slider.SliderValueChanged -= SliderValueChanged;
            }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSConfigInEosBlueInfo newItem = newItemInfo as SiSConfigInEosBlueInfo;

            if(newItem.eMsgAction == SiEMessageAction.REQUEST_INEOSBLUE_CONFIGURATION &&
                ValidateSlider())
            {
                _slider.SliderValueChanged += SliderValueChanged;
            }
            if(newItem.eMsgAction == SiEMessageAction.RESPONSE_INEOSBLUE_DEVICE_REMOVED &&
                _slider != null)
            {
                _slider.SliderValueChanged -= SliderValueChanged;
            }

            // A request or an update refreshes the controls; other actions change nothing here but
            // the icon name below.
            if(newItem.eMsgAction == SiEMessageAction.REQUEST_INEOSBLUE_CONFIGURATION ||
               newItem.eMsgAction == SiEMessageAction.UPDATE_INEOSBLUE_CONFIGURATION)
            {
                if(ValidateSlider())
                {
                    _slider.SetupSlider(newItem.m_AcquisitionMode);
                }
                SetupText(newItem.m_sDescription);
            }

            SetIconName("InEos", "");
        }

        /// <summary>
        /// The message carries the current description plus the new mode from the event, which
        /// replaces the mode stored in the item.
        /// </summary>
        private void SliderValueChanged(object sender, SiSRangeInfoEventArgs e)
        {
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.m_ConfigInEosBlueInfo = GenerateMessageData();
            data.m_ConfigInEosBlueInfo.m_AcquisitionMode = e.Info;
            data.selectionListKey = ListKey;
            new SiCAPIMessageWFASelectionListLevel2(data).Post();
        }

        /// <summary>
        /// Text is set with TextChanged detached so loading a value does not post it back; ignored
        /// or missing text leaves the box unchanged.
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
                m_ConfigInEosBlueInfo = GenerateMessageData(),
                    selectionListKey = ListKey
            }
            ).Post();
        }

        /// <summary>
        /// Only the description is read from the controls. The acquisition mode stays as stored in
        /// the item unless the caller overrides it, as the slider handler does. Unlike the BlueCam
        /// version, this method is public.
        /// </summary>
        public SiSConfigInEosBlueInfo GenerateMessageData()
        {
            var info = InEosBlueDeviceInfo;
            if (ValidateDescriptionTextBox())
            {
                info.m_sDescription = _descriptionTextBox.Text;
            }

            return info;
        }

        /// <summary>
        /// Matches any InEos Blue config item, regardless of its contents.
        /// </summary>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSConfigInEosBlueInfo item = info as SiSConfigInEosBlueInfo;

            return item != null;
        }
        
        #endregion
    }
}
