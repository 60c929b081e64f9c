/*
 * Implements a WPF tile add-on that edits one MCXL device configuration and posts user changes as
 * SiCAPIMessageWFASelectionListLevel2 messages. Values arrive through the Data* dependency
 * properties, whose coerce or change callbacks copy them into editable twins such as IP,
 * IsCheckbox1Checked or IsAutomatic. The twins' change callbacks compare against the
 * SiCDeviceConfigurationMCXLViewModel found in DataContext and call SendMessage only when the
 * value differs, so values pushed in from the model are not echoed back. SendMessage, the routed
 * CheckedCommand and the firmware command all build their payload through GenerateMessageData,
 * which snapshots the control's current state. Visibility flags and the device type drive
 * ShowAdvancedOptions, while checkbox and RadioButton1 changes drive
 * CheckAnyAdvancedSettingsSelected.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.Base;
using SiCommonGUI.ViewModel.Base;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Watermarks;
using FenraNo.Commands;
using FenraNo.CustomControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Device Control f端r MCXL
    /// </summary>
    internal class SiCTilePresenterDeviceMCXLAddonControl : SiCTilePresenterAddonControl
    {

        /// <summary>
        /// Command f端r FirmwareDownload
        /// </summary>
        public SiCRelayCommand FirmwareDownloadCommand { get; private set; }

        /// <summary>
        /// IPSettings ausgegraut?
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("IPSettings ausgegraut?")]
        public bool IPSettingsStackEnabled
        {
            // Plain storage with default false. No callback is registered for
            // IPSettingsStackEnabled and no method of this control reads or writes it, so its
            // effect comes from whatever binds to it rather than from code here.
            get { return (bool)GetValue(IPSettingsStackEnabledProperty); }
            set { SetValue(IPSettingsStackEnabledProperty, value); }
        }

        /// <summary>
        /// IPSettingsStackEnabled-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IPSettingsStackEnabledProperty =
            DependencyProperty.Register("IPSettingsStackEnabled", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Steuert ob IPSettings expanded sind.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Steuert ob IPSettings expanded sind.")]
        public bool IsIPSettingsExpanded
        {
            // Default false and, like IPSettingsStackEnabled, neither read nor written by this
            // control's code; opening or closing the IP settings section is left to whatever binds
            // to it.
            get { return (bool)GetValue(IsIPSettingsExpandedProperty); }
            set { SetValue(IsIPSettingsExpandedProperty, value); }
        }

        /// <summary>
        /// IsIPSettingsExpanded-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsIPSettingsExpandedProperty =
            DependencyProperty.Register("IsIPSettingsExpanded", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false));


        /// <summary>
        /// Steuert ob AdvancedSettings expanded sind.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Steuert ob AdvancedSettings expanded sind.")]
        public bool IsAdvancedSettingsExpanded
        {
            // Written in OnLoaded from IsAnyAdvancedSettingsSelected on each Loaded event. Later
            // checkbox or RadioButton1 changes recompute IsAnyAdvancedSettingsSelected but do not
            // touch this value, so any value set after loading stays until the next load.
            get { return (bool)GetValue(IsAdvancedSettingsExpandedProperty); }
            set { SetValue(IsAdvancedSettingsExpandedProperty, value); }
        }

        /// <summary>
        /// IsAdvancedSettingsExpanded-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsAdvancedSettingsExpandedProperty =
            DependencyProperty.Register("IsAdvancedSettingsExpanded", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// True wenn mindestens ein Checkbox von AdvancedSettings selektiert wird.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("True wenn mindestens ein Checkbox von AdvancedSettings selektiert wird.")]
        public bool IsAnyAdvancedSettingsSelected
        {
            // Derived value maintained by CheckAnyAdvancedSettingsSelected. It keeps its default
            // false, or its last computed value, whenever DataContext is not a
            // SiCDeviceConfigurationMCXLViewModel, because that method then assigns nothing.
            get { return (bool)GetValue(IsAnyAdvancedSettingsSelectedProperty); }
            set { SetValue(IsAnyAdvancedSettingsSelectedProperty, value); }
        }

        /// <summary>
        /// IsAnyAdvancedSettingsSelected-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsAnyAdvancedSettingsSelectedProperty =
            DependencyProperty.Register("IsAnyAdvancedSettingsSelected", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false));


        /// <summary>
        /// Description ausgegraut?
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Description ausgegraut?")]
        public bool DescriptionEnabled
        {
            // Default true, unlike the other boolean flags here, which default to false; no code
            // in this control changes it.
            get { return (bool)GetValue(DescriptionEnabledProperty); }
            set { SetValue(DescriptionEnabledProperty, value); }
        }

        /// <summary>
        /// DescriptionEnabled-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty DescriptionEnabledProperty =
            DependencyProperty.Register("DescriptionEnabled", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(true));

        /// <summary>
        /// UICommand f端r Checked_Checkbox
        /// </summary>
        private readonly RoutedUICommand onCheckedCommand = new RoutedUICommand("Checked", "CheckedCommand", typeof(SiCTilePresenterDeviceMCXLAddonControl));

        ///<summary>
        /// public Default-Constructor
        ///</summary>
        public SiCTilePresenterDeviceMCXLAddonControl()
        {
            // Pairs DoFirmwareDownload with CanDoFirmwareDownload. Assigning it in the constructor
            // means FirmwareDownloadCommand is non-null for any reader after construction, and the
            // private setter keeps the instance from being replaced later.
            FirmwareDownloadCommand = new SiCRelayCommand(DoFirmwareDownload, CanDoFirmwareDownload);
            // The rest of the setup waits for Loaded because OnLoaded looks up an ancestor
            // SiCTilePresenterContainer and reads DataContext, which only makes sense once the
            // control sits in an element tree; Unloaded is paired with OnUnloaded.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }


        /// <summary>
        /// OnLoaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Makes the control's height follow the enclosing container. MaxHeight is bound
            // one-way to the ActualHeight of the nearest SiCTilePresenterContainer, passed through
            // SiCDoubleToDoubleMinusOffsetConverter with parameter 20, so MaxHeight is
            // re-evaluated whenever that container's ActualHeight changes.
            Binding binding = new Binding();
            // Ancestor level 1 selects the closest SiCTilePresenterContainer while walking up the
            // tree. If none exists, the binding has no source and MaxHeight keeps its default of
            // positive infinity, leaving the height unconstrained.
            binding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(SiCTilePresenterContainer), 1);
            binding.Mode = BindingMode.OneWay;
            binding.Path = new PropertyPath("ActualHeight");
            binding.Converter = new FenraNo.Converter.SiCDoubleToDoubleMinusOffsetConverter();
            // The parameter is the boxed int 20, not a double, so the converter receives an Int32
            // object as its ConverterParameter.
            binding.ConverterParameter = 20;
            this.SetBinding(SiCTilePresenterDeviceMCXLAddonControl.MaxHeightProperty, binding);
            // Attaches this control's CheckedCommand to DoCheckedCommand and CanDoCheckedCommand,
            // so a CheckedCommand raised by an element inside this control routes up to these
            // handlers. Command matching is by reference, which is why the per-instance command
            // object from the CheckedCommand property is used here.
            CommandBindings.Add(new CommandBinding(CheckedCommand, DoCheckedCommand, CanDoCheckedCommand));

            // Order matters. ShowAdvancedOptions first sets IsAdvancedSettingsVisible from the
            // current flags and device type. CheckAnyAdvancedSettingsSelected then refreshes
            // IsAnyAdvancedSettingsSelected now that DataContext is available. Only after that can
            // the next line copy an up-to-date selection flag into IsAdvancedSettingsExpanded.
            ShowAdvancedOptions();
            CheckAnyAdvancedSettingsSelected();

            // The advanced section starts expanded exactly when something in it is already
            // selected. Example: with IsCheckbox5Checked true and the view model's IsScannerVM
            // visibility SiE_VISIBILITY_TRUE, the section opens on load; with nothing selected and
            // RadioButton1 false, it starts collapsed.
            IsAdvancedSettingsExpanded = IsAnyAdvancedSettingsSelected;
        }

        /// <summary>
        /// OnUnloaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Remove(new CommandBinding(CheckedCommand, DoCheckedCommand, CanDoCheckedCommand));
        }

        /// <summary>
        /// UICommand f端r MultiBinding
        /// </summary>
        public RoutedUICommand CheckedCommand
        {
            // Returns the instance field onCheckedCommand, so each control owns its own
            // RoutedUICommand object. An element must reference this instance's CheckedCommand for
            // the CommandBinding added in OnLoaded to match it.
            get
            {
                return this.onCheckedCommand;
            }
        }

        /// <summary>
        /// Binding ausfuehren
        /// </summary>
        private void CanDoCheckedCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Sets CanExecute to true unconditionally, so this handler never disables an element
            // bound to CheckedCommand.
            e.CanExecute = true;
        }

        /// <summary>
        /// Binding ausfuehren X
        /// </summary>
        private void DoCheckedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // A non-null CommandParameter selects the radio branch, which identifies the clicked
            // button by its parameter text. A null parameter selects the checkbox branch, which
            // reads IsChecked from the source element instead.
            if(e.Parameter != null)
            {
                // OriginalSource is the element that raised the command. If it is not a
                // SiCRadioButton, nothing is posted even though a parameter is present.
                var checkedRadioButton = e.OriginalSource as SiCRadioButton;
                if (checkedRadioButton != null)
                {
                    var messageData = new VelleVan.Consts.SiSMessageWFASelectionListData();
                    // GenerateMessageData snapshots the current property values, including an
                    // extraction unit derived from the radio flags. The branches below overwrite
                    // that unit with the one being chosen, so the message carries the requested
                    // unit rather than the displayed one.
                    messageData.m_DeviceConfigurationMCXL = GenerateMessageData();
                    messageData.selectionListKey = SelectionListKey;

                    // A message is posted only when the clicked unit is not already current.
                    // Example: parameter "Radio1" with RadioButton1 false posts
                    // SiE_EXTRACTION_UNIT_OBEN, while clicking "Radio1" again while RadioButton1
                    // is true posts nothing. Equals compares by value for a string parameter; any
                    // other value, such as "Radio3", matches no branch and nothing is posted.
                    if (e.Parameter.Equals("Radio1") && !RadioButton1)
                    {
                        messageData.m_DeviceConfigurationMCXL.m_eExtractionUnit = SiEExtractionUnits.SiE_EXTRACTION_UNIT_OBEN;
                        var message = new VelleVan.SiCAPIMessageWFASelectionListLevel2(messageData);
                        // The radio flags are not changed here. In this control they change only
                        // through ExtractionUnitsPropertyChanged or direct assignment, so the
                        // display stays on the old unit until ExtractionUnits is updated.
                        message.Post();
                    }
                    else if (e.Parameter.Equals("Radio2") && !RadioButton2)
                    {
                        // "Radio2" maps to SiE_EXTRACTION_UNIT_RECHST and is skipped while
                        // RadioButton2 is already true.
                        messageData.m_DeviceConfigurationMCXL.m_eExtractionUnit = SiEExtractionUnits.SiE_EXTRACTION_UNIT_RECHST;
                        var message = new VelleVan.SiCAPIMessageWFASelectionListLevel2(messageData);
                        message.Post();
                    }
                    else if (e.Parameter.Equals("Radio4") && !RadioButton4)
                    {
                        // "Radio4" maps to SiE_EXTRACTION_UNIT_UNTEN_LINKS and is skipped while
                        // RadioButton4 is already true. No parameter maps to RadioButton2's
                        // neighbours beyond these three names.
                        messageData.m_DeviceConfigurationMCXL.m_eExtractionUnit = SiEExtractionUnits.SiE_EXTRACTION_UNIT_UNTEN_LINKS;
                        var message = new VelleVan.SiCAPIMessageWFASelectionListLevel2(messageData);
                        message.Post();
                    }
                }
            }
            else
            {
                // With no parameter, the source must be a SiCCheckBox. Its checked state selects
                // between two extraction units rather than setting an option flag.
                var checkedCheckbox = e.OriginalSource as SiCCheckBox;
                if (checkedCheckbox != null)
                {
                    var messageData = new VelleVan.Consts.SiSMessageWFASelectionListData();
                    messageData.m_DeviceConfigurationMCXL = GenerateMessageData();
                    messageData.selectionListKey = SelectionListKey;

                    // A checked box requests SiE_EXTRACTION_UNIT_OBEN unless RadioButton1 already
                    // shows it. IsChecked.Value requires a two-state box, because a null IsChecked
                    // makes .Value throw InvalidOperationException. Example: checking the box
                    // while RadioButton2 is true posts OBEN.
                    if (checkedCheckbox.IsChecked.Value && !RadioButton1)
                    {
                        messageData.m_DeviceConfigurationMCXL.m_eExtractionUnit = SiEExtractionUnits.SiE_EXTRACTION_UNIT_OBEN;
                        var message = new VelleVan.SiCAPIMessageWFASelectionListLevel2(messageData);
                        message.Post();
                    }
                    else if (!checkedCheckbox.IsChecked.Value && !RadioButton4)
                    {
                        // Reached when the box is unchecked, or when it is checked while
                        // RadioButton1 is already true, in which case the unchecked test fails and
                        // nothing is posted. An unchecked box with RadioButton4 already true also
                        // posts nothing.
                        messageData.m_DeviceConfigurationMCXL.m_eExtractionUnit = SiEExtractionUnits.SiE_EXTRACTION_UNIT_UNTEN_LINKS;
                        var message = new VelleVan.SiCAPIMessageWFASelectionListLevel2(messageData);
                        message.Post();
                    }
                }
            }
        }

        /// <summary>
        /// Reports the command as executable in every state, so FirmwareDownloadCommand never
        /// disables its source; the parameter is ignored.
        /// </summary>
        private bool CanDoFirmwareDownload(object parameter)
        {
            bool canexecute = true;

            return canexecute;
        }

        /// <summary>
        /// Posts the full current configuration with m_eMCXLAction set to
        /// SiE_MCXL_ACTION_FIRMWARE_DOWNLOAD. The parameter is ignored and no local property
        /// changes, so repeated invocations post the same request unless the configuration changed
        /// in between.
        /// </summary>
        private void DoFirmwareDownload(object parameter)
        {
            var messageData = new VelleVan.Consts.SiSMessageWFASelectionListData();
            messageData.m_DeviceConfigurationMCXL = GenerateMessageData();
            messageData.selectionListKey = SelectionListKey;

            messageData.m_DeviceConfigurationMCXL.m_eMCXLAction = VelleVan.Consts.SiEMCXLAction.SiE_MCXL_ACTION_FIRMWARE_DOWNLOAD;
            var message = new VelleVan.SiCAPIMessageWFASelectionListLevel2(messageData);
            message.Post();
        }


        private void ShowAdvancedOptions()
        {
            // Because && binds tighter than ||, the condition reads as (DataMCXLType is not
            // SiE_TYPE_AUTOMATIC and one of the first seven flags is set) or one of the last five
            // flags is set. Example: an automatic type with only IsDataScannerVisible true gives
            // false, but an automatic type with IsDataLargeWaterTankVisible true gives true. The
            // default type SiE_TYPE_UNDEFINED counts as non-automatic.
            if (DataMCXLType != SiEDeviceType.SiE_TYPE_AUTOMATIC
                    && (IsDataAdvancedOptionsVisible || IsDataManualBlockFixationVisible || IsDataTwoBursetsVisible
                    || IsDataBurSet1Visible || IsDataBurSet2Visible || IsDataScannerVisible || IsDataBarCodeReaderVisible)
                    || IsDataLargeWaterTankVisible || IsDataSpindleTouchVisible || IsDataCleaningProcessWetVisible
                    || IsDataCleaningProcessDryVisible || IsDataFirmwareDownloadVisible)
            {
                // Written unconditionally on both paths, so IsAdvancedSettingsVisible is fully
                // determined by the current flags and type each time this runs.
                IsAdvancedSettingsVisible = true;
            }
            else
            {
                IsAdvancedSettingsVisible = false;
            }
        }

        private void CheckAnyAdvancedSettingsSelected()
        {
            // Without a SiCDeviceConfigurationMCXLViewModel as DataContext, the method assigns
            // nothing and IsAnyAdvancedSettingsSelected keeps its previous value. This also
            // happens when a change callback runs before DataContext is set.
            var vm = this.DataContext as SiCDeviceConfigurationMCXLViewModel;

            if(vm != null)
            {
                // A checkbox counts only when its matching view-model entry reports
                // SiE_VISIBILITY_TRUE, so a checked but hidden option does not count, while
                // RadioButton1 counts on its own. Checkboxes 3 and 4 are absent, matching their
                // change callbacks, which do not call this method. Example: IsCheckbox7Checked
                // true with IsLargeWaterTankVM visible gives true; the same box with that entry
                // not visible and RadioButton1 false gives false.
                IsAnyAdvancedSettingsSelected = 
                    IsCheckbox1Checked && vm.IsManualBlockFixationVM.CurrentVisibility == VelleVan.Consts.SiEVisibility.SiE_VISIBILITY_TRUE 
                    || IsCheckbox2Checked && vm.IsTwoBursetsVM.CurrentVisibility == VelleVan.Consts.SiEVisibility.SiE_VISIBILITY_TRUE 
                    || IsCheckbox5Checked && vm.IsScannerVM.CurrentVisibility == VelleVan.Consts.SiEVisibility.SiE_VISIBILITY_TRUE 
                    || IsCheckbox6Checked && vm.IsBarCodeReaderVM.CurrentVisibility == VelleVan.Consts.SiEVisibility.SiE_VISIBILITY_TRUE 
                    || IsCheckbox7Checked && vm.IsLargeWaterTankVM.CurrentVisibility == VelleVan.Consts.SiEVisibility.SiE_VISIBILITY_TRUE 
                    || IsCheckbox8Checked && vm.IsSpindleTouchVM.CurrentVisibility == VelleVan.Consts.SiEVisibility.SiE_VISIBILITY_TRUE 
                    || IsCheckbox9Checked && vm.IsCleaningProcessDryVM.CurrentVisibility == VelleVan.Consts.SiEVisibility.SiE_VISIBILITY_TRUE 
                    || IsCheckbox10Checked && vm.IsCleaningProcessWetVM.CurrentVisibility == VelleVan.Consts.SiEVisibility.SiE_VISIBILITY_TRUE
                    || RadioButton1;

            }
        }

        /// <summary>
        /// Beschreibung
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext des Devices")]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// DescriptionProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(string.Empty, DescriptionPropertyChanged));

        /// <summary>
        /// Posts the configuration when Description moves away from vm.Description. When
        /// DataDescriptionCoerceValue copies in a value equal to vm.Description, the comparison
        /// matches and nothing is posted. Example: with vm.Description "Unit A", a new value "Unit
        /// B" posts, but "Unit A" does not.
        /// </summary>
        private static void DescriptionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                string value = (string)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    string oldValue = vm.Description;
                    // A null vm.Description suppresses posting for this property. The comparison
                    // is ordinal and case-sensitive, so "unit a" against "Unit A" posts.
                    if (oldValue != null && !oldValue.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }
            }
        }

        /// <summary>
        /// IP-Adresse
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext des Devices")]
        public string IP
        {
            get { return (string)GetValue(IPProperty); }
            set { SetValue(IPProperty, value); }
        }

        /// <summary>
        /// IPProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IPProperty =
            DependencyProperty.Register("IP", typeof(string), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(string.Empty, IPPropertyChanged));

        /// <summary>
        /// Same compare-then-post pattern as DescriptionPropertyChanged, compared against
        /// vm.IpAdress. No message is posted without a view model or while vm.IpAdress is null.
        /// </summary>
        private static void IPPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                string value = (string)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    string oldValue = vm.IpAdress;
                    if (oldValue != null && !oldValue.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }
            }
        }


        /// <summary>
        /// Subnetzmaske
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext des Devices")]
        public string SubnetMask
        {
            get { return (string)GetValue(SubnetMaskProperty); }
            set { SetValue(SubnetMaskProperty, value); }
        }

        /// <summary>
        /// SubnetMaskProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty SubnetMaskProperty =
            DependencyProperty.Register("SubnetMask", typeof(string), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(string.Empty, SubnetMaskPropertyChanged));

        /// <summary>
        /// Same compare-then-post pattern against vm.SubnetMask, so a matching value forwarded from
        /// DataSubnetMask posts nothing.
        /// </summary>
        private static void SubnetMaskPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                string value = (string)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    string oldValue = vm.SubnetMask;
                    if (oldValue != null && !oldValue.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }
            }
        }


        /// <summary>
        /// Default Gateway
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext des Devices")]
        public string DefaultGateway
        {
            get { return (string)GetValue(DefaultGatewayProperty); }
            set { SetValue(DefaultGatewayProperty, value); }
        }

        /// <summary>
        /// DefaultGatewayProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty DefaultGatewayProperty =
            DependencyProperty.Register("DefaultGateway", typeof(string), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(string.Empty, DefaultGatewayPropertyChanged));

        /// <summary>
        /// Same compare-then-post pattern against vm.DefaultGateway; a null model value suppresses
        /// posting.
        /// </summary>
        private static void DefaultGatewayPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                string value = (string)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    string oldValue = vm.DefaultGateway;
                    if (oldValue != null && !oldValue.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }
            }
        }


        /// <summary>
        /// IP-Port
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext des Devices")]
        public string IPPort
        {
            get { return (string)GetValue(IPPortProperty); }
            set { SetValue(IPPortProperty, value); }
        }

        /// <summary>
        /// IPPortProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IPPortProperty =
            DependencyProperty.Register("IPPort", typeof(string), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(string.Empty, IPPortPropertyChanged));

        /// <summary>
        /// Unlike the string callbacks, vm.Port is converted with ToString() and compared to the
        /// raw new text without removing spaces. Example: if vm.Port prints as 8080, IPPort "8080"
        /// matches, while " 8080" differs and posts, even though GenerateMessageData strips the
        /// space and sends 8080.
        /// </summary>
        private static void IPPortPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                string value = (string)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    var oldValue = vm.Port;
                    if (!oldValue.ToString().Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }
            }
        }


        /// <summary>
        /// Beschreibung der Checkbox 1 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsCheckbox1Checked
        {
            get { return (bool)GetValue(IsCheckbox1CheckedProperty); }
            set { SetValue(IsCheckbox1CheckedProperty, value); }
        }

        /// <summary>
        /// IsCheckbox1Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsCheckbox1CheckedProperty =
            DependencyProperty.Register("IsCheckbox1Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(IsCheckbox1CheckedPropertyChanged));

        /// <summary>
        /// IsCheckbox1CheckedPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsCheckbox1CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Compares the new state with vm.IsManualBlockFixation.isSelected and posts on a
            // difference. args.NewValue of a bool property is a boxed bool and is never null, so
            // the guard in practice filters only a sender of another type.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    // A null IsManualBlockFixation entry suppresses posting, but the recompute
                    // below still runs.
                    var oldValue = vm.IsManualBlockFixation;
                    if (oldValue != null && !oldValue.isSelected.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }

                // Runs outside the view-model check because checkbox 1 is part of the
                // IsAnyAdvancedSettingsSelected formula; without a view model,
                // CheckAnyAdvancedSettingsSelected itself then assigns nothing.
                tilePresenter.CheckAnyAdvancedSettingsSelected();
            }
        }

        /// <summary>
        /// Beschreibung der Checkbox 2 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsCheckbox2Checked
        {
            get { return (bool)GetValue(IsCheckbox2CheckedProperty); }
            set { SetValue(IsCheckbox2CheckedProperty, value); }
        }

        /// <summary>
        /// IsCheckbox2Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsCheckbox2CheckedProperty =
            DependencyProperty.Register("IsCheckbox2Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(IsCheckbox2CheckedPropertyChanged));

        /// <summary>
        /// IsCheckbox2CheckedPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsCheckbox2CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Checkbox 2 follows the same steps as checkbox 1, compared against vm.IsTwoBursets,
            // and also recomputes IsAnyAdvancedSettingsSelected afterwards.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    var oldValue = vm.IsTwoBursets;
                    if (oldValue != null && !oldValue.isSelected.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }

                tilePresenter.CheckAnyAdvancedSettingsSelected();
            }
        }

        /// <summary>
        /// Beschreibung der Checkbox 3 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsCheckbox3Checked
        {
            get { return (bool)GetValue(IsCheckbox3CheckedProperty); }
            set { SetValue(IsCheckbox3CheckedProperty, value); }
        }

        /// <summary>
        /// IsCheckbox3Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsCheckbox3CheckedProperty =
            DependencyProperty.Register("IsCheckbox3Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(IsCheckbox3CheckedPropertyChanged));

        /// <summary>
        /// IsCheckbox3CheckedPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsCheckbox3CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Checkbox 3 is compared against vm.IsBurSet1Enabled and posts on a difference. Unlike
            // checkboxes 1, 2 and 5 to 10, it does not recompute IsAnyAdvancedSettingsSelected,
            // since that formula ignores it.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    var oldValue = vm.IsBurSet1Enabled;
                    if (oldValue != null && !oldValue.isSelected.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }
            }
        }


        /// <summary>
        /// Beschreibung der Checkbox 4 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsCheckbox4Checked
        {
            get { return (bool)GetValue(IsCheckbox4CheckedProperty); }
            set { SetValue(IsCheckbox4CheckedProperty, value); }
        }

        /// <summary>
        /// IsCheckbox4Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsCheckbox4CheckedProperty =
            DependencyProperty.Register("IsCheckbox4Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(IsCheckbox4CheckedPropertyChanged));

        /// <summary>
        /// IsCheckbox4CheckedPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsCheckbox4CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Checkbox 4 follows checkbox 3: it is compared against vm.IsBurSet2Enabled, posts on
            // a difference, and does not recompute.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    var oldValue = vm.IsBurSet2Enabled;
                    if (oldValue != null && !oldValue.isSelected.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }
            }
        }


        /// <summary>
        /// Beschreibung der Checkbox 5 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsCheckbox5Checked
        {
            get { return (bool)GetValue(IsCheckbox5CheckedProperty); }
            set { SetValue(IsCheckbox5CheckedProperty, value); }
        }

        /// <summary>
        /// IsCheckbox5Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsCheckbox5CheckedProperty =
            DependencyProperty.Register("IsCheckbox5Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(IsCheckbox5CheckedPropertyChanged));

        /// <summary>
        /// IsCheckbox5CheckedPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsCheckbox5CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Checkbox 5 is compared against vm.IsScanner; the recompute below pairs it with the
            // visibility of IsScannerVM.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    var oldValue = vm.IsScanner;
                    if (oldValue != null && !oldValue.isSelected.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }

                tilePresenter.CheckAnyAdvancedSettingsSelected();

            }
        }

        /// <summary>
        /// Beschreibung der Checkbox 6 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsCheckbox6Checked
        {
            get { return (bool)GetValue(IsCheckbox6CheckedProperty); }
            set { SetValue(IsCheckbox6CheckedProperty, value); }
        }

        /// <summary>
        /// IsCheckbox6Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsCheckbox6CheckedProperty =
            DependencyProperty.Register("IsCheckbox6Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(IsCheckbox6CheckedPropertyChanged));

        /// <summary>
        /// IsCheckbox6CheckedPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsCheckbox6CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Checkbox 6 is compared against vm.IsBarCodeReader and then recomputes, where it
            // counts only while IsBarCodeReaderVM is visible.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    var oldValue = vm.IsBarCodeReader;
                    if (oldValue != null && !oldValue.isSelected.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }

                tilePresenter.CheckAnyAdvancedSettingsSelected();

            }
        }


        /// <summary>
        /// Beschreibung der Checkbox 7 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsCheckbox7Checked
        {
            get { return (bool)GetValue(IsCheckbox7CheckedProperty); }
            set { SetValue(IsCheckbox7CheckedProperty, value); }
        }

        /// <summary>
        /// IsCheckbox7Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsCheckbox7CheckedProperty =
            DependencyProperty.Register("IsCheckbox7Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(IsCheckbox7CheckedPropertyChanged));

        /// <summary>
        /// IsCheckbox7CheckedPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsCheckbox7CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Checkbox 7 is compared against vm.IsLargeWaterTank and then recomputes, paired with
            // IsLargeWaterTankVM visibility.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    var oldValue = vm.IsLargeWaterTank;
                    if (oldValue != null && !oldValue.isSelected.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }

                tilePresenter.CheckAnyAdvancedSettingsSelected();

            }
        }


        /// <summary>
        /// Beschreibung der Checkbox 8 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsCheckbox8Checked
        {
            get { return (bool)GetValue(IsCheckbox8CheckedProperty); }
            set { SetValue(IsCheckbox8CheckedProperty, value); }
        }

        /// <summary>
        /// IsCheckbox8Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsCheckbox8CheckedProperty =
            DependencyProperty.Register("IsCheckbox8Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(IsCheckbox8CheckedPropertyChanged));


        /// <summary>
        /// IsCheckbox8CheckedPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsCheckbox8CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Checkbox 8 is compared against vm.IsSpindleTouch and then recomputes, paired with
            // IsSpindleTouchVM visibility.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    var oldValue = vm.IsSpindleTouch;
                    if (oldValue != null && !oldValue.isSelected.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }

                tilePresenter.CheckAnyAdvancedSettingsSelected();

            }
        }

        /// <summary>
        /// Beschreibung der Checkbox 9 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsCheckbox9Checked
        {
            get { return (bool)GetValue(IsCheckbox9CheckedProperty); }
            set { SetValue(IsCheckbox9CheckedProperty, value); }
        }

        /// <summary>
        /// IsCheckbox9Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsCheckbox9CheckedProperty =
            DependencyProperty.Register("IsCheckbox9Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(IsCheckbox9CheckedPropertyChanged));

        /// <summary>
        /// IsCheckbox9CheckedPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsCheckbox9CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Checkbox 9 is compared against vm.IsCleaningProcessDry, is packed into
            // m_isCleaningProcessDry by GenerateMessageData, and then recomputes.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    var oldValue = vm.IsCleaningProcessDry;
                    if (oldValue != null && !oldValue.isSelected.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }

                tilePresenter.CheckAnyAdvancedSettingsSelected();

            }
        }


        /// <summary>
        /// Beschreibung der Checkbox 10 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsCheckbox10Checked
        {
            get { return (bool)GetValue(IsCheckbox10CheckedProperty); }
            set { SetValue(IsCheckbox10CheckedProperty, value); }
        }

        /// <summary>
        /// IsCheckbox10Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsCheckbox10CheckedProperty =
            DependencyProperty.Register("IsCheckbox10Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(IsCheckbox10CheckedPropertyChanged));

        /// <summary>
        /// IsCheckbox10CheckedPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsCheckbox10CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Checkbox 10 is compared against vm.IsCleaningProcessWet and then recomputes; it is
            // the last term of both the selection formula and GenerateMessageData's option list.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;
            if (tilePresenter != null && args.NewValue != null)
            {
                bool value = (bool)args.NewValue;
                var vm = tilePresenter.DataContext as SiCDeviceConfigurationMCXLViewModel;
                if (vm != null)
                {
                    var oldValue = vm.IsCleaningProcessWet;
                    if (oldValue != null && !oldValue.isSelected.Equals(value))
                    {
                        tilePresenter.SendMessage();
                    }
                }

                tilePresenter.CheckAnyAdvancedSettingsSelected();

            }
        }



        /// <summary>
        /// Angebundene Ip Einstellungen
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ip Configuration Manual / Automatic")]
        public bool IsManual
        {
            get { return (bool)GetValue(IsManualProperty); }
            set { SetValue(IsManualProperty, value); }
        }

        /// <summary>
        /// IsManual-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsManualProperty =
            DependencyProperty.Register("IsManual", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false , IsManualPropertyChanged));


        /// <summary>
        /// IsManualPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsManualPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // IsManual and IsAutomatic are kept as opposites. This callback sets IsAutomatic to
            // the inverse, whose own callback sets IsManual to the value it already holds, so WPF
            // raises no further change and the exchange stops after one round.
            SiCTilePresenterDeviceMCXLAddonControl tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;

                // IsAutomatic is updated before SendMessage, so GenerateMessageData writes the new
                // mode into m_isIpSettingsAutomatically. SetCurrentValue leaves any binding on
                // IsAutomatic in place.
                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsAutomaticProperty, !newValue);

                if (newValue)
                {
                    // Only the property turning true posts, so one switch yields one message.
                    // Example: with DataIsAutomatic true, setting IsManual true makes IsAutomatic
                    // false and posts a message carrying false. When DataIsAutomatic itself drives
                    // the change, both sides agree and nothing is posted. DataIsAutomatic must be
                    // non-null here, because .Value on a null bool? throws
                    // InvalidOperationException.
                    if (tilePresenter.DataIsAutomatic.Value)
                    {
                        tilePresenter.SendMessage();
                    }
                }
            }
        }
        
        

        /// <summary>
        /// Beschreibung der Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ip Configuration Manual / Automatic")]
        public bool IsAutomatic
        {
            get { return (bool)GetValue(IsAutomaticProperty); }
            set { SetValue(IsAutomaticProperty, value); }
        }

        /// <summary>
        /// IsAutomatic-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsAutomaticProperty =
            DependencyProperty.Register("IsAutomatic", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, IsAutomaticPropertyChanged));

        /// <summary>
        /// IsAutomaticPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void IsAutomaticPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Mirror of IsManualPropertyChanged: it forces IsManual to the inverse and, when
            // turning true, posts only if DataIsAutomatic is false, meaning automatic mode is
            // being newly requested.
            SiCTilePresenterDeviceMCXLAddonControl tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsManualProperty, !newValue);

                if (newValue)
                {

                    // Example: with DataIsAutomatic false, setting IsAutomatic true posts a
                    // message with m_isIpSettingsAutomatically true. If DataIsAutomatic has just
                    // become true, DataIsAutomaticPropertyChanged set IsAutomatic, this test fails
                    // and no echo is posted. The same non-null requirement on DataIsAutomatic
                    // applies.
                    if (!tilePresenter.DataIsAutomatic.Value)
                    {
                        tilePresenter.SendMessage();
                    }
                }
            }
        }


        /// <summary>
        /// welche extraction Unit liegt vor
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("welche extraction Unit liegt vor")]
        public SiEExtractionUnits ExtractionUnits
        {
            get { return (SiEExtractionUnits)GetValue(ExtractionUnitsProperty); }
            set { SetValue(ExtractionUnitsProperty, value); }
        }

        /// <summary>
        /// ExtractionUnits-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty ExtractionUnitsProperty =
            DependencyProperty.Register("ExtractionUnits", typeof(SiEExtractionUnits), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(SiEExtractionUnits.SiE_EXTRACTION_UNIT_NOT_SET, ExtractionUnitsPropertyChanged, ExtractionUnitsCoerceValue));

        /// <summary>
        /// ExtractionUnitsPropertyChanged-Event
        /// </summary>
        private static void ExtractionUnitsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Translates the unit into the three radio flags with SetCurrentValue, which changes
            // their current values without removing any binding on them.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && args.NewValue != null)
            {
                SiEExtractionUnits newValue = (SiEExtractionUnits)args.NewValue;

                // Units not listed in the switch leave all three flags unchanged.
                switch (newValue)
                {
                    // SiE_EXTRACTION_UNIT_NOT_SET clears all three flags, which
                    // GenerateMessageData maps back to SiE_EXTRACTION_UNIT_NOT_SET.
                    case SiEExtractionUnits.SiE_EXTRACTION_UNIT_NOT_SET:
                        tilePresenter.SetCurrentValue(RadioButton1Property, false);
                        tilePresenter.SetCurrentValue(RadioButton2Property, false);
                        tilePresenter.SetCurrentValue(RadioButton4Property, false);
                        break;
                    // SiE_EXTRACTION_UNIT_OBEN and SiE_EXTRACTION_UNIT_UNTEN both select
                    // RadioButton1, and GenerateMessageData turns RadioButton1 into
                    // SiE_EXTRACTION_UNIT_OBEN.
                    case SiEExtractionUnits.SiE_EXTRACTION_UNIT_OBEN:
                    case SiEExtractionUnits.SiE_EXTRACTION_UNIT_UNTEN:
                        // The other flags are cleared before the chosen one is set, so no
                        // intermediate step has two flags true. Setting RadioButton1 also triggers
                        // CheckAnyAdvancedSettingsSelected through its change callback.
                        tilePresenter.SetCurrentValue(RadioButton4Property, false);
                        tilePresenter.SetCurrentValue(RadioButton2Property, false);
                        tilePresenter.SetCurrentValue(RadioButton1Property, true);
                        break;
                    // SiE_EXTRACTION_UNIT_RECHST selects RadioButton2. RadioButton1 is cleared
                    // first, which recomputes IsAnyAdvancedSettingsSelected if it was true.
                    case SiEExtractionUnits.SiE_EXTRACTION_UNIT_RECHST:
                        tilePresenter.SetCurrentValue(RadioButton1Property, false);
                        tilePresenter.SetCurrentValue(RadioButton4Property, false);
                        tilePresenter.SetCurrentValue(RadioButton2Property, true);
                        break;
                    // SiE_EXTRACTION_UNIT_UNTEN_LINKS selects RadioButton4 after clearing the
                    // other two, with the same effect on RadioButton1's recompute.
                    case SiEExtractionUnits.SiE_EXTRACTION_UNIT_UNTEN_LINKS:
                        tilePresenter.SetCurrentValue(RadioButton1Property, false);
                        tilePresenter.SetCurrentValue(RadioButton2Property, false);
                        tilePresenter.SetCurrentValue(RadioButton4Property, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Pass-through coerce callback: returns the requested unit unchanged, so no value is
        /// rejected or clamped.
        /// </summary>
        private static object ExtractionUnitsCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }





        /// <summary>
        /// Beschreibungstext des Devices
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext des Devices")]
        public string DataDescription
        {
            get { return (string)GetValue(DataDescriptionProperty); }
            set { SetValue(DataDescriptionProperty, value); }
        }
        
        /// <summary>
        /// Uses coercion as a forwarding hook. While DataDescription is being evaluated, the
        /// incoming text is copied into Description and the value itself is returned unchanged. The
        /// copy triggers DescriptionPropertyChanged, which posts only if the text differs from
        /// vm.Description. A null value is not forwarded, so Description keeps its previous text.
        /// </summary>
        private static object DataDescriptionCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                string newValue = (string)baseValue;

                // SetCurrentValue rather than SetValue keeps any binding on Description intact
                // while replacing its current value.
                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.DescriptionProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// DataDescriptionProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty DataDescriptionProperty =
            DependencyProperty.Register("DataDescription", typeof(string), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(string.Empty, null, DataDescriptionCoerceValue));



        /// <summary>
        /// Angebundene IP-Adresse
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext des Devices")]
        public string DataIP
        {
            get { return (string)GetValue(DataIPProperty); }
            set { SetValue(DataIPProperty, value); }
        }

        /// <summary>
        /// Forwards DataIP into IP the same way. IPPropertyChanged then compares with vm.IpAdress,
        /// so a value matching the model posts nothing.
        /// </summary>
        private static object DataIPCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                string newValue = (string)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IPProperty, newValue);
            }
            return baseValue;
        }


        /// <summary>
        /// DataIPProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty DataIPProperty =
            DependencyProperty.Register("DataIP", typeof(string), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(string.Empty, null, DataIPCoerceValue));



        /// <summary>
        /// Angebundene Subnetzmaske
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext des Devices")]
        public string DataSubnetMask
        {
            get { return (string)GetValue(DataSubnetMaskProperty); }
            set { SetValue(DataSubnetMaskProperty, value); }
        }

        /// <summary>
        /// Forwards DataSubnetMask into SubnetMask; a null value is not forwarded.
        /// </summary>
        private static object DataSubnetMaskCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                string newValue = (string)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.SubnetMaskProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// DataSubnetMaskProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty DataSubnetMaskProperty =
            DependencyProperty.Register("DataSubnetMask", typeof(string), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(string.Empty, null, DataSubnetMaskCoerceValue));



        /// <summary>
        /// Angebundenes Default Gateway
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext des Devices")]
        public string DataDefaultGateway
        {
            get { return (string)GetValue(DataDefaultGatewayProperty); }
            set { SetValue(DataDefaultGatewayProperty, value); }
        }

        /// <summary>
        /// Forwards DataDefaultGateway into DefaultGateway, where DefaultGatewayPropertyChanged
        /// decides whether to post.
        /// </summary>
        private static object DataDefaultGatewayCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                string newValue = (string)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.DefaultGatewayProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// DataDefaultGatewayProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty DataDefaultGatewayProperty =
            DependencyProperty.Register("DataDefaultGateway", typeof(string), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(string.Empty, null, DataDefaultGatewayCoerceValue));



        /// <summary>
        /// Angebundener IP-Port
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext des Devices")]
        public string DataIPPort
        {
            get { return (string)GetValue(DataIPPortProperty); }
            set { SetValue(DataIPPortProperty, value); }
        }

        /// <summary>
        /// Forwards DataIPPort into IPPort unchanged, spaces included; spaces are stripped only in
        /// GenerateMessageData before parsing.
        /// </summary>
        private static object DataIPPortCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                string newValue = (string)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IPPortProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// DataIPPortProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty DataIPPortProperty =
            DependencyProperty.Register("DataIPPort", typeof(string), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(string.Empty, null, DataIPPortCoerceValue));




        /// <summary>
        /// Beschreibung der Checkbox 1 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox1Checked
        {
            // The metadata passes null as the change callback rather than as a default value, so
            // the default is false and the coerce callback is the only hook. The same holds for
            // the other IsDataCheckbox properties.
            get { return (bool)GetValue(IsDataCheckbox1CheckedProperty); }
            set { SetValue(IsDataCheckbox1CheckedProperty, value); }
        }
        
        /// <summary>
        /// Forwards IsDataCheckbox1Checked into IsCheckbox1Checked. That callback posts only if the
        /// value differs from vm.IsManualBlockFixation.isSelected and then recomputes
        /// IsAnyAdvancedSettingsSelected. A boxed bool is never null, so the copy happens whenever
        /// the sender is this control type.
        /// </summary>
        private static object IsDataCheckbox1CheckedCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsCheckbox1CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// IsDataCheckbox1Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox1CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox1Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, IsDataCheckbox1CheckedCoerceValue));



        /// <summary>
        /// Beschreibung der Checkbox 2 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox2Checked
        {
            get { return (bool)GetValue(IsDataCheckbox2CheckedProperty); }
            set { SetValue(IsDataCheckbox2CheckedProperty, value); }
        }

        /// <summary>
        /// Forwards into IsCheckbox2Checked, which compares there with vm.IsTwoBursets.
        /// </summary>
        private static object IsDataCheckbox2CheckedCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsCheckbox2CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// IsDataCheckbox2Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox2CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox2Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, IsDataCheckbox2CheckedCoerceValue));



        /// <summary>
        /// Beschreibung der Checkbox 3 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox3Checked
        {
            get { return (bool)GetValue(IsDataCheckbox3CheckedProperty); }
            set { SetValue(IsDataCheckbox3CheckedProperty, value); }
        }

        /// <summary>
        /// Forwards into IsCheckbox3Checked, which compares there with vm.IsBurSet1Enabled and does
        /// not recompute the selection flag.
        /// </summary>
        private static object IsDataCheckbox3CheckedCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsCheckbox3CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// IsDataCheckbox3Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox3CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox3Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, IsDataCheckbox3CheckedCoerceValue));


        /// <summary>
        /// Beschreibung der Checkbox 4 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox4Checked
        {
            get { return (bool)GetValue(IsDataCheckbox4CheckedProperty); }
            set { SetValue(IsDataCheckbox4CheckedProperty, value); }
        }

        /// <summary>
        /// Forwards into IsCheckbox4Checked, which compares there with vm.IsBurSet2Enabled and does
        /// not recompute the selection flag.
        /// </summary>
        private static object IsDataCheckbox4CheckedCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsCheckbox4CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// IsDataCheckbox4Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox4CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox4Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, IsDataCheckbox4CheckedCoerceValue));


        /// <summary>
        /// Beschreibung der Checkbox 5 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox5Checked
        {
            get { return (bool)GetValue(IsDataCheckbox5CheckedProperty); }
            set { SetValue(IsDataCheckbox5CheckedProperty, value); }
        }

        /// <summary>
        /// Forwards into IsCheckbox5Checked, which compares there with vm.IsScanner.
        /// </summary>
        private static object IsDataCheckbox5CheckedCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsCheckbox5CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// IsDataCheckbox5Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox5CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox5Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, IsDataCheckbox5CheckedCoerceValue));


        /// <summary>
        /// Beschreibung der Checkbox 6 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox6Checked
        {
            get { return (bool)GetValue(IsDataCheckbox6CheckedProperty); }
            set { SetValue(IsDataCheckbox6CheckedProperty, value); }
        }

        /// <summary>
        /// Forwards into IsCheckbox6Checked, which compares there with vm.IsBarCodeReader.
        /// </summary>
        private static object IsDataCheckbox6CheckedCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsCheckbox6CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// IsDataCheckbox6Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox6CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox6Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, IsDataCheckbox6CheckedCoerceValue));


        /// <summary>
        /// Beschreibung der Checkbox 7 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox7Checked
        {
            get { return (bool)GetValue(IsDataCheckbox7CheckedProperty); }
            set { SetValue(IsDataCheckbox7CheckedProperty, value); }
        }

        /// <summary>
        /// Forwards into IsCheckbox7Checked, which compares there with vm.IsLargeWaterTank.
        /// </summary>
        private static object IsDataCheckbox7CheckedCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsCheckbox7CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// IsDataCheckbox7Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox7CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox7Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, IsDataCheckbox7CheckedCoerceValue));


        /// <summary>
        /// Beschreibung der Checkbox 8 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox8Checked
        {
            get { return (bool)GetValue(IsDataCheckbox8CheckedProperty); }
            set { SetValue(IsDataCheckbox8CheckedProperty, value); }
        }

        /// <summary>
        /// Forwards into IsCheckbox8Checked, which compares there with vm.IsSpindleTouch.
        /// </summary>
        private static object IsDataCheckbox8CheckedCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsCheckbox8CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// IsDataCheckbox8Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox8CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox8Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, IsDataCheckbox8CheckedCoerceValue));


        /// <summary>
        /// Beschreibung der Checkbox 9 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox9Checked
        {
            get { return (bool)GetValue(IsDataCheckbox9CheckedProperty); }
            set { SetValue(IsDataCheckbox9CheckedProperty, value); }
        }

        /// <summary>
        /// Forwards into IsCheckbox9Checked, which compares there with vm.IsCleaningProcessDry.
        /// </summary>
        private static object IsDataCheckbox9CheckedCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsCheckbox9CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// IsDataCheckbox9Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox9CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox9Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, IsDataCheckbox9CheckedCoerceValue));


        /// <summary>
        /// Beschreibung der Checkbox 10 Checked
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox10Checked
        {
            get { return (bool)GetValue(IsDataCheckbox10CheckedProperty); }
            set { SetValue(IsDataCheckbox10CheckedProperty, value); }
        }

        /// <summary>
        /// Forwards into IsCheckbox10Checked, which compares there with vm.IsCleaningProcessWet.
        /// </summary>
        private static object IsDataCheckbox10CheckedCoerceValue(DependencyObject sender, object baseValue)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && baseValue != null)
            {
                bool newValue = (bool)baseValue;

                tilePresenter.SetCurrentValue(SiCTilePresenterDeviceMCXLAddonControl.IsCheckbox10CheckedProperty, newValue);
            }
            return baseValue;
        }

        /// <summary>
        /// IsDataCheckbox10Checked-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox10CheckedProperty =
            DependencyProperty.Register("IsDataCheckbox10Checked", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, IsDataCheckbox10CheckedCoerceValue));



        /// <summary>
        /// Sichtbarkeit der ManualBlockFixation Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der ManualBlockFixation Property")]
        public bool IsDataManualBlockFixationVisible
        {
            // Like the other visibility flags below, a change reruns ShowAdvancedOptions through
            // AnyAdvancedOptionsVisibilityPropertyChanged. This flag belongs to the group that
            // counts only for non-automatic device types.
            get { return (bool)GetValue(IsDataManualBlockFixationVisibleProperty); }
            set { SetValue(IsDataManualBlockFixationVisibleProperty, value); }
        }

        /// <summary>
        /// IsDataManualBlockFixationVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataManualBlockFixationVisibleProperty =
            DependencyProperty.Register("IsDataManualBlockFixationVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));



        /// <summary>
        /// Sichtbarkeit der TwoBursets Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der TwoBursets Property")]
        public bool IsDataTwoBursetsVisible
        {
            // In the non-automatic group of ShowAdvancedOptions.
            get { return (bool)GetValue(IsDataTwoBursetsVisibleProperty); }
            set { SetValue(IsDataTwoBursetsVisibleProperty, value); }
        }

        /// <summary>
        /// IsDataTwoBursetsVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataTwoBursetsVisibleProperty =
            DependencyProperty.Register("IsDataTwoBursetsVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));


        /// <summary>
        /// Sichtbarkeit der BurSet1 Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der BurSet1 Property")]
        public bool IsDataBurSet1Visible
        {
            // In the non-automatic group, as is IsDataBurSet2Visible.
            get { return (bool)GetValue(IsDataBurSet1VisibleProperty); }
            set { SetValue(IsDataBurSet1VisibleProperty, value); }
        }

        /// <summary>
        /// IsDataBurSet1VisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataBurSet1VisibleProperty =
            DependencyProperty.Register("IsDataBurSet1Visible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));


        /// <summary>
        /// Sichtbarkeit der BurSet2 Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der BurSet2 Property")]
        public bool IsDataBurSet2Visible
        {
            get { return (bool)GetValue(IsDataBurSet2VisibleProperty); }
            set { SetValue(IsDataBurSet2VisibleProperty, value); }
        }

        /// <summary>
        /// IsDataBurSet2VisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataBurSet2VisibleProperty =
            DependencyProperty.Register("IsDataBurSet2Visible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));


        /// <summary>
        /// Sichtbarkeit der Scanner Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der Scanner Property")]
        public bool IsDataScannerVisible
        {
            // In the non-automatic group; also see IsScannerVM in
            // CheckAnyAdvancedSettingsSelected, which is a separate visibility taken from the view
            // model.
            get { return (bool)GetValue(IsDataScannerVisibleProperty); }
            set { SetValue(IsDataScannerVisibleProperty, value); }
        }

        /// <summary>
        /// IsDataScannerVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataScannerVisibleProperty =
            DependencyProperty.Register("IsDataScannerVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));


        /// <summary>
        /// Sichtbarkeit der BarCodeReader Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der BarCodeReader Property")]
        public bool IsDataBarCodeReaderVisible
        {
            // In the non-automatic group, the last one before the flags that count for every
            // device type.
            get { return (bool)GetValue(IsDataBarCodeReaderVisibleProperty); }
            set { SetValue(IsDataBarCodeReaderVisibleProperty, value); }
        }

        /// <summary>
        /// IsDataBarCodeReaderVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataBarCodeReaderVisibleProperty =
            DependencyProperty.Register("IsDataBarCodeReaderVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));


        /// <summary>
        /// Sichtbarkeit der LargeWaterTank Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der LargeWaterTank Property")]
        public bool IsDataLargeWaterTankVisible
        {
            // Counts for every device type, including SiE_TYPE_AUTOMATIC, because it sits outside
            // the type test in ShowAdvancedOptions.
            get { return (bool)GetValue(IsDataLargeWaterTankVisibleProperty); }
            set { SetValue(IsDataLargeWaterTankVisibleProperty, value); }
        }

        /// <summary>
        /// IsDataLargeWaterTankVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataLargeWaterTankVisibleProperty =
            DependencyProperty.Register("IsDataLargeWaterTankVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));


        /// <summary>
        /// Sichtbarkeit der SpindleTouch Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der SpindleTouch Property")]
        public bool IsDataSpindleTouchVisible
        {
            // Counts for every device type, like IsDataLargeWaterTankVisible.
            get { return (bool)GetValue(IsDataSpindleTouchVisibleProperty); }
            set { SetValue(IsDataSpindleTouchVisibleProperty, value); }
        }

        /// <summary>
        /// IsDataSpindleTouchVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataSpindleTouchVisibleProperty =
            DependencyProperty.Register("IsDataSpindleTouchVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));



        /// <summary>
        /// Sichtbarkeit der FirmwareDownload Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der FirmwareDownload Property")]
        public bool IsDataFirmwareDownloadVisible
        {
            // Counts for every device type; it affects only IsAdvancedSettingsVisible, not
            // CanDoFirmwareDownload.
            get { return (bool)GetValue(IsDataFirmwareDownloadVisibleProperty); }
            set { SetValue(IsDataFirmwareDownloadVisibleProperty, value); }
        }

        /// <summary>
        /// IsDataFirmwareDownloadVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataFirmwareDownloadVisibleProperty =
            DependencyProperty.Register("IsDataFirmwareDownloadVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));




        /// <summary>
        /// Sichtbarkeit der AdvancedOptions Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der AdvancedOptions Property")]
        public bool IsDataAdvancedOptionsVisible
        {
            // First term of the non-automatic group in ShowAdvancedOptions.
            get { return (bool)GetValue(IsDataAdvancedOptionsVisibleProperty); }
            set { SetValue(IsDataAdvancedOptionsVisibleProperty, value); }
        }

        /// <summary>
        /// IsDataAdvancedOptionsVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataAdvancedOptionsVisibleProperty =
            DependencyProperty.Register("IsDataAdvancedOptionsVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));
        
        /// <summary>
        /// Sichtbarkeit der CleaningProcessDry Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der AdvancedOptions Property")]
        public bool IsDataCleaningProcessDryVisible
        {
            // Counts for every device type, like the other cleaning-process flag.
            get { return (bool)GetValue(IsDataCleaningProcessDryVisibleProperty); }
            set { SetValue(IsDataCleaningProcessDryVisibleProperty, value); }
        }

        /// <summary>
        /// IsDataCleaningProcessDryVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCleaningProcessDryVisibleProperty =
            DependencyProperty.Register("IsDataCleaningProcessDryVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));
        
        /// <summary>
        /// Sichtbarkeit der CleaningProcessWet Property
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der AdvancedOptions Property")]
        public bool IsDataCleaningProcessWetVisible
        {
            // Counts for every device type.
            get { return (bool)GetValue(IsDataCleaningProcessWetVisibleProperty); }
            set { SetValue(IsDataCleaningProcessWetVisibleProperty, value); }
        }

        /// <summary>
        /// IsDataCleaningProcessWetVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsDataCleaningProcessWetVisibleProperty =
            DependencyProperty.Register("IsDataCleaningProcessWetVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, AnyAdvancedOptionsVisibilityPropertyChanged));




        /// <summary>
        /// Der MCXLType
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Der MCXLType")]
        public SiEDeviceType DataMCXLType
        {
            // Default SiE_TYPE_UNDEFINED, which ShowAdvancedOptions treats as non-automatic, and a
            // change reruns ShowAdvancedOptions. GenerateMessageData does not use it: m_eMCXLType
            // comes from vm.MCXLType.
            get { return (SiEDeviceType)GetValue(DataMCXLTypeProperty); }
            set { SetValue(DataMCXLTypeProperty, value); }
        }

        /// <summary>
        /// DataMCXLTypeProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty DataMCXLTypeProperty =
            DependencyProperty.Register("DataMCXLType", typeof(SiEDeviceType), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(SiEDeviceType.SiE_TYPE_UNDEFINED, AnyAdvancedOptionsVisibilityPropertyChanged));



        /// <summary>
        /// Shared callback for the visibility flags and DataMCXLType. It ignores old and new values
        /// and recomputes from the current state, so the order in which bindings set these
        /// properties does not affect the final IsAdvancedSettingsVisible.
        /// </summary>
        private static void AnyAdvancedOptionsVisibilityPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null)
            {
                tilePresenter.ShowAdvancedOptions();
            }
        }


        /// <summary>
        /// Visibility von AdvancedSettings
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Visibility von AdvancedSettings")]
        public bool IsAdvancedSettingsVisible
        {
            // Written by ShowAdvancedOptions, so a value set from outside is replaced at the next
            // visibility or type change or on the next Loaded.
            get { return (bool)GetValue(IsAdvancedSettingsVisibleProperty); }
            set { SetValue(IsAdvancedSettingsVisibleProperty, value); }
        }

        /// <summary>
        /// IsAdvancedSettingsVisibleProperty des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty IsAdvancedSettingsVisibleProperty =
            DependencyProperty.Register("IsAdvancedSettingsVisible", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false));




        /// <summary>
        /// Angebundene Ip Einstellungen
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ip Configuration Manual / Automatic")]
        public bool? DataIsAutomatic
        {
            // Nullable so the IP mode can be unset. A null is not forwarded to IsAutomatic or
            // IsManual, but the mode callbacks read DataIsAutomatic.Value and need it non-null
            // whenever either mode turns true.
            get { return (bool?)GetValue(DataIsAutomaticProperty); }
            set { SetValue(DataIsAutomaticProperty, value); }
        }

        /// <summary>
        /// DataIsAutomatic-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty DataIsAutomaticProperty =
            DependencyProperty.Register("DataIsAutomatic", typeof(bool?), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(null, DataIsAutomaticPropertyChanged));

        /// <summary>
        /// DataIsAutomaticPropertyChanged-Event des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        private static void DataIsAutomaticPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null)
            {
                // A null value leaves IsAutomatic and IsManual as they were.
                if (args.NewValue != null)
                {
                    var newValue = (bool?)args.NewValue;

                    // DataIsAutomatic already holds the new value when this runs, so both mode
                    // callbacks see agreement and post nothing. IsAutomatic's callback already
                    // sets IsManual to the inverse, so the next line finds the value in place.
                    // Example: DataIsAutomatic becomes false, IsAutomatic becomes false, IsManual
                    // becomes true, and IsManualPropertyChanged finds DataIsAutomatic.Value false
                    // and skips posting.
                    tilePresenter.SetCurrentValue(IsAutomaticProperty, newValue);
                    tilePresenter.SetCurrentValue(IsManualProperty, !newValue);
                }
            }
        }

        /// <summary>
        /// checked Zustand von RadionButton1
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("checked Zustand von RadionButton1")]
        public bool RadioButton1
        {
            // Set by ExtractionUnitsPropertyChanged and read by DoCheckedCommand,
            // CheckAnyAdvancedSettingsSelected and GenerateMessageData, where it takes precedence
            // over RadioButton2 and RadioButton4.
            get { return (bool)GetValue(RadioButton1Property); }
            set { SetValue(RadioButton1Property, value); }
        }

        /// <summary>
        /// RadioButton1-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty RadioButton1Property =
            DependencyProperty.Register("RadioButton1", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, RadioButton1PropertyChanged, RadioButton1CoerceValue));

        /// <summary>
        /// RadioButton1PropertyChanged-Event
        /// </summary>
        private static void RadioButton1PropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // RadioButton1 is the only radio flag in the selection formula, so it is the only one
            // whose change recomputes IsAnyAdvancedSettingsSelected.
            var tilePresenter = sender as SiCTilePresenterDeviceMCXLAddonControl;

            if (tilePresenter != null && args.NewValue != null)
            {
                tilePresenter.CheckAnyAdvancedSettingsSelected();
            }
        }

        /// <summary>
        /// RadioButton1CoerceValue
        /// </summary>
        private static object RadioButton1CoerceValue(DependencyObject sender, object baseValue)
        {
            // Pass-through coerce callback: returns the value unchanged.
            return baseValue;
        }

        /// <summary>
        /// checked Zustand von RadionButton2
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("checked Zustand von RadionButton1")]
        public bool RadioButton2
        {
            // Its change callback is empty, so RadioButton2 affects only DoCheckedCommand's skip
            // test and GenerateMessageData's unit choice.
            get { return (bool)GetValue(RadioButton2Property); }
            set { SetValue(RadioButton2Property, value); }
        }

        /// <summary>
        /// RadioButton2-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty RadioButton2Property =
            DependencyProperty.Register("RadioButton2", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, RadioButton2PropertyChanged, RadioButton2CoerceValue));

        /// <summary>
        /// RadioButton2PropertyChanged-Event
        /// </summary>
        private static void RadioButton2PropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// RadioButton2CoerceValue
        /// </summary>
        private static object RadioButton2CoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        /// <summary>
        /// checked Zustand von RadionButton4
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("checked Zustand von RadionButton1")]
        public bool RadioButton4
        {
            // Read by both DoCheckedCommand branches, radio and checkbox, to skip requesting
            // SiE_EXTRACTION_UNIT_UNTEN_LINKS when it is already shown; its change callback is
            // empty.
            get { return (bool)GetValue(RadioButton4Property); }
            set { SetValue(RadioButton4Property, value); }
        }

        /// <summary>
        /// RadioButton4-Property des Usercontrol SiCTilePresenterDeviceMCXLAddonControl
        /// </summary>
        public static readonly DependencyProperty RadioButton4Property =
            DependencyProperty.Register("RadioButton4", typeof(bool), typeof(SiCTilePresenterDeviceMCXLAddonControl),
                new FrameworkPropertyMetadata(false, RadioButton4PropertyChanged, RadioButton4CoerceValue));

        /// <summary>
        /// RadioButton4PropertyChanged-Event
        /// </summary>
        private static void RadioButton4PropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// RadioButton4CoerceValue
        /// </summary>
        private static object RadioButton4CoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }



        /// <summary>
        /// Builds a new SiSDeviceConfigurationMCXL from the control's current editable values
        /// rather than from the Data* inputs, so it reflects the displayed state, including values
        /// that still differ from the view model. SendMessage posts it as is, while
        /// DoCheckedCommand and DoFirmwareDownload change one field before posting.
        /// </summary>
        private VelleVan.Consts.SiSDeviceConfigurationMCXL GenerateMessageData()
        {
            var data = new VelleVan.Consts.SiSDeviceConfigurationMCXL();
            data.m_sDescription = Description;
            data.m_sIpAdress = IP;
            data.m_sSubnetMask = SubnetMask;
            data.m_sDefaultGateway = DefaultGateway;
            // Removes every space character, then parses the result as uint. IPPort must be
            // non-null, because Regex.Replace throws ArgumentNullException on null input; its
            // default is string.Empty. Example: "80 80" becomes "8080" and parses to 8080.
            string ipPort = System.Text.RegularExpressions.Regex.Replace(IPPort, "[ ]", "");
            uint resultPortNumber;
            bool success = uint.TryParse(ipPort, out resultPortNumber);

            // The non-short-circuit & evaluates both operands, and the assignment is reached only
            // for non-empty text that parsed. Text that fails, such as "80a", "-1" or
            // "4294967296", matches neither branch, so this method does not set m_uiPort.
            if (ipPort.Length > 0 & success == true)
            {
                // Convert.ToUInt32 parses the same text again and yields the same number already
                // in resultPortNumber.
                data.m_uiPort = Convert.ToUInt32(ipPort);
            }
            else if (ipPort.Length == 0)
            {
                // Empty or all-space port text sends 0; for example, "   " becomes "" and maps
                // here.
                data.m_uiPort = 0;
            }

            // Uses IsAutomatic, not DataIsAutomatic, so the mode currently selected in the control
            // is sent.
            data.m_isIpSettingsAutomatically = IsAutomatic;

            // Each option gets a new SiSItemInfoBase on which this method sets only isSelected.
            // Checkbox numbers map to fields in the same order the change callbacks compare
            // against the view model; for example, checkbox 3 maps to m_isBurSet1Enabled and
            // checkbox 9 to m_isCleaningProcessDry.
            data.m_isManualBlockFixation = new VelleVan.Consts.SiSItemInfoBase();
            data.m_isManualBlockFixation.isSelected = IsCheckbox1Checked;

            data.m_isTwoBursets = new VelleVan.Consts.SiSItemInfoBase();
            data.m_isTwoBursets.isSelected = IsCheckbox2Checked;

            data.m_isBurSet1Enabled = new VelleVan.Consts.SiSItemInfoBase();
            data.m_isBurSet1Enabled.isSelected = IsCheckbox3Checked;

            data.m_isBurSet2Enabled = new VelleVan.Consts.SiSItemInfoBase();
            data.m_isBurSet2Enabled.isSelected = IsCheckbox4Checked;

            data.m_isScanner = new VelleVan.Consts.SiSItemInfoBase();
            data.m_isScanner.isSelected = IsCheckbox5Checked;

            data.m_isBarCodeReader = new VelleVan.Consts.SiSItemInfoBase();
            data.m_isBarCodeReader.isSelected = IsCheckbox6Checked;

            data.m_isLargeWaterTank = new VelleVan.Consts.SiSItemInfoBase();
            data.m_isLargeWaterTank.isSelected = IsCheckbox7Checked;

            data.m_isSpindleTouch = new VelleVan.Consts.SiSItemInfoBase();
            data.m_isSpindleTouch.isSelected = IsCheckbox8Checked;

            data.m_isCleaningProcessDry = new VelleVan.Consts.SiSItemInfoBase();
            data.m_isCleaningProcessDry.isSelected = IsCheckbox9Checked;

            data.m_isCleaningProcessWet = new VelleVan.Consts.SiSItemInfoBase();
            data.m_isCleaningProcessWet.isSelected = IsCheckbox10Checked;

            // Serial number, MCXL type and spindle type have no editable property here and come
            // from the view model; without one, this method leaves them unset.
            var vm = this.DataContext as SiCDeviceConfigurationMCXLViewModel;
            if (vm != null)
            {
                data.m_sSerialNumber = vm.SerialNumber;
                data.m_eMCXLType = vm.MCXLType;
                data.m_eSpindleType = vm.SpindleType;
            }


            // The radio flags are tested in the order 1, 2, 4, so RadioButton1 wins if several are
            // true, and three false flags yield SiE_EXTRACTION_UNIT_NOT_SET. Example: RadioButton2
            // true with the others false gives SiE_EXTRACTION_UNIT_RECHST.
            if (RadioButton1)
            {
                data.m_eExtractionUnit = VelleVan.Consts.SiEExtractionUnits.SiE_EXTRACTION_UNIT_OBEN;
            }
            else if (RadioButton2)
            {
                data.m_eExtractionUnit = VelleVan.Consts.SiEExtractionUnits.SiE_EXTRACTION_UNIT_RECHST;
            }
            else if (RadioButton4)
            {
                data.m_eExtractionUnit = VelleVan.Consts.SiEExtractionUnits.SiE_EXTRACTION_UNIT_UNTEN_LINKS;
            }
            else
            {
                data.m_eExtractionUnit = VelleVan.Consts.SiEExtractionUnits.SiE_EXTRACTION_UNIT_NOT_SET;
            }

            return data;
        }

        /// <summary>
        /// Nachricht von Usercontrol wird verschickt
        /// </summary>
        protected void SendMessage()
        {
            // Common send path for the change callbacks. It wraps a fresh GenerateMessageData
            // snapshot and SelectionListKey in a SiSMessageWFASelectionListData and posts it as
            // SiCAPIMessageWFASelectionListLevel2. Unlike DoCheckedCommand and DoFirmwareDownload,
            // it changes no field, so the message carries the current state unaltered.
            VelleVan.Consts.SiSMessageWFASelectionListData data = new VelleVan.Consts.SiSMessageWFASelectionListData();

            data.m_DeviceConfigurationMCXL = GenerateMessageData();
            data.selectionListKey = SelectionListKey;

            VelleVan.SiCAPIMessageWFASelectionListLevel2 message = new VelleVan.SiCAPIMessageWFASelectionListLevel2(data);
            message.Post();
        }

    }
}
