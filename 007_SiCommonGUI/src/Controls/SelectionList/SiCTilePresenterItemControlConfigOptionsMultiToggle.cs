/*
 * Mirrors up to three on/off settings of one configuration option as IsRadio1Checked,
 * IsRadio2Checked and IsRadio3Checked, and reports changes to the selection list manager. Setting
 * RadioMsgValue, RadioMsgAddValue or RadioMsgThirdValue pushes a non-null value into the matching
 * IsRadio flag from inside its coerce callback. When a flag turns true and differs from the
 * matching bool on the SiCConfigOptionInfoViewModel DataContext, SendMessage is queued on the
 * dispatcher. SendMessage packs all three flags and the view model's Option into one message keyed
 * by SelectionListKey. A flag turning false never sends a message by itself.
 */
using VelleVan.Consts;
using FenraNo.Base;
using FenraNo.SelectionList;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Data;
using System;
using System.Windows;
using SiCommonGUI.Forms;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Diagnostics;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>TilePresenterItem mit MultipleCheckBox oder RadioButton.</summary>
    internal class SiCTilePresenterItemControlConfigOptionsMultiToggle : SiCTilePresenterItemControl
    {
#region Dependency-Properties

        /// <summary>
        /// Product is overwritten in the constructor with the running application's product, so the
        /// registered default only applies until construction finishes.
        /// </summary>
        public static readonly DependencyProperty ProductProperty =
            DependencyProperty.Register("Product", typeof(EProduct), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
            new PropertyMetadata(EProduct.eMLP500));

        public EProduct Product
        {
            get { return (EProduct)GetValue(ProductProperty); }
            set { SetValue(ProductProperty, value); }
        }


        // Using a DependencyProperty as the backing store for IsRadio1Checked.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsRadio1CheckedProperty =
            DependencyProperty.Register("IsRadio1Checked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsRadio1CheckedPropertyChanged)));


        [Browsable(true), Category("Evvovik"),
        Description("Check Zustand der Yes / No RadioButtons")]
        public bool IsRadio1Checked
        {
            get { return (bool)GetValue(IsRadio1CheckedProperty); }
            set { SetValue(IsRadio1CheckedProperty, value); }
        }

        /// <summary>
        /// Reacts only to a change to true; a change to false returns without sending. The send is
        /// deferred through BeginInvoke, so SendMessage reads all three flags once the current
        /// property change has finished, not in the middle of it.
        /// </summary>
        private static void IsRadio1CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            Debug.Assert(sender is SiCTilePresenterItemControlConfigOptionsMultiToggle);
            // Debug.Assert fires only in debug builds; this check makes release builds return
            // quietly for any other sender type.
            if (!(sender is SiCTilePresenterItemControlConfigOptionsMultiToggle))
            {
                return;
            }
            SiCTilePresenterItemControlConfigOptionsMultiToggle ctrl = sender as SiCTilePresenterItemControlConfigOptionsMultiToggle;

            if (ctrl != null
                && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                if (newValue == true)
                {
                    //ConfigOption info viewmodel
                    SiCConfigOptionInfoViewModel optionVM = ctrl.DataContext as SiCConfigOptionInfoViewModel;
                    if (optionVM != null)
                    {
                        // Example: the view model holds BoolValue false and the flag becomes true,
                        // so one message is queued. If BoolValue is already true, nothing is sent,
                        // so writing back a value the view model already holds does not send it
                        // again.
                        if (!optionVM.BoolValue.Equals(newValue))
                            //Needed to work with UI
                            ctrl.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            ctrl.SendMessage();
                        }), System.Windows.Threading.DispatcherPriority.Render);
                    }
                }
            }
        }


        // Using a DependencyProperty as the backing store for IsRadio2Checked.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsRadio2CheckedProperty =
            DependencyProperty.Register("IsRadio2Checked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsRadio2CheckedPropertyChanged)));


        [Browsable(true), Category("Evvovik"),
        Description("Beschreibung der DependencyProperty")]
        public bool IsRadio2Checked
        {
            get { return (bool)GetValue(IsRadio2CheckedProperty); }
            set { SetValue(IsRadio2CheckedProperty, value); }
        }

        /// <summary>
        /// Same flow as the first flag, but it compares against AdditionalBoolValue and acts only
        /// on a change to true.
        /// </summary>
        private static void IsRadio2CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            Debug.Assert(sender is SiCTilePresenterItemControlConfigOptionsMultiToggle);
            if (!(sender is SiCTilePresenterItemControlConfigOptionsMultiToggle))
            {
                return;
            }
            SiCTilePresenterItemControlConfigOptionsMultiToggle ctrl = sender as SiCTilePresenterItemControlConfigOptionsMultiToggle;

            if (ctrl != null
                && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                if (newValue == true)
                {
                    //ConfigOption info viewmodel
                    SiCConfigOptionInfoViewModel optionVM = ctrl.DataContext as SiCConfigOptionInfoViewModel;
                    // Without a SiCConfigOptionInfoViewModel DataContext, there is nothing to
                    // compare against and no message is sent.
                    if (optionVM != null)
                    {
                        //Abfrage wenn sich etwas geändert hat
                        if (!optionVM.AdditionalBoolValue.Equals(newValue))
                            //Needed to work with UI
                            ctrl.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ctrl.SendMessage();
                            }), System.Windows.Threading.DispatcherPriority.Render);
                    }
                }
            }
        }

        // Using a DependencyProperty as the backing store for IsRadio3Checked.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsRadio3CheckedProperty =
            DependencyProperty.Register("IsRadio3Checked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
                new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsRadio3CheckedPropertyChanged)));

        [Browsable(true), Category("Evvovik"),
        Description("Beschreibung der DependencyProperty")]
        public bool IsRadio3Checked
        {
            get { return (bool)GetValue(IsRadio3CheckedProperty); }
            set { SetValue(IsRadio3CheckedProperty, value); }
        }

        /// <summary>
        /// Same flow as the first flag, but it compares against ThirdBoolValue and acts only on a
        /// change to true.
        /// </summary>
        private static void IsRadio3CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            Debug.Assert(sender is SiCTilePresenterItemControlConfigOptionsMultiToggle);
            if (!(sender is SiCTilePresenterItemControlConfigOptionsMultiToggle))
            {
                return;
            }
            SiCTilePresenterItemControlConfigOptionsMultiToggle ctrl = sender as SiCTilePresenterItemControlConfigOptionsMultiToggle;

            if (ctrl != null
                && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                if (newValue == true)
                {
                    //ConfigOption info viewmodel
                    SiCConfigOptionInfoViewModel optionVM = ctrl.DataContext as SiCConfigOptionInfoViewModel;
                    if (optionVM != null)
                    {
                        //Abfrage wenn sich etwas geändert hat
                        if (!optionVM.ThirdBoolValue.Equals(newValue))
                            //Needed to work with UI
                            ctrl.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                ctrl.SendMessage();
                            }), System.Windows.Threading.DispatcherPriority.Render);
                    }
                }
            }
        }



        // Using a DependencyProperty as the backing store for RadioMsgValue.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty RadioMsgValueProperty =
            DependencyProperty.Register("RadioMsgValue", typeof(bool?), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(RadioMsgValuePropertyChanged),
                    new CoerceValueCallback(RadioMsgValueCoerceValue)));

        [Browsable(true), Category("Evvovik"),
        Description("Beschreibung der DependencyProperty")]
        public bool? RadioMsgValue
        {
            get { return (bool?)GetValue(RadioMsgValueProperty); }
            set { SetValue(RadioMsgValueProperty, value); }
        }

        /// <summary>
        /// Empty: all of this property's effect happens in its coerce callback.
        /// </summary>
        private static void RadioMsgValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Uses coercion as a hook and returns baseValue unchanged. A null value leaves
        /// IsRadio1Checked as it is. A true or false value is copied with SetCurrentValue, which
        /// keeps any binding on IsRadio1Checked in place. Example: RadioMsgValue = true sets
        /// IsRadio1Checked to true, whose change callback then queues a message if BoolValue is
        /// false.
        /// </summary>
        private static object RadioMsgValueCoerceValue(DependencyObject sender, object baseValue)
        {
            SiCTilePresenterItemControlConfigOptionsMultiToggle ctrl = sender as SiCTilePresenterItemControlConfigOptionsMultiToggle;

            if (ctrl != null
                && baseValue != null)
            {
                bool newValue = (bool)baseValue;
                if (newValue == true)
                {
                    // This can start the chain IsRadio1CheckedPropertyChanged, then a deferred
                    // SendMessage, but only if the flag actually changes to true.
                    ctrl.SetCurrentValue(SiCTilePresenterItemControlConfigOptionsMultiToggle.IsRadio1CheckedProperty, true);
                }
                else
                {
                    ctrl.SetCurrentValue(SiCTilePresenterItemControlConfigOptionsMultiToggle.IsRadio1CheckedProperty, false);
                }
            }

            return baseValue;
        }

        // Using a DependencyProperty as the backing store for RadioMsgAddValue.
        public static readonly DependencyProperty RadioMsgAddValueProperty =
            DependencyProperty.Register("RadioMsgAddValue", typeof(bool?), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(RadioMsgAddValuePropertyChanged),
                    new CoerceValueCallback(RadioMsgAddValueCoerceValue)));

        [Browsable(true), Category("Evvovik"),
        Description("Beschreibung der DependencyProperty")]
        public bool? RadioMsgAddValue
        {
            get { return (bool?)GetValue(RadioMsgAddValueProperty); }
            set { SetValue(RadioMsgAddValueProperty, value); }
        }

        private static void RadioMsgAddValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Same coerce hook as RadioMsgValue, targeting IsRadio2Checked. Null leaves the flag
        /// untouched, and the returned value is never altered.
        /// </summary>
        private static object RadioMsgAddValueCoerceValue(DependencyObject sender, object baseValue)
        {
            SiCTilePresenterItemControlConfigOptionsMultiToggle ctrl = sender as SiCTilePresenterItemControlConfigOptionsMultiToggle;

            if (ctrl != null
                && baseValue != null)
            {
                bool newValue = (bool)baseValue;
                if (newValue == true)
                {
                    ctrl.SetCurrentValue(SiCTilePresenterItemControlConfigOptionsMultiToggle.IsRadio2CheckedProperty, true);
                }
                else
                {
                    ctrl.SetCurrentValue(SiCTilePresenterItemControlConfigOptionsMultiToggle.IsRadio2CheckedProperty, false);
                }
            }

            return baseValue;
        }


        // Using a DependencyProperty as the backing store for RadioMsgThirdValue.
        public static readonly DependencyProperty RadioMsgThirdValueProperty =
            DependencyProperty.Register("RadioMsgThirdValue", typeof(bool?), typeof(SiCTilePresenterItemControlConfigOptionsMultiToggle),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(RadioMsgThirdValuePropertyChanged),
                    new CoerceValueCallback(RadioMsgThirdValueCoerceValue)));

        [Browsable(true), Category("Evvovik"),
        Description("Beschreibung der DependencyProperty")]
        public bool? RadioMsgThirdValue
        {
            get { return (bool?)GetValue(RadioMsgThirdValueProperty); }
            set { SetValue(RadioMsgThirdValueProperty, value); }
        }

        /// <summary>
        /// Empty: the effect is applied in RadioMsgThirdValueCoerceValue.
        /// </summary>
        private static void RadioMsgThirdValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Same coerce hook, targeting IsRadio3Checked. A change to true can lead, through
        /// IsRadio3CheckedPropertyChanged, to a message when ThirdBoolValue differs.
        /// </summary>
        private static object RadioMsgThirdValueCoerceValue(DependencyObject sender, object baseValue)
        {
            SiCTilePresenterItemControlConfigOptionsMultiToggle ctrl = sender as SiCTilePresenterItemControlConfigOptionsMultiToggle;

            if (ctrl != null
                && baseValue != null)
            {
                bool newValue = (bool)baseValue;
                if (newValue == true)
                {
                    ctrl.SetCurrentValue(SiCTilePresenterItemControlConfigOptionsMultiToggle.IsRadio3CheckedProperty, true);
                }
                else
                {
                    ctrl.SetCurrentValue(SiCTilePresenterItemControlConfigOptionsMultiToggle.IsRadio3CheckedProperty, false);
                }
            }

            return baseValue;
        }

        #endregion Dependency-Properties


        /// <summary>
        /// Requires SiCApplicationInformationManager.Instance and its ProductInfo to be available
        /// whenever the control is created.
        /// </summary>
        public SiCTilePresenterItemControlConfigOptionsMultiToggle()
        {
            Product = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;
        }

        /// <summary>
        /// Gibt den Message Data Wert aus den Radiobuttons an
        /// </summary>
        /// <returns>VelleVan.Consts.SiSConfigOptionInfo</returns>
        protected SiSConfigOptionInfo GenerateMessageData()
        {
            // Builds a fresh snapshot from the current state of the three flags, so the message
            // always carries all three values, not only the one that changed.
            SiSConfigOptionInfo msg = new SiSConfigOptionInfo();

            if (IsRadio1Checked)
                msg.m_boolValue = true;
            else
                msg.m_boolValue = false;

            if (IsRadio2Checked)
                msg.m_additionalBoolValue = true;
            else
                msg.m_additionalBoolValue = false;

            if (IsRadio3Checked)
                msg.m_thirdBoolValue = true;
            else
                msg.m_thirdBoolValue = false;

            // Without the expected view model as DataContext, m_eOption is left as the new
            // SiSConfigOptionInfo created it.
            SiCConfigOptionInfoViewModel teVM = this.DataContext as SiCConfigOptionInfoViewModel;
            if (teVM != null)
                msg.m_eOption = teVM.Option;

            return msg;
        }

        /// <summary>
        /// Use datamodel to create and send a new selection list message
        /// </summary>
        protected void SendMessage()
        {
            // Called from the dispatcher callbacks queued by the IsRadio change handlers, so it
            // runs after the triggering property change has completed.
            SiSMessageWFASelectionListData wfaMessageData = new SiSMessageWFASelectionListData();
            wfaMessageData.m_ConfigOptionInfo = GenerateMessageData();
            // The SelectionListKey comes from the base control and tells the manager which
            // selection list the message belongs to.
            wfaMessageData.selectionListKey = this.SelectionListKey;

            SiCSelectionListManager.Instance.Send(wfaMessageData);

        }

    }
}
