using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.Administration
{
    /// <summary>
    /// Annäherung an WPF-Logik um Zugriff auf Inhalt der TextBox innerhalb des Styles zu bekommen.
    /// </summary>
    public class SiCPatientDataInputCardDateSelector : TextBox
    {
        #region Dependency Properties
        /// <summary>
        /// Identifiziert die IsMandatory-Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty IsMandatoryProperty =
            DependencyProperty.Register("IsMandatory", typeof(bool), typeof(SiCPatientDataInputCardDateSelector), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Only the InLab product shows mandatory indicators. The value is read on each access and
        /// is not a dependency property, so bindings get no change notification.
        /// </summary>
        public bool ShowMandatoryIndicators
        {
            get
            {
                EProduct product = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;
                switch (product)
                {
                    case EProduct.InLab:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Ruft den Wert einer Eigenschaft vom Typ bool ab oder legt diesen fest,
        /// der angibt, ob ein MandatoryIndicator am Feld angezeigt werden soll.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Zeigt einen MandatoryIndicator am Feld an")]
        public bool IsMandatory
        {
            get => (bool)GetValue(IsMandatoryProperty);
            set => SetValue(IsMandatoryProperty, value);
        }

        /// <summary>
        /// Identifiziert die ErrorText-Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty ErrorTextProperty =
            DependencyProperty.Register("ErrorText", typeof(string), typeof(SiCPatientDataInputCardDateSelector), new FrameworkPropertyMetadata(string.Empty, OnErrorTextChanged));

        /// <summary>
        /// Ruft den Fehlertext ab, der für dieses Control angezeigt wird, oder legt ihn fest.
        /// Ist dieser leer dann wird das Validierungstemplate nicht angezeigt.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Enthält den Fehlertext, der für dieses Control angezeigt werden soll.")]
        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        /// <summary>
        /// Senders of any other type are ignored.
        /// </summary>
        private static void OnErrorTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCPatientDataInputCardDateSelector textBox = sender as SiCPatientDataInputCardDateSelector;
            textBox?.OnErrorTextChanged(args);
        }

        private void OnErrorTextChanged(DependencyPropertyChangedEventArgs args)
        {
            UpdateHasError();
        }

        /// <summary>
        /// Identifiziert die HasError-Abhängigkeitseigenschaft.
        /// </summary>
        private static readonly DependencyPropertyKey HasErrorPropertyKey =
            DependencyProperty.RegisterReadOnly("HasError", typeof(bool), typeof(SiCPatientDataInputCardDateSelector), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifiziert die HasError-Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty HasErrorProperty =
            HasErrorPropertyKey.DependencyProperty;

        /// <summary>
        /// Ruft einen Boolean-Wert ab, der angibt, ob für diese TextBox ein Fehler
        /// vorliegt.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt an, ob für diese TextBox ein Fehler angezeigt werden soll.")]
        public bool HasError
        {
            get => (bool)GetValue(HasErrorProperty);
            // Only UpdateHasError writes this, through the key. Outside code can read the value
            // but cannot set it.
            private set => SetValue(HasErrorPropertyKey, value);
        }

        /// <summary>
        /// Identifiziert die HeaderText-Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty =
            DependencyProperty.Register("HeaderText", typeof(string), typeof(SiCPatientDataInputCardDateSelector), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Ruft den Text ab, der als Überschrift für diese TextBox angezeigt wird,
        /// oder legt diesen fest.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Enthält den Text, der als Überschrift für diese TextBox angezeigt werden soll.")]
        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }


        /// <summary>
        /// Identifiziert die BackspaceButtonVisibility-Abhängigkeitseigenschaft.
        /// </summary>
        private static readonly DependencyPropertyKey _BackspaceButtonVisibilityPropertyKey =
            DependencyProperty.RegisterReadOnly("BackspaceButtonVisibility", typeof(Visibility), typeof(SiCPatientDataInputCardDateSelector), new FrameworkPropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// Identifiziert die BackspaceButtonVisibility-Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty BackspaceButtonVisibilityProperty =
            _BackspaceButtonVisibilityPropertyKey.DependencyProperty;

        /// <summary>
        /// Ruft einen Boolean-Wert ab, der angibt, ob der BackspaceButton sichtbar ist.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt an, ob der BackspaceButton sichtbar ist.")]
        public Visibility BackspaceButtonVisibility
        {
            get => (Visibility)GetValue(BackspaceButtonVisibilityProperty);
            // Hidden rather than Collapsed, so the button keeps its layout space while it is not
            // shown.
            private set => SetValue(_BackspaceButtonVisibilityPropertyKey, value);
        }

        /// <summary>
        /// Created per instance, so the template's clear button must use this instance's property
        /// to reach the binding created in the constructor.
        /// </summary>
        private readonly RoutedUICommand _backpaceButtonClickCommand = new RoutedUICommand("BackspaceButtonClickCommand", "BackspaceButtonClickCommand", typeof(SiCPatientDataInputCardDateSelector));

        public RoutedUICommand BackspaceButtonClickCommand => _backpaceButtonClickCommand;
        #endregion Dependency Properties

        /// <summary>
        /// Created once in the constructor, so Unloaded removes exactly the object that Loaded
        /// added. Each new load adds it again.
        /// </summary>
        private readonly CommandBinding _backspaceButtonClickBinding;

        static SiCPatientDataInputCardDateSelector()
        {
            // The default style is looked up under this type's own key rather than under the key
            // of TextBox.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SiCPatientDataInputCardDateSelector),
                new FrameworkPropertyMetadata(typeof(SiCPatientDataInputCardDateSelector)));
        }

        public SiCPatientDataInputCardDateSelector()
        {
            _backspaceButtonClickBinding = new CommandBinding(BackspaceButtonClickCommand, DoBackspaceButtonClick, CanDoBackspaceButtonClick);
            Loaded += SiCPatientDataInputCardDateSelector_Loaded;
            Unloaded += SiCPatientDataInputCardDateSelector_Unloaded;
        }

        /// <summary>
        /// Diese Methode wird aufgrufen, wenn das Control den Fokus erhält.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            UpdateBackspaceButtonVisibility();

            // When focus arrives with the caret at the start, the caret moves to the end of the
            // existing text, ready for appending or deleting.
            if (Text != null && CaretIndex == 0)
                CaretIndex = Text.Length;
        }

        /// <summary>
        /// Diese Methode wird aufgrufen, wenn der Focus von diesem Control entfernt wird.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            UpdateBackspaceButtonVisibility();
        }

        /// <summary>
        /// HasError is true for any non-null, non-empty ErrorText, so a text made only of spaces
        /// also counts as an error.
        /// </summary>
        private void UpdateHasError()
        {
            HasError = !string.IsNullOrEmpty(ErrorText);
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
        }

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            // Man muss die Basis-Implementierung aufrufen, da es hier zu einem Fehler kommt,
            // wenn direkt im Template ein Control gebindet wird, dass innerhalb der
            // OnTextChanged Methode verletzt wird. (Meist ist dies ein Attached Dependency-Property das gebinded wird).
            base.OnTextChanged(e);
            // Recomputed here as well, so the error state is current after every text change.
            UpdateHasError();
            UpdateBackspaceButtonVisibility();
        }

        /// <summary>
        /// Diese Methode aktualisiert den BackspaceButton.
        /// </summary>
        private void UpdateBackspaceButtonVisibility()
        {
            // The clear button is shown only while the box has focus and contains text. Both focus
            // changes and text changes call this method.
            if (Text.Length > 0 && IsFocused)
                BackspaceButtonVisibility = Visibility.Visible;
            else
            {
                BackspaceButtonVisibility = Visibility.Hidden;
            }
        }


        /// <summary>
        /// Unload wird aufgerufen um die Bindungen aufzuheben.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SiCPatientDataInputCardDateSelector_Unloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Remove(_backspaceButtonClickBinding);
        }

        /// <summary>
        /// Laod wird aufgerufen um den Command zu binden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SiCPatientDataInputCardDateSelector_Loaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Add(_backspaceButtonClickBinding);
        }

        /// <summary>
        /// Der Command kann immer ausgeführt werden.
        /// </summary>
        private void CanDoBackspaceButtonClick(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Wenn das Clearbutton gedrückt wird dann löscht man den Inhalt der TextBox.
        /// </summary>
        private void DoBackspaceButtonClick(object sender, ExecutedRoutedEventArgs e)
        {
            // Clearing the text also triggers OnTextChanged. Focus afterwards returns the keyboard
            // to the box, so typing can continue directly.
            if (e != null)
            {
                Text = string.Empty;
                UpdateBackspaceButtonVisibility();
                Focus();
            }
        }
    }
}
