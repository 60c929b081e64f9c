/*
 * Holds the state of a text message dialog. Update copies the message text, an optional deeplink
 * text and target, and the visibility and disable flags from the incoming
 * SiSDialogTextDisplayInfo. FillResponseData reports back only whether the user disabled further
 * display. Strings are applied when they are non-null and not ignore-marked, so unlike the
 * pre-export dialog an empty string does replace the current text; nullable flags are applied only
 * when present.
 */
using VelleVan.Consts;
using System.ComponentModel;
using System.Windows;

namespace SiCommonGUI.Controls
{
    public class SiCDialogTextDisplayViewModel : DependencyObject, SiCommonGUI.ViewModel.SiIMessageDataContainer<SiSDialogInfo>
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SiCDialogTextDisplayViewModel),
            new FrameworkPropertyMetadata(string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Text")]
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false, like IsDeeplinkVisible, so the disable option and the deeplink stay
        /// hidden unless Update turns them on.
        /// </summary>
        public static readonly DependencyProperty IsDisableVisibleProperty = DependencyProperty.Register("IsDisableVisible", typeof(bool), typeof(SiCDialogTextDisplayViewModel),
            new FrameworkPropertyMetadata(
                    false));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Zeigt die Checkbox zum deaktivieren der Nachricht an")]
        public bool IsDisableVisible
        {
            get
            {
                return (bool)GetValue(IsDisableVisibleProperty);
            }
            set
            {
                SetValue(IsDisableVisibleProperty, value);
            }
        }

        /// <summary>
        /// The only value sent back in the response; the other properties just feed the view.
        /// </summary>
        public static readonly DependencyProperty IsDisabledProperty = DependencyProperty.Register("IsDisabled", typeof(bool), typeof(SiCDialogTextDisplayViewModel),
            new FrameworkPropertyMetadata(
                    false));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Deaktiviert die zukünftige Anzeige der Nachricht")]
        public bool IsDisabled
        {
            get
            {
                return (bool)GetValue(IsDisabledProperty);
            }
            set
            {
                SetValue(IsDisabledProperty, value);
            }
        }

        public static readonly DependencyProperty IsDeeplinkVisibleProperty = DependencyProperty.Register("IsDeeplinkVisible", typeof(bool), typeof(SiCDialogTextDisplayViewModel),
            new FrameworkPropertyMetadata(
                    false));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Zeigt einen Deeplink an")]
        public bool IsDeeplinkVisible
        {
            get
            {
                return (bool)GetValue(IsDeeplinkVisibleProperty);
            }
            set
            {
                SetValue(IsDeeplinkVisibleProperty, value);
            }
        }

        public static readonly DependencyProperty DeeplinkTargetProperty = DependencyProperty.Register("DeeplinkTarget", typeof(string), typeof(SiCDialogTextDisplayViewModel),
            new FrameworkPropertyMetadata(
                    string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ziel des Deeplinks (falls vorhanden)")]
        public string DeeplinkTarget
        {
            get
            {
                return (string)GetValue(DeeplinkTargetProperty);
            }
            set
            {
                SetValue(DeeplinkTargetProperty, value);
            }
        }

        public static readonly DependencyProperty DeeplinkTextProperty = DependencyProperty.Register("DeeplinkText", typeof(string), typeof(SiCDialogTextDisplayViewModel),
            new FrameworkPropertyMetadata(
                    string.Empty));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Text des Deeplinks")]
        public string DeeplinkText
        {
            get
            {
                return (string)GetValue(DeeplinkTextProperty);
            }
            set
            {
                SetValue(DeeplinkTextProperty, value);
            }
        }

        /// <summary>
        /// Always replaces the response's text-display part. When disabled, it also sets the outer
        /// response's remember-answer flag to true; otherwise that flag keeps whatever the caller
        /// set.
        /// </summary>
        public void FillResponseData(ref SiSDialogInfo responseData)
        {
            responseData.m_textDisplayInfo = new SiSDialogTextDisplayInfo();
            responseData.m_textDisplayInfo.m_tsIsDisabled = IsDisabled;
            if (IsDisabled)
                responseData.m_tsRememberAnswer = true;
        }

        /// <summary>
        /// Without a text-display part nothing changes; each field is checked on its own, so a
        /// partial update keeps the earlier values of fields it omits.
        /// </summary>
        public void Update(SiSDialogInfo data)
        {
            SiSDialogTextDisplayInfo info = data.m_textDisplayInfo;
            if (info != null)
            {
                if (info.m_sText != null && !SiSStringTemplates.IsIgnore(info.m_sText))
                {
                    Text = info.m_sText;
                }
                if (info.m_sDeeplinkText != null && !SiSStringTemplates.IsIgnore(info.m_sDeeplinkText))
                {
                    DeeplinkText = info.m_sDeeplinkText;
                }
                if (info.m_sDeeplinkTarget != null && !SiSStringTemplates.IsIgnore(info.m_sDeeplinkTarget))
                {
                    DeeplinkTarget = info.m_sDeeplinkTarget;
                }
                if (info.m_tsIsDisabled != null)
                {
                    IsDisabled = (bool)info.m_tsIsDisabled;
                }
                if (info.m_tsShowDeeplink != null)
                {
                    IsDeeplinkVisible = (bool)info.m_tsShowDeeplink;
                }
                if (info.m_tsShowDisable != null)
                {
                    IsDisableVisible = (bool)info.m_tsShowDisable;
                }
            }
        }
    }
}
