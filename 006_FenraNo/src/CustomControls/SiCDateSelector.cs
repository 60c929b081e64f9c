/*
 * Edits a date as three template combo boxes whose order follows the current culture's short date
 * pattern, and keeps them in step with the string property DateValue. SetupDateSelector builds the
 * day, month and year item lists, gives each list and its maximum length to the box slot whose
 * pattern letter matches, and remembers which slot holds the month. Typed input goes into the
 * three ComboBoxN_Text properties; when a box loses focus, single digits are zero-padded and
 * UpdateDateValue joins the three texts with the culture's date separator into DateValue. A change
 * to DateValue runs UpdateComboBoxes, which parses it back into the three texts and sets
 * IsDateIncomplete. Key and text-input handlers reject implausible input and move focus onward,
 * and changes to MonthLettersEnabled or the culture rebuild the lists.
 */
namespace FenraNo.CustomControls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using FenraNo.Manager;

    /// <summary>
    /// OnApplyTemplate looks up the three parts by these names, and every use of the resulting
    /// fields is null-checked, so a template that lacks a part still loads.
    /// </summary>
    [TemplatePart(Name = TemplatePartComboBox1, Type = typeof(SiCComboBox))]
    [TemplatePart(Name = TemplatePartComboBox2, Type = typeof(SiCComboBox))]
    [TemplatePart(Name = TemplatePartComboBox3, Type = typeof(SiCComboBox))]
    public class SiCDateSelector : Control
    {
        private const string TemplatePartComboBox1 = "PART_DateBox1";
        private const string TemplatePartComboBox2 = "PART_DateBox2";
        private const string TemplatePartComboBox3 = "PART_DateBox3";

        /// <summary>
        /// DateBox_KeyDown swallows these keys and moves to the next box, so a separator, Space or
        /// Return jumps to the next field instead of being typed.
        /// </summary>
        private static List<Key> _dateSeparators;
        /// <summary>
        /// Month stems in calendar order, so index i-1 is month i. SetupDateSelector builds the
        /// translation key "IDS_ShortDate_" plus the stem and passes the upper-cased stem as the
        /// default: "Feb" gives key "IDS_ShortDate_Feb" and default "FEB".
        /// </summary>
        private static List<string> _shortDate_Keys;

        /// <summary>
        /// Template parts resolved in OnApplyTemplate. They are null before the template is
        /// applied, so the constructor's first SetupDateSelector call only touches the dependency
        /// properties.
        /// </summary>
        private SiCComboBox _dateBox1;
        private SiCComboBox _dateBox2;
        private SiCComboBox _dateBox3;

        /// <summary>
        /// 1-based slot (1 to 3) that holds the month list, set by SetupDateSelector and 0 before
        /// that. UpdateDateValue, ComboBoxes_AddPrecedingZero and OnApplyTemplate use it to treat
        /// that box specially.
        /// </summary>
        private int _monthBoxIndex;

        static SiCDateSelector()
        {
            // All instances share these static lists, and the rest of the class only reads them.
            _dateSeparators = new List<Key> { Key.Divide, Key.OemPeriod, Key.OemMinus, Key.Divide, Key.Subtract, Key.Decimal, Key.OemComma, Key.Space, Key.Return };
            _shortDate_Keys = new List<string> { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

            // DateValue binds two-way by default, so a binding receives what UpdateDateValue
            // writes. Its change callback pushes a new value back into the three box texts. WPF
            // skips the callback when the new value equals the old one, and UpdateDateValue works
            // around that.
            DateValueProperty = DependencyProperty.Register(
                nameof(DateValue),
                typeof(string),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(
                    string.Empty,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (o, e) => { ((SiCDateSelector)o).UpdateComboBoxes(); }));

            // The text properties have no change callback, so typing into a box does not reach
            // DateValue until that box loses focus.
            ComboBox1_TextProperty = DependencyProperty.Register(
                nameof(ComboBox1_Text),
                typeof(string),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(string.Empty));

            ComboBox2_TextProperty = DependencyProperty.Register(
                nameof(ComboBox2_Text),
                typeof(string),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(string.Empty));

            ComboBox3_TextProperty = DependencyProperty.Register(
                nameof(ComboBox3_Text),
                typeof(string),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(string.Empty));

            // The item lists start null and are filled by SetupDateSelector.
            ComboBox1_ItemsProperty = DependencyProperty.Register(
                nameof(ComboBox1_Items),
                typeof(ObservableCollection<SiCComboBoxItem>),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(null));

            ComboBox2_ItemsProperty = DependencyProperty.Register(
                nameof(ComboBox2_Items),
                typeof(ObservableCollection<SiCComboBoxItem>),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(null));

            ComboBox3_ItemsProperty = DependencyProperty.Register(
                nameof(ComboBox3_Items),
                typeof(ObservableCollection<SiCComboBoxItem>),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(null));

            // Maximum length per slot. SetupDateSelector sets it to 2 for the day, 4 for the year
            // and 2 or 3 for the month.
            ComboBox1_LengthProperty = DependencyProperty.Register(
                nameof(ComboBox1_Length),
                typeof(int),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(0));

            ComboBox2_LengthProperty = DependencyProperty.Register(
                nameof(ComboBox2_Length),
                typeof(int),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(0));

            ComboBox3_LengthProperty = DependencyProperty.Register(
                nameof(ComboBox3_Length),
                typeof(int),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(0));

            // Starts true because all three texts start empty; UpdateComboBoxes recomputes it.
            IsDateIncompleteProperty = DependencyProperty.Register(
                nameof(IsDateIncomplete),
                typeof(bool),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(true));

            // Toggling this rebuilds the item lists through OnMonthLettersEnabledChanged, which
            // swaps the month numbers for translated abbreviations.
            MonthLettersEnabledProperty = DependencyProperty.Register(
                nameof(MonthLettersEnabled),
                typeof(bool),
                typeof(SiCDateSelector),
                new FrameworkPropertyMetadata(false, OnMonthLettersEnabledChanged));

            // Makes WPF use the default style keyed by this type, and that style supplies the
            // three PART_DateBox parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDateSelector), new FrameworkPropertyMetadata(typeof(SiCDateSelector)));
        }

        public SiCDateSelector()
        {
            // Builds the lists while MonthLettersEnabled still has its default of false; setting
            // it to true later triggers a rebuild through the property callback.
            SetupDateSelector();
            // Loaded and Unloaded manage the TextChanged and culture-change subscriptions, and
            // each can fire more than once during the control's life.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #region Properties

        public static readonly DependencyProperty DateValueProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Der Datumswert. Wird automatisch mit den Werten der ComboBoxen aktualisiert.")]
        public string DateValue
        {
            get { return (string)this.GetValue(DateValueProperty); }
            set { this.SetValue(DateValueProperty, value); }
        }

        public static readonly DependencyProperty ComboBox1_TextProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Text für die erste SiCComboBox")]
        public string ComboBox1_Text
        {
            get { return (string)this.GetValue(ComboBox1_TextProperty); }
            set { this.SetValue(ComboBox1_TextProperty, value); }
        }

        public static readonly DependencyProperty ComboBox2_TextProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Text für die zweite SiCComboBox")]
        public string ComboBox2_Text
        {
            get { return (string)this.GetValue(ComboBox2_TextProperty); }
            set { this.SetValue(ComboBox2_TextProperty, value); }
        }

        public static readonly DependencyProperty ComboBox3_TextProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Text für die dritte SiCComboBox")]
        public string ComboBox3_Text
        {
            get { return (string)this.GetValue(ComboBox3_TextProperty); }
            set { this.SetValue(ComboBox3_TextProperty, value); }
        }

        public static readonly DependencyProperty ComboBox1_ItemsProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Collection für die erste SiCComboBox")]
        public ObservableCollection<SiCComboBoxItem> ComboBox1_Items
        {
            get { return (ObservableCollection<SiCComboBoxItem>)this.GetValue(ComboBox1_ItemsProperty); }
            set { this.SetValue(ComboBox1_ItemsProperty, value); }
        }

        public static readonly DependencyProperty ComboBox2_ItemsProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Collection für die zweite SiCComboBox")]
        public ObservableCollection<SiCComboBoxItem> ComboBox2_Items
        {
            get { return (ObservableCollection<SiCComboBoxItem>)this.GetValue(ComboBox2_ItemsProperty); }
            set { this.SetValue(ComboBox2_ItemsProperty, value); }
        }

        public static readonly DependencyProperty ComboBox3_ItemsProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Collection für die dritte SiCComboBox")]
        public ObservableCollection<SiCComboBoxItem> ComboBox3_Items
        {
            get { return (ObservableCollection<SiCComboBoxItem>)this.GetValue(ComboBox3_ItemsProperty); }
            set { this.SetValue(ComboBox3_ItemsProperty, value); }
        }

        public static readonly DependencyProperty ComboBox1_LengthProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Maximale Länge der ersten ComboBox")]
        public int ComboBox1_Length
        {
            get { return (int)this.GetValue(ComboBox1_LengthProperty); }
            set { this.SetValue(ComboBox1_LengthProperty, value); }
        }

        public static readonly DependencyProperty ComboBox2_LengthProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Maximale Länge der ersten ComboBox")]
        public int ComboBox2_Length
        {
            get { return (int)this.GetValue(ComboBox2_LengthProperty); }
            set { this.SetValue(ComboBox2_LengthProperty, value); }
        }

        public static readonly DependencyProperty ComboBox3_LengthProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Maximale Länge der ersten ComboBox")]
        public int ComboBox3_Length
        {
            get { return (int)this.GetValue(ComboBox3_LengthProperty); }
            set { this.SetValue(ComboBox3_LengthProperty, value); }
        }

        public static readonly DependencyProperty IsDateIncompleteProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt an, ob die Datumsangabe unvollständig ist")]
        public bool IsDateIncomplete
        {
            get { return (bool)this.GetValue(IsDateIncompleteProperty); }
            set { this.SetValue(IsDateIncompleteProperty, value); }
        }

        public static readonly DependencyProperty MonthLettersEnabledProperty;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Schaltet die Anzeige der Monate auf Monatskürzel wenn aktiviert")]
        public bool MonthLettersEnabled
        {
            get { return (bool)this.GetValue(MonthLettersEnabledProperty); }
            set { this.SetValue(MonthLettersEnabledProperty, value); }
        }
        #endregion

        /// <summary>
        /// Property callback for MonthLettersEnabled; WPF runs it only when the value actually
        /// changes.
        /// </summary>
        private static void OnMonthLettersEnabledChanged(DependencyObject dObject, DependencyPropertyChangedEventArgs args)
        {
            SiCDateSelector dateSelector = dObject as SiCDateSelector;
            if (dateSelector != null)
            {
                dateSelector.SetupDateSelector();
            }
        }

        /// <summary>
        /// Rebuilds the three item lists, assigns them to box slots from the current culture, then
        /// refreshes the box texts from DateValue. It runs from the constructor, on
        /// MonthLettersEnabled changes and on culture changes, and each call creates fresh
        /// collections rather than editing the old ones.
        /// </summary>
        private void SetupDateSelector()
        {
            var dates = new ObservableCollection<SiCComboBoxItem>();
            var months = new ObservableCollection<SiCComboBoxItem>();
            var years = new ObservableCollection<SiCComboBoxItem>();
            // Splits the short date pattern on the culture's separator characters. For en-US
            // "M/d/yyyy" with "/" this gives ["M","d","yyyy"]; for de-DE "dd.MM.yyyy" with "." it
            // gives ["dd","MM","yyyy"]. The loop below reads the first three entries.
            var templates = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                                       .Split(CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // Box length for the month slot: three characters for abbreviations, two for "01" to
            // "12".
            var monthLength = (MonthLettersEnabled ? 3 : 2);

            // day template
            SiCComboBoxItem comboBoxItem;
            // Days are always "01" to "31", whatever the month and year.
            for (int i = 1; i <= 31; i++)
            {
                comboBoxItem = new SiCComboBoxItem();
                comboBoxItem.Content = i.ToString("00");
                dates.Add(comboBoxItem);
            }

            // year template
            var thisYear = DateTime.Today.Year;
            // Years run newest first: if the current year is Y, the items are Y, Y-1, down to
            // Y-115, which makes 116 entries.
            for (int i = thisYear; i >= (thisYear - 115); i--)
            {
                comboBoxItem = new SiCComboBoxItem();
                comboBoxItem.Content = i.ToString();
                years.Add(comboBoxItem);
            }

            // month template
            if (MonthLettersEnabled)
            {
                for (int i = 1; i <= 12; i++)
                {
                    comboBoxItem = new SiCComboBoxItem();
                    var monthShortDateKeyWord = _shortDate_Keys[i - 1];
                    var monthShortDateValue = monthShortDateKeyWord.ToUpper();
                    // The content is whatever SiCLanguageManager.TranslateString returns for the
                    // built key, with the upper-cased stem passed as its default value.
                    comboBoxItem.Content = SiCLanguageManager.TranslateString(
                            key: string.Format("IDS_ShortDate_{0}", _shortDate_Keys[i - 1]),
                            defaultValue: monthShortDateValue);
                    months.Add(comboBoxItem);
                }
            }
            else
            {
                // Without abbreviations the months are the two-digit strings "01" to "12", in the
                // same format as the days.
                for (int i = 1; i <= 12; i++)
                {
                    comboBoxItem = new SiCComboBoxItem();
                    comboBoxItem.Content = i.ToString("00");
                    months.Add(comboBoxItem);
                }
            }

            // These setter arrays let the loop below address ComboBox1, 2 and 3 by slot number.
            System.Action<ObservableCollection<SiCComboBoxItem>>[] itemsSetter = new System.Action<ObservableCollection<SiCComboBoxItem>>[]
                {
                    (val) => { this.ComboBox1_Items = val; },
                    (val) => { this.ComboBox2_Items = val; },
                    (val) => { this.ComboBox3_Items = val; }
                };

            System.Action<int>[] lengthSetter = new System.Action<int>[]
                {
                    (val) => { this.ComboBox1_Length = val; },
                    (val) => { this.ComboBox2_Length = val; },
                    (val) => { this.ComboBox3_Length = val; }
                };

            for (int i = 1; i <= 3; i++)
            {
                // Only the first letter of each pattern entry counts, so "M" and "MM" both map to
                // months. For en-US, slot 1 gets months (so _monthBoxIndex is 1), slot 2 days and
                // slot 3 years; for de-DE the month goes to slot 2. Any other letter leaves that
                // slot's properties unchanged.
                switch (templates[i - 1].ElementAt(0))
                {
                    case 'M':
                        itemsSetter[i - 1].Invoke(months);
                        lengthSetter[i - 1].Invoke(monthLength);
                        _monthBoxIndex = i;
                        break;
                    case 'd':
                        itemsSetter[i - 1].Invoke(dates);
                        lengthSetter[i - 1].Invoke(2);
                        break;
                    case 'y':
                        itemsSetter[i - 1].Invoke(years);
                        lengthSetter[i - 1].Invoke(4);
                        break;
                }
            }

            // Re-renders the current DateValue so the month slot shows the new form after a toggle
            // or culture change.
            UpdateComboBoxes();
        }

        /// <summary>
        /// Builds DateValue from the three box texts in slot order, joined by the culture's date
        /// separator. DateBox_LostFocus calls it after zero-padding.
        /// </summary>
        private void UpdateDateValue()
        {
            string dateValue = null;
            // When all three texts are empty, dateValue stays null and is stored below as an empty
            // string.
            if (ComboBox1_Text.IsNullOrEmpty() && ComboBox2_Text.IsNullOrEmpty() && ComboBox3_Text.IsNullOrEmpty())
            {
            }
            else
            {
                var dateSeparator = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
                if (this.MonthLettersEnabled)
                {
                    // Falls die Darstellung auf Kurzzeichen umgestellt ist, müssen diese vor dem Speichern in einen validen Wert konvertiert werden

                    string[] _parts = new string[3];
                    // These selector arrays map slot numbers to properties, as in
                    // SetupDateSelector.
                    System.Func<string>[] textSelector = new System.Func<string>[] { () => ComboBox1_Text, () => ComboBox2_Text, () => ComboBox3_Text };
                    System.Func<ObservableCollection<SiCComboBoxItem>>[] boxSelector = new System.Func<ObservableCollection<SiCComboBoxItem>>[] { () => ComboBox1_Items, () => ComboBox2_Items, () => ComboBox3_Items };
                    for (int i = 1; i <= 3; i++)
                    {
                        var textBoxValue = textSelector[i - 1].Invoke().ToString();
                        if (_monthBoxIndex == i)
                        {
                            var currentBox = boxSelector[i - 1].Invoke();
                            // Finds the first month item whose upper-cased content begins with the
                            // upper-cased typed text. When nothing matches, FirstOrDefault gives
                            // null and IndexOf returns -1. Empty text goes straight to -1.
                            int index = textBoxValue.Length == 0 ? -1 : currentBox.IndexOf(currentBox.FirstOrDefault(item => item.Content.ToString().ToUpper().StartsWith(textBoxValue.ToUpper())));
                            // A match at index i becomes month number i+1 in two digits, so a
                            // prefix matching the second item gives "02". Empty text stays empty,
                            // and unmatched text becomes "0".
                            _parts[i - 1] = (index != -1 ? (index + 1).ToString("00") : (textBoxValue.Length == 0 ? string.Empty : 0.ToString()));
                        }
                        else
                        {
                            _parts[i - 1] = textBoxValue;
                        }
                    }

                    // For example, under de-DE the texts "07", an abbreviation matching the second
                    // item, and a four-digit year YYYY give "07.02.YYYY".
                    dateValue = _parts[0] + dateSeparator + _parts[1] + dateSeparator + _parts[2];
                }
                else
                {
                    // The texts are joined as typed, so an empty middle box gives something like
                    // "07..YYYY", which UpdateComboBoxes cannot parse.
                    dateValue = ComboBox1_Text + dateSeparator + ComboBox2_Text + dateSeparator + ComboBox3_Text;
                }
            }

            // SetValue runs UpdateComboBoxes through the property callback only if the string
            // differs from the current DateValue.
            this.SetValue(DateValueProperty, dateValue ?? string.Empty);

            // Right after the SetValue above, this comparison holds whenever dateValue is not
            // null. The explicit call means that, when the date parses, a partial abbreviation
            // typed into the month box is replaced by the full item text, even if DateValue was
            // unchanged and no callback fired.
            if (MonthLettersEnabled && dateValue == DateValue)
            {
                UpdateComboBoxes();
            }
        }

        /// <summary>
        /// Mirrors DateValue into the three box texts and recomputes IsDateIncomplete. It runs from
        /// the DateValue callback, from SetupDateSelector and from UpdateDateValue.
        /// </summary>
        private void UpdateComboBoxes()
        {
            DateTime date;
            // Parses with the current culture. A value that is neither parseable nor empty leaves
            // the texts as the user typed them, and only IsDateIncomplete is refreshed.
            if (DateTime.TryParse(DateValue, out date))
            {
                string[] _parts = new string[3];
                // Uses the same split as SetupDateSelector, so slot i gets the part whose items
                // SetupDateSelector gave it.
                var templates = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                                           .Split(CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                System.Func<ObservableCollection<SiCComboBoxItem>>[] boxSelector = new System.Func<ObservableCollection<SiCComboBoxItem>>[] { () => ComboBox1_Items, () => ComboBox2_Items, () => ComboBox3_Items };

                for (int i = 0; i < 3; i++)
                {
                    if (templates[i].StartsWith("d"))
                    {
                        _parts[i] = date.Day.ToString("00");
                    }
                    else if (templates[i].StartsWith("M"))
                    {
                        if (MonthLettersEnabled)
                        {
                            var currentBox = boxSelector[i].Invoke();
                            // With abbreviations the month shows the item at position month-1 in
                            // that slot's list, so month 2 shows the second item.
                            _parts[i] = currentBox.ElementAt(date.Month - 1).Content.ToString();
                        }
                        else
                        {
                            _parts[i] = date.Month.ToString("00");
                        }
                    }
                    else if (templates[i].StartsWith("y"))
                    {
                        // Years are written unpadded, matching the year items.
                        _parts[i] = date.Year.ToString();
                    }
                }

                this.ComboBox1_Text = _parts[0];
                this.ComboBox2_Text = _parts[1];
                this.ComboBox3_Text = _parts[2];
            }
            else if (string.IsNullOrEmpty(DateValue))
            {
                // An empty DateValue clears all texts and resets each box's selection, so no
                // earlier item stays selected.
                this.ComboBox1_Text = string.Empty;
                this.ComboBox2_Text = string.Empty;
                this.ComboBox3_Text = string.Empty;

                if (_dateBox1 != null)
                {
                    _dateBox1.SelectedIndex = -1;
                }

                if (_dateBox2 != null)
                {
                    _dateBox2.SelectedIndex = -1;
                }

                if (_dateBox3 != null)
                {
                    _dateBox3.SelectedIndex = -1;
                }
            }

            // The date counts as incomplete when any one of the three texts is empty, whether or
            // not it parsed.
            var isComboBoxTextContentEmpty = ComboBox1_Text.IsNullOrEmpty()
                                             || ComboBox2_Text.IsNullOrEmpty()
                                             || ComboBox3_Text.IsNullOrEmpty();
            this.SetValue(IsDateIncompleteProperty, isComboBoxTextContentEmpty);
        }

        /// <summary>
        /// Left-pads single-digit box texts with "0" before UpdateDateValue joins them. Non-digits
        /// are stripped first, so "5" and "5." both become "05" and "007" becomes "07". "12" stays
        /// as it is, and so does text with no digits, because the parse fails.
        /// </summary>
        private void ComboBoxes_AddPrecedingZero()
        {
            int value1;
            int value2;
            int value3;
            string regPattern = @"[^\d]";

            // When abbreviations are on, the month slot is left alone, since its text is matched
            // against item names rather than read as a number.
            if (!(MonthLettersEnabled && this._monthBoxIndex == 1))
            {
                if (int.TryParse(Regex.Replace(this.ComboBox1_Text, regPattern, ""), out value1) && (value1 >= 0 && value1 < 10))
                {
                    this.SetValue(ComboBox1_TextProperty, "0" + value1);
                }
            }

            if (!(MonthLettersEnabled && this._monthBoxIndex == 2))
            {
                if (int.TryParse(Regex.Replace(this.ComboBox2_Text, regPattern, ""), out value2) && (value2 >= 0 && value2 < 10))
                {
                    this.SetValue(ComboBox2_TextProperty, "0" + value2);
                }
            }

            if (!(MonthLettersEnabled && this._monthBoxIndex == 3))
            {
                if (int.TryParse(Regex.Replace(this.ComboBox3_Text, regPattern, ""), out value3) && (value3 >= 0 && value3 < 10))
                {
                    this.SetValue(ComboBox3_TextProperty, "0" + value3);
                }
            }
        }

        /// <summary>
        /// Moves keyboard focus to the next element in tab order from the element that currently
        /// has it. Nothing happens if that element is not a FrameworkElement.
        /// </summary>
        private void MoveFocusToNext()
        {
            TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);

            var focusedElement = Keyboard.FocusedElement as FrameworkElement;

            if (focusedElement != null)
            {
                focusedElement.MoveFocus(tRequest);
            }
        }

        /// <summary>
        /// Unhooks the handlers from the previous parts before fetching the new ones, so reapplying
        /// a template neither leaves old boxes wired nor attaches handlers twice. Each new box
        /// starts with no selection.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (_dateBox1 != null)
            {
                _dateBox1.LostFocus -= DateBox_LostFocus;
                _dateBox1.KeyDown -= DateBox_KeyDown;
                _dateBox1.PreviewTextInput -= DateBox_PreviewTextInput;
            }

            if (_dateBox2 != null)
            {
                _dateBox2.LostFocus -= DateBox_LostFocus;
                _dateBox2.KeyDown -= DateBox_KeyDown;
                _dateBox2.PreviewTextInput -= DateBox_PreviewTextInput;
            }

            if (_dateBox3 != null)
            {
                _dateBox3.LostFocus -= DateBox_LostFocus;
                _dateBox3.KeyDown -= DateBox_KeyDown;
                _dateBox3.PreviewTextInput -= DateBox_PreviewTextInput;
            }

            _dateBox1 = GetTemplateChild(TemplatePartComboBox1) as SiCComboBox;
            _dateBox2 = GetTemplateChild(TemplatePartComboBox2) as SiCComboBox;
            _dateBox3 = GetTemplateChild(TemplatePartComboBox3) as SiCComboBox;

            if (_dateBox1 != null)
            {
                _dateBox1.SelectedIndex = -1;
                _dateBox1.LostFocus += DateBox_LostFocus;
                _dateBox1.KeyDown += DateBox_KeyDown;
                _dateBox1.PreviewTextInput += DateBox_PreviewTextInput;
                // Box 1 gets a watermark only when it holds the month.
                if (_monthBoxIndex == 1)
                {
                    _dateBox1.Watermark = SiCLanguageManager.TranslateString("IDS_Date_Month", "");
                }
            }

            if (_dateBox2 != null)
            {
                _dateBox2.SelectedIndex = -1;
                _dateBox2.LostFocus += DateBox_LostFocus;
                _dateBox2.KeyDown += DateBox_KeyDown;
                _dateBox2.PreviewTextInput += DateBox_PreviewTextInput;
                // Box 2 gets the day watermark under the same condition, month in slot 1, as in
                // the en-US order of month, day, year.
                if (_monthBoxIndex == 1)
                {
                    _dateBox2.Watermark = SiCLanguageManager.TranslateString("IDS_Date_Day", "");
                }
            }

            if (_dateBox3 != null)
            {
                _dateBox3.SelectedIndex = -1;
                _dateBox3.LostFocus += DateBox_LostFocus;
                _dateBox3.KeyDown += DateBox_KeyDown;
                _dateBox3.PreviewTextInput += DateBox_PreviewTextInput;
            }
        }

        /// <summary>
        /// Zero-pads and then rebuilds DateValue whenever any of the three boxes loses focus, so
        /// DateValue changes only when a field is left, not on each keystroke.
        /// </summary>
        private void DateBox_LostFocus(object sender, EventArgs e)
        {
            if (sender is SiCComboBox)
            {
                ComboBoxes_AddPrecedingZero();
            }

            this.UpdateDateValue();
        }

        /// <summary>
        /// Attached in OnLoaded. It first selects any trailing dots so the next keystroke
        /// overwrites them. It then moves focus on once the text, made only of digits or only of
        /// letters, reaches the box's MaxLength.
        /// </summary>
        private void DateBox_TextChanged(object sender, EventArgs e)
        {
            SiCComboBox dateElement = sender as SiCComboBox;

            if (dateElement != null)
            {
                string dotPattern = @"(\.+)$";  //Detect dots
                Match match = Regex.Match(dateElement.Text, dotPattern);

                if (match != null && match.Length > 0)
                {//Select the dots (or dot) in the textbox
                    // Resetting to 0 first clears any earlier selection before the dot range is
                    // selected.
                    dateElement.SelectionStart = dateElement.SelectionLength = 0;   //Reset selection
                    dateElement.SelectionStart = match.Index;
                    dateElement.SelectionLength = match.Length;
                }

                string digitPattern = @"(\d+)";
                string charPattern = @"[a-zA-Z]+";
                // The pattern matches the whole text only if it is all digits or all ASCII
                // letters; mixed text fails with Length 0, so focus stays. For example, with
                // MaxLength 2, typing "0" and then "7" gives "07" and focus moves to the next box.
                match = Regex.Match(dateElement.Text, string.Format("^({0}|{1})$", digitPattern, charPattern));

                if (match != null && match.Length >= dateElement.MaxLength)
                {
                    this.MoveFocusToNext();
                }
            }
        }

        private void DateBox_KeyDown(object sender, KeyEventArgs e)
        {
            // A separator key is marked handled and moves focus, so pressing "." after the day
            // jumps to the following field.
            if (_dateSeparators.Contains(e.Key))
            {
                e.Handled = true;
                this.MoveFocusToNext();
            }
        }

        /// <summary>
        /// Checks each typed text before the box takes it: it builds the text the box would hold
        /// afterwards and tests it against the box's items. Setting Handled drops the input.
        /// </summary>
        private void DateBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            SiCComboBox dateElement = sender as SiCComboBox;

            if (dateElement != null)
            {
                string current = dateElement.Text;

                if (dateElement.SelectionStart >= 0 && dateElement.SelectionLength > 0)
                {
                    current = current.Remove(dateElement.SelectionStart, dateElement.SelectionLength);
                }

                // The candidate text is the current text with the selection replaced by the typed
                // characters. Text "1" with the caret at the end plus typed "2" gives "12".
                var valueText = current.Insert(dateElement.SelectionStart, e.Text);
                // The month box is recognised by having exactly 12 items; the day and year lists
                // have 31 and 116.
                var isMonthBox = dateElement.Items.Count == 12;
                int value;
                bool isNumericValue = int.TryParse(valueText, out value);
                bool isPlausibleValue = false;

                // Numeric input in the month box is checked by value rather than against the item
                // texts, so it also works when the items are abbreviations.
                if (isMonthBox && isNumericValue)   // 'M' (month with one digit needs some deeper check since it's two digets if they are set)
                {
                    // One digit is always allowed, because it may start "10" to "12". Two or more
                    // digits must lie from 1 to 12, so "13" and "00" are refused.
                    isPlausibleValue = valueText.Length == 1 || (value > 0 && value <= 12);

                    // select item
                    if (isPlausibleValue && valueText.Length == 2)    // Instead of using numbers, the watermark shows the abbreviation of the month, thus items are selected instead of just writend in the SiCComoBox
                    {
                        // A complete two-digit month replaces the text with the item at value-1,
                        // so "02" shows the second item. The input is marked handled so the typed
                        // digit is not inserted on top.
                        dateElement.Text = ((SiCComboBoxItem)dateElement.Items[value - 1]).Content.ToString();
                        e.Handled = true;
                    }
                }
                else
                {
                    // Otherwise the text is plausible if some item starts or ends with it. For a
                    // day, "4" fits "04" and "3" fits "30", while "35" fits no day.
                    foreach (SiCComboBoxItem t in dateElement.Items)
                    {
                        string itemContent = t.Content.ToString();
                        // In the month box with abbreviations, the prefix test also ignores case,
                        // so "fe" is accepted if an item's upper-cased text starts with "FE".
                        if ((isMonthBox && MonthLettersEnabled && itemContent.ToUpper().StartsWith(valueText.ToUpper())) ||
                            (itemContent.StartsWith(valueText) || itemContent.EndsWith(valueText)))
                        {
                            isPlausibleValue = true;
                            break;
                        }
                    }
                }

                // Marking the event handled keeps the rejected text out of the box.
                if (!isPlausibleValue)
                {
                    e.Handled = true;
                }
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // TextChanged is attached on Loaded rather than in OnApplyTemplate. Each Loaded first
            // removes the handler, so repeated load cycles attach DateBox_TextChanged only once.
            _dateBox1?.RemoveHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(DateBox_TextChanged));
            _dateBox2?.RemoveHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(DateBox_TextChanged));
            _dateBox3?.RemoveHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(DateBox_TextChanged));
            _dateBox1?.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(DateBox_TextChanged));
            _dateBox2?.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(DateBox_TextChanged));
            _dateBox3?.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(DateBox_TextChanged));
            // Pairs with the removal in OnUnloaded, so only a loaded selector rebuilds its lists
            // on culture changes.
            SiCLanguageManager.CultureChanged += OnCultureChanged;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            SiCLanguageManager.CultureChanged -= OnCultureChanged;
        }

        /// <summary>
        /// Rebuilds the items from CultureInfo.CurrentCulture. A new pattern can move month, day
        /// and year to different slots, and DateValue is then re-rendered into them.
        /// </summary>
        private void OnCultureChanged(object sender, CultureChangeEventArgs e)
        {
            SetupDateSelector();
        }
    }
}
