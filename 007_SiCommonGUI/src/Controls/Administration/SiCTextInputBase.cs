using VelleVan.Consts;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.Administration
{
    /// <summary>
    /// Text box control whose template supplies PART_InputTextBox. Each text typed is handed to
    /// SendMessage; clear button and watermark follow the text until a control sequence in text
    /// set by code switches that off.
    /// </summary>
    [TemplatePart(Name = "PART_InputTextBox", Type = typeof(TextBox))]
    public abstract class SiCTextInputBase : Control
    {
        #region DependencyProperty
        public static readonly DependencyProperty ClearButtonVisibilityProperty =
            DependencyProperty.Register("ClearButtonVisibility", typeof(Visibility), typeof(SiCTextInputBase), new FrameworkPropertyMetadata(Visibility.Collapsed));

        [Category("Evvovik")]
        [Description("Steuert die Sichtbarkeit des ClearButtons")]
        [Browsable(true)]
        public Visibility ClearButtonVisibility
        {
            get { return (Visibility)GetValue(ClearButtonVisibilityProperty); }
            set { SetValue(ClearButtonVisibilityProperty, value); }
        }

        public static readonly DependencyProperty WaterMarkVisibilityProperty =
            DependencyProperty.Register("WaterMarkVisibility", typeof(Visibility), typeof(SiCTextInputBase), new FrameworkPropertyMetadata(Visibility.Visible));

        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Steuert die Sichtbarkeit des Wasserzeichens")]
        public Visibility WaterMarkVisibility
        {
            get { return (Visibility)GetValue(WaterMarkVisibilityProperty); }
            set { SetValue(WaterMarkVisibilityProperty, value); }
        }

        public static readonly DependencyProperty WaterMarkTextProperty =
            DependencyProperty.Register("WaterMarkText", typeof(string), typeof(SiCTextInputBase), new FrameworkPropertyMetadata(string.Empty));

        public string WaterMarkText
        {
            get { return (string)GetValue(WaterMarkTextProperty); }
            set { SetValue(WaterMarkTextProperty, value); }
        }

        public static readonly DependencyProperty InputBoxMaxWidthProperty =
            DependencyProperty.Register("InputBoxMaxWidth", typeof(double), typeof(SiCTextInputBase), new FrameworkPropertyMetadata(240.0));

        [Browsable(true)]
        [Description("Gibt die maximale Breite des Controls an.")]
        [Category("Evvovik")]
        public double InputBoxMaxWidth
        {
            get { return (double)GetValue(InputBoxMaxWidthProperty); }
            set { SetValue(InputBoxMaxWidthProperty, value); }
        }
        #endregion

        /// <summary>
        /// Set in OnApplyTemplate from PART_InputTextBox; null without that part.
        /// </summary>
        public TextBox InputTextBox { get; private set; }

        /// <summary>
        /// True while code writes the text, so TextChanged can tell typing from programmatic
        /// updates.
        /// </summary>
        private bool inSetValue;

        private bool isGUIAutomation = true;

        protected SiCTextInputBase()
        {
            Loaded += (sender, args) => OnLoaded(sender, args);
            Unloaded += (sender, args) => OnUnloaded(sender, args);
        }

        /// <summary>
        /// The text of the input box; empty without the template part. Writing it sends nothing.
        /// </summary>
        public string InputText
        {
            get { return InputTextBox != null ? InputTextBox.Text : string.Empty; }
            set
            {
                if (InputTextBox != null)
                {
                    inSetValue = true;
                    try
                    {
                        InputTextBox.Text = value;
                    }
                    finally
                    {
                        inSetValue = false;
                    }
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            InputTextBox = GetTemplateChild("PART_InputTextBox") as TextBox;
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs args)
        {
            if (InputTextBox != null)
            {
                InputTextBox.TextChanged -= InputTextBox_TextChanged;
                InputTextBox.TextChanged += InputTextBox_TextChanged;
            }
        }

        protected virtual void OnUnloaded(object sender, RoutedEventArgs args)
        {
            if (InputTextBox != null)
            {
                InputTextBox.TextChanged -= InputTextBox_TextChanged;
            }
        }

        private void InputTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!inSetValue)
            {
                OnInputTextBox_TextChanged(sender, e);
            }
        }

        /// <summary>
        /// Called for text typed by the user: updates clear button and watermark and sends the
        /// text.
        /// </summary>
        protected virtual void OnInputTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            DoGUIAutomation(InputText);
            SendMessage(InputText);
        }

        protected abstract void SendMessage(string content);

        /// <summary>
        /// Data is the text plus an optional control sequence and flag letters: the flags are
        /// applied and the text is returned. Null, empty or ignore-marked data gives an empty
        /// string.
        /// </summary>
        protected virtual string SetText(string data)
        {
            if (!string.IsNullOrEmpty(data) && !SiSStringTemplates.IsIgnore(data))
            {
                string[] output = data.Split(new[] { SiSStringTemplates.GetControlSequence() }, StringSplitOptions.None);

                if (output.Length > 1 && !string.IsNullOrEmpty(output[1]))
                {
                    ManageControl(output[1]);
                }

                DoGUIAutomation(output[0]);
                return output[0];
            }
            return string.Empty;
        }

        /// <summary>
        /// While automation is on, the clear button shows for a text and the watermark for none.
        /// </summary>
        protected void DoGUIAutomation(string text)
        {
            if (isGUIAutomation)
            {
                bool hasText = !string.IsNullOrEmpty(text);
                SetCurrentValue(ClearButtonVisibilityProperty, hasText ? Visibility.Visible : Visibility.Collapsed);
                SetCurrentValue(WaterMarkVisibilityProperty, hasText ? Visibility.Collapsed : Visibility.Visible);
            }
        }

        /// <summary>
        /// Flags are applied left to right; 'A' turns automation back on and stops, 'a' turns it
        /// off, X/x and W/w show or hide clear button and watermark. Other letters are skipped.
        /// </summary>
        protected void ManageControl(string input)
        {
            for (int i = 0; i < input.Length; i++)
            {
                switch (input[i])
                {
                    case 'A':
                        isGUIAutomation = true;
                        return;
                    case 'a':
                        isGUIAutomation = false;
                        break;
                    case 'X':
                        SetCurrentValue(ClearButtonVisibilityProperty, Visibility.Visible);
                        break;
                    case 'x':
                        SetCurrentValue(ClearButtonVisibilityProperty, Visibility.Collapsed);
                        break;
                    case 'W':
                        SetCurrentValue(WaterMarkVisibilityProperty, Visibility.Visible);
                        break;
                    case 'w':
                        SetCurrentValue(WaterMarkVisibilityProperty, Visibility.Collapsed);
                        break;
                }
            }
        }
    }
}
