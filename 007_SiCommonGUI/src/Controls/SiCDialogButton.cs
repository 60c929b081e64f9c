/*
 * Provides a dialog button whose caption is either the translated text for its button type or, for
 * custom buttons, its Description. Update copies a SiSButtonInfo into the type, default flag, dock
 * side, description, enablement and visibility, then refreshes the caption. While loaded, the
 * button listens for culture changes so the caption is translated again into the new language. The
 * subscription is removed on unload.
 */
namespace SiCommonGUI.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using VelleVan.Consts;

    using FenraNo.CustomControls;
    using FenraNo.Manager;
    using FenraNo.Styles;

    /// <summary>
    /// A dialog button showing either the translated name of its button type or a custom description.
    /// </summary>
    public class SiCDialogButton : SiCButton
    {
        /// <summary>
        /// The button type property
        /// </summary>
        public static readonly DependencyProperty ButtonTypeProperty = DependencyProperty.Register("ButtonType", typeof(SiEButtonType), typeof(SiCDialogButton),
            new FrameworkPropertyMetadata(SiEButtonType.e_Undefined));

        /// <summary>
        /// The description property
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(SiCDialogButton),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Points WPF at the theme style keyed by SiCDialogButton instead of the base button's
        /// style.
        /// </summary>
        static SiCDialogButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDialogButton), new FrameworkPropertyMetadata(typeof(SiCDialogButton)));
        }

        /// <summary>
        /// The culture subscription lives only between Loaded and Unloaded, so an unloaded button
        /// is not kept in the language manager's event list.
        /// </summary>
        public SiCDialogButton() : base()
        {
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;           
        }

        /// <summary>
        /// Typ des Buttons
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Typ des Buttons")]
        public SiEButtonType ButtonType
        {
            get
            {
                return (SiEButtonType)GetValue(ButtonTypeProperty);
            }
            set { SetValue(ButtonTypeProperty, value); }
        }

        /// <summary>
        /// Beschreibung
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Beschreibung")]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Initializes the dialogButton
        /// </summary>
        /// <param name="info">The button info.</param>
        public void Update(SiSButtonInfo info)
        {
            this.ButtonType = info.m_eButtonType;
            // Nullable fields left unset keep the button's current value; this holds for the
            // default flag, enablement and visibility.
            if (info.m_tsIsDefault.HasValue)
            {
                this.IsDefault = info.m_tsIsDefault.Value;
            }
            // Any dock value other than left, top or bottom docks right. The attached property
            // only takes effect when the parent is a DockPanel.
            switch (info.m_eDock)
            {
                case SiEDock.e_Left:
                    {
                        DockPanel.SetDock(this, Dock.Left);
                    }
                    break;
                case SiEDock.e_Top:
                    {
                        DockPanel.SetDock(this, Dock.Top);
                    }
                    break;
                case SiEDock.e_Bottom:
                    {
                        DockPanel.SetDock(this, Dock.Bottom);
                    }
                    break;
                default:
                    {
                        DockPanel.SetDock(this, Dock.Right);
                    }
                    break;
            }
            // The description is copied only for custom buttons, only when it is not an ignore
            // marker and only when it differs from the current string content.
            if (this.ButtonType == SiEButtonType.e_Custom && !SiSStringTemplates.IsIgnore(info.m_sDescription) && info.m_sDescription != (base.Content as string))
            {
                this.Description = info.m_sDescription;
            }
            SetButtonContent();
            if (info.isEnabled.HasValue)
            {
                base.IsEnabled = info.isEnabled.Value;
            }
            if (info.isVisible.HasValue)
            {
                // False maps to Hidden, not Collapsed, so the button keeps its layout space.
                base.Visibility = info.isVisible.Value ? Visibility.Visible : Visibility.Hidden;
            }
            // Asks WPF to re-evaluate CanExecute of commands, since enablement and default state
            // may have changed.
            CommandManager.InvalidateRequerySuggested();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            SiCLanguageManager.CultureChanged -= OnCultureChanged;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            SiCLanguageManager.CultureChanged += OnCultureChanged;
            SetButtonContent();
        }

        private void OnCultureChanged(object sender, CultureChangeEventArgs e)
        {
            SetButtonContent();
        }

        /// <summary>
        /// Sets the content of the button.
        /// </summary>
        private void SetButtonContent()
        {
            if (this.ButtonType != SiEButtonType.e_Custom)
            {
                // The key is built from the enum member name, e.g. e_Undefined becomes
                // IDS_Dialog_e_Undefined.
                base.Content = SiCLanguageManager.TranslateString(string.Format("IDS_Dialog_{0}", this.ButtonType), "");
            }
            else
            {
                base.Content = this.Description;
            }
        }
    }
}
