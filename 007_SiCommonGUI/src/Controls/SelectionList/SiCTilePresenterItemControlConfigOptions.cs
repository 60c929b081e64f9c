/*
 * Drives a selection-list tile that edits one configuration option through two pairs of yes/no
 * flags, up to three folder paths and some buttons, and reports edits as selection-list messages.
 * The constructor assigns the running product, and that property's change callback decides which
 * of the three config areas are shown. When the DataContext is a SiCConfigOptionInfoViewModel, it
 * supplies the stored values that each flag change is compared against. A flag change either
 * writes a user configuration value directly, for the FeatureHints option, or calls SendMessage,
 * which snapshots every flag and path through GenerateMessageData. The RadioMsg properties push
 * values into the flag pairs through coercion, and a per-instance routed command, bound on Loaded,
 * handles folder browsing, Reset and Restore according to its string parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Standard SelectionList Element
    /// </summary>
    /// <remarks>
    /// Erbt von: <see cref="SiCTilePresenterItemControl"/>
    /// </remarks>
    internal class SiCTilePresenterItemControlConfigOptions : SiCTilePresenterItemControl
    {
        #region Properties

        /// <summary>
        /// Registered with the base tile type as owner. WPF runs the change callback only when the
        /// value actually changes, so a product equal to default(EProduct) leaves the registered
        /// visibility defaults in place: Config1 visible, Config2 and Config3 collapsed.
        /// </summary>
        public static readonly DependencyProperty ProductProperty = DependencyProperty.Register(nameof(Product), typeof(EProduct), typeof(SiCTilePresenterItemControl), new PropertyMetadata(default(EProduct), OnProductPropertyChanged));

        private static void OnProductPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast yields null for any other DependencyObject carrying this property, and
            // then nothing is changed.
            var instance = d as SiCTilePresenterItemControlConfigOptions;
            if (instance != null)
            {
                // Each case only touches the flags it names, so the other flags keep their current
                // values. Starting from the registered defaults, FtpServices keeps Config1
                // visible, shows Config2 and reduces Config1, while ApexServer hides Config1 and
                // shows Config2 and Config3. Products not listed keep only Config1 visible.
                switch ((EProduct)e.NewValue)
                {
                    case EProduct.Inlab4:
                        instance.Config2Visibility = Visibility.Visible;
                        break;
                    case EProduct.FtpServices:
                        instance.Config2Visibility = Visibility.Visible;
                        instance.IsConfig1Reduced = true;
                        break;
                    case EProduct.Scanner3:
                        instance.ConfigVisibility = Visibility.Collapsed;
                        instance.Config2Visibility = Visibility.Visible;
                        instance.Config3Visibility = Visibility.Collapsed;
                        break;
                    case EProduct.ApexServer:
                        instance.ConfigVisibility = Visibility.Collapsed;
                        instance.Config2Visibility = Visibility.Visible;
                        instance.Config3Visibility = Visibility.Visible;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Assigning this in the constructor from the application's product info is what triggers
        /// the visibility setup above.
        /// </summary>
        public EProduct Product
        {
            get { return (EProduct)this.GetValue(ProductProperty); }
            set { this.SetValue(ProductProperty, value); }
        }
        
        /// <summary>
        /// Extended Configuration Dialog Info
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("ExtendedConfigInfo")]
        public SiEExtendedConfigInfo ExtendedConfigInfo
        {
            get { return (SiEExtendedConfigInfo)GetValue(ExtendedConfigInfoProperty); }
            set { SetValue(ExtendedConfigInfoProperty, value); }
        }
        //Register the DependencyProperty
        public static readonly DependencyProperty ExtendedConfigInfoProperty =
            DependencyProperty.Register(nameof(ExtendedConfigInfo), typeof(SiEExtendedConfigInfo),
                typeof(SiCTilePresenterItemControlConfigOptions), new FrameworkPropertyMetadata(default(SiEExtendedConfigInfo)));



        /// <summary>
        /// Returns or sets the value of IsRadio1Checked.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Check Zustand der Yes / No RadioButtons")]
        public bool IsRadio1Checked
        {
            get { return (bool)GetValue(IsRadio1CheckedProperty); }
            set { SetValue(IsRadio1CheckedProperty, value); }
        }
        /// <summary>
        /// Identifies the IsRadio1Checked dependency property
        /// </summary>
        public static readonly DependencyProperty IsRadio1CheckedProperty =
            DependencyProperty.Register(
              "IsRadio1Checked",
              typeof(bool),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(false, IsRadio1CheckedPropertyChanged));
        /// <summary>
        /// Handles changes to the IsRadio1Checked property.
        /// </summary>
        private static void IsRadio1CheckedPropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptions;
            if (control != null)
            {
                if (args.NewValue!=null)
                {
                    bool newVal = (bool)args.NewValue;
                    // Without a SiCConfigOptionInfoViewModel as DataContext, the flag changes
                    // locally and nothing is written or sent.
                    if (control.DataContext is SiCConfigOptionInfoViewModel data)
                    {
                        // For FeatureHints the first flag works as an immediate setting: its value
                        // goes straight to user configuration and no message is built.
                        if(data.Option == SiEConfigOptions.FeatureHints)
                        {
                            SetAreFeatureHintsActivated(newVal);
                        }
                        else if (!data.BoolValue.Equals(newVal))
                        {
                            // For other options a message goes out only when the new state
                            // disagrees with the view model's BoolValue. For example, with
                            // BoolValue true, the flag turning false sends and the flag turning
                            // true does not. Unlike the second flag's handler, no check of the
                            // pair is made here.
                            control.SendMessage();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns or sets the value of IsRadio2Checked.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsRadio2Checked
        {
            get { return (bool)GetValue(IsRadio2CheckedProperty); }
            set { SetValue(IsRadio2CheckedProperty, value); }
        }
        /// <summary>
        /// Identifies the IsRadio2Checked dependency property
        /// </summary>
        public static readonly DependencyProperty IsRadio2CheckedProperty =
            DependencyProperty.Register(
              "IsRadio2Checked",
              typeof(bool),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(false, IsRadio2CheckedPropertyChanged)
              );
        /// <summary>
        /// Handles changes to the IsRadio2Checked property.
        /// </summary>
        private static void IsRadio2CheckedPropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptions;
            if (control != null)
            {
                if (args.NewValue != null)
                {
                    bool newVal = (bool)args.NewValue;
                    // Acts only when the pair holds opposite values. This skips the intermediate
                    // state in which both flags are equal while the selection moves from one flag
                    // to the other.
                    if (control.IsRadio1Checked != control.IsRadio2Checked)
                    {
                        if (control.DataContext is SiCConfigOptionInfoViewModel data)
                        {
                            // The second flag stands for the inverted value. With BoolValue true,
                            // !BoolValue is false, so the flag turning true sends and turning
                            // false does not. There is no FeatureHints branch here, so for that
                            // option this path can send a message as well.
                            if (!(!data.BoolValue).Equals(newVal))
                            {
                                control.SendMessage();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns or sets the value of IsRadio3Checked.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsRadio3Checked
        {
            get { return (bool)GetValue(IsRadio3CheckedProperty); }
            set { SetValue(IsRadio3CheckedProperty, value); }
        }
        /// <summary>
        /// Identifies the IsRadio3Checked dependency property
        /// </summary>
        public static readonly DependencyProperty IsRadio3CheckedProperty =
            DependencyProperty.Register(
              "IsRadio3Checked",
              typeof(bool),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(false, IsRadio3CheckedPropertyChanged));
        /// <summary>
        /// Handles changes to the IsRadio3Checked property.
        /// </summary>
        private static void IsRadio3CheckedPropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptions;
            if (control != null)
            {
                if (args.NewValue != null)
                {
                    bool newVal = (bool)args.NewValue;
                    if (control.DataContext is SiCConfigOptionInfoViewModel data)
                    {
                        // For FeatureHints the second pair is not used as a yes/no pair. The third
                        // flag alone stores the milling-completed sound setting, and the fourth
                        // flag alone stores the milling-error sound setting.
                        if (data.Option == SiEConfigOptions.FeatureHints)
                        {
                            SetIsMillingCompletedSoundActivated(newVal);
                        }
                        else if (control.IsRadio3Checked != control.IsRadio4Checked)
                        {
                            // For other options the third flag maps to AdditionalBoolValue. A
                            // message is sent only when the pair is opposite and the flag differs
                            // from that value.
                            if (!data.AdditionalBoolValue.Equals(newVal))
                            {
                                control.SendMessage();
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns or sets the value of IsRadio4Checked.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsRadio4Checked
        {
            get { return (bool)GetValue(IsRadio4CheckedProperty); }
            set { SetValue(IsRadio4CheckedProperty, value); }
        }
        /// <summary>
        /// Identifies the IsRadio4Checked dependency property
        /// </summary>
        public static readonly DependencyProperty IsRadio4CheckedProperty =
            DependencyProperty.Register(
              "IsRadio4Checked",
              typeof(bool),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(false, IsRadio4CheckedPropertyChanged)
              );
        /// <summary>
        /// Handles changes to the IsRadio4Checked property.
        /// </summary>
        private static void IsRadio4CheckedPropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptions;
            if (control != null)
            {
                if (args.NewValue != null)
                {
                    bool newVal = (bool)args.NewValue;
                    if (control.DataContext is SiCConfigOptionInfoViewModel data)
                    {
                        if (data.Option == SiEConfigOptions.FeatureHints)
                        {
                            // Writes the sound setting independently of the third flag, so in the
                            // FeatureHints case both flags may be true at once.
                            SetIsMillingErrorSoundActivated(newVal);
                        }
                        else if (control.IsRadio4Checked != control.IsRadio3Checked)
                        {
                            // Mirrors the third flag with the value inverted. With
                            // AdditionalBoolValue false, !false is true, so the fourth flag
                            // turning false sends and turning true does not.
                            if (!(!data.AdditionalBoolValue).Equals(newVal))
                            {
                                control.SendMessage();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns or sets the value of IsAttachedToSelection.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("IsAttachedToSelection")]
        public bool IsAttachedToSelection
        {
            // When this is true, which is the default, CanDoOpenFileDialogCommand enables Button1
            // only while IsRadio2Checked is set. When it is false, Button1 is always enabled.
            get { return (bool)GetValue(IsAttachedToSelectionProperty); }
            set { SetValue(IsAttachedToSelectionProperty, value); }
        }
        /// <summary>
        /// Identifies the IsAttachedToSelection dependency property
        /// </summary>
        public static readonly DependencyProperty IsAttachedToSelectionProperty =
            DependencyProperty.Register(
              "IsAttachedToSelection",
              typeof(bool),
               typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(true)
              );
        
        /// <summary>
        /// Returns or sets the value of IsButtonEnabled.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("IsButtonEnabled")]
        public bool IsButtonEnabled
        {
            // Starts true. Within this class, SetButtonDesabledIfRegistryRememberedAnswersIsEmpty
            // can only turn it off, and nothing here sets it back to true.
            get { return (bool)GetValue(IsButtonEnabledProperty); }
            set { SetValue(IsButtonEnabledProperty, value); }
        }
        /// <summary>
        /// Identifies the IsButtonEnabled dependency property
        /// </summary>
        public static readonly DependencyProperty IsButtonEnabledProperty =
            DependencyProperty.Register(
              "IsButtonEnabled",
              typeof(bool),
               typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(true)
              );


        /// <summary>
        /// Returns or sets the value of IsButton2Enabled.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob der 2. Button enabled ist.")]
        public bool IsButton2Enabled
        {
            // Set from the feature-hint manager when a FeatureHints context arrives, and cleared
            // after the Restore action.
            get { return (bool)GetValue(IsButton2EnabledProperty); }
            set { SetValue(IsButton2EnabledProperty, value); }
        }
        /// <summary>
        /// Identifies the IsButton2Enabled dependency property
        /// </summary>
        public static readonly DependencyProperty IsButton2EnabledProperty =
            DependencyProperty.Register(
              "IsButton2Enabled",
              typeof(bool),
               typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(true)
              );

        /// <summary>
        /// Returns or sets the value of PathText
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public string PathText
        {
            // Folder path for Button1, copied into m_sCustomData. It defaults to an empty string,
            // so GenerateMessageData copies it unless it was explicitly set to null.
            get { return (string)GetValue(PathTextProperty); }
            set { SetValue(PathTextProperty, value); }
        }
        /// <summary>
        /// Identifies the PathText dependency property
        /// </summary>
        public static readonly DependencyProperty PathTextProperty =
            DependencyProperty.Register(
              "PathText",
              typeof(string),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(string.Empty)
              );
        
        /// <summary>
        /// Returns or sets the value of PathText2
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public string PathText2
        {
            // Folder path for Button2, copied into m_sCustomData2.
            get { return (string)GetValue(PathText2Property); }
            set { SetValue(PathText2Property, value); }
        }
        /// <summary>
        /// Identifies the PathText2 dependency property
        /// </summary>
        public static readonly DependencyProperty PathText2Property =
            DependencyProperty.Register(
              "PathText2",
              typeof(string),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(string.Empty)
              );
        
        /// <summary>
        /// Returns or sets the value of PathText3
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public string PathText3
        {
            // Folder path for Button3, copied into m_sCustomData3. Unlike the other two paths it
            // has a non-empty registered default, which is sent as is until a folder is chosen.
            get { return (string)GetValue(PathText3Property); }
            set { SetValue(PathText3Property, value); }
        }
        /// <summary>
        /// Identifies the PathText3 dependency property
        /// </summary>
        public static readonly DependencyProperty PathText3Property =
            DependencyProperty.Register(
              "PathText3",
              typeof(string),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata("stringgggggg")
              );

        /// <summary>
        /// Returns or sets the value of IsConfig1Reduced.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Steuert Sichtbarkeit der RadioButtons in Config1.")]
        public bool IsConfig1Reduced
        {
            // Within this class it is set only by the product callback, for FtpServices, and it is
            // never reset there.
            get { return (bool)GetValue(IsConfig1ReducedProperty); }
            set { SetValue(IsConfig1ReducedProperty, value); }
        }
        /// <summary>
        /// Identifies the IsConfig1Reduced dependency property
        /// </summary>
        public static readonly DependencyProperty IsConfig1ReducedProperty =
            DependencyProperty.Register(
              "IsConfig1Reduced",
              typeof(bool),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(false)
              );

        /// <summary>
        /// <see cref="ConfigVisibility"/>
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("VisibilityProperty fuer Config1")]
        public Visibility ConfigVisibility
        {
            // Defaults to Visible, while Config2 and Config3 default to Collapsed.
            // OnProductPropertyChanged adjusts all three per product.
            get { return (Visibility)GetValue(ConfigVisibilityProperty); }
            set { SetValue(ConfigVisibilityProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="ConfigVisibility"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ConfigVisibilityProperty =
            DependencyProperty.Register(
              nameof(ConfigVisibility),
              typeof(Visibility),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(Visibility.Visible)
              );

        /// <summary>
        /// <see cref="Config2Visibility"/>
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("VisibilityProperty fuer Config2")]
        public Visibility Config2Visibility
        {
            get { return (Visibility)GetValue(Config2VisibilityProperty); }
            set { SetValue(Config2VisibilityProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="Config2Visibility"/> dependency property
        /// </summary>
        public static readonly DependencyProperty Config2VisibilityProperty =
            DependencyProperty.Register(
              nameof(Config2Visibility),
              typeof(Visibility),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(Visibility.Collapsed)
              );

        /// <summary>
        /// <see cref="Config3Visibility"/>
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("VisibilityProperty fuer Config3")]
        public Visibility Config3Visibility
        {
            get { return (Visibility)GetValue(Config3VisibilityProperty); }
            set { SetValue(Config3VisibilityProperty, value); }
        }
        /// <summary>
        /// Identifies the <see cref="Config3Visibility"/> dependency property
        /// </summary>
        public static readonly DependencyProperty Config3VisibilityProperty =
            DependencyProperty.Register(
              nameof(Config3Visibility),
              typeof(Visibility),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(Visibility.Collapsed)
              );

        /// <summary>
        /// Returns or sets the value of RadioMsgValue
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public Nullable<bool> RadioMsgValue
        {
            // Pushes a stored value into the first flag pair. All the work happens in the coerce
            // callback below.
            get { return (Nullable<bool>)GetValue(RadioMsgValueProperty); }
            set { SetValue(RadioMsgValueProperty, value); }
        }
        /// <summary>
        /// Identifies the RadioMsgValue dependency property
        /// </summary>
        public static readonly DependencyProperty RadioMsgValueProperty =
            DependencyProperty.Register(
              "RadioMsgValue",
              typeof(Nullable<bool>),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(null, RadioMsgValuePropertyChanged, RadioMsgValueCoerceValue)
              );
        /// <summary>
        /// Left empty; the effect of this property comes entirely from RadioMsgValueCoerceValue.
        /// </summary>
        private static void RadioMsgValuePropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }
        /// <summary>
        /// Uses coercion as a hook and returns the value unchanged. It sets the first pair to
        /// opposite states with SetCurrentValue, which changes the values without replacing any
        /// bindings on them. For example, false gives IsRadio1Checked false and IsRadio2Checked
        /// true. The pair's change callbacks then run, and they send a message only if the new
        /// state disagrees with the view model.
        /// </summary>
        private static object RadioMsgValueCoerceValue(
            DependencyObject sender, Object baseValue)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptions;
            if (control != null)
            {
                // A null value skips the pair update, so setting RadioMsgValue to null leaves both
                // flags as they are.
                if (baseValue!=null)
                {
                    bool newVal = (bool)baseValue;
                    if (newVal)
                    {
                        // The first flag changes while the second still holds its old value, so it
                        // is the second flag's handler that sees the pair opposite again.
                        control.SetCurrentValue(SiCTilePresenterItemControlConfigOptions.IsRadio1CheckedProperty, true);
                        control.SetCurrentValue(SiCTilePresenterItemControlConfigOptions.IsRadio2CheckedProperty, false);
                    }
                    else
                    {
                        control.SetCurrentValue(SiCTilePresenterItemControlConfigOptions.IsRadio1CheckedProperty, false);
                        control.SetCurrentValue(SiCTilePresenterItemControlConfigOptions.IsRadio2CheckedProperty, true);
                    }
                }
            }
            // Returned unchanged, so coercion never alters the stored RadioMsgValue itself.
            return baseValue;
        }
        /// <summary>
        /// Returns or sets the value of RadioMsgAddValue
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public Nullable<bool> RadioMsgAddValue
        {
            get { return (Nullable<bool>)GetValue(RadioMsgAddValueProperty); }
            set { SetValue(RadioMsgAddValueProperty, value); }
        }
        /// <summary>
        /// Identifies the RadioMsgAddValue dependency property
        /// </summary>
        public static readonly DependencyProperty RadioMsgAddValueProperty =
            DependencyProperty.Register(
              "RadioMsgAddValue",
              typeof(Nullable<bool>),
              typeof(SiCTilePresenterItemControlConfigOptions),
              new FrameworkPropertyMetadata(null, RadioMsgAddValuePropertyChanged, RadioMsgAddValueCoerceValue)
              );
        private static void RadioMsgAddValuePropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }
        /// <summary>
        /// Works the same way as RadioMsgValueCoerceValue, applied to the third and fourth flags.
        /// For example, true gives IsRadio3Checked true and IsRadio4Checked false, and null leaves
        /// both unchanged.
        /// </summary>
        private static object RadioMsgAddValueCoerceValue(
            DependencyObject sender, Object baseValue)
        {
            var control = sender as SiCTilePresenterItemControlConfigOptions;
            if (control != null)
            {
                if (baseValue!=null)
                {
                    bool newVal = (bool)baseValue;
                    if (newVal)
                    {
                        control.SetCurrentValue(SiCTilePresenterItemControlConfigOptions.IsRadio3CheckedProperty, true);
                        control.SetCurrentValue(SiCTilePresenterItemControlConfigOptions.IsRadio4CheckedProperty, false);
                    }
                    else
                    {
                        control.SetCurrentValue(SiCTilePresenterItemControlConfigOptions.IsRadio3CheckedProperty, false);
                        control.SetCurrentValue(SiCTilePresenterItemControlConfigOptions.IsRadio4CheckedProperty, true);
                    }
                }
        }
            return baseValue;
        }

        #endregion Properties

        #region Private Fields

        /// <summary>
        /// One command instance per control. OnLoaded binds it to this control's handlers, and
        /// command sources reach it through OpenFileDialogCommand with a string parameter that
        /// names the action.
        /// </summary>
        private readonly RoutedUICommand _openFileDialogCommand = new RoutedUICommand("OpenDialog", "OpenFileDialogCommand", typeof(SiCTilePresenterItemControlConfigOptions));

        #endregion Private Fields

        /// <summary>
        /// Becomes true only when a FeatureHints context arrives. It makes the Reset action
        /// re-check the remembered-answers section afterwards.
        /// </summary>
        private bool _canBeSetButtonDesabledByRegistryEmpty = false;

        /// <summary>
        /// Builds the outgoing snapshot from the control's current flags and paths rather than from
        /// the view model. For m_boolValue, the first branch gives true when IsRadio1Checked is
        /// true, the second gives false when it is false, and an equal pair falls back to
        /// IsRadio1Checked, so every branch yields IsRadio1Checked.
        /// </summary>
        protected SiSConfigOptionInfo GenerateMessageData()
        {
            SiSConfigOptionInfo data = new SiSConfigOptionInfo();
            if (IsRadio1Checked && !IsRadio2Checked)
            {
                data.m_boolValue = true;
            }
            else if (!IsRadio1Checked && IsRadio2Checked)
            {
                data.m_boolValue = false;
            }
            else
            {
                data.m_boolValue = IsRadio1Checked;
            }

            // The additional value is written only when the second pair is opposite. When both
            // flags are equal, m_additionalBoolValue keeps the value the new instance starts with.
            if (IsRadio3Checked && !IsRadio4Checked)
            {
                data.m_additionalBoolValue = true;
            }
            else if (!IsRadio3Checked && IsRadio4Checked)
            {
                data.m_additionalBoolValue = false;
            }

            // Null paths are skipped, leaving those fields at their initial values.
            if (PathText != null)
            {
                data.m_sCustomData = PathText;
            }

            if (PathText2 != null)
            {
                data.m_sCustomData2 = PathText2;
            }

            if (PathText3 != null)
            {
                data.m_sCustomData3 = PathText3;
            }

            // Without a view model as DataContext, m_eOption is not set.
            SiCConfigOptionInfoViewModel viewModel = this.DataContext as SiCConfigOptionInfoViewModel;

            if (viewModel != null)
            {
                SiEConfigOptions option = viewModel.Option;

                data.m_eOption = option;
            }

            return data;
        }

        /// <summary>
        /// Each call builds a fresh snapshot, so the message carries every flag and path, not just
        /// the one that changed. The message is tagged with the base tile's SelectionListKey.
        /// </summary>
        protected void SendMessage()
        {
            SiSMessageWFASelectionListData messageData = new SiSMessageWFASelectionListData();
            messageData.m_ConfigOptionInfo = GenerateMessageData();
            messageData.selectionListKey = this.SelectionListKey;

            SiCSelectionListManager.Instance.Send(messageData);
        }

        public SiCTilePresenterItemControlConfigOptions()
            : base()
        {
            // Setting Product here runs OnProductPropertyChanged during construction, so the
            // config areas are chosen before the control is loaded.
            this.Product = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;
            this.Loaded += new RoutedEventHandler(OnLoaded);
            this.Unloaded += new RoutedEventHandler(OnUnloaded);
            // DataContext changes drive the FeatureHints initialisation in OnDataContextChanged.
            this.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the FeatureHints option is initialised here; for any other option this method
            // does nothing.
            SiCConfigOptionInfoViewModel viewModel = this.DataContext as SiCConfigOptionInfoViewModel;
            if ((viewModel != null) && (viewModel.Option == SiEConfigOptions.FeatureHints))
            {
                _canBeSetButtonDesabledByRegistryEmpty = true;

                // Disables the first button if the remembered-answers section holds no value.
                SetButtonDesabledIfRegistryRememberedAnswersIsEmpty();

                // The second button is enabled only while some feature hint is not visible, and
                // the Restore action clears it again.
                IsButton2Enabled = !SiCFeatureHintMessageManager.Instance.AreAllFeatureHintsVisible();

                // These assignments run the flag change callbacks. When a value read here differs
                // from the flag's current value, the callback writes it back to user
                // configuration. The third and fourth flags are set independently, so both may end
                // up true.
                IsRadio1Checked = this.GetAllowFeatureHints();

                IsRadio3Checked = this.GetIsMillingCompletedSoundActivated();

                IsRadio4Checked = this.GetIsMillingErrorSoundActivated();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Binds this control's own command to its handlers, so routing from command sources
            // inside the control reaches them.
            this.CommandBindings.Add(new CommandBinding(OpenFileDialogCommand, this.DoOpenFileDialogCommand, this.CanDoOpenFileDialogCommand));
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Remove(new CommandBinding(OpenFileDialogCommand, this.DoOpenFileDialogCommand, this.CanDoOpenFileDialogCommand));
        }

        /// <summary>
        /// Exposes the per-instance command. Command bindings match on the command object, so
        /// sources must use this instance.
        /// </summary>
        public RoutedUICommand OpenFileDialogCommand
        {
            get
            {
                return _openFileDialogCommand;
            }
        }

        /// <summary>
        /// The parameter must be non-null, because Equals is called on it. Button1 is the only
        /// action that is gated; every other parameter, including unknown ones, can always execute.
        /// </summary>
        private void CanDoOpenFileDialogCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter.Equals("Button1"))
            {
                if (this.IsAttachedToSelection)
                {
                    e.CanExecute = this.IsRadio2Checked;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            else
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Dispatches on the string parameter; a parameter matching none of the five names does
        /// nothing. It expects a non-null parameter, like the can-execute handler.
        /// </summary>
        private void DoOpenFileDialogCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter.Equals("Button2"))
            {
                // Button2, Button1 and Button3 follow one pattern with different paths. A WinForms
                // folder dialog opens at the current path. On OK the chosen folder is stored with
                // SetCurrentValue, keeping any binding on the path, and then sent. Cancel leaves
                // the path unchanged and sends nothing.
                System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
                dlg.Description = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_eCO_SidexisDatabaseBrowseLocation", "");
                dlg.SelectedPath = this.PathText2;

                if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
                {
                    // The path must be stored before SendMessage, because the message reads
                    // PathText2 from the control.
                    this.SetCurrentValue(PathText2Property, dlg.SelectedPath);
                    this.SendMessage();
                }
            }
            else if (e.Parameter.Equals("Button1"))
            {
                System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
                dlg.Description = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_eCO_SidexisDatabaseBrowseLocation", "");
                dlg.SelectedPath = this.PathText;

                if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
                {
                    this.SetCurrentValue(PathTextProperty, dlg.SelectedPath);
                    this.SendMessage();
                }
            }
            else if (e.Parameter.Equals("Button3"))
            {
                System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
                dlg.Description = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_eCO_SidexisDatabaseBrowseLocation", "");
                dlg.SelectedPath = this.PathText3;

                if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog())
                {
                    this.SetCurrentValue(PathText3Property, dlg.SelectedPath);
                    this.SendMessage();
                }
            }
            else if (e.Parameter.Equals("Reset"))
            {
                // Reset sends the current snapshot with m_boolValue forced to true, whatever the
                // first pair holds. The flags themselves are not changed.
                SiSMessageWFASelectionListData messageData = new SiSMessageWFASelectionListData();
                messageData.m_ConfigOptionInfo = GenerateMessageData();
                messageData.m_ConfigOptionInfo.m_boolValue = true;
                messageData.selectionListKey = this.SelectionListKey;

                SiCSelectionListManager.Instance.Send(messageData);

                if (_canBeSetButtonDesabledByRegistryEmpty)
                {
                    // The registry check is queued at ContextIdle, so it runs after
                    // higher-priority dispatcher work already queued rather than straight after
                    // the send. It runs only for a FeatureHints context.
                    this.Dispatcher.BeginInvoke(new Action(() => { SetButtonDesabledIfRegistryRememberedAnswersIsEmpty(); }), System.Windows.Threading.DispatcherPriority.ContextIdle);
                }
            }
            else if (e.Parameter.Equals("Restore"))
            {
                // Restore passes the current first flag to the feature-hint manager and then
                // disables the second button, which matches how OnDataContextChanged derives that
                // button's state.
                SiCFeatureHintMessageManager.Instance.ResetFeatureHints(this.IsRadio1Checked);
                IsButton2Enabled = false;
            }
        }

        private void SetButtonDesabledIfRegistryRememberedAnswersIsEmpty()
        {
            // Checks the user-scope RememberedAnswers section for any value. It only disables the
            // button and never re-enables it.
            bool hasRememberedAnswers = SiCConfigurationManager.Instance.HasRegistryKeyAnyValue(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.RememberedAnswers, false);

            if (!hasRememberedAnswers)
            {
                IsButtonEnabled = false;
            }
        }

        /// <summary>
        /// Reads the user-scope Usability setting named by the feature-hint manager. This getter
        /// and the two sound getters below differ only in section and key, and all pass true as the
        /// final argument.
        /// </summary>
        private bool GetAllowFeatureHints()
        {
            return SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, SiCFeatureHintMessageManager.EnableFeatureHintsKeyName, true);
        }

        private bool GetIsMillingCompletedSoundActivated()
        {
            return SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Sounds, SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.IsMillingCompletedSoundActivatedKeyName, true);
        }

        private bool GetIsMillingErrorSoundActivated()
        {
            return SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Sounds, SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.IsMillingErrorSoundActivatedKeyName, true);
        }

        /// <summary>
        /// Enabling writes true only when the current stored value reads as false, so an already
        /// enabled setting is not rewritten. Disabling always writes false. This read passes an
        /// extra false argument that GetAllowFeatureHints does not.
        /// </summary>
        private static void SetAreFeatureHintsActivated(bool value)
        {
            if (value && !SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, SiCFeatureHintMessageManager.EnableFeatureHintsKeyName, true, false))
            {
                SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, SiCFeatureHintMessageManager.EnableFeatureHintsKeyName, true);
            }
            else if (!value)
            {
                SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, SiCFeatureHintMessageManager.EnableFeatureHintsKeyName, false);
            }
        }

        /// <summary>
        /// Called from the third flag's callback for FeatureHints, and writes the value without
        /// comparing it to the stored one.
        /// </summary>
        private static void SetIsMillingCompletedSoundActivated(bool value)
        {
            SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Sounds, SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.IsMillingCompletedSoundActivatedKeyName, value);
        }

        /// <summary>
        /// Called from the fourth flag's callback for FeatureHints, and writes the value without
        /// comparing it to the stored one.
        /// </summary>
        private static void SetIsMillingErrorSoundActivated(bool value)
        {
            SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Sounds, SiCConfigurationManager.Instance.Configuration.UserNotificationConfiguration.IsMillingErrorSoundActivatedKeyName, value);
        }
    }
}
