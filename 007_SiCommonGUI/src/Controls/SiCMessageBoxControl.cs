/*
 * Implements a templated WPF message box that shows a caption, text, an optional choice list or
 * radio buttons, a progress line and up to four buttons, then reports the user's choice by writing
 * Data.eResult and raising the bubbling Result event. Show must be called only after the template
 * is applied, because it writes straight into the template parts; Update later refreshes only the
 * values that changed. On Loaded the control enters the Intermediate visual state, picks an
 * icon-specific floater from the type bits, which records a target state in TargetSwitch, and
 * focuses the default button. When an init storyboard completes, InitCompleted moves to that
 * target state. A button click or an allowed Escape press sets the result and raises Result, while
 * the Progress properties recompute the remaining amount, time and text from one another.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.CustomControls;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using FenraNo.Markup;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// The template must provide these named parts. OnApplyTemplate casts each one by name with as,
    /// so a missing part, or one of another type, leaves its field null. The five buttons and both
    /// storyboards are then subscribed without a null check.
    /// </summary>
    [TemplatePart(Name = "PART_WindowMainGrid", Type = typeof (Grid))]
    [TemplatePart(Name = "PART_WindowMainText", Type = typeof (SiCHyperlinkTextBlock))]
    [TemplatePart(Name = "PART_listBoxListTextData", Type = typeof (SiCListBox))]
    [TemplatePart(Name = "PART_Button1", Type = typeof (SiCMessageBoxButton))]
    [TemplatePart(Name = "PART_Button2", Type = typeof (SiCMessageBoxButton))]
    [TemplatePart(Name = "PART_Button3", Type = typeof (SiCMessageBoxButton))]
    [TemplatePart(Name = "PART_Button4", Type = typeof (SiCMessageBoxButton))]
    [TemplatePart(Name = "PART_ButtonBreak", Type = typeof (SiCMessageBoxButton))]
    [TemplatePart(Name = "PART_scrollViewer", Type = typeof (SiCScrollViewer))]
    [TemplatePart(Name = "PART_ErrorCode", Type = typeof (SiCTextBlock))]
    [TemplatePart(Name = "PART_ErrorReportHint", Type = typeof (SiCTextBlock))]
    [TemplatePart(Name = "PART_WindowHeadline", Type = typeof (SiCTextBlock))]
    [TemplatePart(Name = "PART_WindowMainTextLong", Type = typeof (SiCTextBlock))]
    [TemplatePart(Name = "PART_radioButtonContainer", Type = typeof (StackPanel))]
    [TemplatePart(Name = "PART_InitErrorStoryboard", Type = typeof (Storyboard))]
    [TemplatePart(Name = "PART_InitMessageStoryboard", Type = typeof (Storyboard))]
    [TemplatePart(Name = "PART_txtException", Type = typeof (TextBox))]
    public class SiCMessageBoxControl : Control
    {
        /// <summary>
        /// References to template parts, filled by OnApplyTemplate and null until the template is
        /// applied. Show, Update, SetButtons and the event handlers all write to them directly.
        /// </summary>
        private Grid _windowMainGrid;
        private SiCHyperlinkTextBlock _windowMainText;
        private SiCListBox _listBoxListTextData;
        private SiCMessageBoxButton _button1;
        private SiCMessageBoxButton _button2;
        private SiCMessageBoxButton _button3;
        private SiCMessageBoxButton _button4;
        private SiCMessageBoxButton _buttonBreak;
        private SiCScrollViewer _scrollViewer;
        private SiCTextBlock _errorCode;
        private SiCTextBlock _errorReportHint;
        private SiCTextBlock _windowHeadline;
        private SiCTextBlock _windowMainTextLong;
        private StackPanel _radioButtonContainer;
        private Storyboard _initErrorStoryboard;
        private Storyboard _initMessageStoryboard;
        private TextBox _txtException;

        /// <summary>
        /// Name of the visual state InitCompleted moves to after an init storyboard completes. Each
        /// floater method sets it and a button click resets it to Intermediate. While it is
        /// ServerError, RecalculateProgressText shows the error variant of the progress text.
        /// </summary>
        private string TargetSwitch;

        /// <summary>
        /// Which init state a button click replays when CanDoReInit is true. OnLoaded sets
        /// InitError, then the floater methods set InitError for the error floater and InitMessage
        /// for the others.
        /// </summary>
        private ELastInitWindow LastInitWindow;

        /// <summary>
        /// The message box description being shown, replaced by Show and Update. A button click or
        /// Escape writes eResult into it, and a click also replaces aListTextData with the selected
        /// list entries before Result is raised.
        /// </summary>
        public VelleVan.Consts.SiSMessageBoxData Data;

        /// <summary>
        /// True when Show found a tab in any list entry. The builders and the readers of list
        /// entries both branch on it, so entries are either built as grids and read back through
        /// SiCTextAsTable.GetTextFromGrid, or stored and read as plain text.
        /// </summary>
        private bool _table;

        /// <summary>
        /// Bubbling routed event raised with this control as source once Data.eResult holds the
        /// chosen result, from a button click or from Escape.
        /// </summary>
        public static readonly RoutedEvent ResultEvent = EventManager.RegisterRoutedEvent(
            "Result", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (SiCMessageBoxControl));

        public event RoutedEventHandler Result
        {
            add { AddHandler(ResultEvent, value); }
            remove { RemoveHandler(ResultEvent, value); }
        }

        /// <summary>
        /// Raised by a SiCMessageBoxButton without a command when it is clicked; the button is the
        /// source.
        /// </summary>
        public static readonly RoutedEvent MessageBoxButtonClickEvent = EventManager.RegisterRoutedEvent(
            "MessageBoxButtonClick", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (SiCMessageBoxControl));

        /// <summary>
        /// Shown by ShowErrorFloater and ShowFatalFloater and collapsed by every other floater
        /// method; it starts collapsed.
        /// </summary>
        public static readonly DependencyProperty ErrorSpecificVisibilityProperty =
            DependencyProperty.Register("ErrorSpecificVisibility", typeof (Visibility), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Visibility des ErrorSpecific-StackPanels")]
        public Visibility ErrorSpecificVisibility
        {
            get { return (Visibility) GetValue(ErrorSpecificVisibilityProperty); }
            set { SetValue(ErrorSpecificVisibilityProperty, value); }
        }

        /// <summary>
        /// Short text shown by the template. Show and Update assign it with SetCurrentValue, and
        /// the table layout in Show splits this value, not the raw data text, into cells.
        /// </summary>
        public static readonly DependencyProperty TextConciseProperty =
            DependencyProperty.Register("TextConcise", typeof (string), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(String.Empty));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Angezeigter Kurztext")]
        public string TextConcise
        {
            get { return (string) GetValue(TextConciseProperty); }
            set { SetValue(TextConciseProperty, value); }
        }

        /// <summary>
        /// Expanded text. Update derives HasTextLong from this property, while Show derives it from
        /// data.sTextLong.
        /// </summary>
        public static readonly DependencyProperty TextLongProperty =
            DependencyProperty.Register("TextLong", typeof (string), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(String.Empty));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Zusatztext wenn ausgeklappt")]
        public string TextLong
        {
            get { return (string) GetValue(TextLongProperty); }
            set { SetValue(TextLongProperty, value); }
        }

        /// <summary>
        /// True whenever there is non-blank long text. It is recomputed by Show and Update rather
        /// than bound, so setting TextLong directly does not change it.
        /// </summary>
        public static readonly DependencyProperty HasTextLongProperty =
            DependencyProperty.Register("HasTextLong", typeof (bool), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(false));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("MyDescription")]
        public bool HasTextLong
        {
            get { return (bool) GetValue(HasTextLongProperty); }
            set { SetValue(HasTextLongProperty, value); }
        }

        /// <summary>
        /// Only Show sets this, and only to true, when the data asks for a table representation.
        /// </summary>
        public static readonly DependencyProperty IsTableProperty =
            DependencyProperty.Register("IsTable", typeof (bool), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(false));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Text als Tabelle darstellen")]
        public bool IsTable
        {
            get { return (bool) GetValue(IsTableProperty); }
            set { SetValue(IsTableProperty, value); }
        }

        /// <summary>
        /// Amount already processed. Its change callback keeps ProgressRest, ProgressTime and
        /// ProgressBarText in step.
        /// </summary>
        public static readonly DependencyProperty ProgressDoneProperty =
            DependencyProperty.Register("ProgressDone", typeof (double), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(0.0, SiCMessageBoxControl.OnProgressDoneChanged));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Fortschritt für den Fortschrittsbalken")]
        public Double ProgressDone
        {
            get { return (Double) GetValue(ProgressDoneProperty); }
            set { SetValue(ProgressDoneProperty, value); }
        }

        public static void OnProgressDoneChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var me = sender as SiCMessageBoxControl;
            if ((me != null) && (me.ProgressToDo >= me.ProgressDone))
            {
                me.ProgressRest = (me.ProgressToDo - me.ProgressDone);
                me.RecalculateProgressTime();
                me.RecalculateProgressText();
            }
        }

        /// <summary>
        /// Total amount to process; the percentage and the remaining time are both taken relative
        /// to it.
        /// </summary>
        public static readonly DependencyProperty ProgressToDoProperty =
            DependencyProperty.Register("ProgressToDo", typeof (double), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(0.0, SiCMessageBoxControl.OnProgressToDoChanged));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gesamtmenge für den Fortschrittsbalken")]
        public Double ProgressToDo
        {
            get { return (Double) GetValue(ProgressToDoProperty); }
            set { SetValue(ProgressToDoProperty, value); }
        }

        /// <summary>
        /// Uses the same guard and recomputation as OnProgressDoneChanged, so changing either end
        /// of the range updates ProgressRest, the time and the text.
        /// </summary>
        public static void OnProgressToDoChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var me = sender as SiCMessageBoxControl;
            if ((me != null) && (me.ProgressToDo >= me.ProgressDone))
            {
                me.ProgressRest = (me.ProgressToDo - me.ProgressDone);
                me.RecalculateProgressTime();
                me.RecalculateProgressText();
            }
        }

        public static readonly DependencyProperty ProgressRestProperty =
            DependencyProperty.Register("ProgressRest", typeof (double), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(0.0));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Restmenge für den Fortschrittsbalken, wird automatisch berechnet")]
        public Double ProgressRest
        {
            get { return (Double) GetValue(ProgressRestProperty); }
            private set { SetValue(ProgressRestProperty, value); }
        }

        /// <summary>
        /// Processing rate. RecalculateProgressTime divides the remaining amount by it and labels
        /// the result in seconds, so it is read as an amount per second. Zero or a negative rate
        /// shows a placeholder time instead.
        /// </summary>
        public static readonly DependencyProperty ProgressSpeedProperty =
            DependencyProperty.Register("ProgressSpeed", typeof (double), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(0.0, SiCMessageBoxControl.OnProgressSpeedChanged));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Geschwindigkeit für den Fortschrittsbalken")]
        public Double ProgressSpeed
        {
            get { return (Double) GetValue(ProgressSpeedProperty); }
            set { SetValue(ProgressSpeedProperty, value); }
        }

        public static void OnProgressSpeedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var me = sender as SiCMessageBoxControl;
            if ((me != null) && (me.ProgressToDo >= me.ProgressDone))
            {
                me.RecalculateProgressTime();
                me.RecalculateProgressText();
            }
        }

        /// <summary>
        /// Formatted remaining time produced by RecalculateProgressTime and passed as the last
        /// format argument of the progress text.
        /// </summary>
        public static readonly DependencyProperty ProgressTimeProperty =
            DependencyProperty.Register("ProgressTime", typeof (string), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(String.Empty));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Restzeit für den Fortschrittsbalken")]
        public String ProgressTime
        {
            get { return (String) GetValue(ProgressTimeProperty); }
            set { SetValue(ProgressTimeProperty, value); }
        }

        public void RecalculateProgressTime()
        {
            if (ProgressSpeed > 0)
            {
                var timeRemaining = (ProgressToDo - ProgressDone)/ProgressSpeed;

                if (timeRemaining > 60)
                {
                    // Takes the whole minutes, then rounds the leftover seconds up. For 179.4
                    // seconds, mins is 2 and secs is Ceiling(59.4) = 60; the next check carries
                    // this over to 3:00 min rather than printing 2:60.
                    var mins = (int) Math.Floor(timeRemaining/60);
                    var secs = (int) Math.Ceiling((timeRemaining - (mins*60)));
                    if (secs == 60)
                    {
                        mins++;
                        secs = 0;
                    }
                    ProgressTime = String.Format("{0}:{1:00} min", mins, secs);
                }
                else
                {
                    // Math.Ceiling returns a whole-valued double, which formats without decimals,
                    // so 42.3 seconds shows as 43 s.
                    ProgressTime = String.Format("{0} s", Math.Ceiling(timeRemaining));
                }
            }
            else
            {
                ProgressTime = "--:-- min";
            }
        }

        /// <summary>
        /// Chooses both the translation key IDS_MessageBox_ plus the enum name and which set of
        /// arguments RecalculateProgressText formats into it.
        /// </summary>
        public static readonly DependencyProperty ProgressBarTypeProperty =
            DependencyProperty.Register("ProgressBarType", typeof (EProgressBarType), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(EProgressBarType.Unknown, OnProgressBarTypeChanged));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Verwendung des Fortschrittsbalkens für die Textzuordnung")]
        public EProgressBarType ProgressBarType
        {
            get { return (EProgressBarType) GetValue(ProgressBarTypeProperty); }
            set { SetValue(ProgressBarTypeProperty, value); }
        }

        /// <summary>
        /// A new type only needs a new text, since neither the time nor the rest depends on it.
        /// </summary>
        private static void OnProgressBarTypeChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            var me = sender as SiCMessageBoxControl;
            if ((me != null) && (me.ProgressToDo >= me.ProgressDone))
            {
                me.RecalculateProgressText();
            }
        }

        public static readonly DependencyProperty ProgressBarTextProperty =
            DependencyProperty.Register("ProgressBarText", typeof (string), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(String.Empty));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Text über dem Fortschrittsbalken")]
        public string ProgressBarText
        {
            get { return (string) GetValue(ProgressBarTextProperty); }
            set { SetValue(ProgressBarTextProperty, value); }
        }


        private void RecalculateProgressText()
        {
            // The ServerError floater replaces the formatted progress with the fixed text under
            // IDS_MessageBox_ plus the type name plus _Error.
            if (TargetSwitch != "ServerError")
            {
                var textString = SiCLanguageManager.TranslateString(String.Format("IDS_MessageBox_{0}", ProgressBarType.ToString()));

                try
                {
                    switch (ProgressBarType)
                    {
                        case EProgressBarType.VtkWaiting:
                        case EProgressBarType.Unknown:
                        {
                            ProgressBarText = String.Format(textString,
                                ProgressToDo == 0 ? 0 : Math.Round(ProgressDone/ProgressToDo*100), ProgressTime);
                            break;
                        }
                        default:
                        {
                            // SiCByteToFilesizeConverter turns each amount into a string, called
                            // with no parameter and no culture.
                            var converter = new SiCByteToFilesizeConverter();
                            ProgressBarText = String.Format(textString,
                                converter.Convert(ProgressDone, typeof (string), null, null),
                                converter.Convert(ProgressToDo, typeof (string), null, null),
                                converter.Convert(ProgressSpeed, typeof (string), null, null), ProgressTime);
                            break;
                        }
                    }
                }
                catch
                {
                    // This fallback keeps a readable message when String.Format rejects the
                    // placeholders of the translation.
                    ProgressBarText = textString;
                }
            }
            else
            {
                ProgressBarText = SiCLanguageManager.TranslateString(String.Format("IDS_MessageBox_{0}_Error", ProgressBarType.ToString()));
            }
        }

        public static readonly DependencyProperty ProgressBarVisibilityProperty =
            DependencyProperty.Register("ProgressBarVisibility", typeof (Visibility), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Visibility der ProgressBar")]
        public Visibility ProgressBarVisibility
        {
            get { return (Visibility) GetValue(ProgressBarVisibilityProperty); }
            set { SetValue(ProgressBarVisibilityProperty, value); }
        }

        /// <summary>
        /// When this is true at the moment a button is clicked, the chosen result is stored in the
        /// user configuration under a key derived from caption, text and type.
        /// </summary>
        public static readonly DependencyProperty RememberAnswerIsCheckedProperty =
            DependencyProperty.Register("RememberAnswerIsChecked", typeof (bool), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(false));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Zustand der RememberAnswer-CheckBox")]
        public bool RememberAnswerIsChecked
        {
            get { return (bool) GetValue(RememberAnswerIsCheckedProperty); }
            set { SetValue(RememberAnswerIsCheckedProperty, value); }
        }

        /// <summary>
        /// Show sets this from the FlagsRememberAnswer flag, so the checkbox is hidden for other
        /// messages.
        /// </summary>
        public static readonly DependencyProperty RememberAnswerVisibilityProperty =
            DependencyProperty.Register("RememberAnswerVisibility", typeof (Visibility), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Visibility der RememberAnswer-CheckBox")]
        public Visibility RememberAnswerVisibility
        {
            get { return (Visibility) GetValue(RememberAnswerVisibilityProperty); }
            set { SetValue(RememberAnswerVisibilityProperty, value); }
        }

        /// <summary>
        /// Show makes this visible only for radio button lists and collapses it for list boxes and
        /// for messages without a list.
        /// </summary>
        public static readonly DependencyProperty ScrollViewerWithRadioButtonContainerVisibilityProperty =
            DependencyProperty.Register("ScrollViewerWithRadioButtonContainerVisibility", typeof (Visibility), typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Visibility des scrollViewerWithRadioButtonContainer")]
        public Visibility ScrollViewerWithRadioButtonContainerVisibility
        {
            get { return (Visibility) GetValue(ScrollViewerWithRadioButtonContainerVisibilityProperty); }
            set { SetValue(ScrollViewerWithRadioButtonContainerVisibilityProperty, value); }
        }

        /// <summary>
        /// Gates Escape in OnKeyUp. SetButtons resets it to true, then clears it for the Yes/No,
        /// Abort/Retry/Ignore, no-button and custom-button types, and a button click sets it back
        /// to true.
        /// </summary>
        public bool CanCloseESC = true;

        /// <summary>
        /// When true, a button click replays the InitMessage or InitError state recorded in
        /// LastInitWindow before the result is raised.
        /// </summary>
        public bool CanDoReInit = true;

        /// <summary>
        /// Result reported on Escape. SetButtons sets it per button type: OK for MB_OK, No for
        /// Yes/No, Abort for Abort/Retry/Ignore, and Cancel otherwise.
        /// </summary>
        public EMessageBoxResult ResultESC = EMessageBoxResult.eMessageBoxButton_Cancel;

        /// <summary>
        /// Holds the pointer passed to Show; it is IntPtr.Zero until Show is called.
        /// </summary>
        public IntPtr PtrData = IntPtr.Zero;

        /// <summary>
        /// Points the default style key at this type, so the control takes its template from the
        /// theme style for SiCMessageBoxControl, which must contain the parts listed above.
        /// </summary>
        static SiCMessageBoxControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (SiCMessageBoxControl),
                new FrameworkPropertyMetadata(typeof (SiCMessageBoxControl)));
        }

        /// <summary>
        /// Starts hidden and with Intermediate as its target state, so nothing shows before
        /// OnLoaded has picked the floater and state and made the control visible.
        /// </summary>
        public SiCMessageBoxControl()
        {
            TargetSwitch = "Intermediate";

            Visibility = Visibility.Hidden;

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            KeyUp += OnKeyUp;
        }

        /// <summary>
        /// Looks up each part by name after the base template is applied, then hooks up the buttons
        /// and storyboards.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _windowMainGrid = GetTemplateChild("PART_WindowMainGrid") as Grid;
            _windowMainText = GetTemplateChild("PART_WindowMainText") as SiCHyperlinkTextBlock;
            _listBoxListTextData = GetTemplateChild("PART_listBoxListTextData") as SiCListBox;
            _button1 = GetTemplateChild("PART_Button1") as SiCMessageBoxButton;
            _button2 = GetTemplateChild("PART_Button2") as SiCMessageBoxButton;
            _button3 = GetTemplateChild("PART_Button3") as SiCMessageBoxButton;
            _button4 = GetTemplateChild("PART_Button4") as SiCMessageBoxButton;
            _buttonBreak = GetTemplateChild("PART_ButtonBreak") as SiCMessageBoxButton;
            _scrollViewer = GetTemplateChild("PART_scrollViewer") as SiCScrollViewer;
            _errorCode = GetTemplateChild("PART_ErrorCode") as SiCTextBlock;
            _errorReportHint = GetTemplateChild("PART_ErrorReportHint") as SiCTextBlock;
            _windowHeadline = GetTemplateChild("PART_WindowHeadline") as SiCTextBlock;
            _windowMainTextLong = GetTemplateChild("PART_WindowMainTextLong") as SiCTextBlock;
            _radioButtonContainer = GetTemplateChild("PART_radioButtonContainer") as StackPanel;
            _initErrorStoryboard = GetTemplateChild("PART_InitErrorStoryboard") as Storyboard;
            _initMessageStoryboard = GetTemplateChild("PART_InitMessageStoryboard") as Storyboard;
            _txtException = GetTemplateChild("PART_txtException") as TextBox;

            // All five buttons share one handler; the Result value SetButtons stored on each
            // button tells them apart.
            _button1.Click += OnMessageBoxButton;
            _button2.Click += OnMessageBoxButton;
            _button3.Click += OnMessageBoxButton;
            _button4.Click += OnMessageBoxButton;
            _buttonBreak.Click += OnMessageBoxButton;

            // When either init storyboard finishes, the control moves on to the state held in
            // TargetSwitch.
            _initErrorStoryboard.Completed += InitCompleted;
            _initMessageStoryboard.Completed += InitCompleted;
        }

        /// <summary>
        /// Runs on the first load only, because OnUnloaded detaches it. It enters Intermediate
        /// without animation and sets InitError as the replay state. Outside the designer it then
        /// calls ShowDelayed, which reads Data to choose the icon floater and the focused button,
        /// so Data must already be assigned. Finally the control becomes visible and, in the
        /// TableVisionEL theme, locks the main window.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            VisualStateManager.GoToState(this, "Intermediate", false);
            LastInitWindow = ELastInitWindow.eLIW_InitError;

            ShowTestButtons(false);
            if (!SiCDebugHelper.IsInDesigner)
            {
                ShowDelayed();
            }
            Visibility = Visibility.Visible;

            try
            {
                // The window lock applies only when both the colour scheme and the control style
                // are TableVisionEL. The same test in OnUnloaded, SetButtons and
                // SetFocusOnDefaultButton decides how the lock and default buttons are handled.
                var bLockWindow = (SiCThemeSettings.CurrentColorScheme == EColorSchemes.TableVisionEL) &&
                                  (SiCThemeSettings.CurrentControlStyle == EControlStyle.TableVisionEL);

                if (bLockWindow)
                {
                    // Only a main window of type SiCCommonMainWindow is locked; any other window
                    // type is left alone.
                    var parent = Application.Current.MainWindow as SiCCommonMainWindow;
                    if (parent != null)
                    {
                        // While the box is loaded the lock is on with the CLOSE and MOVE flags;
                        // OnUnloaded replaces it with the MINIMIZE and CLOSE flags.
                        var tmpUiLock = new SiSLockInterfaceData()
                            {
                                eMode = ELockInterfaceMode.ON,
                                eFlags = ELockInterfaceFlags.CLOSE | ELockInterfaceFlags.MOVE
                            };

                        parent.UiLock = tmpUiLock;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while locking is logged as a warning and does not stop the box from
                // showing.
                SiCLogger.Warning("Exception occured showing nova messagebox: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Detaches every handler this control added, including Loaded and Unloaded themselves. An
        /// instance that is unloaded and loaded again therefore does not rerun OnLoaded or react to
        /// clicks, storyboards or keys.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _initErrorStoryboard.Completed -= InitCompleted;
            _initMessageStoryboard.Completed -= InitCompleted;

            _button1.Click -= OnMessageBoxButton;
            _button2.Click -= OnMessageBoxButton;
            _button3.Click -= OnMessageBoxButton;
            _button4.Click -= OnMessageBoxButton;
            _buttonBreak.Click -= OnMessageBoxButton;

            KeyUp -= OnKeyUp;

            Loaded -= OnLoaded;
            Unloaded -= OnUnloaded;

            // In the TableVisionEL theme the main window lock stays on but switches to the
            // MINIMIZE and CLOSE flags. Exceptions are logged as in OnLoaded.
            try
            {
                var bLockWindow = (SiCThemeSettings.CurrentColorScheme == EColorSchemes.TableVisionEL) &&
                                  (SiCThemeSettings.CurrentControlStyle == EControlStyle.TableVisionEL);

                if (bLockWindow)
                {
                    var parent = Application.Current.MainWindow as SiCCommonMainWindow;
                    if (parent != null)
                    {
                        var tmpUiLock = new SiSLockInterfaceData()
                            {
                                eMode = ELockInterfaceMode.ON,
                                eFlags = ELockInterfaceFlags.MINIMIZE | ELockInterfaceFlags.CLOSE
                            };

                        parent.UiLock = tmpUiLock;
                    }
                }
            }
            catch (Exception ex)
            {
                SiCLogger.Warning("Exception occured showing nova messagebox: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Refreshes a box that is already shown. Texts change only when the new value is non-null,
        /// is not the ignore marker and differs from what is displayed. Icon, buttons and progress
        /// text are rebuilt only when the type or the enabled state of a custom button changed, and
        /// the icon rebuild also re-enters the InitMessage state.
        /// </summary>
        public void Update(VelleVan.Consts.SiSMessageBoxData data)
        {
            // The previous data is kept only to detect changes in the type and in the button
            // enabled states.
            VelleVan.Consts.SiSMessageBoxData oldData = this.Data;
            this.Data = data;

            if ((data.sText != null) && (data.sText != VelleVan.Consts.SiSStringTemplates.GetIgnore()) &&
                (TextConcise != data.sText))
            {
                // Any trailing characters found in Environment.NewLine are stripped, so Done
                // followed by two CR LF pairs becomes Done.
                this._windowMainText.EvaluatedText = data.sText.TrimEnd(Environment.NewLine.ToCharArray());
                this.SetCurrentValue(SiCMessageBoxControl.TextConciseProperty,
                    data.sText.TrimEnd(Environment.NewLine.ToCharArray()));
            }
            if ((data.sTextLong != null) && (data.sTextLong != VelleVan.Consts.SiSStringTemplates.GetIgnore()) &&
                (TextLong != data.sTextLong))
            {
                this.SetCurrentValue(SiCMessageBoxControl.TextLongProperty,
                    data.sTextLong.TrimEnd(Environment.NewLine.ToCharArray()));
            }

            // The enabled states are nullable, so switching one from unset to false also counts as
            // a change.
            if ((data.eType != oldData.eType) || (data.tsIsEnabledCustBtnOne != oldData.tsIsEnabledCustBtnOne) ||
                (data.tsIsEnabledCustBtnTwo != oldData.tsIsEnabledCustBtnTwo) ||
                (data.tsIsEnabledCustBtnThree != oldData.tsIsEnabledCustBtnThree) ||
                (data.tsIsEnabledCustBtnFour != oldData.tsIsEnabledCustBtnFour))
            {
                // ShowIcon re-enters the InitMessage state through the matching floater.
                // SetButtons then rewrites the labels, results and Escape behaviour for the new
                // type.
                ShowIcon();
                SetButtons(data);
                RecalculateProgressText();
            }


            // Reads the TextLong property rather than the data, so an ignored sTextLong keeps the
            // earlier long text and its flag.
            if (string.IsNullOrWhiteSpace(TextLong))
            {
                HasTextLong = false;
            }
            else
            {
                HasTextLong = true;
            }

            // An ignored or unchanged error code leaves the field as it is. A blank code collapses
            // the field, and any other code shows it.
            if ((data.sErrorCode != null) && (data.sErrorCode != VelleVan.Consts.SiSStringTemplates.GetIgnore()) &&
                (data.sErrorCode != this._errorCode.Text))
            {
                this._errorCode.Text = data.sErrorCode;
                if (string.IsNullOrWhiteSpace(data.sErrorCode))
                {
                    this._errorCode.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this._errorCode.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Fills the whole box from data and stores ptrData in PtrData. It writes straight into the
        /// template parts, so the template must be applied first, and it leaves the visual state
        /// and focus to OnLoaded and ShowDelayed. Steps run in this order: list or radio choices,
        /// headline, text and translation, rendering switch, long text flag, optional table layout,
        /// exception text, error code, flags, then buttons.
        /// </summary>
        public void Show(VelleVan.Consts.SiSMessageBoxData data, IntPtr ptrData, bool isException = false)
        {
            this.Data = data;
            this.PtrData = ptrData;

            if ((data.eListControlType == VelleVan.Consts.SiEListControlType.eListControlType_RadioButtonList) ||
                (data.eListControlType == VelleVan.Consts.SiEListControlType.eListControlType_ListBox))
            {
                // The list is built from this.Data, which was assigned just above, and a tab in
                // any one entry makes every entry a table.
                var listTextDataList = SetListTextDataFromCore();
                _table = TableOrText(listTextDataList);

                // The list box and the radio container exclude each other: one is shown and the
                // other collapsed.
                if (data.eListControlType == VelleVan.Consts.SiEListControlType.eListControlType_ListBox)
                {
                    this._listBoxListTextData.Visibility = Visibility.Visible;
                    this.ScrollViewerWithRadioButtonContainerVisibility = Visibility.Collapsed;
                    SetItemSource(listTextDataList);
                }
                else
                {
                    this._listBoxListTextData.Visibility = Visibility.Collapsed;
                    this.ScrollViewerWithRadioButtonContainerVisibility = Visibility.Visible;
                    CreateRadioButtonsDynamicallyAccordingToDataFromCore(listTextDataList);
                }
            }
            else
            {
                this._listBoxListTextData.Visibility = Visibility.Collapsed;
                this.ScrollViewerWithRadioButtonContainerVisibility = Visibility.Collapsed;
            }

            // Window headline
            if (string.IsNullOrWhiteSpace(data.sCaption))
            {
                // A blank caption falls back to the title of the main window.
                this._windowHeadline.Text = Application.Current.MainWindow.Title;
            }
            else
            {
                this._windowHeadline.Text = data.sCaption;
            }

            // MainText
            this._windowMainText.EvaluatedText = data.sText.TrimEnd(Environment.NewLine.ToCharArray());
            // With an optional id, the translation IDS_MessageBox_ plus the id is a format string,
            // and the parts of sText, split on each character of the group id separator, fill its
            // placeholders. If sText splits into a and b, the translation File {0} in {1} yields
            // File a in b. An empty translation leaves TextConcise and TextLong as they were.
            if ((data.sOptionalId != null) &&
                (!VelleVan.Consts.SiSStringTemplates.IsIgnore(data.sOptionalId)))
            {
                string translatedText = SiCLanguageManager.TranslateString(string.Format("IDS_MessageBox_{0}", data.sOptionalId));
                if (!string.IsNullOrEmpty(translatedText))
                {
                    if (!String.IsNullOrWhiteSpace(data.sText))
                    {
                        var splittedText = data.sText.Split(VelleVan.Consts.SiSStringTemplates.GetGroupIdSeparator().ToCharArray());
                        // The string array is passed as the params array, so each part becomes its
                        // own argument. A translation with more placeholders than parts throws
                        // FormatException.
                        var newText = String.Format(translatedText, splittedText);
                        this.SetCurrentValue(SiCMessageBoxControl.TextConciseProperty, newText);
                    }

                    if (!string.IsNullOrWhiteSpace(data.sTextLong))
                    {
                        // The long text is translated only when sTextLong is not blank and a
                        // separate entry IDS_MessageBox_ plus the id plus _Long exists; the parts
                        // of sTextLong serve as its arguments.
                        string translatedTextLong =
                            SiCLanguageManager.TranslateString(String.Format("IDS_MessageBox_{0}_Long",
                                data.sOptionalId));
                        if (!string.IsNullOrEmpty(translatedTextLong))
                        {
                            var splittedText = data.sTextLong.Split(VelleVan.Consts.SiSStringTemplates.GetGroupIdSeparator().ToCharArray());
                            var newText = String.Format(translatedTextLong, splittedText);
                            this.SetCurrentValue(SiCMessageBoxControl.TextLongProperty, newText);
                        }
                    }
                } 
            }
            else
            {
                // Without an optional id, the data texts are copied into TextConcise and TextLong.
                if (data.sText != null)
                {
                    this.SetCurrentValue(SiCMessageBoxControl.TextConciseProperty, data.sText.TrimEnd(Environment.NewLine.ToCharArray()));
                }
                if (data.sTextLong != null)
                {
                    this.SetCurrentValue(SiCMessageBoxControl.TextConciseProperty, data.sText.TrimEnd(' '));
                    this.SetCurrentValue(SiCMessageBoxControl.TextLongProperty, data.sTextLong.TrimEnd(Environment.NewLine.ToCharArray()));
                }
            }

            // Application.Current may be null, hence the null-conditional. The main scene stops
            // rendering when the data asks to suppress it, except for the exit-application
            // message.
            var parent = Application.Current?.MainWindow as SiCCommonMainWindow;
            if ((parent != null) && !parent.IsMainSceneInstanceNull && !data.bIsExitApplicationMessage)
            {
                parent.MainSceneInstance.RenderingEnabled = !data.bSuppressRendering;
            }

            // Unlike Update, Show derives the flag from the data, not from the TextLong property.
            if (String.IsNullOrWhiteSpace(data.sTextLong))
            {
                HasTextLong = false;
            }
            else
            {
                HasTextLong = true;
            }

            // Table mode replaces the grid's children with one SiCTextBlock per cell, splitting
            // TextConcise into rows at each newline and each row into columns at each tab. For the
            // text A, tab, B, newline, C this places A at (0,0), B at (0,1) and C at (1,0). The
            // grid gets two rows and two columns, because the column count follows the widest row.
            if (data.bIsTableRepresentation)
            {
                IsTable = true;
                _windowMainText.Visibility = Visibility.Collapsed;
                _windowMainTextLong.Visibility = Visibility.Collapsed;

                // Only the children are removed; the cells are then regenerated from TextConcise.
                _windowMainGrid.Children.Clear();

                string[] rows = TextConcise.Split(new char[] {'\n'});
                int row = 0;
                int col = 0;
                int maxCol = 0;
                foreach (string r in rows)
                {
                    string[] cols = r.Split(new char[] {'\t'});
                    foreach (string c in cols)
                    {
                        var tb = new SiCTextBlock() {Text = c};
                        Grid.SetRow(tb, row);
                        // col++ places this cell and moves on to the next column, and maxCol then
                        // tracks the cell count of the widest row.
                        Grid.SetColumn(tb, col++);
                        _windowMainGrid.Children.Add(tb);
                        if (col > maxCol)
                            maxCol = col;
                    }
                    col = 0;
                    row++;
                }

                // Adds one equal-share row per text line and one equal-share column per cell of
                // the widest row.
                for (int i = 0; i < row; i++)
                {
                    var rowDef = new RowDefinition()
                        {
                            Height = new GridLength(1, GridUnitType.Star)
                        };
                    _windowMainGrid.RowDefinitions.Add(rowDef);
                }

                for (int i = 0; i < maxCol; i++)
                {
                    var colDef = new ColumnDefinition()
                        { 
                            Width = new GridLength(1, GridUnitType.Star)
                        };
                    _windowMainGrid.ColumnDefinitions.Add(colDef);
                }
            }

            // Exception messages appear in a TextBox, where the text can be selected, instead of
            // the hyperlink text block, using the text already evaluated above.
            if (isException)
            {
                _txtException.Text = _windowMainText.EvaluatedText;
                _txtException.Visibility = Visibility.Visible;
                _windowMainText.Visibility = Visibility.Collapsed;
            }

            // The error code is always written here. A blank code collapses the field; otherwise
            // its visibility is left as it was.
            this._errorCode.Text = data.sErrorCode;
            if (string.IsNullOrWhiteSpace(data.sErrorCode))
            {
                this._errorCode.Visibility = Visibility.Collapsed;
            }

            // Every label and default flag is cleared first, so any button the chosen type does
            // not fill keeps empty content, which ShowButtons turns into a collapsed button.
            this._button1.Content = "";
            this._button2.Content = "";
            this._button3.Content = "";
            this._button4.Content = "";
            this._button1.IsDefault = false;
            this._button2.IsDefault = false;
            this._button3.IsDefault = false;
            this._button4.IsDefault = false;

            // The error report hint is collapsed unless the ERROR_REPORT_HINT flag is set;
            // otherwise its visibility stays as the template has it.
            if ((this.Data.eFlags & VelleVan.Consts.EMessageBoxFlags.ERROR_REPORT_HINT) !=
                VelleVan.Consts.EMessageBoxFlags.ERROR_REPORT_HINT)
            {
                this._errorReportHint.Visibility = Visibility.Collapsed;
            }

            if ((this.Data.eFlags & VelleVan.Consts.EMessageBoxFlags.FlagsRememberAnswer) ==
                VelleVan.Consts.EMessageBoxFlags.FlagsRememberAnswer)
            {
                RememberAnswerVisibility = Visibility.Visible;
            }
            else
            {
                RememberAnswerVisibility = Visibility.Collapsed;
            }

            // Buttons are set last, once Data and the cleared labels are in place.
            SetButtons(data);
        }

        #region private methods
        
        /// <summary>
        /// Labels the buttons, assigns each one the result it reports and sets the Escape behaviour
        /// for the button set in data.eType, then updates visibility. Types outside the cases below
        /// leave the labels unchanged. The NO_BUTTONS flag is read from this.Data, which Show and
        /// Update assign before calling; it returns early with all four buttons collapsed, leaving
        /// ResultESC and CanCloseESC untouched.
        /// </summary>
        private void SetButtons(VelleVan.Consts.SiSMessageBoxData data)
        {
            if ((Data.eFlags & VelleVan.Consts.EMessageBoxFlags.NO_BUTTONS) == VelleVan.Consts.EMessageBoxFlags.NO_BUTTONS)
            {
                this._button1.Content = "";
                this._button2.Content = "";
                this._button3.Content = "";
                this._button4.Content = "";
                ShowButtons();
                return;
            }

            // Only the bits under MB_TYPEMASK select the button set; ShowIcon reads the icon bits
            // separately under MB_ICONMASK.
            var messageBoxButtons = data.eType & EMessageBoxType.MB_TYPEMASK;

            // Defaults before the switch are Escape allowed and reported as Cancel; the cases
            // below override them where needed.
            this.ResultESC = EMessageBoxResult.eMessageBoxButton_Cancel;
            this.CanCloseESC = true;

            // In the TableVisionEL theme the first button becomes the default here, since
            // SetFocusOnDefaultButton does nothing in that theme. The single-button OK and
            // custom-one cases clear the default again.
            var bLockWindow = (SiCThemeSettings.CurrentColorScheme == EColorSchemes.TableVisionEL) &&
                              (SiCThemeSettings.CurrentControlStyle == EControlStyle.TableVisionEL);
            if (bLockWindow)
            {
                _button1.IsDefault = true;
                _button2.IsDefault = false;
                _button3.IsDefault = false;
                _button4.IsDefault = false;
            }

            switch (messageBoxButtons)
            {
                case VelleVan.Consts.EMessageBoxType.MB_OK:
                    {
                        this._button1.Content = SiCLanguageManager.TranslateString("IDS_Button_OK");
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_OK;
                        this._button2.Content = "";
                        this._button3.Content = "";
                        this._button4.Content = "";

                        if (bLockWindow)
                        {
                            _button1.IsDefault = false;
                        }

                        // A lone OK button also answers Escape, so Escape reports OK.
                        ResultESC = EMessageBoxResult.eMessageBoxButton_OK;
                        break;
                    }
                case VelleVan.Consts.EMessageBoxType.MB_OKCANCEL:
                    {
                        this._button1.Content = SiCLanguageManager.TranslateString("IDS_Button_OK");
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_OK;
                        this._button2.Content = SiCLanguageManager.TranslateString("IDS_Button_Cancel");
                        this._button2.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Cancel;
                        this._button3.Content = "";
                        this._button4.Content = "";
                        break;
                    }
                case VelleVan.Consts.EMessageBoxType.MB_ABORTRETRYIGNORE:
                    {
                        this._button1.Content = SiCLanguageManager.TranslateString("IDS_Button_Abort");
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Abort;
                        this._button2.Content = SiCLanguageManager.TranslateString("IDS_Button_Retry");
                        this._button2.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Retry;
                        this._button3.Content = SiCLanguageManager.TranslateString("IDS_Button_Ignore");
                        this._button3.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Ignore;
                        this._button4.Content = "";
                        // Escape is disabled for this set, but ResultESC is still Abort, and
                        // Escape reports it once a button click has set CanCloseESC back to true.
                        ResultESC = EMessageBoxResult.eMessageBoxButton_Abort;
                        CanCloseESC = false;
                        break;
                    }
                case VelleVan.Consts.EMessageBoxType.MB_YESNO:
                    {
                        this._button1.Content = SiCLanguageManager.TranslateString("IDS_Button_Yes");
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Yes;
                        this._button2.Content = SiCLanguageManager.TranslateString("IDS_Button_No");
                        this._button2.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_No;
                        this._button3.Content = "";
                        this._button4.Content = "";
                        // Follows the same pattern as Abort/Retry/Ignore: Escape is off until a
                        // click, then reports No.
                        ResultESC = EMessageBoxResult.eMessageBoxButton_No;
                        CanCloseESC = false;
                        break;
                    }
                case VelleVan.Consts.EMessageBoxType.MB_YESNOCANCEL:
                    {
                        this._button1.Content = SiCLanguageManager.TranslateString("IDS_Button_Yes");
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Yes;
                        this._button2.Content = SiCLanguageManager.TranslateString("IDS_Button_No");
                        this._button2.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_No;
                        this._button3.Content = SiCLanguageManager.TranslateString("IDS_Button_Cancel");
                        this._button3.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Cancel;
                        this._button4.Content = "";
                        break;
                    }
                case VelleVan.Consts.EMessageBoxType.MB_RETRYCANCEL:
                    {
                        this._button1.Content = SiCLanguageManager.TranslateString("IDS_Button_Retry");
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Retry;
                        this._button2.Content = SiCLanguageManager.TranslateString("IDS_Button_Cancel");
                        this._button2.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Cancel;
                        this._button3.Content = "";
                        this._button4.Content = "";
                        break;
                    }
                case VelleVan.Consts.EMessageBoxType.MB_CANCELRETRYCONTINUE:
                    {
                        this._button1.Content = SiCLanguageManager.TranslateString("IDS_Button_Cancel");
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Cancel;
                        this._button2.Content = SiCLanguageManager.TranslateString("IDS_Button_Retry");
                        this._button2.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Retry;
                        this._button3.Content = SiCLanguageManager.TranslateString("IDS_Button_Continue");
                        this._button3.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_Continue;
                        this._button4.Content = "";
                        break;
                    }
                case VelleVan.Consts.EMessageBoxType.MB_NO_BUTTONS:
                    {
                        this._button1.Content = "";
                        this._button2.Content = "";
                        this._button3.Content = "";
                        this._button4.Content = "";
                        CanCloseESC = false;
                        break;
                    }
                // Custom labels come from the data. IsEnabled is set only when the nullable state
                // has a value, so an unset state keeps the button's current enabled state. In the
                // TableVisionEL theme the lone button is not made the default.
                case VelleVan.Consts.EMessageBoxType.MB_CUSTBTN_ONE:
                    {
                        this._button1.Content = data.sLabelCustBtnOne;
                        if (data.tsIsEnabledCustBtnOne.HasValue)
                        {
                            this._button1.IsEnabled = data.tsIsEnabledCustBtnOne.Value;
                        }
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_CustBtnOne;
                        this._button2.Content = "";
                        this._button3.Content = "";
                        this._button4.Content = "";
                        if (bLockWindow)
                        {
                            _button1.IsDefault = false;
                        }
                        CanCloseESC = false;
                        break;
                    }
                // Escape is disabled for every custom-button set, and each button used follows the
                // same pattern of label, optional enabled state and result.
                case VelleVan.Consts.EMessageBoxType.MB_CUSTBTN_ONETWO:
                    {
                        this._button1.Content = data.sLabelCustBtnOne;
                        if (data.tsIsEnabledCustBtnOne.HasValue)
                        {
                            this._button1.IsEnabled = data.tsIsEnabledCustBtnOne.Value;
                        }
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_CustBtnOne;
                        this._button2.Content = data.sLabelCustBtnTwo;
                        if (data.tsIsEnabledCustBtnTwo.HasValue)
                        {
                            this._button2.IsEnabled = data.tsIsEnabledCustBtnTwo.Value;
                        }
                        this._button2.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_CustBtnTwo;
                        this._button3.Content = "";
                        this._button4.Content = "";
                        CanCloseESC = false;
                        break;
                    }
                case VelleVan.Consts.EMessageBoxType.MB_CUSTBTN_ONETWOTHREE:
                    {
                        this._button1.Content = data.sLabelCustBtnOne;
                        if (data.tsIsEnabledCustBtnOne.HasValue)
                        {
                            this._button1.IsEnabled = data.tsIsEnabledCustBtnOne.Value;
                        }
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_CustBtnOne;
                        this._button2.Content = data.sLabelCustBtnTwo;
                        if (data.tsIsEnabledCustBtnTwo.HasValue)
                        {
                            this._button2.IsEnabled = data.tsIsEnabledCustBtnTwo.Value;
                        }
                        this._button2.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_CustBtnTwo;
                        this._button3.Content = data.sLabelCustBtnThree;
                        if (data.tsIsEnabledCustBtnThree.HasValue)
                        {
                            this._button3.IsEnabled = data.tsIsEnabledCustBtnThree.Value;
                        }
                        this._button3.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_CustBtnThree;
                        this._button4.Content = "";
                        CanCloseESC = false;
                        break;
                    }

                case VelleVan.Consts.EMessageBoxType.MB_CUSTBTN_ONETWOTHREEFOUR:
                    {
                        this._button1.Content = data.sLabelCustBtnOne;
                        if (data.tsIsEnabledCustBtnOne.HasValue)
                        {
                            this._button1.IsEnabled = data.tsIsEnabledCustBtnOne.Value;
                        }
                        this._button1.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_CustBtnOne;
                        this._button2.Content = data.sLabelCustBtnTwo;
                        if (data.tsIsEnabledCustBtnTwo.HasValue)
                        {
                            this._button2.IsEnabled = data.tsIsEnabledCustBtnTwo.Value;
                        }
                        this._button2.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_CustBtnTwo;
                        this._button3.Content = data.sLabelCustBtnThree;
                        if (data.tsIsEnabledCustBtnThree.HasValue)
                        {
                            this._button3.IsEnabled = data.tsIsEnabledCustBtnThree.Value;
                        }
                        this._button3.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_CustBtnThree;
                        this._button4.Content = data.sLabelCustBtnFour;
                        if (data.tsIsEnabledCustBtnFour.HasValue)
                        {
                            this._button4.IsEnabled = data.tsIsEnabledCustBtnFour.Value;
                        }
                        this._button4.Result = VelleVan.Consts.EMessageBoxResult.eMessageBoxButton_CustBtnFour;
                        CanCloseESC = false;
                        break;
                    }
            }
            // Visibility follows the labels just written.
            ShowButtons();
        }

        
        /// <summary>
        /// Makes the given button the default and gives it both logical and keyboard focus. In the
        /// TableVisionEL theme it does nothing, which leaves the defaults chosen by SetButtons.
        /// </summary>
        private void SetFocusOnDefaultButton(Button btnControl)
        {
            var bLockWindow = (SiCThemeSettings.CurrentColorScheme == EColorSchemes.TableVisionEL) &&
                              (SiCThemeSettings.CurrentControlStyle == EControlStyle.TableVisionEL);
            if (!bLockWindow)
            {
                btnControl.IsDefault = true;
                btnControl.Focus();
                Keyboard.Focus(btnControl);
            }
        }

        /// <summary>
        /// Appends one list box item per entry, holding either plain text or an SiCTextAsTable
        /// grid. Tag keeps the entry id so SetDataToCoreFromListBox can report it back. Only an
        /// IsSelected of true preselects an item; null and false both leave it unselected.
        /// </summary>
        private void SetItemSource(List<ListTextData> listTextDatas)
        {
            foreach (var data in listTextDatas)
            {
                Helpers.SiCTextAsTable tableControl;
                var listBoxItem = new SiCListBoxItem();
                if (_table)
                {
                    tableControl = new Helpers.SiCTextAsTable(data.Display);
                    listBoxItem.Content = tableControl.ContentGrid;
                }
                else
                {
                    listBoxItem.Content = data.Display;
                }

                var isSelected = data.IsSelected;
                if (isSelected != null && isSelected == true)
                {
                    listBoxItem.IsSelected = true;
                }
                listBoxItem.Tag = data.Id;
                this._listBoxListTextData.Items.Add(listBoxItem);
            }
        }

        /// <summary>
        /// Adds one radio button per entry to the container, making the same text-or-grid choice as
        /// the list box. IsChecked takes the entry's selection directly, and Tag keeps the id for
        /// SetDataToCoreFromRadioButtons.
        /// </summary>
        private void CreateRadioButtonsDynamicallyAccordingToDataFromCore(List<ListTextData> listTextDatas)
        {
            foreach (var data in listTextDatas)
            {
                var radioButton = new SiCRadioButton();
                if (_table)
                {
                    var tableControl = new Helpers.SiCTextAsTable(data.Display);
                    radioButton.ContentObject = tableControl.ContentGrid;
                    radioButton.IsContentObject = true;
                }
                else
                {
                    radioButton.ContentText = data.Display;
                    radioButton.IsContentTextOutside = true;
                }

                radioButton.Tag = data.Id;
                radioButton.IsContentQuadratic = true;
                radioButton.HorizontalAlignment = HorizontalAlignment.Left;
                radioButton.StylePattern = SiEStylePatternRadioButton.RoundCheck;
                radioButton.IsChecked = data.IsSelected;
                radioButton.Margin = new Thickness(5);
                _radioButtonContainer.Children.Add(radioButton);
            }
        }

        /// <summary>
        /// Returns true as soon as one entry's display text contains a tab; an empty list gives
        /// false.
        /// </summary>
        private bool TableOrText(List<ListTextData> listTextDatas)
        {
            foreach (var data in listTextDatas)
            {
                if (data.Display.Contains("\t"))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Copies Data.aListTextData into the display model, mapping sTextData, isSelected and
        /// uiListId to Display, IsSelected and Id.
        /// </summary>
        private List<ListTextData> SetListTextDataFromCore()
        {
            var listTextDatasFromCore = new List<ListTextData>();
            foreach (SiSListTextData listTextData in this.Data.aListTextData)
            {
                listTextDatasFromCore.Add(new ListTextData
                    {
                        Display = listTextData.sTextData,
                        IsSelected = listTextData.isSelected,
                        Id = listTextData.uiListId
                    });
            }
            return listTextDatasFromCore;
        }

        /// <summary>
        /// Maps the icon bits of Data.eType to a floater, for example warning and exclamation to
        /// Warning and error, stop and hand to Error. Any value not listed, including no icon bits
        /// at all, falls through to Info.
        /// </summary>
        private void ShowIcon()
        {
            EMessageBoxType iconType = Data.eType & EMessageBoxType.MB_ICONMASK;
            if (iconType == EMessageBoxType.MB_ICONWARNING || iconType == EMessageBoxType.MB_ICONEXCLAMATION)
            {
                ShowWarningFloater();
            }
            else if (iconType == EMessageBoxType.MB_ICONERROR || iconType == EMessageBoxType.MB_ICONSTOP ||
                     iconType == EMessageBoxType.MB_ICONHAND)
            {
                ShowErrorFloater();
            }
            else if (iconType == EMessageBoxType.MB_ICONQUESTION)
            {
                ShowConfirmationFloater();
            }
            else if (iconType == EMessageBoxType.MB_ICONOK)
            {
                ShowOkFloater();
            }
            else if (iconType == EMessageBoxType.MB_DELETEITEM)
            {
                ShowDeleteItemFloater();
            }
            else if (iconType == EMessageBoxType.MB_SERVERWORK)
            {
                ShowServerWorkFloater();
            }
            else if (iconType == EMessageBoxType.MB_SERVERWARNING)
            {
                ShowServerWarningFloater();
            }
            else if (iconType == EMessageBoxType.MB_SERVERERROR)
            {
                ShowServerErrorFloater();
            }
            else if (iconType == EMessageBoxType.MB_DATASYNC)
            {
                ShowServerSyncFloater();
            }
            else if (iconType == EMessageBoxType.MB_ICONHINT)
            {
                ShowHintFloater();
            }
            else
            {
                ShowInfoFloater();
            }
        }

        /// <summary>
        /// Focuses the control, shows the icon floater and then focuses the default button. The
        /// default-button bits are compared as whole masks from button 4 down, so the first full
        /// match wins and no match means button 1.
        /// </summary>
        private void ShowDelayed()
        {
            Focus();
            ShowIcon();

            if ((Data.eType & EMessageBoxType.MB_DEFAULT_BUTTON4) == EMessageBoxType.MB_DEFAULT_BUTTON4)
            {
                SetFocusOnDefaultButton(_button4);
            }
            else if ((Data.eType & EMessageBoxType.MB_DEFAULT_BUTTON3) == EMessageBoxType.MB_DEFAULT_BUTTON3)
            {
                SetFocusOnDefaultButton(_button3);
            }
            else if ((Data.eType & EMessageBoxType.MB_DEFAULT_BUTTON2) == EMessageBoxType.MB_DEFAULT_BUTTON2)
            {
                SetFocusOnDefaultButton(_button2);
            }
            else
            {
                SetFocusOnDefaultButton(_button1);
            }
        }
        #endregion private methods

        #region show messageboxes

        /// <summary>
        /// A button is collapsed when its label text is empty, so writing an empty Content is how
        /// SetButtons hides a button. Content must not be null here, since ToString is called on
        /// it.
        /// </summary>
        private void ShowButtons()
        {
            this._button1.Visibility = this._button1.Content.ToString().Length == 0
                ? Visibility.Collapsed
                : Visibility.Visible;
            this._button2.Visibility = this._button2.Content.ToString().Length == 0
                ? Visibility.Collapsed
                : Visibility.Visible;
            this._button3.Visibility = this._button3.Content.ToString().Length == 0
                ? Visibility.Collapsed
                : Visibility.Visible;
            this._button4.Visibility = this._button4.Content.ToString().Length == 0
                ? Visibility.Collapsed
                : Visibility.Visible;
        }

        /// <summary>
        /// Records in TargetSwitch the state to reach after the init animation, records in
        /// LastInitWindow the init state to replay on a click, and decides whether the error panel
        /// shows, then calls ShowFloater. Error uses InitError.
        /// </summary>
        private void ShowErrorFloater()
        {
            this.TargetSwitch = "Error";
            this.LastInitWindow = ELastInitWindow.eLIW_InitError;
            this.ErrorSpecificVisibility = Visibility.Visible;
            ShowFloater();
        }

        private void ShowFatalFloater()
        {
            this.TargetSwitch = "Fatal";
            this.LastInitWindow = ELastInitWindow.eLIW_InitError;
            this.ErrorSpecificVisibility = Visibility.Visible;
            ShowFloater();
        }

        /// <summary>
        /// Confirmation, Warning, Info, OK, DeleteItem and the server floaters differ only in the
        /// TargetSwitch name; each replays InitMessage and hides the error panel.
        /// </summary>
        private void ShowConfirmationFloater()
        {
            this.TargetSwitch = "Confirmation";
            this.LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            this.ErrorSpecificVisibility = Visibility.Collapsed;
            ShowFloater();
        }

        private void ShowWarningFloater()
        {
            this.TargetSwitch = "Warning";
            this.LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            this.ErrorSpecificVisibility = Visibility.Collapsed;
            ShowFloater();
        }

        private void ShowInfoFloater()
        {
            this.TargetSwitch = "Info";
            this.LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            this.ErrorSpecificVisibility = Visibility.Collapsed;
            ShowFloater();
        }

        private void ShowOkFloater()
        {
            this.TargetSwitch = "OK";
            this.LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            this.ErrorSpecificVisibility = Visibility.Collapsed;
            ShowFloater();
        }

        private void ShowDeleteItemFloater()
        {
            this.TargetSwitch = "DeleteItem";
            this.LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            this.ErrorSpecificVisibility = Visibility.Collapsed;
            ShowFloater();
        }

        private void ShowServerWorkFloater()
        {
            this.TargetSwitch = "ServerWork";
            this.LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            this.ErrorSpecificVisibility = Visibility.Collapsed;
            ShowFloater();
        }

        private void ShowServerWarningFloater()
        {
            this.TargetSwitch = "ServerWarning";
            this.LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            this.ErrorSpecificVisibility = Visibility.Collapsed;
            ShowFloater();
        }

        private void ShowServerErrorFloater()
        {
            // ServerError also changes the output of RecalculateProgressText to the _Error text
            // the next time it runs.
            this.TargetSwitch = "ServerError";
            this.LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            this.ErrorSpecificVisibility = Visibility.Collapsed;
            ShowFloater();
        }

        private void ShowServerSyncFloater()
        {
            this.TargetSwitch = "ServerSync";
            this.LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            this.ErrorSpecificVisibility = Visibility.Collapsed;
            ShowFloater();
        }

        private void ShowHintFloater()
        {
            this.TargetSwitch = "Hint";
            this.LastInitWindow = ELastInitWindow.eLIW_InitMessage;
            this.ErrorSpecificVisibility = Visibility.Collapsed;
            ShowFloater();
        }

        /// <summary>
        /// Refreshes button visibility, makes the control visible, then enters InitMessage without
        /// a transition before animating to TempBGOn. Error floaters take the same InitMessage
        /// jump; they differ only in TargetSwitch and LastInitWindow.
        /// </summary>
        private void ShowFloater()
        {
            ShowButtons();
            if (this.Visibility != Visibility.Visible)
            {
                this.Visibility = Visibility.Visible;
            }
            VisualStateManager.GoToState(this, "InitMessage", false);
            VisualStateManager.GoToState(this, "TempBGOn", true);
        }

        #endregion

        #region event handling
        /// <summary>
        /// Handles all five buttons. It resets TargetSwitch to Intermediate, so that an init
        /// storyboard completing after the replay below ends in Intermediate, and replays the
        /// recorded init state when CanDoReInit is set. Only a sender whose type is exactly
        /// SiCMessageBoxButton, not a subclass, produces a result.
        /// </summary>
        private void OnMessageBoxButton(object sender, RoutedEventArgs e)
        {
            this.TargetSwitch = "Intermediate";

            if (this.CanDoReInit)
            {
                switch (LastInitWindow)
                {
                    case ELastInitWindow.eLIW_InitMessage:
                    {
                        VisualStateManager.GoToState(this, "InitMessage", true);
                        break;
                    }

                    case ELastInitWindow.eLIW_InitError:
                    {
                        VisualStateManager.GoToState(this, "InitError", true);
                        break;
                    }
                }
            }

            if (sender.GetType() == typeof (SiCMessageBoxButton))
            {
                // Selections are copied into Data before eResult is set and Result is raised, so
                // handlers see the final list. The list box is read first, then the radio buttons.
                SetDataToCoreFromListBox();
                SetDataToCoreFromRadioButtons();
                var button = (SiCMessageBoxButton)sender;

                Data.eResult = button.Result;
                // A click re-enables Escape, which from then on reports ResultESC.
                this.CanCloseESC = true;

                if (RememberAnswerIsChecked)
                {
                    // The remembered answer is stored as the integer value of the result, under
                    // the hash key from GenerateRememberKey.
                    SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, 
                        SiCConfigurationManager.SiEConfigSection.RememberedAnswers, GenerateRememberKey(Data), (int) Data.eResult);
                }

                RaiseEvent(new RoutedEventArgs(ResultEvent, this));
            }
        }

        /// <summary>
        /// Replaces Data.aListTextData with only the checked radio buttons. Each entry carries its
        /// text, read from the grid in table mode, and its id from Tag. With no radio buttons the
        /// list is left untouched, and every child of the container is cast to SiCRadioButton.
        /// </summary>
        private void SetDataToCoreFromRadioButtons()
        {
            if (_radioButtonContainer.Children.Count > 0)
            {
                var listTextDatas = _radioButtonContainer.Children;
                if (Data.aListTextData != null)
                {
                    Data.aListTextData.Clear();
                }
                foreach (SiCRadioButton radioButton in listTextDatas)
                {
                    if (radioButton.IsChecked == true)
                    {
                        var listTextDataFromGUI = new SiSListTextData();
                        listTextDataFromGUI.isSelected = radioButton.IsChecked;
                        string selectedText;
                        if (_table)
                        {
                            selectedText = Helpers.SiCTextAsTable.GetTextFromGrid(radioButton.ContentObject as Grid);
                        }
                        else
                        {
                            selectedText = radioButton.ContentText;
                        }
                        listTextDataFromGUI.sTextData = selectedText;
                        listTextDataFromGUI.uiListId = (uint)(radioButton.Tag);
                        Data.aListTextData.Add(listTextDataFromGUI);
                    }                    
                }
            }
        }

        /// <summary>
        /// Works like the radio version for the list box: when items are present, the list is
        /// cleared and refilled with only the selected items, their text and the id kept in Tag.
        /// </summary>
        private void SetDataToCoreFromListBox()
        {
            var listTextDatas = this._listBoxListTextData.Items;
            if (listTextDatas != null && listTextDatas.Count > 0)
            {
                Data.aListTextData?.Clear();
                foreach (SiCListBoxItem item in listTextDatas)
                {
                    if (item.IsSelected)
                    {
                        var listTextDataFromGUI = new SiSListTextData();
                        string selectedText;
                        if (_table)
                        {
                            selectedText = Helpers.SiCTextAsTable.GetTextFromGrid(item.Content as Grid);
                        }
                        else
                        {
                            selectedText = item.Content as string;
                        }
                        listTextDataFromGUI.isSelected = true;
                        listTextDataFromGUI.sTextData = selectedText;
                        listTextDataFromGUI.uiListId = (uint)item.Tag;
                        Data.aListTextData.Add(listTextDataFromGUI);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the key for a remembered answer from the MD5 hash of the caption, the text and
        /// the decimal value of the type. Two messages with equal caption, text and type therefore
        /// share one remembered answer.
        /// </summary>
        private static string GenerateRememberKey(SiSMessageBoxData data)
        {
            return SiCMD5Helper.GetMd5Hash(data.sCaption + data.sText + ((int) data.eType));
        }

        /// <summary>
        /// Names the init visual state a button click replays: InitMessage or InitError.
        /// </summary>
        private enum ELastInitWindow
        {
            eLIW_InitMessage,
            eLIW_InitError
        };
        #endregion

        #region Some TempBodenebelTrigger Stuff
        private void ShowTestButtons(bool bShow)
        {
        }

        private void HideTempTriggers(object sender, RoutedEventArgs e)
        {
            ShowTestButtons(false);
        }

        /// <summary>
        /// With transitions, moves to the state chosen by the last floater or, after a button
        /// click, to Intermediate.
        /// </summary>
        private void InitCompleted(object sender, EventArgs e)
        {
            VisualStateManager.GoToState(this, TargetSwitch, true);
        }
        #endregion

        /// <summary>
        /// When Escape is allowed, it marks the key handled, reports ResultESC through Data.eResult
        /// and raises Result. List selections are not copied back as they are on a click, and other
        /// keys pass through.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (this.CanCloseESC)
            {
                if (e.Key == Key.Escape)
                {
                    e.Handled = true;
                    Data.eResult = this.ResultESC;
                    RaiseEvent(new RoutedEventArgs(ResultEvent, this));
                }
            }
        }
    }
}
