/*
 * A search box whose template must supply a TextBox named PART_SearchTextBox. It posts a
 * patient-search message with the box text on Return, through SendMessageCommand with the
 * parameter "SendText" or "EmptyText", and once more with empty text when the user empties a box
 * whose content was already sent. The initial text comes from the Data of the step menu item found
 * for this control. A change handler on that Data reloads the text. Data may carry a control
 * sequence that splits the visible text from letters that switch automation mode and the
 * clear-button and watermark visibility.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.StepMenu;
using FenraNo.StepMenu;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiCommonGUI.Controls.Administration
{
    public class SiCPatientSearchControl : Control
    {
        #region DependencyProperty
        /// <summary>
        /// The defaults, a hidden clear button and a visible watermark, match an empty search box.
        /// </summary>
        public static readonly DependencyProperty ClearButtonVisibilityProperty =
            DependencyProperty.Register("ClearButtonVisibility", typeof(Visibility), typeof(SiCPatientSearchControl), new FrameworkPropertyMetadata(Visibility.Collapsed));

        [Category("Evvovik")]
        [Description("Steuert die Sichtbarkeit des ClearButtons")]
        [Browsable(true)]
        public Visibility ClearButtonVisibility
        {
            get { return (Visibility)GetValue(ClearButtonVisibilityProperty); }
            set { SetValue(ClearButtonVisibilityProperty, value); }
        }

        public static readonly DependencyProperty WaterMarkVisibilityProperty =
            DependencyProperty.Register("WaterMarkVisibility", typeof(Visibility), typeof(SiCPatientSearchControl), new FrameworkPropertyMetadata(Visibility.Visible));

        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Steuert die Sichtbarkeit des Wasserzeichens")]
        public Visibility WaterMarkVisibility
        {
            get { return (Visibility)GetValue(WaterMarkVisibilityProperty); }
            set { SetValue(WaterMarkVisibilityProperty, value); }
        }
        #endregion
        public static readonly DependencyProperty SearchBoxMaxWidthProperty =
            DependencyProperty.Register("SearchBoxMaxWidth", typeof(double), typeof(SiCPatientSearchControl), new FrameworkPropertyMetadata(240.0));

        [Browsable(true)]
        [Description("Gibt die maximale Breite des Controls an.")]
        [Category("Evvovik")]
        public double SearchBoxMaxWidth
        {
            get { return (double)GetValue(SearchBoxMaxWidthProperty); }
            set { SetValue(SearchBoxMaxWidthProperty, value); }
        }

        /// <summary>
        /// Null until OnApplyTemplate finds the template part. The SearchText getter dereferences
        /// it without a check, so it needs the template to be applied first.
        /// </summary>
        public TextBox searchTextBox = null;

        /// <summary>
        /// True only while the SearchText setter writes to the box, so searchTextBox_TextChanged
        /// can ignore changes the control makes itself.
        /// </summary>
        private bool inSetValue = false;

        /// <summary>
        /// While true, the clear-button and watermark visibility follow whether the text is empty.
        /// The control-sequence letter 'a' turns this off and 'A' turns it back on.
        /// </summary>
        private bool isGUIAutomation;

        /// <summary>
        /// Records that the current non-empty text has been posted, so emptying the box later posts
        /// exactly one empty search.
        /// </summary>
        private bool contentHasBeenSent = false;

        #region UICommands
        private readonly RoutedUICommand _sendMessageCommand;
        public RoutedUICommand SendMessageCommand
        {
            get { return _sendMessageCommand; }
        }
        #endregion
        #region CommandBindings
        //CommandBindings
        private CommandBinding SendMessageCommandBinding = null;

        private void CanDoSendMessageCommand(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Parameters other than the two known strings, and parameters that are not strings, do
        /// nothing.
        /// </summary>
        private void DoSendMessageCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            string source = e.Parameter as string;
            if (source != null)
            {
                switch (source)
                {
                    case "EmptyText":
                        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPatientSearchLevel2(string.Empty));
                        // The setter suppresses TextChanged, so the visibility and the sent flag
                        // are reset by hand below; this line also needs the template part to be
                        // present.
                        SearchText = string.Empty;
                        searchTextBox.CaretIndex = SearchText.Length;
                        this.SetCurrentValue(ClearButtonVisibilityProperty, Visibility.Collapsed);
                        this.SetCurrentValue(WaterMarkVisibilityProperty, Visibility.Visible);
                        contentHasBeenSent = false;
                        break;
                    case "SendText":
                        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPatientSearchLevel2(SearchText));
                        contentHasBeenSent = true;
                        break;
                }
            }
        }
        #endregion

        #region static Constructor
        static SiCPatientSearchControl()
        {
            // One shared descriptor for the item's Data property lets each instance attach and
            // detach its own value-changed handler on whichever item it is bound to.
            itemDataDescriptor = DependencyPropertyDescriptor.FromProperty(SiCStepMenuItemProxy.DataProperty, typeof(SiCStepMenuItemProxy<SiEMenuItemFunction>));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCPatientSearchControl), new FrameworkPropertyMetadata(typeof(SiCPatientSearchControl)));

        }
        #endregion

        public SiCPatientSearchControl()
        {
            isGUIAutomation = true;
            _sendMessageCommand = new RoutedUICommand("Message", "SendMessageCommand", typeof(SiCPatientSearchControl));

            Loaded += (sender, args) =>
            {
                if (searchTextBox != null)
                {
                    searchTextBox.TextChanged += new TextChangedEventHandler(searchTextBox_TextChanged);
                    searchTextBox.KeyDown += new KeyEventHandler(searchTextBox_KeyDown);
                }

                if (item != null)
                {
                    // Removing before adding keeps a single subscription when Loaded runs again
                    // for an item that is still remembered.
                    itemDataDescriptor.RemoveValueChanged(item, ItemDataChanged);
                    itemDataDescriptor.AddValueChanged(item, ItemDataChanged);
                }
                else if (SiCStepMenuHelper.GetStepMenuItem(this) != null)
                {
                    // With no remembered item, this resolves the item, subscribes to its Data and
                    // loads its text in one call.
                    SearchText = GetItemDataString(true);
                }

                #region RegisterCommandBinding
                // The binding is created at the end of the constructor, which runs before any
                // Loaded event, so the field is already set here; it is removed again on Unloaded.
                this.CommandBindings.Add(SendMessageCommandBinding);
                #endregion
            };

            Unloaded += (sender, args) =>
            {
                if (searchTextBox != null)
                {
                    searchTextBox.TextChanged -= new TextChangedEventHandler(searchTextBox_TextChanged);
                    searchTextBox.KeyDown -= new KeyEventHandler(searchTextBox_KeyDown);
                }
                if (item != null)
                {
                    itemDataDescriptor.RemoveValueChanged(item, ItemDataChanged);
                    // Forgetting the item makes the next Loaded resolve it again, through
                    // GetItemDataString, instead of reusing a stale one.
                    item = null;
                }
                #region UnregisterCommandBinding
                this.CommandBindings.Remove(SendMessageCommandBinding);
                #endregion
            };

            SendMessageCommandBinding = new CommandBinding(this.SendMessageCommand, DoSendMessageCommand, CanDoSendMessageCommand);
        }

        private void searchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Return == e.Key)
            {
                // Return posts the current text and leaves it in the box; only the flag changes.
                SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPatientSearchLevel2(SearchText));
                contentHasBeenSent = true;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            TextBox txt = Template.FindName("PART_SearchTextBox", this) as TextBox;
            // The text is reloaded only when the template part really changes, so reapplying the
            // same template keeps what the user typed.
            if (txt != searchTextBox)
            {
                searchTextBox = txt;
                if (searchTextBox != null)
                {
                    // Passing false resolves the item without subscribing; a later Loaded finds
                    // the item set and attaches the Data handler there.
                    SearchText = GetItemDataString(false);
                    if (!string.IsNullOrEmpty(SearchText))
                    {
                        searchTextBox.SelectionStart = SearchText.Length;
                        // Pre-filled text counts as already sent, so clearing it posts an empty
                        // search.
                        contentHasBeenSent = true;
                    }
                }
            }

        }

        #region ControlStringReceive

        /// <summary>
        /// Re-resolves the bound item, moving the Data subscription from the old item to the new
        /// one when refreshValueChanged is true, then returns the item's text through SetText, or
        /// null when no item is found.
        /// </summary>
        protected virtual string GetItemDataString(bool refreshValueChanged)
        {
            var newItem = SiCStepMenuHelper.GetStepMenuItem(this);
            if (item != newItem)
            {
                if (item != null)
                {
                    if (refreshValueChanged)
                        itemDataDescriptor.RemoveValueChanged(item, ItemDataChanged);
                }
                item = newItem;
                if (item != null)
                {
                    if (refreshValueChanged)
                        itemDataDescriptor.AddValueChanged(item, ItemDataChanged);
                }
            }

            if (item != null)
            {
                string source = item.Data as string;
                return SetText(source);
            }
            

            return item?.Data as string;
        }

        /// <summary>
        /// With S standing for the control sequence, "Meier" + S + "a" splits into "Meier" and "a".
        /// The 'a' turns automation off, the visibility block is skipped, and "Meier" is returned.
        /// Empty data or data matching the ignore template returns an empty string and leaves the
        /// visibility alone. Segments after the second one are ignored.
        /// </summary>
        protected string SetText(string data)
        {
            if (!string.IsNullOrEmpty(data) && !SiSStringTemplates.IsIgnore(data))
            {
                string[] output = data.Split(new[] { SiSStringTemplates.GetControlSequence() }, StringSplitOptions.None);

                if (output.Length > 1)
                {
                    if (!string.IsNullOrEmpty(output[1]))
                        ManagedControl(output[1]);
                }

                // In automation mode this overrides any 'X', 'x', 'W' or 'w' letters just applied,
                // so those letters only last when automation is off.
                if (isGUIAutomation)
                {
                    if (output[0] != null && output[0].Length > 0)
                    {
                        this.SetCurrentValue(ClearButtonVisibilityProperty, Visibility.Visible);
                        this.SetCurrentValue(WaterMarkVisibilityProperty, Visibility.Collapsed);
                    }
                    else
                    {
                        this.SetCurrentValue(ClearButtonVisibilityProperty, Visibility.Collapsed);
                        this.SetCurrentValue(WaterMarkVisibilityProperty, Visibility.Visible);
                    }
                }

                return output[0];
            }
            return string.Empty;
        }

        private void ManagedControl(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                // Letters are applied from left to right and unknown letters are skipped. 'A'
                // returns at once, so for "AX" automation is switched on and the 'X' is never
                // seen.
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
                            this.SetCurrentValue(ClearButtonVisibilityProperty, Visibility.Visible);
                            break;
                        case 'x':
                            this.SetCurrentValue(ClearButtonVisibilityProperty, Visibility.Collapsed);
                            break;
                        case 'W':
                            this.SetCurrentValue(WaterMarkVisibilityProperty, Visibility.Visible);
                            break;
                        case 'w':
                            this.SetCurrentValue(WaterMarkVisibilityProperty, Visibility.Collapsed);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        ///     Item whose Data is currently displayed.
        /// </summary>
        private SiCStepMenuItemProxy<SiEMenuItemFunction> item;

        /// <summary>
        ///     <see cref="DependencyPropertyDescriptor"/> to assign a change handler to the Data property of Item.
        /// </summary>
        private static DependencyPropertyDescriptor itemDataDescriptor;

        private void ItemDataChanged(object sender, EventArgs e)
        {
            // Goes through the SearchText setter, so TextChanged is suppressed and the visibility
            // comes only from SetText.
            SearchText = GetItemDataString(true);
        }

        private static void ItemDataPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SiCPatientSearchControl obj = sender as SiCPatientSearchControl;
            if (obj != null)
            {
                obj.OnItemDataChanged(e.NewValue);
            }
        }

        private void OnItemDataChanged(object newValue)
        {
            if (searchTextBox != null)
                searchTextBox.Text = newValue as string;
        }

        public string SearchText
        {
            get { return searchTextBox.Text; }
            set
            {
                if (searchTextBox != null)
                {
                    inSetValue = true;
                    try
                    {
                        searchTextBox.Text = value;
                    }
                    finally
                    {
                        inSetValue = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles only edits made by the user, because programmatic writes are filtered out by
        /// inSetValue.
        /// </summary>
        private void searchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (inSetValue)
                return;

            TextBox txt = sender as TextBox;

            if (isGUIAutomation)
            {
                if (txt != null && txt.Text.Length > 0)
                {
                    this.SetCurrentValue(ClearButtonVisibilityProperty, Visibility.Visible);
                    this.SetCurrentValue(WaterMarkVisibilityProperty, Visibility.Collapsed);
                }
                else
                {
                    this.SetCurrentValue(ClearButtonVisibilityProperty, Visibility.Collapsed);
                    this.SetCurrentValue(WaterMarkVisibilityProperty, Visibility.Visible);
                }
            }
            // Emptying a box whose text was sent posts one empty search; the flag is reset so that
            // later empty changes post nothing more.
            if (txt.Text.Length == 0 && contentHasBeenSent)
            {
                SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAPatientSearchLevel2(SearchText));
                contentHasBeenSent = false;
            }
        }
        #endregion
    }
}
