/*
 * Displays a configuration option as an icon with two pairs of radio buttons: buttons 1 and 2 set
 * a true/false choice kept in m_boolValue, and buttons 3 and 4 set one kept in
 * m_additionalBoolValue. Button captions, two description texts and the image come from
 * application resources keyed by the option enum; the strings are read once into a static table.
 * OnItemInfoChanged checks buttons from the info, labels them and sets the image. When the user
 * checks a button, GenerateMessageData writes both pairs' states back into the info, and the info
 * is posted as a SiCAPIMessageWFASelectionListLevel2 with the list key.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Automation;
using SiCommonGUI.Converters;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonConfigOptionDoubleToggle : SiCIconPresenterButton
    {
        private StackPanel _BubbleContentStack;
        /// <summary>
        /// Protected so subclasses, which can override GenerateMessageData, can read the radio
        /// states; each button is filled by its Validate method on first successful lookup.
        /// </summary>
        protected RadioButton _radioButton1, _radioButton2, _radioButton3, _radioButton4;
        private TextBlock _optionText;
        private TextBlock _optionText2;

        protected override String TemplateName
        {
            // Template containing the radio buttons, the two option TextBlocks, the
            // ConfigOptionsIcon rectangle and the bubble stack.
            get { return "SiRIconPresenterButtonConfigOptionDoubleToggle"; }
        }


        /// <summary>
        /// Per-option resource strings, looked up once when the type is first used. Indexes as this
        /// class reads them: 1 and 2 label buttons 1 and 2, 3 is the first option text, 4 and 5
        /// label buttons 3 and 4, and 6 is the second option text; index 0 is not read here. Only
        /// eCO_VirtualArticulator has a row, and a resource that cannot be found as a string
        /// becomes a null entry.
        /// </summary>
        private static Dictionary<SiEConfigOptions, List<String>> optionTexts = new Dictionary<SiEConfigOptions, List<string>>() {
            {SiEConfigOptions.eCO_VirtualArticulator, new List<string>(){ Application.Current.TryFindResource("IDS_eCO_VirtualArticulator") as String, 
                                                                           Application.Current.TryFindResource("IDS_eCO_VirtualArticulatorYes") as String,
                                                                           Application.Current.TryFindResource("IDS_eCO_VirtualArticulatorNo") as String,
                                                                           Application.Current.TryFindResource("IDS_eCO_VirtualArticulatorDetail") as String,
                                                                           Application.Current.TryFindResource("IDS_eCO_VirtualArticulatorAdditionalYes") as String,
                                                                           Application.Current.TryFindResource("IDS_eCO_VirtualArticulatorAdditionalNo") as String,
                                                                           Application.Current.TryFindResource("IDS_eCO_VirtualArticulatorAdditionalDetail") as String}},
        };


        /// <summary>
        /// Current item info cast to the option type; the hard cast throws for another info type.
        /// </summary>
        public SiSConfigOptionInfo ConfigOptionInfo
        {
            get { return (SiSConfigOptionInfo)ItemInfo; }
        }

        /// <summary>
        /// Looks up the first description TextBlock, named Option in the template. Like the other
        /// Validate methods, it keeps the element once found and tries again on each call while the
        /// element is missing.
        /// </summary>
        protected bool ValidateOptionsText()
        {
            // already validated?
            if (_optionText != null)
            {
                return true;
            }

            _optionText = IconPresenter.Template.FindName("Option", IconPresenter) as TextBlock;

            // not available
            if (_optionText == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same lookup for the second description TextBlock, named AdditionalOption.
        /// </summary>
        protected bool ValidateOptionsText2()
        {
            // already validated?
            if (_optionText2 != null)
            {
                return true;
            }

            _optionText2 = IconPresenter.Template.FindName("AdditionalOption", IconPresenter) as TextBlock;

            // not available
            if (_optionText2 == null)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// The four radio-button lookups below follow the same pattern, using the template names
        /// radioButton1 to radioButton4.
        /// </summary>
        protected bool ValidateRadioButton1()
        {
            // already validated?
            if (_radioButton1 != null)
            {
                return true;
            }

            _radioButton1 = IconPresenter.Template.FindName("radioButton1", IconPresenter) as RadioButton;

            // not available
            if (_radioButton1 == null)
            {
                return false;
            }

            return true;
        }


        protected bool ValidateRadioButton2()
        {
            // already validated?
            if (_radioButton2 != null)
            {
                return true;
            }

            _radioButton2 = IconPresenter.Template.FindName("radioButton2", IconPresenter) as RadioButton;

            // not available
            if (_radioButton2 == null)
            {
                return false;
            }

            return true;
        }

        protected bool ValidateRadioButton3()
        {
            // already validated?
            if (_radioButton3 != null)
            {
                return true;
            }

            _radioButton3 = IconPresenter.Template.FindName("radioButton3", IconPresenter) as RadioButton;

            // not available
            if (_radioButton3 == null)
            {
                return false;
            }

            return true;
        }

        protected bool ValidateRadioButton4()
        {
            // already validated?
            if (_radioButton4 != null)
            {
                return true;
            }

            _radioButton4 = IconPresenter.Template.FindName("radioButton4", IconPresenter) as RadioButton;

            // not available
            if (_radioButton4 == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same lookup for the bubble content stack used by GetEnableControl.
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
        /// Returns the bubble stack as the element to enable, or a new detached UIElement when the
        /// template lacks it.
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
        /// SortItemInfo has been changed
        /// </summary>
        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSConfigOptionInfo info = newItemInfo as SiSConfigOptionInfo;

            // Null or another info type skips all setup, including the image.
            if (info != null)
            {
                // Only added and updated items are applied to the buttons and texts.
                if ((info.eMsgAction == SiEMessageAction.eAdded) ||
                    (info.eMsgAction == SiEMessageAction.eUpdated))
                {
                    // The nullable flag is mapped in three ways: true checks button 1, false
                    // checks button 2, and null checks neither, so both keep their state. For
                    // example, m_boolValue false fails the first test and passes HasValue, so
                    // button 2 is checked.
                    if (info.m_boolValue.GetValueOrDefault() == true)
                    {
                        if (ValidateRadioButton1())
                        {
                            _radioButton1.IsChecked = true;
                        }
                    }
                    else if (info.m_boolValue.HasValue)
                    {
                        if (ValidateRadioButton2())
                        {
                            _radioButton2.IsChecked = true;
                        }
                    }

                    // Same mapping for m_additionalBoolValue onto buttons 3 and 4.
                    if (info.m_additionalBoolValue.GetValueOrDefault() == true)
                    {
                        if (ValidateRadioButton3())
                        {
                            _radioButton3.IsChecked = true;
                        }
                    }
                    else if (info.m_additionalBoolValue.HasValue)
                    {
                        if (ValidateRadioButton4())
                        {
                            _radioButton4.IsChecked = true;
                        }
                    }

                    // Captions and handlers are set after the checked states. Handlers from an
                    // earlier update may already be attached, but setting IsChecked in code does
                    // not raise Click.
                    SetupRadioButton1(info);
                    SetupRadioButton2(info);
                    SetupRadioButton3(info);
                    SetupRadioButton4(info);
                    SetupOptionsText(info);
                    SetupOptionsText2(info);
                }
            }

            // The image is set for every action, including eRemoved.
            if (info != null)
                SetupImage(info.m_eOption);
        }


        /// <summary>
        /// Picks the size-420 image brush for the option; any other option leaves the brush null,
        /// and ApplyBrush writes that null, which clears the icon fill.
        /// </summary>
        private void SetupImage(SiEConfigOptions option)
        {
            Brush ImageBrush = null;

            switch (option)
            {
                case SiEConfigOptions.eCO_VirtualArticulator:
                    ImageBrush = Application.Current.TryFindResource("IDI_eCO_VirtualArticulator420") as Brush;
                    break;
            }

            ApplyBrush(ImageBrush);
        }

        private void ApplyBrush(Brush ImageBrush)
        {
            // The template is applied first so that the named rectangle exists before FindName,
            // even if the presenter has not been laid out yet.
            IconPresenter.ApplyTemplate();

            Rectangle ImageRectangle = IconPresenter.Template.FindName("ConfigOptionsIcon", IconPresenter) as Rectangle;
            if (ImageRectangle == null)
                return;

            if (IconPresenter != null)
                ImageRectangle.Fill = ImageBrush;
        }

        /// <summary>
        /// Sets the first description to entry 3 of the option's row; an option without a row keeps
        /// the current text.
        /// </summary>
        private void SetupOptionsText(SiSConfigOptionInfo info)
        {
            // text available?
            if (ValidateOptionsText())
            {
                if (optionTexts.ContainsKey(info.m_eOption))
                {
                    _optionText.Text = optionTexts[info.m_eOption][3];
                }
            }
        }

        /// <summary>
        /// Sets the second description to entry 6 of the option's row.
        /// </summary>
        private void SetupOptionsText2(SiSConfigOptionInfo info)
        {
            // text available?
            if (ValidateOptionsText2())
            {
                if (optionTexts.ContainsKey(info.m_eOption))
                {
                    _optionText2.Text = optionTexts[info.m_eOption][6];
                }
            }
        }

        /// <summary>
        /// Sets button 1's caption to entry 1 and attaches its Click handler again. Removing the
        /// handler before adding it keeps exactly one subscription across repeated updates, and the
        /// handler is attached even when the option has no row.
        /// </summary>
        private void SetupRadioButton1(SiSConfigOptionInfo info)
        {
            // text available?
            if (ValidateRadioButton1())
            {
                _radioButton1.Click -= OnButton1Click;
                if (optionTexts.ContainsKey(info.m_eOption))
                {
                    _radioButton1.Content = optionTexts[info.m_eOption][1];
                }
                _radioButton1.Click += OnButton1Click;
            }
        }

        /// <summary>
        /// Caption from entry 2; the handler is treated as for button 1.
        /// </summary>
        private void SetupRadioButton2(SiSConfigOptionInfo info)
        {
            // text available?
            if (ValidateRadioButton2())
            {
                _radioButton2.Click -= OnButton2Click;
                if (optionTexts.ContainsKey(info.m_eOption))
                {
                    _radioButton2.Content = optionTexts[info.m_eOption][2];
                }
                _radioButton2.Click += OnButton2Click;
            }
        }

        /// <summary>
        /// Caption from entry 4; the handler is treated as for button 1.
        /// </summary>
        private void SetupRadioButton3(SiSConfigOptionInfo info)
        {
            // text available?
            if (ValidateRadioButton3())
            {
                _radioButton3.Click -= OnButton3Click;
                if (optionTexts.ContainsKey(info.m_eOption))
                {
                    _radioButton3.Content = optionTexts[info.m_eOption][4];
                }
                _radioButton3.Click += OnButton3Click;
            }
        }

        /// <summary>
        /// Caption from entry 5; the handler is treated as for button 1.
        /// </summary>
        private void SetupRadioButton4(SiSConfigOptionInfo info)
        {
            // text available?
            if (ValidateRadioButton4())
            {
                _radioButton4.Click -= OnButton4Click;
                if (optionTexts.ContainsKey(info.m_eOption))
                {
                    _radioButton4.Content = optionTexts[info.m_eOption][5];
                }
                _radioButton4.Click += OnButton4Click;
            }
        }



        /// <summary>
        /// Posts only when the click left button 1 checked; the message carries the states of both
        /// pairs, not only the clicked button.
        /// </summary>
        private void OnButton1Click(object sender, RoutedEventArgs e)
        {
            if (_radioButton1.IsChecked == true)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                data.m_ConfigOptionInfo = GenerateMessageData();
                data.selectionListKey = ListKey;

                SiCAPIMessageWFASelectionListLevel2 message = new SiCAPIMessageWFASelectionListLevel2(data);
                message.Post();
            }
        }

        /// <summary>
        /// Same as OnButton1Click, for button 2.
        /// </summary>
        private void OnButton2Click(object sender, RoutedEventArgs e)
        {
            if (_radioButton2.IsChecked == true)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                data.m_ConfigOptionInfo = GenerateMessageData();
                data.selectionListKey = ListKey;

                SiCAPIMessageWFASelectionListLevel2 message = new SiCAPIMessageWFASelectionListLevel2(data);
                message.Post();
            }
        }

        /// <summary>
        /// Same as OnButton1Click, for button 3.
        /// </summary>
        private void OnButton3Click(object sender, RoutedEventArgs e)
        {
            if (_radioButton3.IsChecked == true)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                data.m_ConfigOptionInfo = GenerateMessageData();
                data.selectionListKey = ListKey;

                SiCAPIMessageWFASelectionListLevel2 message = new SiCAPIMessageWFASelectionListLevel2(data);
                message.Post();
            }
        }

        /// <summary>
        /// Same as OnButton1Click, for button 4.
        /// </summary>
        private void OnButton4Click(object sender, RoutedEventArgs e)
        {
            if (_radioButton4.IsChecked == true)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                data.m_ConfigOptionInfo = GenerateMessageData();
                data.selectionListKey = ListKey;

                SiCAPIMessageWFASelectionListLevel2 message = new SiCAPIMessageWFASelectionListLevel2(data);
                message.Post();
            }
        }

        /// <summary>
        /// Copies the radio states into the object returned by ConfigOptionInfo and returns that
        /// object. A pair is read only if both of its buttons are found: button 1 or 3 checked
        /// gives true; otherwise button 2 or 4 checked gives false; with neither checked, the
        /// stored value stays as it was.
        /// </summary>
        protected virtual SiSConfigOptionInfo GenerateMessageData()
        {
            SiSConfigOptionInfo info = this.ConfigOptionInfo;
            if (ValidateRadioButton1() && ValidateRadioButton2())
            {
                if (_radioButton1.IsChecked == true)
                {
                    info.m_boolValue = true;
                }
                else if (_radioButton2.IsChecked == true)
                {
                    info.m_boolValue = false;
                }
            }
            if (ValidateRadioButton3() && ValidateRadioButton4())
            {
                if (_radioButton3.IsChecked == true)
                {
                    info.m_additionalBoolValue = true;
                }
                else if (_radioButton4.IsChecked == true)
                {
                    info.m_additionalBoolValue = false;
                }
            }
            return info;
        }



        /// <summary>
        /// Is the given info a more specialized one for this control?
        /// </summary>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            // Matches any SiSConfigOptionInfo, whatever its m_eOption value.
            SiSConfigOptionInfo configInfo = info as SiSConfigOptionInfo;

            if (configInfo != null)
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
            // Automation tools identify this button by its option enum.
            if (ConfigOptionInfo != null)
            {
                return ConfigOptionInfo.m_eOption;
            }

            return null;
        }
    }
}
