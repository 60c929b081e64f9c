/*
 * Acts as one entry in the live-view option bar: it turns an option info object into an icon, a
 * caption, a template choice and an optional value slider, and reports user actions back as
 * selection-list messages. Each time the item info changes, OnItemInfoChanged rebuilds the item's
 * look. Clicks are sent through SendResponse, and so are slider moves once the item has subscribed
 * to its slider. The owning bar sets TextVisibility on every item, and the change callback turns
 * that into a visual state on IconPresenter. Hover handlers show the thumb while a selected item
 * is under the mouse.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using VelleVan.Consts;

using SiCommonGUI.Managers;

using FenraNo;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Only the TextOnly and CustomButton template switches in OnItemInfoChanged change _template;
    /// all other options keep the initial template name.
    /// </summary>
    internal class SiCIconPresenterButtonAcqLiveViewOption : SiCIconPresenterButton
    {
        /// <summary>
        /// Template dieser Instanz.
        /// </summary>
        private string _template = "SiRIconPresenterTemplateAcqLiveViewOption";
        /// <summary>
        /// Slider mit Winkel, falls die Option einen Slider hat.
        /// </summary>
        private SiCSlider _slider;

        /// <summary>
        /// Name des Templates dieser Instanz.
        /// </summary>
        protected override string TemplateName
        {
            get
            {
                // LoadTemplate is called after _template changes, so this getter is read again and
                // returns the new name.
                return _template;
            }
        }

        /// <summary>
        /// AcqLiveViewOptionInfo-Instanz, welche der Wert dieser
        /// Klasse ist.
        /// </summary>
        public SiSAcqLiveViewOptionInfo OptionInfo => (SiSAcqLiveViewOptionInfo)ItemInfo;

        /// <summary>
        /// TextBlock mit aktuellem Wert, falls die Option einen Slider hat.
        /// </summary>
        private TextBlock _actualValue;

        /// <summary>
        /// Die Dependency-Property für die Sichtbarkeit des Textes.
        /// </summary>
        public static readonly DependencyProperty TextVisibilityProperty = DependencyProperty.Register(
          "TextVisibility",
          typeof(Visibility),
          typeof(SiCIconPresenterButtonAcqLiveViewOption),
          new FrameworkPropertyMetadata(
            Visibility.Visible,
            TextVisibilityPropertyChanged
            )
          );

        /// <summary>
        /// Die Dependency-Property für die Sichtbarkeit des Thumbs.
        /// </summary>
        public static readonly DependencyProperty ThumbVisibilityProperty = DependencyProperty.Register(
          "ThumbVisibility",
          typeof(Visibility),
          typeof(SiCIconPresenterButtonAcqLiveViewOption),
          new PropertyMetadata(Visibility.Hidden)
          );

        /// <summary>
        /// Die Dependency-Property für die Sliderbedigung.
        /// </summary>
        public static readonly DependencyProperty ShowValueProperty = DependencyProperty.Register(
          "ShowValue",
          typeof(bool),
          typeof(SiCIconPresenterButtonAcqLiveViewOption),
          new FrameworkPropertyMetadata(true)
          );

        /// <summary>
        /// Die Dependency-Property für die Sliderbedigung.
        /// </summary>
        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register(
          "Unit",
          typeof(string),
          typeof(SiCIconPresenterButtonAcqLiveViewOption),
          new FrameworkPropertyMetadata(string.Empty)
          );

        /// <summary>
        /// Die Dependency-Property für die Sliderbedigung.
        /// </summary>
        public static readonly DependencyProperty PrecisionValueProperty = DependencyProperty.Register(
          "PrecisionValue",
          typeof(int),
          typeof(SiCIconPresenterButtonAcqLiveViewOption),
          new FrameworkPropertyMetadata(0)
          );

        /// <summary>
        /// Die Dependency-Property für die Sliderbedigung.
        /// </summary>
        public static readonly DependencyProperty SliderEnabledProperty = DependencyProperty.Register(
          "SliderEnabled",
          typeof(bool),
          typeof(SiCIconPresenterButtonAcqLiveViewOption),
          new FrameworkPropertyMetadata(false)
          );

        /// <summary>
        /// Die Dependency-Property für die Sichtbarkeit des Separators.
        /// </summary>
        public static readonly DependencyProperty SeparatorVisibilityProperty = DependencyProperty.Register(
          "SeparatorVisibility",
          typeof(Visibility),
          typeof(SiCIconPresenterButtonAcqLiveViewOption),
          new FrameworkPropertyMetadata(Visibility.Collapsed)
          );


        /// <summary>
        /// Konstruktor.
        /// </summary>
        public SiCIconPresenterButtonAcqLiveViewOption() : base()
        {
            // The mouse handlers are attached and detached per Loaded/Unloaded pair rather than in
            // the constructor, so an unloaded item stops reacting to the mouse and a reload does
            // not add a second subscription.
            Loaded += SiCIconPresenterButtonAcqLiveViewOption_Loaded;
            Unloaded += SiCIconPresenterButtonAcqLiveViewOption_Unloaded;

            //Selection Binding für den Mouse Leave-Case
            DataContext = this;
        }

        private void SiCIconPresenterButtonAcqLiveViewOption_Loaded(object sender, RoutedEventArgs e)
        {
            // These handlers only work together with Selected; an unselected item ignores hover
            // completely.
            MouseEnter += SiCIconPresenterButtonAcqLiveViewOption_MouseEnter;
            MouseLeave += SiCIconPresenterButtonAcqLiveViewOption_MouseLeave;
        }

        private void SiCIconPresenterButtonAcqLiveViewOption_Unloaded(object sender, RoutedEventArgs e)
        {
            MouseEnter -= SiCIconPresenterButtonAcqLiveViewOption_MouseEnter;
            MouseLeave -= SiCIconPresenterButtonAcqLiveViewOption_MouseLeave;
        }

        private void SiCIconPresenterButtonAcqLiveViewOption_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the item hides the thumb only when it is selected. For an unselected item
            // the thumb keeps whatever value it had, which by default is Hidden.
            if (Selected)
            {
                // SetCurrentValue changes the effective value without replacing a binding or style
                // setter that may target ThumbVisibility.
                SetCurrentValue(ThumbVisibilityProperty, Visibility.Hidden);
            }
        }

        private void SiCIconPresenterButtonAcqLiveViewOption_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Selected)
            {
                SetCurrentValue(ThumbVisibilityProperty, Visibility.Visible);
            }
        }

        /// <summary>
        /// Validiert, ob das Slider-Control lokalisiert werden konnte.
        /// </summary>
        /// <returns>Flag, ob Slider vorhanden ist.</returns>
        private bool ValidateSlider()
        {
            // The slider reference is cached after the first successful lookup. A failed lookup
            // leaves it null, so the search is tried again on the next call, for example after the
            // template has been applied.
            if (_slider != null)
            {
                return true;
            }

            // The slider lives inside IconPresenter's template, not this control's, so the name is
            // resolved in that template's scope.
            _slider = IconPresenter.Template.FindName("AngleSlider", IconPresenter) as SiCSlider;

            if (_slider == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validiert, ob das Texlblock-Control lokalisiert werden konnte.
        /// </summary>
        /// <returns>Flag, ob TextBlock vorhanden ist.</returns>
        private bool ValidateValueTextblock()
        {
            // Same caching pattern as ValidateSlider: look up once, keep the result, and retry
            // while it is still missing.
            if (_actualValue != null)
            {
                return true;
            }

            // ActualValue is searched in IconPresenter's template. If that template has no such
            // element, the caller skips the value text.
            _actualValue = IconPresenter.Template.FindName("ActualValue", IconPresenter) as TextBlock;

            if (_actualValue == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ermöglicht das Setzen der Text-Lbl-Sichtbarkeit. Sollte von außen
        /// genommen werden, falls der Text in der Instanz zu lang ist.
        /// </summary>
        public Visibility TextVisibility
        {
            get
            {
                return (Visibility)GetValue(TextVisibilityProperty);
            }
            set
            {
                SetValue(TextVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Behandelt die Sichtbarkeitsänderung der Texts-Sichtbarkeit.
        /// </summary>
        private static void TextVisibilityPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Maps the new visibility to a named visual state on IconPresenter, so the template
            // decides how the caption actually disappears.
            SiCIconPresenterButtonAcqLiveViewOption optionIcon = sender as SiCIconPresenterButtonAcqLiveViewOption;

            if (optionIcon != null)
            {
                Visibility newVisibility = (Visibility)args.NewValue;

                // Only a changed value triggers a state switch, which avoids calling GoToState
                // again for the same value.
                if (args.NewValue != args.OldValue)
                {
                    string state = "TextVisible";

                    switch (newVisibility)
                    {
                        case Visibility.Collapsed:
                            state = "TextCollapsed";
                            break;
                        // Hidden is treated like Collapsed; the template offers only the two
                        // states TextVisible and TextCollapsed.
                        case Visibility.Hidden:
                            state = "TextCollapsed";
                            break;
                        case Visibility.Visible:
                            state = "TextVisible";
                            break;
                        default:
                            break;
                    }
                    // A visible slider takes precedence. Even if the bar sets Visible because it
                    // is wide enough, an item with a visible slider goes to TextCollapsed, and its
                    // value shows in the slider text instead.
                    if (optionIcon.ValidateSlider())
                    {
                        if (optionIcon._slider.Visibility.Equals(Visibility.Visible))
                        {
                            state = "TextCollapsed";
                        }
                    }

                    // Passing false as useTransitions switches to the state immediately, without
                    // animated transitions.
                    VisualStateManager.GoToState(optionIcon.IconPresenter, state, false);
                }
            }
        }

        /// <summary>
        /// Ermöglicht die Setzung der Visibility des Thumb.
        /// </summary>
        public Visibility ThumbVisibility
        {
            get
            {
                return (Visibility)GetValue(ThumbVisibilityProperty);
            }
            set
            {
                SetValue(ThumbVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Dependency-Property für die Sichtbarkeit des Sliders.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("bool Flag ob Slider angezeigt werden soll oder nicht")]
        public bool ShowValue
        {
            get
            {
                return (bool)GetValue(ShowValueProperty);
            }
            set
            {
                SetValue(ShowValueProperty, value);
            }
        }

        /// <summary>
        /// Ermöglicht die Setzung der Unit von außen.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("string mit Sliderunit")]
        public string Unit
        {
            get
            {
                return (string)GetValue(UnitProperty);
            }
            set
            {
                SetValue(UnitProperty, value);
            }
        }

        /// <summary>
        /// Ermöglicht die Setzung der Precision von außen.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("int zur Definition der Valueprecision")]
        public int PrecisionValue
        {
            get
            {
                return (int)GetValue(PrecisionValueProperty);
            }
            set
            {
                SetValue(PrecisionValueProperty, value);
            }
        }

        /// <summary>
        /// Dependency-Property für die Sichtbarkeit des Sliders.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("bool Flag ob Slider angezeigt werden soll oder nicht")]
        public bool SliderEnabled
        {
            get
            {
                return (bool)GetValue(SliderEnabledProperty);
            }
            set
            {
                SetValue(SliderEnabledProperty, value);
            }
        }

        /// <summary>
        /// Ermöglicht die Setzung der Visibility des Separators.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("bool Flag ob Slider angezeigt werden soll oder nicht")]
        public Visibility SeparatorVisibility
        {
            get
            {
                return (Visibility)GetValue(SeparatorVisibilityProperty);
            }
            set
            {
                SetValue(SeparatorVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Eventhandler: ItemInfoChanged.
        /// </summary>
        /// <param name="oldItemInfo">Alte Iteminfo.</param>
        /// <param name="newItemInfo">Neue Iteminfo.</param>
        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSAcqLiveViewOptionInfo optionInfo = newItemInfo as SiSAcqLiveViewOptionInfo;

            if (optionInfo != null)
            {
                // The icon geometry is looked up by the key "FLAT_" plus the option's enum name.
                // If the resource is missing or is not a Geometry, FlatIcon becomes null.
                FlatIcon = Application.Current.TryFindResource("FLAT_" + optionInfo.m_eOption.ToString()) as System.Windows.Media.Geometry;

                // The template is reloaded only when the name actually changes, so repeated info
                // updates for the same option do not rebuild the visual tree.
                if (optionInfo.m_eOption == SiEAcqLiveViewOption.CustomText)
                {
                    if (!_template.Equals("SiRIconPresenterTemplateAcqLiveViewOptionTextOnly"))
                    {
                        _template = "SiRIconPresenterTemplateAcqLiveViewOptionTextOnly";
                        LoadTemplate();
                    }
                }
                else if (optionInfo.m_eOption == SiEAcqLiveViewOption.CustomButton1 && SiCConfigurationManager.Instance.Configuration.AcquireControlConfiguration.IsNewGuidedScanningMode ||
                    optionInfo.m_eOption == SiEAcqLiveViewOption.CustomButton2)
                {
                    // Reached for CustomButton2 always, and for CustomButton1 only when the guided
                    // scanning mode flag is set, because && binds tighter than ||.
                    if (!_template.Equals("SiRIconPresenterTemplateAcqLiveViewOptionCustomButton"))
                    {
                        _template = "SiRIconPresenterTemplateAcqLiveViewOptionCustomButton";
                        LoadTemplate();
                    }
                }
                // The enum name is reused as the icon name and as the key suffix for the
                // translated caption.
                string actionName = optionInfo.m_eOption.ToString();

                SetIconName(actionName);

                object actionCaption = null;

                //evenuelle Special-Cases
                if (optionInfo.m_eOption == SiEAcqLiveViewOption.CustomText)
                {
                    // CustomText shows the text supplied in the info as it is, so actionCaption
                    // stays null for it.
                    SetText(optionInfo.m_sText);
                }
                else
                {
                    // The caption comes from the language manager under the key "IDS_" plus the
                    // option name. If it returns null, the previous text is kept.
                    actionCaption = SiCLanguageManager.TranslateString("IDS_" + actionName);

                    if (actionCaption != null)
                    {
                        SetText(actionCaption.ToString());
                    }
                }

                // A null m_SliderActive counts as no slider, the same way GetVisibilityCount in
                // the bar treats it.
                if (optionInfo.m_SliderActive.HasValue && optionInfo.m_SliderActive.Value)
                {
                    // SetMsg subscribes this item to the slider's value changes, so moving the
                    // slider sends messages through SliderValueChanged.
                    if (optionInfo.eMsgAction == SiEMessageAction.SetMsg)
                    {
                        if (ValidateSlider())
                        {
                            _slider.SliderValueChanged += SliderValueChanged;
                            _slider.Visibility = Visibility.Visible;
                        }
                    }

                    // DelMsg removes the subscription again, so later slider moves send no
                    // messages, while the slider itself stays visible.
                    if (optionInfo.eMsgAction == SiEMessageAction.DelMsg)
                    {
                        if (ValidateSlider())
                        {
                            _slider.SliderValueChanged -= SliderValueChanged;
                            _slider.Visibility = Visibility.Visible;
                        }
                    }

                    // For SetMsg and UpdtMsg, the range info is applied to the slider and Unit and
                    // PrecisionValue are copied from it. Setting the slider's DataContext to this
                    // item makes bindings without an explicit source resolve against those
                    // properties.
                    if ((optionInfo.eMsgAction == SiEMessageAction.SetMsg || optionInfo.eMsgAction == SiEMessageAction.UpdtMsg) && ValidateSlider())
                    {
                        _slider.SetupSlider(optionInfo.m_SliderInfo);

                        Unit = optionInfo.m_SliderInfo.m_sUnit;
                        PrecisionValue = optionInfo.m_SliderInfo.m_iPrecision;
                        _slider.DataContext = this;

                        // The caption is collapsed while the slider is shown. This also raises
                        // TextVisibilityPropertyChanged, which then chooses TextCollapsed.
                        SetCurrentValue(TextVisibilityProperty, Visibility.Collapsed);
                        if (ValidateValueTextblock())
                        {
                            // The value text is built as value, unit and caption separated by
                            // spaces. For example, value 30, unit "mm" and caption "Depth" give
                            // "30 mm Depth". A null caption is formatted as empty text.
                            _actualValue.Text = string.Format("{0} {1} {2}", _slider.Value, Unit, actionCaption);
                        }
                    }
                }
                else
                {
                    // Options without an active slider hide a slider left over from earlier info,
                    // as long as the template contains one.
                    if (ValidateSlider())
                    {
                        _slider.Visibility = Visibility.Collapsed;
                    }
                }

                // MouseEnter does not fire again for a pointer that is already over the item, so a
                // newly selected item under the mouse shows its thumb right away.
                if (optionInfo.isSelected.HasValue && optionInfo.isSelected.Value && IsMouseOver)
                {
                    SetCurrentValue(ThumbVisibilityProperty, Visibility.Visible);
                }
            }
        }


        /// <summary>
        /// Handler für SliderValueChanged
        /// </summary>
        private void SliderValueChanged(object sender, SiSRangeInfoEventArgs e)
        {
            // A slider move is reported as a selection-list message carrying the option info, the
            // range info from the event as slider info, and this item's list key.
            SiSMessageWFASelectionListData sendData = new SiSMessageWFASelectionListData();

            sendData.m_AcqLiveViewOptionInfo = OptionInfo;

            // m_SliderInfo is replaced by e.Info before sending, so the receiver sees the slider's
            // new range and value.
            sendData.m_AcqLiveViewOptionInfo.m_SliderInfo = e.Info;

            sendData.selectionListKey = ListKey;

            SendResponse(sendData);
        }

        /// <summary>
        /// Handler für das IconClick-Event.
        /// </summary>
        /// <param name="sender">Instanz, die das Event ausgelöst hat.</param>
        /// <param name="clickType">Art des Clicks</param>
        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            // A click sends the list key, the kind of click and the current option info. The
            // receiver tells the options apart by their m_eOption value.
            SiSMessageWFASelectionListData sendData = new SiSMessageWFASelectionListData();
            sendData.selectionListKey = ListKey;
            sendData.selectionClickType = clickType;

            sendData.m_AcqLiveViewOptionInfo = OptionInfo;

            SendResponse(sendData);
        }

        /// <summary>
        /// Prüft, ob die übergebene Liste dieser Listenelement entsprecht.
        /// </summary>
        /// <param name="info">SiSListItemInfoBase-Instanz.</param>
        /// <returns>
        /// true, wenn Info dieser Instanz entspricht.
        /// </returns>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            // Two infos match when both are live-view option infos with the same m_eOption, so
            // other fields such as the text or slider values are not compared. A null or different
            // info type gives false.
            SiSAcqLiveViewOptionInfo optionInfo = info as SiSAcqLiveViewOptionInfo;
            return optionInfo != null && OptionInfo.m_eOption == optionInfo.m_eOption;
        }

        /// <summary>
        /// Hier wird das AutomationIdentification bei jedem Child der jeweilige Wert aus iteminfo genommen.
        /// </summary>
        protected override object GetAutomationIdentification()
        {
            // UI automation identifies each entry by its option enum value. It is null while no
            // item info is set.
            if (OptionInfo != null)
                return OptionInfo.m_eOption;
            else
                return null;
        }
    }
}
