/*
 * Tile control for a configuration option with three yes/no radio states that reports the user's
 * choice to the selection-list manager. Incoming nullable values (RadioMsgValue, RadioMsgAddValue,
 * RadioMsgThirdValue) are mirrored by their coerce callbacks into IsRadio1Checked, IsRadio2Checked
 * and IsRadio3Checked. When one of those turns true and differs from the matching flag on the
 * SiCConfigOptionInfoViewModel DataContext, SendMessage is queued on the dispatcher. SendMessage
 * then builds an SiSConfigOptionInfo from all three radio states, both path texts and the option
 * id, and sends it with the control's SelectionListKey. Product is filled from the running
 * application's info when the control is constructed.
 */
using System;
using System.ComponentModel;
using System.Windows;

using VelleVan.Consts;

using SiCommonGUI.ViewModel.Data;

using FenraNo.Base;
using FenraNo.SelectionList;
using SiCommonGUI.Managers;
using System.Windows.Threading;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCTilePresenterItemControlConfigOptionsMultiToggle : SiCTilePresenterItemControl
    {
        #region Dependency Properties
        /// <summary>
        /// The default of eLanvirio is replaced in the constructor by the running product.
        /// </summary>
        public static readonly DependencyProperty ProductProperty = DependencyProperty.Register(
          "Product", typeof(EProduct), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle), new PropertyMetadata(EProduct.eLanvirio));

        /// <summary>
        /// Aktuelles Produkt
        /// </summary>
        public EProduct Product
        {
            get { return (EProduct)GetValue(ProductProperty); }
            set { SetValue(ProductProperty, value); }
        }
        /// <summary>
        /// Check Zustand der Yes / No RadioButtons
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Check Zustand der Yes / No RadioButtons")]
        public bool IsRadio1Checked
        {
            get { return (bool)GetValue(IsRadio1CheckedProperty); }
            set { SetValue(IsRadio1CheckedProperty, value); }
        }

        /// <summary>
        /// Starts false; every change, whether from the UI, a binding or the coerce callback of
        /// RadioMsgValue, runs IsRadio1CheckedPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty IsRadio1CheckedProperty = DependencyProperty.Register(
            "IsRadio1Checked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsRadio1CheckedPropertyChanged)));

        /// <summary>
        /// RadioButton changed
        /// </summary>
        /// <param name="sender">Das Objekt selbst</param>
        /// <param name="args">Der neue Wert</param>
        private static void IsRadio1CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCTilePresenterItemControlConfigOptionsMultiToggle control)
            {
                if (args.NewValue != null)
                {
                    bool bValue = (bool)args.NewValue;
                    // Only a change to true can send, so unchecking a radio on its own never
                    // produces a message. Nothing is sent while DataContext is not a
                    // SiCConfigOptionInfoViewModel.
                    if (bValue)
                    {
                        var options = control.DataContext as SiCConfigOptionInfoViewModel;
                        if (options != null)
                        {
                            // The comparison suppresses a send when the radio only reflects what
                            // the view model already holds. Example: BoolValue false and
                            // IsRadio1Checked turning true queues a message; with BoolValue
                            // already true nothing is sent.
                            if (!options.BoolValue.Equals(bValue))
                            {
                                // BeginInvoke returns at once and runs SendMessage later on the UI
                                // thread at Render priority. The message therefore reads all radio
                                // states as they stand once the current property change has
                                // finished, not in the middle of it.
                                control.Dispatcher.BeginInvoke(
                                    () => control.SendMessage(),
                                    DispatcherPriority.Render);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibung der DependencyProperty")]
        public bool IsRadio2Checked
        {
            get { return (bool)GetValue(IsRadio2CheckedProperty); }
            set { SetValue(IsRadio2CheckedProperty, value); }
        }

        public static readonly DependencyProperty IsRadio2CheckedProperty = DependencyProperty.Register(
            "IsRadio2Checked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsRadio2CheckedPropertyChanged)));

        /// <summary>
        /// RadioButton changed
        /// </summary>
        /// <param name="sender">Das Objekt selbst</param>
        /// <param name="args">Der neue Wert</param>
        private static void IsRadio2CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCTilePresenterItemControlConfigOptionsMultiToggle control)
            {
                if (args.NewValue != null && control is SiCTilePresenterItemControlConfigOptionsMultiToggle slideControl)
                {
                    if (args.NewValue != null)
                    {
                        bool bValue = (bool)args.NewValue;
                        if (bValue)
                        {
                            var options = control.DataContext as SiCConfigOptionInfoViewModel;
                            if (options != null)
                            {
                                // Same rule as for the first radio, but compared against
                                // AdditionalBoolValue; the message that follows still carries all
                                // three radio states.
                                if (!options.AdditionalBoolValue.Equals(bValue))
                                {
                                    control.Dispatcher.BeginInvoke(
                                        () => control.SendMessage(),
                                        DispatcherPriority.Render);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibung der DependencyProperty")]
        public bool IsRadio3Checked
        {
            get { return (bool)GetValue(IsRadio3CheckedProperty); }
            set { SetValue(IsRadio3CheckedProperty, value); }
        }

        public static readonly DependencyProperty IsRadio3CheckedProperty = DependencyProperty.Register(
            "IsRadio3Checked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsRadio3CheckedPropertyChanged)));

        /// <summary>
        /// RadioButton changed
        /// </summary>
        /// <param name="sender">Das Objekt selbst</param>
        /// <param name="args">Der neue Wert</param>
        private static void IsRadio3CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCTilePresenterItemControlConfigOptionsMultiToggle control)
            {
                if (args.NewValue != null && control is SiCTilePresenterItemControlConfigOptionsMultiToggle slideControl)
                {
                    if (args.NewValue != null)
                    {
                        bool bValue = (bool)args.NewValue;
                        if (bValue)
                        {
                            var options = control.DataContext as SiCConfigOptionInfoViewModel;
                            if (options != null)
                            {
                                // Same rule again, compared against ThirdBoolValue.
                                if (!options.ThirdBoolValue.Equals(bValue))
                                {
                                    control.Dispatcher.BeginInvoke(
                                        () => control.SendMessage(),
                                        DispatcherPriority.Render);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibung der DependencyProperty")]
        public string PathText
        {
            get { return (string)GetValue(PathTextProperty); }
            set { SetValue(PathTextProperty, value); }
        }

        /// <summary>
        /// Copied into m_sCustomData when a message is built; the registered default is an empty
        /// string, not null.
        /// </summary>
        public static readonly DependencyProperty PathTextProperty = DependencyProperty.Register(
            "PathText", typeof(string), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibung der DependencyProperty")]
        public string PathText2
        {
            get { return (string)GetValue(PathText2Property); }
            set { SetValue(PathText2Property, value); }
        }

        /// <summary>
        /// Copied into m_sCustomData2 when a message is built; the default is an empty string.
        /// </summary>
        public static readonly DependencyProperty PathText2Property = DependencyProperty.Register(
            "PathText2", typeof(string), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibung der DependencyProperty")]
        public bool? RadioMsgValue
        {
            get { return (bool?)GetValue(RadioMsgValueProperty); }
            set { SetValue(RadioMsgValueProperty, value); }
        }

        /// <summary>
        /// Nullable input for the first radio. Its work is done in the coerce callback, which runs
        /// whenever a new value is set, including through a binding.
        /// </summary>
        public static readonly DependencyProperty RadioMsgValueProperty = DependencyProperty.Register(
            "RadioMsgValue", typeof(bool?), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
            new FrameworkPropertyMetadata(null, RadioMsgValuePropertyChanged, RadioMsgValueCoerceValue));

        /// <summary>
        /// Changed data Value
        /// </summary>
        /// <param name="sender">Das Objekt selbst</param>
        /// <param name="args">Der neue Wert</param>
        private static void RadioMsgValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Die CoerceValue-Methode für RadioMsgValueProperty.
        /// </summary>
        /// <param name="sender">Das Objekt selbst</param>
        /// <param name="baseValue">Der neue Wert</param>
        /// <returns>Der koerzierte Wert.</returns>
        private static object RadioMsgValueCoerceValue(DependencyObject sender, object baseValue)
        {
            // Used only for its side effect: the value is returned unchanged, and a non-null value
            // is copied into IsRadio1Checked. Null leaves the radio as it was.
            if (sender is SiCTilePresenterItemControlConfigOptionsMultiToggle test)
            {
                if (baseValue != null)
                {
                    bool bValue = (bool)baseValue;

                    if (bValue)
                    {
                        // SetCurrentValue changes the effective value without replacing a binding
                        // on IsRadio1Checked. The change still runs
                        // IsRadio1CheckedPropertyChanged, which can queue a message when the new
                        // value is true and differs from BoolValue.
                        test.SetCurrentValue(IsRadio1CheckedProperty, true);
                    }
                    else
                    {
                        test.SetCurrentValue(IsRadio1CheckedProperty, false);
                    }
                }
            }
            return baseValue;
        }

        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibung der DependencyProperty")]
        public bool? RadioMsgAddValue
        {
            get { return (bool?)GetValue(RadioMsgAddValueProperty); }
            set { SetValue(RadioMsgAddValueProperty, value); }
        }

        /// <summary>
        /// Nullable input for the second radio; the coerce callback mirrors a non-null value into
        /// IsRadio2Checked.
        /// </summary>
        public static readonly DependencyProperty RadioMsgAddValueProperty = DependencyProperty.Register(
            "RadioMsgAddValue", typeof(bool?), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
            new FrameworkPropertyMetadata(null, RadioMsgAddValuePropertyChanged, RadioMsgAddValueCoerceValue));

        /// <summary>
        /// Changed data Value
        /// </summary>
        /// <param name="sender">Das Objekt selbst</param>
        /// <param name="args">Der neue Wert</param>
        private static void RadioMsgAddValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Die CoerceValue-Methode für RadioMsgAddValueProperty.
        /// </summary>
        /// <param name="sender">Das Objekt selbst</param>
        /// <param name="baseValue">Der neue Wert</param>
        /// <returns>Der koerzierte Wert.</returns>
        private static object RadioMsgAddValueCoerceValue(DependencyObject sender, object baseValue)
        {
            if (sender is SiCTilePresenterItemControlConfigOptionsMultiToggle test)
            {
                if (baseValue != null)
                {
                    bool bValue = (bool)baseValue;

                    if (bValue)
                    {
                        // As for the first radio, the binding on IsRadio2Checked is kept, and its
                        // changed callback compares against AdditionalBoolValue.
                        test.SetCurrentValue(IsRadio2CheckedProperty, true);
                    }
                    else
                    {
                        test.SetCurrentValue(IsRadio2CheckedProperty, false);
                    }
                }
            }
            return baseValue;
        }



        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Beschreibung der DependencyProperty")]
        public bool? RadioMsgThirdValue
        {
            get { return (bool?)GetValue(RadioMsgThirdValueProperty); }
            set { SetValue(RadioMsgThirdValueProperty, value); }
        }

        /// <summary>
        /// Nullable input for the third radio; the coerce callback mirrors a non-null value into
        /// IsRadio3Checked.
        /// </summary>
        public static readonly DependencyProperty RadioMsgThirdValueProperty = DependencyProperty.Register(
            "RadioMsgThirdValue", typeof(bool?), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
            new FrameworkPropertyMetadata(null, RadioMsgThirdValuePropertyChanged, RadioMsgThirdValueCoerceValue));

        /// <summary>
        /// Changed data Value
        /// </summary>
        /// <param name="sender">Das Objekt selbst</param>
        /// <param name="args">Der neue Wert</param>
        private static void RadioMsgThirdValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Die CoerceValue-Methode für RadioMsgThirdValueProperty.
        /// </summary>
        /// <param name="sender">Das Objekt selbst</param>
        /// <param name="baseValue">Der neue Wert</param>
        /// <returns>Der koerzierte Wert.</returns>
        private static object RadioMsgThirdValueCoerceValue(DependencyObject sender, object baseValue)
        {
            if (sender is SiCTilePresenterItemControlConfigOptionsMultiToggle test)
            {
                if (baseValue != null)
                {
                    bool bValue = (bool)baseValue;

                    if (bValue)
                    {
                        // The binding on IsRadio3Checked is kept, and its changed callback
                        // compares against ThirdBoolValue.
                        test.SetCurrentValue(IsRadio3CheckedProperty, true);
                    }
                    else
                    {
                        test.SetCurrentValue(IsRadio3CheckedProperty, false);
                    }
                }
            }
            return baseValue;
        }

        #endregion

        /// <summary>
        /// Creates the message data object
        /// </summary>
        /// <returns>The option info for the message</returns>
        protected SiSConfigOptionInfo GenerateMessageData()
        {
            // A new option object is built for every message. Fields not assigned below keep the
            // defaults of a fresh SiSConfigOptionInfo.
            SiSConfigOptionInfo option = new SiSConfigOptionInfo();

            // All three radio flags are written explicitly, false as well as true, so each message
            // reports the complete state and not just the radio that changed.
            if (IsRadio1Checked)
            {
                option.m_boolValue = true;
            }
            else
            {
                option.m_boolValue = false;
            }
            if (IsRadio2Checked)
            {
                option.m_additionalBoolValue = true;
            }
            else
            {
                option.m_additionalBoolValue = false;
            }

            if (IsRadio3Checked)
            {
                option.m_thirdBoolValue = true;
            }
            else
            {
                option.m_thirdBoolValue = false;
            }

            // A null path text leaves m_sCustomData at its default instead of writing null into
            // it; the same holds for m_sCustomData2.
            if (PathText != null)
            {
                option.m_sCustomData = PathText;
            }
            if (PathText2 != null)
            {
                option.m_sCustomData2 = PathText2;
            }


            // Without a SiCConfigOptionInfoViewModel DataContext, m_eOption keeps its default
            // value.
            var dataContext = DataContext as SiCConfigOptionInfoViewModel;
            if (dataContext != null)
            {
                option.m_eOption = dataContext.Option;
            }


            return option;
        }

        /// <summary>
        /// sends the control message
        /// </summary>
        protected void SendMessage()
        {
            // This runs from the dispatcher queue, so the radio states, path texts and DataContext
            // are read when it executes, not when the change was detected.
            var messageData = new VelleVan.Consts.SiSMessageWFASelectionListData();
            messageData.m_ConfigOptionInfo = GenerateMessageData();
            // SelectionListKey comes from the base tile control and identifies the list to which
            // the message belongs.
            messageData.selectionListKey = SelectionListKey;

            SiCSelectionListManager.Instance.Send(messageData);
        }
        public SiCTilePresenterItemControlConfigOptionsMultiToggle()
        {
            // Sets Product as a local value read from the application information singleton. This
            // takes precedence over the registered default and over style setters, while a
            // property assignment made later, for example in XAML, replaces it.
            Product = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;
        }
    }
}
