/*
 * Shows one restoration of a case in a three-box card and writes edits back into it. When
 * `CaseInfo` is set, its callback fills `lastnameText` with "position/count", splits the
 * restoration's `m_sMaterialName` at '-' into two formatted parts for `birthDateText` and
 * `patientIdText`, and splits `m_sDeviceName` at "##" into two error texts that drive visual
 * states. While loaded, the control listens for `CyAPIMessageGUICaseShowDetailsLevel2` messages to
 * show, hide or refresh itself. Text edits restart a 350 ms timer. When it fires, the boxes are
 * converted back into `m_sMaterialName` and the whole case is posted as
 * `CyAPIMessageWFACaseDetailsLevel2`.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SiCommonGUI.Converters;
using FenraNo.Utils;
using VelleVan;
using VelleVan.Consts;

#endregion

namespace SiCommonGUI.Controls
{
    /// <summary>
    ///   Interaction logic for CyCaseDataInputCardControl.xaml
    /// </summary>
    public partial class CyCaseDataInputCardControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Debounce timer, created on the first edit and reused afterwards. Each edit restarts it,
        /// so it fires once, 350 ms after the last keystroke.
        /// </summary>
        private DispatcherTimer timerSendData;

        /// <summary>
        /// Setting this property runs `CaseInfoPropertyChanged`, which refills the boxes. A null
        /// value or an empty restoration list makes that callback throw `ArgumentException`.
        /// </summary>
        public static readonly DependencyProperty CaseInfoProperty = DependencyProperty.Register(
            "CaseInfo", typeof(SiSCaseInfo), typeof(CyCaseDataInputCardControl),
            new FrameworkPropertyMetadata(null, CaseInfoPropertyChanged));

        public SiSCaseInfo CaseInfo
        {
            get { return (SiSCaseInfo) GetValue(CaseInfoProperty); }
            set { SetValue(CaseInfoProperty, value); }
        }

        /// <summary>
        /// The checks run in this order: null data, then an empty restoration list, then the sender
        /// type. The data checks therefore fire before the sender is checked.
        /// </summary>
        private static void CaseInfoPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as CyCaseDataInputCardControl;
            var data = args.NewValue as SiSCaseInfo;
            if (data == null)
            {
                throw new ArgumentException("args.Newvalue should be SiSCaseInfo");
            }
            if (data.m_aRestorationList.Count <= 0)
            {
                throw new ArgumentException("args.NewValue should have at least one SiSCaseRestorationInfo");
            }
            if (control == null)
            {
                throw new ArgumentException("args.Newvalue should be CyCaseDataInputCardControl");
            }

            // find selected restoration
            int selectedRestorationIndex = 0;
            // The first restoration with `isSelected` true wins. If none is selected, index 0 is
            // used. For example, three restorations with only the second selected give index 1.
            SiSCaseRestorationInfo selectedRestoration = null;
            {
                int index = 0;
                foreach (SiSCaseRestorationInfo restoration in data.m_aRestorationList)
                {
                    if (restoration.isSelected == true)
                    {
                        selectedRestoration = restoration;
                        selectedRestorationIndex = index;
                        break;
                    }
                    index++;
                }
            }

            // still not selected? ->  take first for default one
            if (selectedRestoration == null)
            {
                selectedRestoration = data.m_aRestorationList[selectedRestorationIndex];
            }

            // fill textboxes
            control.lastnameText.Text = (selectedRestorationIndex + 1) + "/" + data.m_aRestorationList.Count;

            // m_sMaterialName contains both the time and date
            int position = selectedRestoration.m_sMaterialName.IndexOf('-');
            string date = selectedRestoration.m_sMaterialName.Substring(0, position);
            string time = selectedRestoration.m_sMaterialName.Substring(position + 1,
                selectedRestoration.m_sMaterialName.Length - position - 1);

            {
                SiCStringToDateStringConverter converter = new SiCStringToDateStringConverter();
                // The converted text is used unless the converter returns null or an empty string.
                // In those cases the raw part is shown unchanged.
                object param = converter.Convert(date, date.GetType(), null, System.Globalization.CultureInfo.CurrentCulture);

                string dateText;
                if (param == null || (String)param == "")
                {
                    dateText = date;
                }
                else
                {
                    dateText = (String)param;
                }
                SetTextForBox(control.birthDateText, dateText);
            }
            {
                SiCStringToTimeStringConverter converter = new SiCStringToTimeStringConverter();
                object param = converter.Convert(time, time.GetType(), null, System.Globalization.CultureInfo.CurrentCulture);

                string timeText;
                if (param == null || (String)param == "")
                {
                    timeText = time;
                }
                else
                {
                    timeText = (String)param;
                }
                SetTextForBox(control.patientIdText, timeText);
            }

            // error handling
            if (selectedRestoration.m_sDeviceName.Length == 0)
            {   // no error so far
                control.BirthDateErrorText = "";
                control.PatientIdErrorText = "";
            }
            else
            {   // split to see if we can find ## 
                string errorText = selectedRestoration.m_sDeviceName;
                int index = errorText.IndexOf("##");
                if (index > 0)
                {
                    // "A##B" gives index 1, so "A" goes here. "##B" gives index 0, so this error
                    // stays empty.
                    control.BirthDateErrorText = errorText.Substring(0, index);
                }
                else
                {
                    control.BirthDateErrorText = "";
                }
                int length = errorText.Length;
                // For "A##B" (length 4, index 1), 1 < 2, so Substring(3, 1) yields "B". For "A##"
                // (length 3), 1 < 1 fails and the error is empty.
                if (index < (length - 2))
                {
                    control.PatientIdErrorText = errorText.Substring(index + 2, (length - index - 2));
                }
                else
                {
                    control.PatientIdErrorText = "";
                }
            }
        }

        #region DependecyProperty FirstNameErrorText

        /// <summary>
        /// Each error-text setter below stores the value, raises `PropertyChanged` for bindings,
        /// and then reapplies the visual states.
        /// </summary>
        private string firstNameErrorText;

        public string FirstNameErrorText
        {
            get { return firstNameErrorText; }
            set
            {
                firstNameErrorText = value;
                InvokePropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("FirstNameErrorText"));
                UpdateVisualStates(true);
            }
        }

        #endregion DependecyProperty FirstNameErrorText

        #region DependecyProperty LastNameErrorText

        private string lastNameErrorText;

        public string LastNameErrorText
        {
            get { return lastNameErrorText; }
            set
            {
                lastNameErrorText = value;
                InvokePropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("LastNameErrorText"));
                UpdateVisualStates(true);
            }
        }

        #endregion DependecyProperty LastNameErrorText

        #region DependecyProperty PatientIdErrorText

        private string patientIdErrorText;

        public string PatientIdErrorText
        {
            get { return patientIdErrorText; }
            set
            {
                patientIdErrorText = value;
                InvokePropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("PatientIdErrorText"));
                UpdateVisualStates(true);
            }
        }

        #endregion DependecyProperty PatientIdErrorText

        #region DependecyProperty DentistErrorText

        private string dentistErrorText;

        public string DentistErrorText
        {
            get { return dentistErrorText; }
            set
            {
                dentistErrorText = value;
                InvokePropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("DentistErrorText"));
                UpdateVisualStates(true);
            }
        }

        #endregion DependecyProperty DentistErrorText

        #region DependecyProperty BirthDateErrorText

        private string birthDateErrorText;

        public string BirthDateErrorText
        {
            get { return birthDateErrorText; }
            set
            {
                birthDateErrorText = value;
                InvokePropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("BirthDateErrorText"));
                UpdateVisualStates(true);
            }
        }

        #endregion DependecyProperty BirthDateErrorText

        public CyCaseDataInputCardControl()
            : base()
        {
            this.InitializeComponent();
            // Message registration and the visibility hook live in Loaded and Unloaded, so they
            // only exist while the control is in the visual tree.
            this.Loaded += (sender, e) => this.OnLoaded(e);
            this.Unloaded += (sender, e) => this.OnUnloaded(e);
        }

        protected virtual void OnLoaded(RoutedEventArgs e)
        {
            this.ConnectToMessageHandler();

            this.lastnameText.IsVisibleChanged += OnIsVisibleChanged;
        }

        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
            // Teardown mirrors `OnLoaded` in reverse order: the visibility hook is removed first,
            // then the message handler.
            this.lastnameText.IsVisibleChanged -= OnIsVisibleChanged;

            this.DisonnectFromMessageHandler();
        }

        private void ConnectToMessageHandler()
        {
            // From this point, `MessageArrived` receives every
            // `CyAPIMessageGUICaseShowDetailsLevel2` payload until the control unloads.
            SiCAPIMessageManager.Instance.GetHandler(typeof(CyAPIMessageGUICaseShowDetailsLevel2)).Register(
                new SiCAPIMessageHandler<SiSCaseInfo>.MsgDelegate(this.MessageArrived));
        }

        private void DisonnectFromMessageHandler()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(CyAPIMessageGUICaseShowDetailsLevel2)).Unregister(
                new SiCAPIMessageHandler<SiSCaseInfo>.MsgDelegate(this.MessageArrived));
        }

        /// <summary>
        /// This runs on any visibility change of `lastnameText`, whether it appears or disappears.
        /// Each time it enters state "TF1" and moves focus to that box.
        /// </summary>
        protected void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            VisualStateManager.GoToState(this, "TF1", true);
            this.lastnameText.Focus();
        }

        #region MessageArrived

        private void MessageArrived(SiSCaseInfo data)
        {
            // Show sets `Visibility` before calling `ShowData`, because `ShowData` ignores data
            // while the control is not visible. Hide only changes the visual state. Any other
            // action is ignored.
            switch (data.eMsgAction)
            {
                case SiEMessageAction.Show:
                    this.Visibility = Visibility.Visible;
                    this.ShowData(data);
                    VisualStateManager.GoToState(this, "Visible", true);
                    break;

                case SiEMessageAction.Hide:
                    VisualStateManager.GoToState(this, "Hidden", true);
                    break;

                case SiEMessageAction.Update:
                    this.ShowData(data);
                    break;
            }
        }

        /// <summary>
        /// Data arriving while the control is not visible is dropped and is not stored for later.
        /// </summary>
        private void ShowData(SiSCaseInfo data)
        {
            if (this.Visibility == Visibility.Visible)
            {
                this.CaseInfo = data;
            }
        }

        #endregion MessageArrived

        /// <summary>
        /// Null boxes, null text, and text that `SiSStringTemplates.IsIgnore` accepts leave the box
        /// untouched. Assigning only on a real change avoids resetting the caret. When the text
        /// does change, the caret moves to the end.
        /// </summary>
        private static void SetTextForBox(TextBox textBox, string text)
        {
            if (null == textBox || null == text)
                return;

            if (false == SiSStringTemplates.IsIgnore(text))
            {
                if (textBox.Text != text)
                {
                    textBox.Text = text;
                    textBox.CaretIndex = textBox.Text.Length;
                }
            }
        }

        #region EventHandlers

        private void InputChanged(object sender, TextChangedEventArgs e)
        {
            this.TimerSendData();
        }

        #endregion // EventHandler

        /// <summary>
        /// Calling Stop and then Start restarts the interval, which makes each edit postpone the
        /// send.
        /// </summary>
        private void TimerSendData()
        {
            if (timerSendData != null)
            {
                this.timerSendData.Stop();
            }
            else
            {
                this.timerSendData = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, 350),
                    DispatcherPriority.Send, this.TimerElapsed, this.Dispatcher);
            }
            this.timerSendData.Start();
        }

        private void TimerElapsed(object sender, EventArgs e)
        {
            // Stopping here makes the timer fire once per burst of edits instead of repeating
            // every 350 ms.
            this.timerSendData.Stop();
            this.TimerEnd();
        }

        private void TimerEnd()
        {
            // This parses "2/3" back to "2", giving list index 1. If the box has no '/',
            // `Substring` throws.
            string id = lastnameText.Text;
            string index = id.Substring(0, id.IndexOf("/"));
            int selectedRestorationIndex = Convert.ToInt32(index) - 1;

            // Dashes are stripped before `ConvertBack`. Only a null result falls back to the raw
            // text; an empty string is kept as it is.
            string dateText = birthDateText.Text.Replace("-", "");
            string timeText;

            SiCStringToDateStringConverter dateConverter = new SiCStringToDateStringConverter();
            object convertedDate = dateConverter.ConvertBack(dateText, dateText.GetType(), null, System.Globalization.CultureInfo.CurrentCulture);

            if (convertedDate == null)
            {
                timeText = dateText;
            }
            else
            {
                timeText = (String)convertedDate;
            }
            // The stored format is date, then '-', then time, matching the split performed in
            // `CaseInfoPropertyChanged`.
            timeText += "-";

            string timeID = patientIdText.Text.Replace("-", "");
            SiCStringToTimeStringConverter timeConverter = new SiCStringToTimeStringConverter();
            object convertedTime = timeConverter.ConvertBack(timeID, timeID.GetType(), null, System.Globalization.CultureInfo.CurrentCulture);

            if (convertedTime == null)
            {
                timeText += timeID;
            }
            else
            {
                timeText += (String)convertedTime;
            }

            // only one restoration is corresponding to textinput
            this.CaseInfo.m_aRestorationList[selectedRestorationIndex].m_sMaterialName = timeText;

            this.SendResponse();
        }

        private void SendResponse()
        {
            // The whole case, including restorations that were not edited, is posted as the
            // response.
            SiCAPIMessageManager.Instance.Post(
                new CyAPIMessageWFACaseDetailsLevel2(this.CaseInfo));
        }

        #region PreviewKeyHandling

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Tab cycles from `lastnameText` to `birthDateText`, and from `patientIdText` back to
            // `lastnameText`. Shift+Tab goes from `patientIdText` to `birthDateText`, and from
            // `lastnameText` to `patientIdText`. When `birthDateText` has focus, the key is left
            // to default navigation.
            if (e.Key == Key.Tab)
            {
                if (patientIdText.IsFocused)
                {
                    if (e.Key == Key.Tab)
                    {
                        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                        {
                            birthDateText.Focus();
                            e.Handled = true;
                            return;
                        }
                    }
                    lastnameText.Focus();
                    e.Handled = true;
                }
                else if (lastnameText.IsFocused)
                {
                    if (e.Key == Key.Tab)
                    {
                        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                        {
                            patientIdText.Focus();
                            e.Handled = true;
                            return;
                        }
                    }
                    birthDateText.Focus();
                    e.Handled = true;
                }
            }
        }

        #endregion PreviewKeyHandling

        #region MouseInteraction

        /// <summary>
        /// texbox mouse interaction
        /// </summary>
        private void TextBoxMouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void TextBoxMouseLeave(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Clicking a box's background element moves focus into the matching text box.
        /// </summary>
        private void TextBoxMouseDown(object sender, MouseEventArgs e)
        {
            if (sender == this.lastNameBackground)
            {
                this.lastnameText.Focus();
            }
            else if (sender == this.birthDateBackground)
            {
                this.birthDateText.Focus();
            }
            else if (sender == this.patientIdBackground)
            {
                this.patientIdText.Focus();
            }
        }

        #endregion // MouseInteraction

        #region TextboxState

        private void TextboxGotFocus(object sender, RoutedEventArgs e)
        {
            // Refreshing the states on focus switches the focused box to its Focus state.
            UpdateVisualStates(true);
        }

        #endregion TextboxState

        #region VisualStates

        /// <summary>
        /// For each box, focus takes priority over error. The error state applies only when not
        /// focused and the error text is non-empty. For example, an unfocused `birthDateText` with
        /// `BirthDateErrorText` "A" goes to "BirthDateError".
        /// </summary>
        private void UpdateVisualStates(bool useTransisitions)
        {
            VisualStateManager.GoToState(
                this, lastnameText.IsFocused ? "LastNameFocus" : string.IsNullOrEmpty(LastNameErrorText) ? "LastNameDefault" : "LastNameError", useTransisitions);

            VisualStateManager.GoToState(
                this, birthDateText.IsFocused ? "BirthDateFocus" : string.IsNullOrEmpty(BirthDateErrorText) ? "BirthDateDefault" : "BirthDateError", useTransisitions);

            VisualStateManager.GoToState(
                this, patientIdText.IsFocused ? "PatientIdFocus" : string.IsNullOrEmpty(PatientIdErrorText) ? "PatientIdDefault" : "PatientIdError", useTransisitions);
        }

        #endregion VisualStates

        #region PropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The delegate is copied first so that a handler removed between the null check and
            // the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, e);
            }
        }

        #endregion PropertyChanged

    }
}
