/*
 * Lets the user pick a time of day from a grid of 24 hour buttons and a row of four quarter-hour
 * buttons, built in code inside two template grids. SelectedTime and the private SelectedHour and
 * SelectedQuarter are kept in step. A button click sets the hour or quarter, and
 * UpdateSelectedTime writes SelectedTime. A write to SelectedTime from outside is rounded to the
 * nearest quarter and split back into hour and quarter. After each change UpdateView marks the
 * matching buttons as selected; until OnApplyTemplate has built the buttons, the lookups find
 * nothing and the selection is only stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// SiCTimePicker control represents a time selection
    /// </summary>
    [TemplatePart(Name = TemplatePartHourView, Type = typeof(Grid))]
    [TemplatePart(Name = TemplatePartMinuteView, Type = typeof(Grid))]
    public class SiCTimePicker : Control
    {
        /// <summary>
        /// Identifies the <see cref="TimeHourButtonStyleProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TimeHourButtonStyleProperty =
            DependencyProperty.Register("TimeHourButtonStyle", typeof(Style), typeof(SiCTimePicker));

        /// <summary>
        /// Identifies the <see cref="TitleProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(SiCTimePicker),
                new FrameworkPropertyMetadata("Title"));

        /// <summary>
        /// Identifies the <see cref="TextMinuteProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextMinuteProperty =
            DependencyProperty.Register("TextMinute", typeof(string), typeof(SiCTimePicker),
                new FrameworkPropertyMetadata("TextMinute"));

        /// <summary>
        /// Identifies the <see cref="SelectedTimeProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedTimeProperty
            = DependencyProperty.Register("SelectedTime", typeof(TimeSpan), typeof(SiCTimePicker),
                new UIPropertyMetadata(new TimeSpan(0), SelectedTimePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IsDisplayAmPmProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDisplayAmPmProperty
            = DependencyProperty.Register("IsDisplayAmPm", typeof(bool), typeof(SiCTimePicker), new UIPropertyMetadata(false, IsDisplayAmPmPropertyChanged));

        /// <summary>
        /// Names the template must give the two Grids; a missing or non-Grid part leaves the
        /// matching field null, and its buttons are never built.
        /// </summary>
        private const string TemplatePartHourView = "PART_HourView";
        private const string TemplatePartMinuteView = "PART_MinuteView";

        /// <summary>
        /// 6 columns by 4 rows gives the 24 hour buttons that GetTimeHourButtons expects to find.
        /// </summary>
        private const int ColumnsHourView = 6;
        private const int RowsHourView = 4;

        /// <summary>
        /// Clamping bounds used by the SelectedHour and SelectedQuarter change callbacks.
        /// </summary>
        private const int HourMaxValue = 23;
        private const int MinuteMaxValue = 59;

        private const int HourMinValue = 0;
        private const int MinuteMinValue = 0;

        /// <summary>
        /// Used both as the hour wrap-around (23 + 1 becomes 0) and as the number of hour buttons
        /// read back from the grid.
        /// </summary>
        private const int TwentyFourSystem = 24;
        /// <summary>
        /// In AM/PM mode a label that reaches 13 is shown as 1 instead.
        /// </summary>
        private const int TwelveSystem = 13;
        /// <summary>
        /// The hour grid starts at 6, so the top-left button is hour 6 and the last one is hour 5.
        /// </summary>
        private const int StartDisplayHour = 6;


        /// <summary>
        /// Set by OnApplyTemplate and null before that, which the callers check for.
        /// </summary>
        Grid _hourView;
        internal Grid HourView
        {
            get { return _hourView; }
        }

        private Grid _minuteView;
        internal Grid MinuteView
        {
            get { return _minuteView; }
        }

        /// <summary>
        /// Gibt zurück oder setzt den Style für die Anzeige eines <see cref="SiCTimeHourButton"/>.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt den Style für die Anzeige eines SiCTimeHourButton.")]
        public Style TimeHourButtonStyle
        {
            get { return (Style)GetValue(TimeHourButtonStyleProperty); }
            set { SetValue(TimeHourButtonStyleProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt den angezeigten Titel des SiCTimePicker.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt den angezeigten Titel des SiCTimePicker.")]
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt den angezeigten Text für Minuten des SiCTimePicker.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt den angezeigten Text für Minuten des SiCTimePicker.")]
        public string TextMinute
        {
            get { return (string)GetValue(TextMinuteProperty); }
            set { SetValue(TextMinuteProperty, value); }
        }

        /// <summary>
        /// Die Zeit. Wird automatisch mit den Werten aus Zeit-Buttons aktualisiert.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Die Zeit. Wird automatisch mit den Werten aus Zeit-Buttons aktualisiert.")]
        public TimeSpan SelectedTime
        {
            get { return (TimeSpan)GetValue(SelectedTimeProperty); }
            set { SetValue(SelectedTimeProperty, value); }
        }

        /// <summary>
        /// Rounds the minutes to the nearest quarter and carries an hour when they round up to 60;
        /// seconds and days are dropped. Example: for 10:53, 53 % 15 = 8 against 15 - 8 = 7, so it
        /// rounds up to 60, hours = (10 + 1) % 24 = 11 and quarter = 0; 23:55 likewise becomes
        /// 0:00. UpdateSelectedTime then writes the rounded 11:00 back, which re-enters this
        /// callback once and stops because nothing differs.
        /// </summary>
        private static void SelectedTimePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = (SiCTimePicker)sender;
            var value = (TimeSpan)args.NewValue;
            var quarter = control.ConvertMinuteToQuarter(value.Minutes);
            var hours = (value.Hours + quarter / 60) % TwentyFourSystem;
            quarter %= 60;
            if (control.SelectedHour != hours)
                control.SelectedHour = hours;
            if (control.SelectedQuarter != quarter)
                control.SelectedQuarter = quarter;
            control.UpdateSelectedTime();
        }

        /// <summary>
        /// Gibt zurück oder setzt den angezeigten IsDisplayAmPm des SiCTimePicker.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt den angezeigten IsDisplayAmPm des SiCTimePicker.")]
        public bool IsDisplayAmPm
        {
            get { return (bool)GetValue(IsDisplayAmPmProperty); }
            set { SetValue(IsDisplayAmPmProperty, value); }
        }

        private static void IsDisplayAmPmPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = (SiCTimePicker)sender;
            // Old handlers are detached and the grid emptied before rebuilding; then the new
            // buttons are re-marked from the stored hour.
            control.RemoveTimeHourButtons();
            control.PopulateGridHour();
            control.UpdateSelectedTime();
        }

        /// <summary>
        /// Identifies the <see cref="SelectedHourProperty"/> dependency property.
        /// </summary>
        private static readonly DependencyProperty SelectedHourProperty = DependencyProperty.Register(
            "SelectedHour", typeof(int), typeof(SiCTimePicker),
            new UIPropertyMetadata(0, SelectedHourPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt den angezeigten Stunden des SiCTimePicker.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt den angezeigten Stunden des SiCTimePicker.")]
        int SelectedHour
        {
            get { return (int)GetValue(SelectedHourProperty); }
            set { SetValue(SelectedHourProperty, value); }
        }

        /// <summary>
        /// Clamps to 0..23; writing the clamped value back re-runs this callback, which then finds
        /// nothing to change.
        /// </summary>
        private static void SelectedHourPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = (SiCTimePicker)sender;
            var newValue = ValidateNumber(control.SelectedHour, HourMinValue, HourMaxValue);

            if (newValue != control.SelectedHour)
                control.SelectedHour = newValue;

        }

        /// <summary>
        /// Identifies the <see cref="SelectedQuarter"/> dependency property.
        /// </summary>
        private static readonly DependencyProperty SelectedQuarterProperty = DependencyProperty.Register(
            "SelectedQuarter", typeof(int), typeof(SiCTimePicker),
            new UIPropertyMetadata(0, SelectedQuarterPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt den angezeigten Viertelstunde des SiCTimePicker.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt den angezeigten Viertelstunde des SiCTimePicker.")]
        int SelectedQuarter
        {
            get { return (int)GetValue(SelectedQuarterProperty); }
            set { SetValue(SelectedQuarterProperty, value); }
        }

        /// <summary>
        /// Clamps to 0..59 only; a value that is not a multiple of 15 is kept and then matches no
        /// quarter button.
        /// </summary>
        private static void SelectedQuarterPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = (SiCTimePicker)sender;
            var newValue = ValidateNumber(control.SelectedQuarter, MinuteMinValue, MinuteMaxValue);

            if (newValue != control.SelectedQuarter)
                control.SelectedQuarter = newValue;

        }
     
        static SiCTimePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTimePicker),
                new FrameworkPropertyMetadata(typeof(SiCTimePicker)));
        }

        /// <summary>
        /// Handlers are removed before Clear, so the discarded buttons no longer call back into
        /// this control.
        /// </summary>
        void RemoveTimeHourButtons()
        {
            foreach (var dayButton in GetTimeHourButtons())
                if (dayButton != null)
                    dayButton.Click -= HourButton_Clicked;
            HourView?.Children.Clear();
        }

        /// <summary>
        /// Builds hours:minutes from the two parts and writes SelectedTime only when it differs,
        /// which limits the re-entry through SelectedTimePropertyChanged to one pass.
        /// </summary>
        void UpdateSelectedTime()
        {
            var time = new TimeSpan(SelectedHour, SelectedQuarter, 0);
            if (SelectedTime != time)
                SelectedTime = time;

            UpdateView();
        }

        /// <summary>
        /// Either lookup returns null when its grid is not built or no button matches, and then
        /// every button in that group is deselected.
        /// </summary>
        private void UpdateView()
        {
            var hourButton = GetTimeHourButton(SelectedHour);
            SetTimeHourButton(hourButton);

            var quarterButton = GetTimeQuarterButton(SelectedQuarter);
            SetTimeQuarterButton(quarterButton);
        }

        /// <summary>
        /// Fills the grid row by row. Tag holds the real hour, 6..23 then 0..5, which the click
        /// handler reads; Content holds the label. In 24-hour mode the label equals the tag. In
        /// AM/PM mode the labels run 6..12, 1..12, 1..5, because 13 is turned back into 1.
        /// </summary>
        private void PopulateGridHour()
        {
            if (_hourView != null)
            {
                int displayHour = StartDisplayHour;
                int hour = StartDisplayHour;

                for (int rowIndex = 0; rowIndex < RowsHourView; rowIndex++)
                {
                    for (int columnIndex = 0; columnIndex < ColumnsHourView; columnIndex++)
                    {
                        var quarterButton = new SiCTimeHourButton();
                        quarterButton.Tag = hour;
                        quarterButton.SetValue(Grid.RowProperty, rowIndex);
                        quarterButton.SetValue(Grid.ColumnProperty, columnIndex);
                        // The style is copied when the button is created, so a later change to
                        // TimeHourButtonStyle only reaches buttons built after it, such as those
                        // rebuilt when IsDisplayAmPm changes.
                        quarterButton.SetValue(StyleProperty, TimeHourButtonStyle);
                        quarterButton.Click += HourButton_Clicked;
                        quarterButton.SetValue(ContentControl.ContentProperty, displayHour);

                        displayHour++;
                        hour++;

                        if (hour == TwentyFourSystem)
                        {
                            hour = 0;
                        }

                        // Applied after the increment, so the wrap shows on the label of the next
                        // button.
                        displayHour = GetHourToDisplay(displayHour);

                        _hourView.Children.Add(quarterButton);
                    }
                }
            }

        }

        /// <summary>
        /// Places the four buttons in columns 1 to 4 with labels 00, 15, 30 and 45; 0 is stored as
        /// the string "00", which still converts to 0 wherever the label is read back as a number.
        /// </summary>
        private void PopulateGridMinute()
        {
            if (_minuteView != null)
            {
                int minute = 00;

                for (int columnIndex = 1; columnIndex < 5; columnIndex++)
                {
                    var quarterButton = new SiCTimeHourButton();
                    quarterButton.SetValue(Grid.ColumnProperty, columnIndex);
                    quarterButton.SetValue(StyleProperty, TimeHourButtonStyle);
                    quarterButton.Click += QuarterButton_Clicked;
                    if (minute == 00)
                        quarterButton.SetValue(ContentControl.ContentProperty, "00");
                    else
                        quarterButton.SetValue(ContentControl.ContentProperty, minute);
                    minute += 15;

                    _minuteView.Children.Add(quarterButton);
                }
            }

        }

        private void QuarterButton_Clicked(object sender, RoutedEventArgs args)
        {
            var button = sender as SiCTimeHourButton;
            // Accepts only a sender that is one of the four quarter buttons; the minute value
            // comes from its label.
            var quarterButton = GetTimeQuarterButtons().Where(b => b == button).FirstOrDefault();
            if (quarterButton != null)
            {
                SelectedQuarter = Convert.ToInt32(quarterButton.Content);

                UpdateSelectedTime();
            }
        }

        private void HourButton_Clicked(object sender, RoutedEventArgs args)
        {
            var button = sender as SiCTimeHourButton;
            // The hour comes from Tag, not from the label, so AM/PM labels never change the stored
            // hour.
            var quarterButton = GetTimeHourButtons().Where(b => b == button).FirstOrDefault();
            if (quarterButton != null)
            {
                SelectedHour = Convert.ToInt32(quarterButton.Tag);

                UpdateSelectedTime();
            }
        }

        /// <summary>
        /// Example: in AM/PM mode 12 + 1 = 13 becomes 1; in 24-hour mode 23 + 1 = 24 becomes 0.
        /// Other values pass through unchanged.
        /// </summary>
        int GetHourToDisplay(int hourDisplay)
        {
            if (IsDisplayAmPm)
            {
                if (hourDisplay == TwelveSystem)
                {
                    hourDisplay = 01;
                }

            }
            else
            {
                if (hourDisplay == TwentyFourSystem)
                {
                    hourDisplay = 00;
                }
            }

            return hourDisplay;
        }

        SiCTimeHourButton GetTimeHourButton(int hour)
        {
            foreach (var quarterButton in GetTimeHourButtons())
            {
                // Tag holds a boxed int, so Equals compares the values; the method returns null
                // when no tag matches.
                if (quarterButton.Tag.Equals(hour))
                    return quarterButton;

            }

            return null;
        }

        SiCTimeHourButton GetTimeQuarterButton(int selectedQuarter)
        {
            foreach (var quarterButton in GetTimeQuarterButtons())
            {
                // Converts each label, including "00", to a number before comparing.
                if (Convert.ToInt32(quarterButton.Content).Equals(selectedQuarter))
                    return quarterButton;

            }

            return null;
        }

        /// <summary>
        /// Lazy iterator over the first 24 children, the count PopulateGridHour adds; it yields
        /// nothing while HourView is null.
        /// </summary>
        private IEnumerable<SiCTimeHourButton> GetTimeHourButtons()
        {
            int count = TwentyFourSystem;

            if (HourView != null)
            {
                var dayButtonsHost = HourView.Children;
                for (int childIndex = 0; childIndex < count; childIndex++)
                    if (dayButtonsHost[childIndex] is SiCTimeHourButton timeHourButton)
                        yield return timeHourButton;
            }
        }

        /// <summary>
        /// Works like GetTimeHourButtons, over the first four children of MinuteView.
        /// </summary>
        private IEnumerable<SiCTimeHourButton> GetTimeQuarterButtons()
        {
            int count = 4;

            if (MinuteView != null)
            {
                var dayButtonsHost = MinuteView.Children;
                for (int childIndex = 0; childIndex < count; childIndex++)
                    if (dayButtonsHost[childIndex] is SiCTimeHourButton timeHourButton)
                        yield return timeHourButton;
            }
        }

        /// <summary>
        /// Setting false before true makes the chosen button see a change to true even when it was
        /// already selected. SetCurrentValue keeps the property's value source, so a binding on
        /// IsSelected is not replaced.
        /// </summary>
        void SetTimeQuarterButton(SiCTimeHourButton quarterButton)
        {
            foreach (var button in GetTimeQuarterButtons())
            {
                if (button == quarterButton)
                {
                    button.SetCurrentValue(SiCTimeHourButton.IsSelectedProperty, false);
                    button.SetCurrentValue(SiCTimeHourButton.IsSelectedProperty, true);
                }
                else
                    button.SetCurrentValue(SiCTimeHourButton.IsSelectedProperty, false);
            }
        }

        /// <summary>
        /// Uses the same pattern as SetTimeQuarterButton, for the hour grid.
        /// </summary>
        void SetTimeHourButton(SiCTimeHourButton hourButton)
        {
            foreach (var button in GetTimeHourButtons())
            {
                if (button == hourButton)
                {
                    button.SetCurrentValue(SiCTimeHourButton.IsSelectedProperty, false);
                    button.SetCurrentValue(SiCTimeHourButton.IsSelectedProperty, true);
                }
                else
                    button.SetCurrentValue(SiCTimeHourButton.IsSelectedProperty, false);
            }
        }

        int ConvertMinuteToQuarter(int minutes)
        {
            // Rounds to the nearest multiple of 15 and may return 60. Example: 7 gives 7 < 8, so 7
            // - 7 = 0; 22 gives 7 < 8, so 15; 53 gives 8 > 7, so 60. Ties cannot occur because 15
            // is odd.
            return minutes + (minutes % 15 < (15 - minutes % 15) ? -(minutes % 15) : (15 - minutes % 15));
        }

        static int ValidateNumber(int newNum, int minValue, int maxValue)
        {
            newNum = Math.Max(newNum, minValue);
            newNum = Math.Min(newNum, maxValue);
            return newNum;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Both parts are fetched before the grids are populated; a missing part leaves that
            // grid without buttons.
            _hourView = GetTemplateChild(TemplatePartHourView) as Grid;
            _minuteView = GetTemplateChild(TemplatePartMinuteView) as Grid;
            
            PopulateGridHour();
            PopulateGridMinute();
           
            // A zero SelectedTime counts as unset, so an explicit 00:00 is replaced as well; the
            // current time is used, rounded to the nearest quarter. TimeSpan normalises 60
            // minutes, so 14:58 becomes 15:00, and 23:58 becomes one day, whose Hours is 0.
            if (SelectedTime.Ticks.Equals(0))
            {
                SelectedTime = new TimeSpan(DateTime.Now.TimeOfDay.Hours, ConvertMinuteToQuarter(DateTime.Now.TimeOfDay.Minutes), 0);
            }
            else
            {
                // SelectedTime was set before the buttons existed, so the earlier callback found
                // nothing to mark; the buttons are marked here instead.
                UpdateView();
            }


        }


    }
    
}
