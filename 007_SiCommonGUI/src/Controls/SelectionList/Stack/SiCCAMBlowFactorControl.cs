/*
 * A WPF control that collects blow factors for one blank, either as two numeric texts (XY and Z)
 * or as a barcode string. Setting BlankID asks the blank database whether the blank has a disc
 * shape and builds the sub header text; IsRonde then decides which input is validated. Each text
 * change is parsed into BlowFactorXY or BlowFactorZ, and every input change reruns
 * UpdateUserIsBlowFactorComplete, which stores its result in IsBlowFactorComplete through the
 * SiCDialogTextInputViewModel validators. BlankID should therefore be set before input arrives.
 * The Cancel and Confirm commands are bound when the control loads and raise OnCanceled or
 * OnConfirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// The control provides all what is shown when the selection list type its set
    /// to be similar to an input dialog type where the user can input text.
    /// </summary>
    public class SiCCAMBlowFactorControl : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// Id of the current blank; it is written only through BlankID, whose setter also derives
        /// _isRonde and _subHeaderText from it.
        /// </summary>
        uint _blankID;

        #region RoutedUICommand
        /// <summary>
        /// Both commands are created per instance with this control type as owner; OnLoaded binds
        /// them, so a template that invokes them ends up raising OnCanceled or OnConfirmed.
        /// </summary>
        private readonly RoutedUICommand _cancelButtonClickedCommand = new RoutedUICommand("CancelButtonClickedCommand", "CancelButtonClickedCommand", typeof(SiCCAMBlowFactorControl));
        /// <summary>
        /// Gets the Cancel command that can be invoked on the selection list.
        /// </summary>
        public RoutedUICommand CancelButtonClickedCommand
        {
            get { return _cancelButtonClickedCommand; }
        }

        private readonly RoutedUICommand _confirmButtonClickedCommand = new RoutedUICommand("ConfirmButtonClickedCommand", "ConfirmButtonClickedCommand", typeof(SiCCAMBlowFactorControl));
        /// <summary>
        /// Gets the Confirmation command that can be invoked on the selection list.
        /// </summary>
        public RoutedUICommand ConfirmButtonClickedCommand
        {
            get { return _confirmButtonClickedCommand; }
        }
        #endregion

        public uint BlankID
        {
            get
            {
                return _blankID;
            }

            // Each assignment opens a new blank database wrapper and reads the disc shape flag and
            // the description. It writes _isRonde and _subHeaderText directly, so no
            // PropertyChanged is raised for IsRonde or SubHeaderText here.
            set
            {
                _blankID = value;
                SiCAMManagedApiBlankDB.SiCAMBlankDataBaseWrapper blankDB = new SiCAMManagedApiBlankDB.SiCAMBlankDataBaseWrapper();
                _isRonde = blankDB.HasDiscShape(_blankID);
                uint width, housingSize, height;
                string costumName, lensName, descriptionLetter;
                blankDB.GetBlankDescription(_blankID, out costumName, out width, out lensName, out housingSize, out height, out descriptionLetter);
                // The header is the translated prefix followed by the quoted lens and custom
                // names, e.g. prefix P, lens "L" and name "N" give P "L, N".
                _subHeaderText = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_eDT_TextInput_EnlargementSublineNoColon", "") + " \"" + lensName + ", " + costumName + "\".";
            }
        }
        private string _subHeaderText;
        public string SubHeaderText
        {
            get
            {
                return _subHeaderText;
            }

            set
            {
                // Notifies only on a real change, the same pattern the other setters use.
                if (value != _subHeaderText)
                {
                    _subHeaderText = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SubHeaderText"));
                }
            }
        }

        private string _saveButtonText = string.Empty;
        /// <summary>
        /// Gets or sets the title to display in the Save button
        /// </summary>
        public string SaveButtonText
        {
            get
            {
                return _saveButtonText;
            }

            set
            {
                if (value != _saveButtonText)
                {
                    _saveButtonText = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SaveButtonText"));
                }
            }
        }

        private bool _hasCancelButton = true;
        public bool HasCancelButton
        {
            get
            {
                return _hasCancelButton;
            }

            set
            {
                if (value != _hasCancelButton)
                {
                    _hasCancelButton = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("HasCancelButton"));
                }
            }
        }

        /// <summary>
        /// Parsed value of BlowFactorXYText; it starts at 1 and becomes 0 when the text is cleared.
        /// </summary>
        private float _blowFactorXY = 1;
        public float BlowFactorXY
        {
            get
            {
                return _blowFactorXY;
            }
            set
            {
                if (value != _blowFactorXY)
                {
                    _blowFactorXY = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BlowFactorXY"));
                }
                // Completeness is rechecked even when the value is unchanged, because it also
                // depends on the text. Example: in the disc case Z starts at 1 and the Z text is
                // empty, so the input is incomplete; typing "1" sets BlowFactorZ to 1 again, and
                // only this unconditional call turns IsBlowFactorComplete true.
                UpdateUserIsBlowFactorComplete();
            }
        }

        private float _blowFactorZ = 1;
        public float BlowFactorZ
        {
            get
            {
                return _blowFactorZ;
            }
            set
            {
                if (value != _blowFactorZ)
                {
                    _blowFactorZ = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BlowFactorZ"));
                }
                // Same unconditional recheck as for BlowFactorXY.
                UpdateUserIsBlowFactorComplete();
            }
        }

        /// <summary>
        /// Text edited for the XY factor. Its change callback parses it into BlowFactorXY; setting
        /// BlowFactorXY does not write back to this text.
        /// </summary>
        public static readonly DependencyProperty BlowFactorXYTextProperty = DependencyProperty.Register(
                                       "BlowFactorXYText",
                                       typeof(string),
                                       typeof(SiCCAMBlowFactorControl),
                                       new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(BlowFactorXYTextChanged)));

        public string BlowFactorXYText
        {
            get
            {
                return (string)GetValue(BlowFactorXYTextProperty);
            }
            set
            {
                SetValue(BlowFactorXYTextProperty, value);
            }
        }

        /// <summary>
        /// Forwards each new string value to the shared parser with isXY set to true.
        /// </summary>
        private static void BlowFactorXYTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCCAMBlowFactorControl control = sender as SiCCAMBlowFactorControl;
            if (control != null)
            {
                if (args.NewValue != null && args.NewValue is string newStrValue)
                {
                    control.DoBlowFactorXYZTextChanged(newStrValue, true);
                }
            }
        }

        public static readonly DependencyProperty BlowFactorZTextProperty = DependencyProperty.Register(
                                        "BlowFactorZText",
                                        typeof(string),
                                        typeof(SiCCAMBlowFactorControl),
                                        new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(BlowFactorZTextChanged)));

        public string BlowFactorZText
        {
            get
            {
                return (string)GetValue(BlowFactorZTextProperty);
            }
            set
            {
                SetValue(BlowFactorZTextProperty, value);
            }
        }

        /// <summary>
        /// Same as the XY callback, with isXY false so the result goes to BlowFactorZ.
        /// </summary>
        private static void BlowFactorZTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCCAMBlowFactorControl control = sender as SiCCAMBlowFactorControl;
            if (control != null)
            {
                if (args.NewValue != null && args.NewValue is string newStrValue)
                {
                    control.DoBlowFactorXYZTextChanged(newStrValue, false);
                }
            }
        }

        private string _blowFactorBarcode = string.Empty;
        /// <summary>
        /// The input that counts when the blank is not disc shaped. A null value is ignored and
        /// keeps the previous text, and completeness is rechecked only on a real change.
        /// </summary>
        public string BlowFactorBarcode
        {
            get
            {
                return _blowFactorBarcode;
            }
            set
            {
                if (value != null && value != _blowFactorBarcode)
                {
                    _blowFactorBarcode = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BlowFactorBarcode"));
                    UpdateUserIsBlowFactorComplete();
                }
            }
        }

        private bool _isBlowFactorComplete;
        /// <summary>
        /// Holds the result of the last UpdateUserIsBlowFactorComplete run, which is the only
        /// writer; PropertyChanged reports each change to bindings.
        /// </summary>
        public bool IsBlowFactorComplete
        {
            get
            {
                return _isBlowFactorComplete;
            }
            private set
            {
                if (value != _isBlowFactorComplete)
                {
                    _isBlowFactorComplete = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsBlowFactorComplete"));
                }
            }
        }

        private bool _isRonde;
        /// <summary>
        /// When true, the two numeric texts are validated; when false, the barcode is validated.
        /// BlankID sets the backing field directly.
        /// </summary>
        public bool IsRonde
        {
            get
            {
                return _isRonde;
            }
            private set
            {
                if (value != _isRonde)
                {
                    _isRonde = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsRonde"));
                }
            }
        }


        public SiCCAMBlowFactorControl()
         : base()
        {
            // The command bindings are added in OnLoaded, so commands reach this control only
            // after it is loaded.
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
        }

        static SiCCAMBlowFactorControl()
        {
            // Makes WPF look up the default style, and with it the template, keyed by this type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCAMBlowFactorControl), new FrameworkPropertyMetadata(typeof(SiCCAMBlowFactorControl)));
        }

        #region Events
        public event EventHandler OnCanceled;
        public event EventHandler OnConfirmed;
        /// <summary>
        /// Raises OnConfirmed with null event args; this handler does not check
        /// IsBlowFactorComplete itself.
        /// </summary>
        private void DoConfirmButtonClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (OnConfirmed != null)
            {
                OnConfirmed(this, null);
            }
        }
        private void DoCancelButtonClickedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (OnCanceled != null)
            {
                OnCanceled(this, null);
            }
        }
        /// <summary>
        /// Shared parser for both texts: an empty text sets the factor to 0, a text that starts and
        /// ends with a digit is parsed into the factor, and any other text leaves the factor
        /// unchanged.
        /// </summary>
        private void DoBlowFactorXYZTextChanged(string blowFactorXYZText, bool isXY)
        {
            if (blowFactorXYZText == null)
            {
                return;
            }
            // Clear blow factors if string is empty.
            if (blowFactorXYZText == string.Empty)
            {
                // Assigning 0 reruns the completeness check through the setter, and the empty text
                // makes the disc case incomplete.
                if (isXY)
                    BlowFactorXY = 0;
                else
                    BlowFactorZ = 0;
                return;
            }
            // Only convert the BlowFactor string to a value if it's a valid float blow factor.    
            bool blowFactorStringIsIntOrFloat = Char.IsDigit(blowFactorXYZText[0]) && Char.IsDigit(blowFactorXYZText[blowFactorXYZText.Length - 1]);
            if (blowFactorStringIsIntOrFloat)
            {
                // Replace decimal comma with a period, because Convert and Parse functions will only accept decimal periods.
                string strBlowFactorXYZ = blowFactorXYZText.Replace(',', '.');
                float blowFactorValue;
                // The result of TryParse is not checked, so a failed parse leaves 0 in
                // blowFactorValue and 0 is assigned. For example, "1x2" gives 0, while "1,5"
                // becomes "1.5" and gives 1.5f.
                float.TryParse(strBlowFactorXYZ, NumberStyles.Any, new CultureInfo("en-US"), out blowFactorValue);
                if (isXY)
                    BlowFactorXY = blowFactorValue;
                else
                    BlowFactorZ = blowFactorValue;
            }
            else
                UpdateUserIsBlowFactorComplete();
        }
        /// <summary>
        /// In the disc case, both texts must be non-empty and start and end with digits before the
        /// parsed floats go to ValidateBlowFactorXYZ. Otherwise only the barcode goes to
        /// ValidateBlowFactorBarcode. Example: XY "1.02" with Z "" gives false without calling the
        /// validator.
        /// </summary>
        private void UpdateUserIsBlowFactorComplete()
        {
            bool isComplete;
            if (IsRonde)
            {
                bool isEmpty = string.IsNullOrEmpty(this.BlowFactorXYText) || string.IsNullOrEmpty(this.BlowFactorZText);
                if (isEmpty)
                    isComplete = false;
                else
                {
                    char strBlowFactorXYBegin = BlowFactorXYText[0];
                    char strBlowFactorXYEnd = BlowFactorXYText[BlowFactorXYText.Length - 1];
                    char strBlowFactorZBegin = BlowFactorZText[0];
                    char strBlowFactorZEnd = BlowFactorZText[BlowFactorZText.Length - 1];
                    bool blowFactorStringsAreIntOrFloat = Char.IsDigit(strBlowFactorXYBegin) && Char.IsDigit(strBlowFactorXYEnd) && Char.IsDigit(strBlowFactorZBegin) && Char.IsDigit(strBlowFactorZEnd);
                    if (blowFactorStringsAreIntOrFloat) // Both strings are either numbers, integer or float numbers.
                        isComplete = SiCDialogTextInputViewModel.ValidateBlowFactorXYZ(BlowFactorXY, BlowFactorZ);
                    else
                        isComplete = false;
                }
            }
            else
                isComplete = SiCDialogTextInputViewModel.ValidateBlowFactorBarcode(this.BlowFactorBarcode);

            IsBlowFactorComplete = isComplete;
        }
        #endregion

        #region ViewLoad/Unload
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Each Remove call receives a newly built CommandBinding for the same command and
            // handler.
            this.CommandBindings.Remove(new CommandBinding(CancelButtonClickedCommand, new ExecutedRoutedEventHandler(DoCancelButtonClickedCommand)));
            this.CommandBindings.Remove(new CommandBinding(ConfirmButtonClickedCommand, new ExecutedRoutedEventHandler(DoConfirmButtonClickedCommand)));
            // Detaching Loaded and Unloaded means a later reload of the same instance no longer
            // runs OnLoaded or OnUnloaded.
            this.Loaded -= OnLoaded;
            this.Unloaded -= OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Add(new CommandBinding(CancelButtonClickedCommand, new ExecutedRoutedEventHandler(DoCancelButtonClickedCommand)));
            this.CommandBindings.Add(new CommandBinding(ConfirmButtonClickedCommand, new ExecutedRoutedEventHandler(DoConfirmButtonClickedCommand)));
            // Moves keyboard focus to the control as soon as it is loaded.
            Focus();
        }
        #endregion

        #region INotifyPropertyChanged members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This function notifies a property as been changed and thus its bindings
        /// must be updated if any.
        /// </summary>
        /// <param name="e">property changed arguments.</param>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local keeps a handler removed between the null test and
            // the call from causing a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
    }
}
