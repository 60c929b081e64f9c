using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Windows;
using System.Windows.Threading;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Tile with two radio buttons and one check button for a config option. Values from the core
    /// arrive through the three Msg properties and set the buttons. A user change to a button sends
    /// the state of all three back through SendMessage.
    /// </summary>
    internal class SiCTilePresenterItemControlConfigOptionsParallelMilling : SiCTilePresenterItemControl
    {
        /// <summary>
        /// Dependency property for the checked state of RadioButton1.
        /// </summary>
        public static readonly DependencyProperty IsRadio1CheckedProperty =
            DependencyProperty.Register("IsRadio1Checked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsParallelMilling),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsRadio1CheckedPropertyChanged)));

        /// <summary> Description of the IsRadio1CheckedProperty dependency property. </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Checked-Zustand des RadioButtons")]
        public bool IsRadio1Checked
        {
            get
            {
                return (bool)GetValue(IsRadio1CheckedProperty);
            }
            set
            {
                SetValue(IsRadio1CheckedProperty, value);
            }
        }

        /// <summary>
        /// Property changed trigger for IsRadio1Checked DependencyProperty
        /// </summary>
        /// <param name="sender">DependencyObject, which owns the changed Property</param>
        /// <param name="args">DependencyPropertyChangedEventArgs with event data for change</param>
        private static void IsRadio1CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // get sender object, which owns the changed Property
            SiCTilePresenterItemControlConfigOptionsParallelMilling ctrl = sender as SiCTilePresenterItemControlConfigOptionsParallelMilling;
            // Only turning a radio on sends, so the partner radio turning off adds no second
            // message. The comparison skips a value that already matches BoolValue, so a state the
            // view model already holds is not sent back.
            if (ctrl != null)
            {
                if (args.NewValue != null)
                {
                    bool newValue = (bool)args.NewValue;
                    if (newValue)
                    {
                        SiCConfigOptionInfoViewModel vm = ctrl.DataContext as SiCConfigOptionInfoViewModel;
                        if (vm != null && vm.BoolValue != newValue)
                        {
                            // Asynchron für den Nachrichtenversand benutzen, damit diese erst gesendet wird, wenn
                            // die GUI in den Idle geht. Andernfalls kommt ein negatives Feedback vor Anzeigenabschluss.
                            ctrl.Dispatcher.BeginInvoke(
                                   new Action(() =>
                                   {
                                       ctrl.SendMessage();
                                   }),
                                   DispatcherPriority.Render);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Dependency property for the checked state of RadioButton2.
        /// </summary>
        public static readonly DependencyProperty IsRadio2CheckedProperty =
            DependencyProperty.Register("IsRadio2Checked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsParallelMilling),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsRadio2CheckedPropertyChanged)));

        /// <summary> Description of the IsRadio2CheckedProperty dependency property. </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Checked-Zustand des RadioButtons")]
        public bool IsRadio2Checked
        {
            get
            {
                return (bool)GetValue(IsRadio2CheckedProperty);
            }
            set
            {
                SetValue(IsRadio2CheckedProperty, value);
            }
        }

        /// <summary>
        /// Property changed trigger for IsRadio2Checked DependencyProperty
        /// </summary>
        /// <param name="sender">DependencyObject, which owns the changed Property</param>
        /// <param name="args">DependencyPropertyChangedEventArgs with event data for change</param>
        private static void IsRadio2CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // get sender object, which owns the changed Property
            SiCTilePresenterItemControlConfigOptionsParallelMilling ctrl = sender as SiCTilePresenterItemControlConfigOptionsParallelMilling;
            // Same rules as IsRadio1Checked, compared against AdditionalBoolValue.
            if (ctrl != null)
            {
                if (args.NewValue != null)
                {
                    bool newValue = (bool)args.NewValue;
                    if (newValue)
                    {
                        SiCConfigOptionInfoViewModel vm = ctrl.DataContext as SiCConfigOptionInfoViewModel;
                        if (vm != null && vm.AdditionalBoolValue != newValue)
                        {
                            // Asynchron für den Nachrichtenversand benutzen, damit diese erst gesendet wird, wenn
                            // die GUI in den Idle geht. Andernfalls kommt ein negatives Feedback vor Anzeigenabschluss.
                            ctrl.Dispatcher.BeginInvoke(
                                new Action(() =>
                                {
                                    ctrl.SendMessage();
                                }),
                                DispatcherPriority.Render);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dependency property for the checked state of CheckButton1.
        /// </summary>
        public static readonly DependencyProperty IsCheck1CheckedProperty =
            DependencyProperty.Register("IsCheck1Checked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsParallelMilling),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsCheck1CheckedPropertyChanged)));

        /// <summary> Description of the IsCheck1CheckedProperty dependency property. </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Checked-Zustand des CheckButtons")]
        public bool IsCheck1Checked
        {
            get
            {
                return (bool)GetValue(IsCheck1CheckedProperty);
            }
            set
            {
                SetValue(IsCheck1CheckedProperty, value);
            }
        }

        /// <summary>
        /// Property changed trigger for IsCheck1CheckedProperty DependencyProperty
        /// </summary>
        /// <param name="sender">DependencyObject, which owns the changed Property</param>
        /// <param name="args">DependencyPropertyChangedEventArgs with event data for change</param>
        private static void IsCheck1CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // get sender object, which owns the changed Property
            SiCTilePresenterItemControlConfigOptionsParallelMilling ctrl = sender as SiCTilePresenterItemControlConfigOptionsParallelMilling;
            // Unlike the radios, the check button sends on both checking and unchecking, whenever
            // the new state differs from ThirdBoolValue.
            if (ctrl != null)
            {
                if (args.NewValue != null)
                {
                    bool newValue = (bool)args.NewValue;

                    SiCConfigOptionInfoViewModel vm = ctrl.DataContext as SiCConfigOptionInfoViewModel;
                    if (vm != null && vm.ThirdBoolValue != newValue)
                    {
                        // Asynchron für den Nachrichtenversand benutzen, damit diese erst gesendet wird, wenn
                        // die GUI in den Idle geht. Andernfalls kommt ein negatives Feedback vor Anzeigenabschluss.
                        ctrl.Dispatcher.BeginInvoke(
                               new Action(() =>
                               {
                                   ctrl.SendMessage();
                               }),
                               DispatcherPriority.Render);
                    }
                }
            }
        }

        /// <summary>
        /// Input from the core for radio 1. A null value leaves the button as it is. The coerce
        /// callback is used only for its side effect and always returns the value unchanged, while
        /// the changed callback is empty.
        /// </summary>
        public static readonly DependencyProperty RadioMsgValueProperty =
            DependencyProperty.Register("RadioMsgValue", typeof(Nullable<bool>), typeof(SiCTilePresenterItemControlConfigOptionsParallelMilling),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(RadioMsgValuePropertyChanged),
                    new CoerceValueCallback(RadioMsgValueCoerceValue)));

        /// <summary> Description of the RadioMsgValueProperty dependency property. </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Beschreibung der DependencyProperty")]
        public Nullable<bool> RadioMsgValue
        {
            get
            {
                return (Nullable<bool>)GetValue(RadioMsgValueProperty);
            }
            set
            {
                SetValue(RadioMsgValueProperty, value);
            }
        }

        /// <summary>
        /// Property changed trigger for RadioMsgValueProperty DependencyProperty
        /// </summary>
        /// <param name="sender">DependencyObject, which owns the changed Property</param>
        /// <param name="args">DependencyPropertyChangedEventArgs with event data for change</param>
        private static void RadioMsgValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary> RadioMsgValueCoerceValue handler. </summary>
        private static Object RadioMsgValueCoerceValue(DependencyObject sender, Object baseValue)
        {
            // get sender object, which owns the CoerceValue Property
            SiCTilePresenterItemControlConfigOptionsParallelMilling ctrl = sender as SiCTilePresenterItemControlConfigOptionsParallelMilling;
            if (ctrl != null)
            {
                if (baseValue != null)
                {
                    // SetCurrentValue changes the button state without replacing a binding on
                    // IsRadio1Checked. True runs IsRadio1CheckedPropertyChanged, which sends only
                    // when the view model differs. False only unchecks and never sends.
                    bool newValue = (bool)baseValue;

                    // Set RadioButton
                    if (newValue)
                    {
                        ctrl.SetCurrentValue(IsRadio1CheckedProperty, true);
                    }
                    else
                    {
                        ctrl.SetCurrentValue(IsRadio1CheckedProperty, false);
                    }
                }
            }
            return baseValue;
        }

        /// <summary>
        /// Input from the core for radio 2, with the same rules as RadioMsgValue applied to
        /// IsRadio2Checked.
        /// </summary>
        public static readonly DependencyProperty RadioMsgAddValueProperty =
            DependencyProperty.Register("RadioMsgAddValue", typeof(Nullable<bool>), typeof(SiCTilePresenterItemControlConfigOptionsParallelMilling),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(RadioMsgAddValuePropertyChanged),
                    new CoerceValueCallback(RadioMsgAddValueCoerceValue)));

        /// <summary> Description of the RadioMsgAddValueProperty dependency property. </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Beschreibung der DependencyProperty")]
        public Nullable<bool> RadioMsgAddValue
        {
            get
            {
                return (Nullable<bool>)GetValue(RadioMsgAddValueProperty);
            }
            set
            {
                SetValue(RadioMsgAddValueProperty, value);
            }
        }

        /// <summary>
        /// Property changed trigger for RadioMsgAddValueProperty DependencyProperty
        /// </summary>
        /// <param name="sender">DependencyObject, which owns the changed Property</param>
        /// <param name="args">DependencyPropertyChangedEventArgs with event data for change</param>
        private static void RadioMsgAddValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary> RadioMsgAddValueCoerceValue handler. </summary>
        private static Object RadioMsgAddValueCoerceValue(DependencyObject sender, Object baseValue)
        {
            // get sender object, which owns the CoerceValue Property
            SiCTilePresenterItemControlConfigOptionsParallelMilling ctrl = sender as SiCTilePresenterItemControlConfigOptionsParallelMilling;
            if (ctrl != null)
            {
                if (baseValue != null)
                {
                    // As for radio 1, true checks radio 2 and may send, while false only unchecks
                    // it.
                    bool newValue = (bool)baseValue;

                    // Set RadioButton
                    if (newValue)
                    {
                        ctrl.SetCurrentValue(IsRadio2CheckedProperty, true);
                    }
                    else
                    {
                        ctrl.SetCurrentValue(IsRadio2CheckedProperty, false);
                    }
                }
            }
            return baseValue;
        }

        /// <summary>
        /// Input for the check button. Only a coerce callback is registered, and it copies any
        /// non-null value into IsCheck1Checked.
        /// </summary>
        public static readonly DependencyProperty CheckMsgValueProperty =
            DependencyProperty.Register("CheckMsgValue", typeof(Nullable<bool>), typeof(SiCTilePresenterItemControlConfigOptionsParallelMilling),
                new FrameworkPropertyMetadata(null, null, new CoerceValueCallback(CheckMsgValueCoerceValue)));

        /// <summary> Description of the CheckMsgValueProperty dependency property. </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Wert for thirdBoolValue in der Nachricht")]
        public Nullable<bool> CheckMsgValue
        {
            get
            {
                return (Nullable<bool>)GetValue(CheckMsgValueProperty);
            }
            set
            {
                SetValue(CheckMsgValueProperty, value);
            }
        }

        /// <summary> CheckMsgValueCoerceValue handler. </summary>
        private static Object CheckMsgValueCoerceValue(DependencyObject sender, Object baseValue)
        {
            // get sender object, which owns the CoerceValue Property
            SiCTilePresenterItemControlConfigOptionsParallelMilling ctrl = sender as SiCTilePresenterItemControlConfigOptionsParallelMilling;
            if (ctrl != null)
            {
                if (baseValue != null)
                {
                    // Unlike the radios, a false value here can also send a message when it
                    // differs from ThirdBoolValue.
                    bool newValue = (bool)baseValue;
                    ctrl.SetCurrentValue(IsCheck1CheckedProperty, newValue);
                }
            }
            return baseValue;
        }

        /// <summary>
        /// Generates Message data.
        /// </summary>
        /// <returns>Message data</returns>
        protected SiSConfigOptionInfo GenerateMessageData()
        {
            // Every message carries all three button states, not just the one that changed. It is
            // built when the deferred send runs, so it reflects the state at that moment. If
            // DataContext is not a SiCConfigOptionInfoViewModel, m_eOption keeps its default.
            SiSConfigOptionInfo configInfo = new SiSConfigOptionInfo();
            if(IsRadio1Checked)
            {
                configInfo.m_boolValue = true;
            }
            else
            {
                configInfo.m_boolValue = false;
            }

            if (IsRadio2Checked)
            {
                configInfo.m_additionalBoolValue = true;
            }
            else
            {
                configInfo.m_additionalBoolValue = false;
            }

            if (IsCheck1Checked)
            {
                configInfo.m_thirdBoolValue = true;
            }
            else
            {
                configInfo.m_thirdBoolValue = false;
            }

            SiCConfigOptionInfoViewModel vm = this.DataContext as SiCConfigOptionInfoViewModel;
            if (vm != null)
            {
                configInfo.m_eOption = vm.Option;
            }

            return configInfo;
        }

        /// <summary>
        /// Sends message to the core.
        /// </summary>
        protected void SendMessage()
        {
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.m_ConfigOptionInfo = GenerateMessageData();
            data.selectionListKey = SelectionListKey;

            SiCSelectionListManager.Instance.Send(data);
        }
    }
}
