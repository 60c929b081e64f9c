/*
 * Exposes a slider value and four button commands, and turns each one into a call on the
 * SiCScanLiveViewViewModel held in DataContext. A slider change builds a PUT range info carrying
 * the new value and calls SendLiveViewData with all four click flags false. Each button's Executed
 * handler calls it with only its own flag true. Command bindings are added in the Loaded handler
 * rather than the constructor, so the commands have no handlers before the control first loads.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiCommonGUI.Controls.Acquire
{
    public class SiCScanLiveViewOptionsControl : Control
    {
        #region Dependency Properties

        #region SliderValue
        /// <summary>
        /// These attributes show SliderValue in the designer's property grid under the given
        /// category with the given description.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Wert des Slider Values")]
        #endregion
        public double SliderValue
        {
            get { return (double)GetValue(SliderValueProperty); }
            set { SetValue(SliderValueProperty, value); }
        }

        /// <summary>
        /// Registered with a default of 0.0, a changed callback that forwards the value, and a
        /// coerce callback; the coercion returns the base value as is, so any double, including
        /// negative or NaN, is stored unchanged.
        /// </summary>
        public static readonly DependencyProperty SliderValueProperty =
            DependencyProperty.Register("SliderValue", typeof(double), typeof(SiCScanLiveViewOptionsControl),
            new FrameworkPropertyMetadata(default(double),
                    new PropertyChangedCallback(SliderValuePropertyChanged),
                    new CoerceValueCallback(SliderValueCoerceValue)
                ));

        /// <summary>
        /// Runs after the stored value changes, on the instance that changed; the cast guard makes
        /// it do nothing for any other sender.
        /// </summary>
        private static void SliderValuePropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCScanLiveViewOptionsControl control = sender as SiCScanLiveViewOptionsControl;
            if (control != null)
            {
                if(args.NewValue != null)
                {
                    if (args.OldValue != args.NewValue)
                    {
                        double sliderVal = (double)args.NewValue;

                        // Example: a slider moved to 3.5 yields a range info with m_dValue 3.5 and
                        // action iActionPUT, and SendLiveViewData then calls the view model with
                        // (false, false, false, false), so no button is reported as clicked.
                        VelleVan.Consts.SiSRangeInfo rangeInfo = new SiSRangeInfo();
                        rangeInfo.eMsgAction = VelleVan.Consts.SiEMessageAction.iActionPUT;
                        rangeInfo.m_dValue = sliderVal;

                        control.SendLiveViewData(rangeInfo, false, false, false, false);
                    }
                }
            }
        }

        private static object SliderValueCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion
        #region Routed commands
        /// <summary>
        /// These are read-only properties so buttons in the control template can bind their Command
        /// to them; each control instance holds its own four command objects, because the backing
        /// fields are instance fields, not static.
        /// </summary>
        public RoutedUICommand HDRButtonClickCommand
        {
            get { return _hdrButtonClickCommand; }
        }

        public RoutedUICommand MultiDiesButtonClickCommand
        {
            get { return _multiDiesButtonClickCommand; }
        }

        public RoutedUICommand SingleDieButtonClickCommand
        {
            get { return _singleDieButtonClickCommand; }
        }

        public RoutedUICommand DeviceButtonClickCommand
        {
            get { return _deviceButtonClickCommand; }
        }

        /// <summary>
        /// Name and text are the same string, and the owner is this control type; no input gestures
        /// are given, so the command has no keyboard shortcut of its own.
        /// </summary>
        private readonly RoutedUICommand _hdrButtonClickCommand =
            new RoutedUICommand("HDRButtonClickCommand", "HDRButtonClickCommand", typeof(SiCScanLiveViewOptionsControl));

        private readonly RoutedUICommand _multiDiesButtonClickCommand =
            new RoutedUICommand("MultiDiesButtonClickCommand", "MultiDiesButtonClickCommand", typeof(SiCScanLiveViewOptionsControl));

        private readonly RoutedUICommand _singleDieButtonClickCommand =
            new RoutedUICommand("SingleDieButtonClickCommand", "SingleDieButtonClickCommand", typeof(SiCScanLiveViewOptionsControl));

        private readonly RoutedUICommand _deviceButtonClickCommand =
            new RoutedUICommand("DeviceButtonClickCommand", "DeviceButtonClickCommand", typeof(SiCScanLiveViewOptionsControl));

        #endregion

        /// <summary>
        /// Points the default style key at this type so the theme style keyed to it supplies the
        /// template.
        /// </summary>
        static SiCScanLiveViewOptionsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCScanLiveViewOptionsControl),
                new FrameworkPropertyMetadata(typeof(SiCScanLiveViewOptionsControl)));
        }
             

        /// <summary>
        /// Command bindings are not made here; they wait for Loaded, and their removal waits for
        /// Unloaded.
        /// </summary>
        public SiCScanLiveViewOptionsControl()
        {
            this.Loaded += new RoutedEventHandler(SiCScanLiveViewControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SiCScanLiveViewOptionsControl_Unloaded);
        }

        /// <summary>
        /// Adding the bindings to this control's own CommandBindings lets commands raised from
        /// elements inside its template bubble up and reach the handlers below.
        /// </summary>
        void SiCScanLiveViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Bind the routed commands to their event handlers
            this.CommandBindings.Add(new CommandBinding(HDRButtonClickCommand, DoButtonHDRCommand, CanDoButtonHDRCommand));

            this.CommandBindings.Add(new CommandBinding(MultiDiesButtonClickCommand, DoButtonMultiDiesCommand, CanDoButtonMultiDiesCommand));

            this.CommandBindings.Add(new CommandBinding(SingleDieButtonClickCommand, DoButtonSingleDieCommand, CanDoButtonMultiDiesCommand));

            this.CommandBindings.Add(new CommandBinding(DeviceButtonClickCommand, DoButtonDeviceCommand, CanDoButtonDeviceCommand));
        }

        /// <summary>
        /// Runs when the control leaves the visual tree, as the counterpart of the Loaded handler
        /// above.
        /// </summary>
        private void SiCScanLiveViewOptionsControl_Unloaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Remove(new CommandBinding(HDRButtonClickCommand, DoButtonHDRCommand, CanDoButtonHDRCommand));

            this.CommandBindings.Remove(new CommandBinding(MultiDiesButtonClickCommand, DoButtonMultiDiesCommand, CanDoButtonMultiDiesCommand));

            this.CommandBindings.Remove(new CommandBinding(SingleDieButtonClickCommand, DoButtonSingleDieCommand, CanDoButtonSingleDieCommand));

            this.CommandBindings.Remove(new CommandBinding(DeviceButtonClickCommand, DoButtonDeviceCommand, CanDoButtonDeviceCommand));
        }

        // CanExecuteRoutedEventHandler for HDRButtonClickCommand
        private void CanDoButtonHDRCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Returns true unconditionally, so WPF keeps any button bound to the HDR command
            // enabled.
            e.CanExecute = true;
        }

        // CanExecuteRoutedEventHandler for MultiDiesButtonClickCommand
        private void CanDoButtonMultiDiesCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // CanExecuteRoutedEventHandler for SingleDieButtonClickCommand
        private void CanDoButtonSingleDieCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // CanExecuteRoutedEventHandler for DeviceButtonClickCommand
        private void CanDoButtonDeviceCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        // ExecutedRoutedEventHandler for HDRButtonClickCommand
        private void DoButtonHDRCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Sets only the third flag, clickHDR; the flag order is multiDie, singleDie, HDR,
            // device.
            SendLiveViewData(null, false, false, true, false);
        }

        // ExecutedRoutedEventHandler for MultiDiesButtonClickCommand
        private void DoButtonMultiDiesCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // First flag: multi-die.
            SendLiveViewData(null, true, false, false, false);
        }

        // ExecutedRoutedEventHandler for SingleDieButtonClickCommand
        private void DoButtonSingleDieCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Second flag: single die.
            SendLiveViewData(null, false, true, false, false);
        }

        // ExecutedRoutedEventHandler for DeviceButtonClickCommand
        private void DoButtonDeviceCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Fourth flag: device.
            SendLiveViewData(null, false, false, false, true);
        }

        /// <summary>
        /// Looks up the view model through DataContext on every call, so it follows DataContext
        /// changes; when DataContext is null or of another type, the call is silently dropped. The
        /// four flags pass through in the same order.
        /// </summary>
        private void SendLiveViewData(VelleVan.Consts.SiSRangeInfo rangeInfo, bool clickMultiDie, bool clickSingleDie, bool clickHDR, bool clickDevice)
        {
            SiCScanLiveViewViewModel scanLiveViewVM = this.DataContext as SiCScanLiveViewViewModel;
            if (scanLiveViewVM != null)
            {
                scanLiveViewVM.SendScanLiveViewDataData(clickMultiDie, clickSingleDie, clickHDR, clickDevice);
            }
        }
    }
}
