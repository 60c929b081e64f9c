/*
 * Presents one generic machine configuration as a WPF tile and reports user edits as
 * SiSMessageWFASelectionListData through SiCSelectionListManager.Instance. Incoming enum
 * selections are fanned out to paired booleans while a per-pair FromMessage flag is raised, so
 * those updates are not echoed back; AxisItemsInput is filtered, sorted and translated into
 * AxisItems. User-side changes set GenericMachineAction and call WaitForBindingsAndSendMessage,
 * which builds the message later at Render priority from current property values. Coerce callbacks
 * turn slider models into SiSRangeInfo setup data, A and B axis values can be linked, and dialog
 * and edit-name commands are bound on Loaded.
 */
using Newtonsoft.Json;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.Primitives;
using SiCommonGUI.Data;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;
using FenraNo.Ranges;
using FenraNo.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Repräsentiert die SiCTilePresenterItemControl Unterklasse zur Darstellung der generischen Maschine.
    /// </summary>
    public class SiCTilePresenterGenericMachineInfo : SiCTilePresenterItemControl
    {
        #region Privat Member

        /// <summary>
        /// Backing field of InstrumentDiameterSliderValue. It starts as a new SiSRangeInfo rather
        /// than null, so GenerateMessageData can call IsValid() on it before any value has been
        /// assigned; while IsValid() is false the message falls back to
        /// InstrumentDiameterSliderSetupRangeInfo.
        /// </summary>
        private SiSRangeInfo instrumentDiameterSliderValue = new SiSRangeInfo();

        /// <summary>
        /// Current values of the A and B axis sliders. When IsLinkAandB is true, assigning a new
        /// object to either one rebuilds the other slider's setup range and overwrites the other
        /// object's m_dValue in place, so both fields must stay non-null for the link code to run.
        /// </summary>
        private SiSRangeInfo _axisASliderValue = new SiSRangeInfo();
        private SiSRangeInfo _axisBSliderValue = new SiSRangeInfo();

        #endregion

        #region Privat DependencyProperty

        #region public static DependencyProperty SelectedConfigurationProperty

        //Identifiziert die DependencyProperty SelectedConfigurationProperty ...
        public static readonly DependencyProperty SelectedConfigurationProperty = DependencyProperty.Register(
            "SelectedConfiguration", typeof(SiEConfigurationModeSelection), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(SiEConfigurationModeSelection.SiEConfigurationModeSelection_NONE,
                                          SelectedConfigurationPropertyChanged));
        #endregion

        #region public static DependencyProperty IsPerFileAddedProperty

        //Identifiziert die DependencyProperty IsPerFileAddedProperty ...
        public static readonly DependencyProperty IsPerFileAddedProperty = DependencyProperty.Register(
            "IsPerFileAdded", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(true, IsPerFileAddedPropertyChanged));
        #endregion

        #region public static DependencyProperty IsManualProperty

        //Identifiziert die DependencyProperty IsManualProperty ...
        public static readonly DependencyProperty IsManualProperty = DependencyProperty.Register(
            "IsManual", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(false, IsManualPropertyChanged));
        #endregion

        #region public static DependencyProperty SelectedManualOptionProperty

        //Identifiziert die DependencyProperty SelectedManualOptionProperty ...
        public static readonly DependencyProperty SelectedManualOptionProperty = DependencyProperty.Register(
            "SelectedManualOption", typeof(SiEManualOptionSelection), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(SiEManualOptionSelection.SiEManualOptionSelection_NONE,
                                          SelectedManualOptionPropertyChanged));
        #endregion

        #region public static DependencyProperty IsMillGrindProperty

        //Identifiziert die DependencyProperty IsMillGrindProperty ...
        public static readonly DependencyProperty IsMillGrindProperty = DependencyProperty.Register(
            "IsMillGrind", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(true));
        #endregion

        #region public static DependencyProperty IsPrintProperty

        //Identifiziert die DependencyProperty IsPrintProperty ...
        public static readonly DependencyProperty IsPrintProperty = DependencyProperty.Register(
            "IsPrint", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(false, IsPrintPropertyChanged));
        #endregion

        #region public static DependencyProperty SelectedInstrumentShapeProperty
        
        //Identifiziert die DependencyProperty SelectedInstrumentShapeProperty ...
        public static readonly DependencyProperty SelectedInstrumentShapeProperty = DependencyProperty.Register(
            "SelectedInstrumentShape", typeof(SiEInstrumentShapeSelection), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(SiEInstrumentShapeSelection.SiEInstrumentShapeSelection_NONE,
                                          SelectedInstrumentShapePropertyChanged));
        #endregion

        #region public static DependencyProperty IsCylinderProperty

        //Identifiziert die DependencyProperty IsCylinderProperty ...
        public static readonly DependencyProperty IsCylinderProperty = DependencyProperty.Register(
            "IsCylinder", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(true));
        #endregion

        #region public static DependencyProperty IsSphereProperty

        //Identifiziert die DependencyProperty IsSphereProperty ...
        public static readonly DependencyProperty IsSphereProperty = DependencyProperty.Register(
            "IsSphere", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(false, IsSpherePropertyChanged));

        #endregion

        #region public static DependencyProperty DataDescriptionProperty

        //Identifiziert die DependencyProperty DataDescriptionProperty ...
        public static readonly DependencyProperty DataDescriptionProperty = DependencyProperty.Register(
            "DataDescription", typeof(string), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(string.Empty, null, DataDescriptionCoerceValue));

        #endregion

        #region public static DependencyProperty DescriptionProperty
        
        //Identifiziert die DependencyProperty DescriptionProperty ...
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            "Description", typeof(string), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(string.Empty, DescriptionPropertyChanged));

        #endregion

        #region public static DependencyProperty FilePathTextProperty

        //Identifiziert die DependencyProperty FilePathTextProperty ...
        public static readonly DependencyProperty FilePathTextProperty = DependencyProperty.Register(
            "FilePathText", typeof(string), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(string.Empty));

        #endregion

        #region public static DependencyProperty ExportFolderPathTextProperty

        //Identifiziert die DependencyProperty ExportFolderPathTextProperty ...
        public static readonly DependencyProperty ExportFolderPathTextProperty = DependencyProperty.Register(
            "ExportFolderPathText", typeof(string), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(string.Empty));

        #endregion
        
        #region public static DependencyProperty ImageFilePathTextProperty

        //Identifiziert die DependencyProperty ImageFilePathTextProperty ...
        public static readonly DependencyProperty ImageFilePathTextProperty = DependencyProperty.Register(
            "ImageFilePathText", typeof(string), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(string.Empty));
        
        #endregion

        #region public static DependencyProperty ImageGUIDProperty

        //Identifiziert die DependencyProperty ImageGUIDProperty ...
        public static readonly DependencyProperty ImageGUIDProperty = DependencyProperty.Register(
            "ImageGUID", typeof(string), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(string.Empty, ImageGUIDPropertyChanged));

        #endregion

        #region public static DependencyProperty ImageResourceProperty

        //Identifiziert die DependencyProperty ImageResourceProperty ...
        public static readonly DependencyProperty ImageResourceProperty = DependencyProperty.Register(
            "ImageResource", typeof(ImageSource), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(null));

        #endregion

        #region public static DependencyProperty AxisItemsProperty

        //Identifiziert die DependencyProperty AxisItemsProperty ...
        public static readonly DependencyProperty AxisItemsProperty = DependencyProperty.Register(
            "AxisItems", typeof(List<string>), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata());
        #endregion

        #region public static DependencyProperty AxisItemsInputProperty

        //Identifiziert die DependencyProperty AxisItemsInputProperty ...
        public static readonly DependencyProperty AxisItemsInputProperty = DependencyProperty.Register(
            "AxisItemsInput", typeof(List<SiSAxisGenericMachineInfo>), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(AxisItemsInputPropertyChanged));
        #endregion

        #region public static DependencyProperty SelectedAxisProperty

        //Identifiziert die DependencyProperty SelectedAxisProperty ...
        public static readonly DependencyProperty SelectedAxisProperty = DependencyProperty.Register(
            "SelectedAxis", typeof(string), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(null, SelectedAxisPropertyChanged));
        #endregion

        #region public static DependencyProperty IsTextEditableProperty

        //Identifiziert die DependencyProperty IsTextEditableProperty ...
        //Gibt zurück oder setzt einen Wert, der angibt, ob der Name des Machines gegenwärtig editierbar <c>True</c> ist, oder nicht <c>False</c>.
        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register(
            "IsTextEditable", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo));
        #endregion

        #region public static DependencyProperty IsLinkAandBProperty

        //Identifiziert die DependencyProperty IsLinkAandBProperty ...
        public static readonly DependencyProperty IsLinkAandBProperty = DependencyProperty.Register(
            "IsLinkAandB", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo), new FrameworkPropertyMetadata(false, IsLinkAandBPropertyChanged));
        #endregion

        #region public static DependencyProperty SetFocusSwitchProperty

        //Identifiziert die DependencyProperty SetFocusSwitchProperty ...
        public static readonly DependencyProperty SetFocusSwitchProperty = DependencyProperty.Register(
            "SetFocusSwitch", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(false));
        #endregion

        #region public static DependencyProperty IsManualRegionDisableProperty

        //Identifiziert die DependencyProperty IsManualRegionDisableProperty ...
        //Gibt zurück oder setzt einen Wert, der angibt, ob der manuell Region verfügbar ist<c>True</c>, oder nicht <c>False</c>
        public static readonly DependencyProperty IsManualRegionDisableProperty = DependencyProperty.Register(
            "IsManualRegionDisable", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo));
        #endregion

        #region public static DependencyProperty IsAddFileRegionDisableProperty

        //Identifiziert die DependencyProperty IsAddFileRegionDisableProperty ...
        //Gibt zurück oder setzt einen Wert, der angibt, ob der Datei einfügen Region nicht verfügbar ist<c>True</c>, oder nicht <c>False</c>
        public static readonly DependencyProperty IsAddFileRegionDisableProperty = DependencyProperty.Register(
            "IsAddFileRegionDisable", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo));

        #endregion

        #region public static DependencyProperty IsDeliveredFileProperty

        //Identifiziert die DependencyProperty IsDeliveredFileProperty ...
        //Gibt zurück oder setzt einen Wert, der angibt, ob  es eine ausgelieferte Datei <c>True</c> ist, oder nicht <c>False</c>
        public static readonly DependencyProperty IsDeliveredFileProperty = DependencyProperty.Register(
            "IsDeliveredFile", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo));
        #endregion

        #region public static DependencyProperty IsEditDeviceProperty

        //Identifiziert die DependencyProperty IsEditDeviceProperty ...
        public static readonly DependencyProperty IsEditDeviceProperty = DependencyProperty.Register(
            "IsEditDevice", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo));
        #endregion

        #region public static DependencyProperty SerialNumberProperty

        //Identifiziert die DependencyProperty SerialNumberProperty ...
        //Gibt zurück oder setzt die Seriennummer der Maschine
        public static readonly DependencyProperty SerialNumberProperty = DependencyProperty.Register(
            "SerialNumber", typeof(int), typeof(SiCTilePresenterGenericMachineInfo));
        #endregion

        #region public static DependencyProperty ConfigFileStatusProperty

        //Identifiziert die DependencyProperty ConfigFileStatusProperty ...
        public static readonly DependencyProperty ConfigFileStatusProperty = DependencyProperty.Register(
            "ConfigFileStatus", typeof(SiEConfigFileStatus), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(SiEConfigFileStatus.SiEConfigFileStatus_NONE, ConfigFileStatusPropertyChanged));
        #endregion

        #region public static DependencyProperty FolderSaveAsTextProperty

        //Identifiziert die DependencyProperty FolderSaveAsTextProperty ...
        public static readonly DependencyProperty FolderSaveAsTextProperty = DependencyProperty.Register(
            "FolderSaveAsText", typeof(string), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(string.Empty));

        #endregion

        #region public static DependencyProperty InstrumentDiameterSliderProperty

        //Identifiziert die DependencyProperty InstrumentDiameterSliderProperty ...
        public static readonly DependencyProperty InstrumentDiameterSliderProperty = DependencyProperty.Register(
            "InstrumentDiameterSlider", typeof(SiCSliderModel), typeof(SiCTilePresenterGenericMachineInfo), new PropertyMetadata(null,
                InstrumentDiameterSliderPropertyChanged, InstrumentDiameterSliderCoerceValue));

        #endregion

        #region public static DependencyProperty InstrumentDiameterSliderSetupRangeInfoProperty

        //Identifiziert die DependencyProperty InstrumentDiameterSliderSetupRangeInfoProperty ...
        public static readonly DependencyProperty InstrumentDiameterSliderSetupRangeInfoProperty = DependencyProperty.Register(
            "InstrumentDiameterSliderSetupRangeInfo", typeof(SiSRangeInfo), typeof(SiCTilePresenterGenericMachineInfo));
        #endregion

        #region public static DependencyProperty AxisASliderProperty

        //Identifiziert die DependencyProperty AxisASliderProperty ...
        public static readonly DependencyProperty AxisASliderProperty = DependencyProperty.Register(
            "AxisASlider", typeof(SiCSliderModel), typeof(SiCTilePresenterGenericMachineInfo), new PropertyMetadata(null,
                AxisASliderPropertyChanged, AxisASliderCoerceValue));

        #endregion

        #region public static DependencyProperty AxisASliderSetupRangeInfoProperty

        //Identifiziert die DependencyProperty AxisASliderSetupRangeInfoProperty ...
        public static readonly DependencyProperty AxisASliderSetupRangeInfoProperty = DependencyProperty.Register(
            "AxisASliderSetupRangeInfo", typeof(SiSRangeInfo), typeof(SiCTilePresenterGenericMachineInfo));
        #endregion


        #region public static DependencyProperty AxisBSliderProperty

        //Identifiziert die DependencyProperty AxisBSliderProperty ...
        public static readonly DependencyProperty AxisBSliderProperty = DependencyProperty.Register(
            "AxisBSlider", typeof(SiCSliderModel), typeof(SiCTilePresenterGenericMachineInfo), new PropertyMetadata(null,
                AxisBSliderPropertyChanged, AxisBSliderCoerceValue));

        #endregion

        #region public static DependencyProperty AxisBSliderSetupRangeInfoProperty

        //Identifiziert die DependencyProperty AxisBSliderSetupRangeInfoProperty ...
        public static readonly DependencyProperty AxisBSliderSetupRangeInfoProperty = DependencyProperty.Register(
            "AxisBSliderSetupRangeInfo", typeof(SiSRangeInfo), typeof(SiCTilePresenterGenericMachineInfo));
        #endregion

        #endregion

        #region Privat Member

        /// <summary>
        /// Last non-empty AxisItemsInput list. GenerateMessageData searches it by untranslated axis
        /// name to copy m_nAxisNumber into the outgoing selected axis; before the first input it is
        /// null and the number is left at its default.
        /// </summary>
        private List<SiSAxisGenericMachineInfo> _axisItemsInputFromMessage;
        /// <summary>
        /// Maps each untranslated axis name to the text shown in the ComboBox. It is replaced as a
        /// whole on every non-empty AxisItemsInput and read back in GenerateMessageData to turn the
        /// displayed SelectedAxis text into the axis name again.
        /// </summary>
        private Dictionary<string, string> _translatedAxisItems = new Dictionary<string, string>();
        /// <summary>
        /// Raised only around the deferred SetCurrentValue of SelectedAxis in
        /// AxisItemsInputPropertyChanged, so SelectedAxisPropertyChanged can tell a selection
        /// pushed by incoming data from one made in the ComboBox and sends nothing for the former.
        /// </summary>
        private bool _selectedAxisFromMessage;
        /// <summary>
        /// Guard flags, each raised for the duration of one enum change callback. SetCurrentValue
        /// runs the target property's change callback synchronously, so IsManualPropertyChanged,
        /// IsPrintPropertyChanged and IsSpherePropertyChanged see the flag as true while an
        /// incoming selection is applied and skip their send; without the flags each incoming
        /// selection would be sent back as ConfigChanged.
        /// </summary>
        private bool _selectedConfigurationFromMessage;
        private bool _selectedManualOptionFromMessage;
        private bool _selectedInstrumentShapeFromMessage;
        /// <summary>
        /// Action stamped into the next message. It is read only when the deferred SendMessage
        /// runs, so it has to be set before WaitForBindingsAndSendMessage is called.
        /// </summary>
        private SiEGenericMachineAction _genericMachineAction;
        #endregion

        #region Property

        #region public static DependencyProperty SelectedConfigurationProperty

        /// <summary>
        /// Repräsentiert den logischen Zustand des RadioButton für den generischen Konfiguration für <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>IsPerFileAdded</c>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("RadioButton Enum zur Ansteuerung den generichen Machine-Configuration Per File added / Manual.")]
        public SiEConfigurationModeSelection SelectedConfiguration
        {
            get { return (SiEConfigurationModeSelection)GetValue(SelectedConfigurationProperty); }
            set { SetValue(SelectedConfigurationProperty, value); }
        }

        /// <summary>
        /// Fans the SelectedConfiguration enum out to the IsPerFileAdded and IsManual pair.
        /// Example: Manual sets IsManual true, whose callback would normally send ConfigChanged,
        /// but the flag raised just before suppresses it; IsPerFileAdded is then set false. NONE
        /// and unknown values leave both booleans as they were, though the flag is still raised and
        /// lowered.
        /// </summary>
        private static void SelectedConfigurationPropertyChanged(DependencyObject sender,
                                                                 DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;
            
            if (instance != null && args.NewValue != null)
            {
                instance._selectedConfigurationFromMessage = true;
                SiEConfigurationModeSelection value = ((SiEConfigurationModeSelection)args.NewValue);

                switch (value)
                {
                    case SiEConfigurationModeSelection.SiEConfigurationModeSelection_PerFileAdded:
                        // IsPerFileAdded is set first, so its callback closes any open name
                        // editing; if IsManual was true, its change to false then runs
                        // IsManualPropertyChanged under the guard flag and sends nothing.
                        instance.SetCurrentValue(IsPerFileAddedProperty, true);
                        instance.SetCurrentValue(IsManualProperty, false);
                        break;
                    case SiEConfigurationModeSelection.SiEConfigurationModeSelection_Manual:
                        instance.SetCurrentValue(IsManualProperty, true);
                        instance.SetCurrentValue(IsPerFileAddedProperty, false);
                        break;
                    case SiEConfigurationModeSelection.SiEConfigurationModeSelection_NONE:
                        break;
                    default:
                        break;
                }

                // Lowered after the switch so later user changes of IsManual, IsPrint or IsSphere
                // are reported again.
                instance._selectedConfigurationFromMessage = false;
            }
        }
        #endregion

        #region public static DependencyProperty IsPerFileAddedProperty

        /// <summary>
        /// Repräsentiert den logischen Zustand des RadioButton für den generischen Konfiguration für <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>IsPerFileAdded</c>.
        /// </summary>    
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("generiche Machine-Configuration per File added")]
        public bool IsPerFileAdded
        {
            get { return (bool)GetValue(IsPerFileAddedProperty); }
            set { SetValue(IsPerFileAddedProperty, value); }
        }

        /// <summary>
        /// Only a change to true does anything: name editing opened by EditNameCommand is closed by
        /// clearing IsTextEditable and SetFocusSwitch. No message is sent here; a switch between
        /// modes is reported by IsManualPropertyChanged when IsManual changes value.
        /// </summary>
        private static void IsPerFileAddedPropertyChanged(DependencyObject sender,
                                                          DependencyPropertyChangedEventArgs args)
        {
            var newValue = (bool)args.NewValue;
            var instance = sender as SiCTilePresenterGenericMachineInfo;
            
            if (instance != null && newValue)
            {
                instance.SetCurrentValue(IsTextEditableProperty, false);
                instance.SetCurrentValue(SetFocusSwitchProperty, false);
            }
        }

        #endregion

        #region public static DependencyProperty IsManualProperty

        /// <summary>
        /// Repräsentiert den logischen Zustand des RadioButton für den generischen Konfiguration für <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>IsManual</c>.
        /// </summary>       
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("generiche Machine-Configuration Manual")]
        public bool IsManual
        {
            get { return (bool)GetValue(IsManualProperty); }
            set { SetValue(IsManualProperty, value); }
        }

        private static void IsManualPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;

            // Runs on every change of IsManual, to true or to false, so switching between manual
            // and per-file mode in either direction sends one ConfigChanged message, provided
            // IsManual actually changes. It is skipped while SelectedConfigurationPropertyChanged
            // applies an incoming selection.
            if (instance != null &&
                !instance._selectedConfigurationFromMessage)
            {
                // Set before queuing, because the deferred message reads GenericMachineAction only
                // when it is built.
                instance.GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ConfigChanged;
                instance.WaitForBindingsAndSendMessage();
            }
        }

        #endregion

        #region public static DependencyProperty SelectedManualOptionProperty

        /// <summary>
        /// Repräsentiert den logischen Zustand des RadioButton für den generischen Konfiguration für <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>SelectedManualOption</c>.
        /// </summary>       
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("RadioButton Enum zur Ansteuerung den manuellen Optionen Mill/Grind und Print")]
        public SiEManualOptionSelection SelectedManualOption
        {
            get { return (SiEManualOptionSelection)GetValue(SelectedManualOptionProperty); }
            set { SetValue(SelectedManualOptionProperty, value); }
        }

        /// <summary>
        /// Maps an incoming SelectedManualOption onto IsMillGrind or IsPrint while
        /// _selectedManualOptionFromMessage is raised. Only the chosen boolean is set to true; the
        /// other one is not touched by this callback. Example: Print sets IsPrint true, whose
        /// callback sees the flag and stays silent.
        /// </summary>
        private static void SelectedManualOptionPropertyChanged(DependencyObject sender,
                                                                DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;

            if (instance != null && args.NewValue != null)
            {
                instance._selectedManualOptionFromMessage = true;

                SiEManualOptionSelection value = ((SiEManualOptionSelection)args.NewValue);

                switch (value)
                {
                    case SiEManualOptionSelection.SiEManualOptionSelection_Mill_Grind:
                        // IsMillGrind has no change callback, so this assignment sends nothing
                        // regardless of the guard flag.
                        instance.SetCurrentValue(IsMillGrindProperty, true);
                        break;
                    case SiEManualOptionSelection.SiEManualOptionSelection_Print:
                        instance.SetCurrentValue(IsPrintProperty, true);
                        break;
                    case SiEManualOptionSelection.SiEManualOptionSelection_NONE:
                        break;
                    default:
                        break;
                }

                instance._selectedManualOptionFromMessage = false;
            }
        }

        #endregion

        #region public static DependencyProperty IsMillGrindProperty

        /// <summary>
        /// Repräsentiert den logischen Zustand des RadioButton für den generischen Konfiguration für <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>IsMillGrind</c>.
        /// </summary>        
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("manuelle Optionen Mill/Grind")]
        public bool IsMillGrind
        {
            get { return (bool)GetValue(IsMillGrindProperty); }
            set { SetValue(IsMillGrindProperty, value); }
        }
        #endregion

        #region public static DependencyProperty IsPrintProperty

        /// <summary>
        /// Repräsentiert den logischen Zustand des RadioButton für den generischen Konfiguration für <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>IsPrint</c>.
        /// </summary>        
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("manuelle Optionen Print")]
        public bool IsPrint
        {
            get { return (bool)GetValue(IsPrintProperty); }
            set { SetValue(IsPrintProperty, value); }
        }

        /// <summary>
        /// The only notifier of the Mill/Grind and Print pair, since IsMillGrind has no callback.
        /// It fires on changes to true and to false, so a user switch in either direction is
        /// reported when IsPrint changes value; it stays silent while an incoming
        /// SelectedManualOption is applied.
        /// </summary>
        private static void IsPrintPropertyChanged(DependencyObject sender,
                                                   DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;

            if (instance != null &&
                !instance._selectedManualOptionFromMessage)
            {
                instance.GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ConfigChanged;
                instance.WaitForBindingsAndSendMessage();
            }
        }
        #endregion

        #region public static DependencyProperty SelectedInstrumentShapeProperty

        /// <summary>
        /// Repräsentiert den logischen Zustand des RadioButton für den generischen Konfiguration für <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>SelectedInstrumentShape</c>.
        /// </summary>        
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("RadioButton Enum zur Ansteuerung der Instrument Shape Cylinder und Sphere")]
        public SiEInstrumentShapeSelection SelectedInstrumentShape
        {
            get { return (SiEInstrumentShapeSelection)GetValue(SelectedInstrumentShapeProperty); }
            set { SetValue(SelectedInstrumentShapeProperty, value); }
        }

        /// <summary>
        /// Same fan-out for the instrument shape: Cylinder sets IsCylinder, Sphere sets IsSphere,
        /// each while _selectedInstrumentShapeFromMessage is raised. IsCylinder has no callback, so
        /// only the IsSphere assignment could otherwise have sent a message.
        /// </summary>
        private static void SelectedInstrumentShapePropertyChanged(DependencyObject sender,
                                                                   DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;

            if (instance != null && args.NewValue != null)
            {
                instance._selectedInstrumentShapeFromMessage = true;
                SiEInstrumentShapeSelection value = ((SiEInstrumentShapeSelection)args.NewValue);

                switch (value)
                {
                    case SiEInstrumentShapeSelection.SiEInstrumentShapeSelection_Cylinder:
                        instance.SetCurrentValue(IsCylinderProperty, true);
                        break;
                    case SiEInstrumentShapeSelection.SiEInstrumentShapeSelection_Sphere:
                        instance.SetCurrentValue(IsSphereProperty, true);
                        break;
                    case SiEInstrumentShapeSelection.SiEInstrumentShapeSelection_NONE:
                        break;
                    default:
                        break;
                }

                instance._selectedInstrumentShapeFromMessage = false;
            }
        }

        #endregion

        #region public static DependencyProperty IsCylinderProperty

        /// <summary>
        /// Repräsentiert den logischen Zustand des RadioButton für den generischen Konfiguration für <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>IsCylinder</c>.
        /// </summary>      
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Instrument Shape Cylinder")]
        public bool IsCylinder
        {
            get { return (bool)GetValue(IsCylinderProperty); }
            set { SetValue(IsCylinderProperty, value); }
        }
        #endregion

        #region public static DependencyProperty IsSphereProperty

        /// <summary>
        /// Repräsentiert den logischen Zustand des RadioButton für den generischen Konfiguration für <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>IsSphere</c>.
        /// </summary>        
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Instrument Shape Sphere")]
        public bool IsSphere
        {
            get { return (bool)GetValue(IsSphereProperty); }
            set { SetValue(IsSphereProperty, value); }
        }

        /// <summary>
        /// Reports a user change of the shape pair. It fires on both true and false, so a move from
        /// sphere to cylinder is reported when IsSphere turns false; IsCylinder itself triggers
        /// nothing.
        /// </summary>
        private static void IsSpherePropertyChanged(DependencyObject sender,
                                                    DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;

            if (instance != null &&
                !instance._selectedInstrumentShapeFromMessage)
            {
                instance.GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ConfigChanged;
                instance.WaitForBindingsAndSendMessage();
            }
        }

        #endregion

        #region public static DependencyProperty DataDescriptionProperty

        /// <summary>
        /// Repräsentiert die Beschreibung von <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>Description</c>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibungstext der generichen Machine")]
        public string DataDescription
        {
            get { return (string)GetValue(DataDescriptionProperty); }
            set { SetValue(DataDescriptionProperty, value); }
        }

        /// <summary>
        /// Used as a hook rather than a real coercion: each non-null value assigned to
        /// DataDescription is copied into Description and the base value is returned unchanged, so
        /// DataDescription keeps what was set. The copy runs DescriptionPropertyChanged, which may
        /// send ConfigChanged if the text differs from the view model's Name. A null value is
        /// stored but not copied.
        /// </summary>
        private static object DataDescriptionCoerceValue(DependencyObject sender, object baseValue)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;

            if (instance != null && baseValue != null)
            {
                var newValue = (string)baseValue;
                instance.SetCurrentValue(DescriptionProperty, newValue);
            }

            return baseValue;
        }
        #endregion

        #region public static DependencyProperty DescriptionProperty

        /// <summary>
        /// Repräsentiert die Beschreibung von <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>Description</c>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Name der generichen Machine")]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Sends ConfigChanged only when the DataContext is a SiCGenericMachineInfoViewModel whose
        /// Name is non-null and differs from the new text. The comparison is the ordinal,
        /// case-sensitive string.Equals: with Name "Unit1", the text "unit1" sends, while setting
        /// the text back to "Unit1" does not. With any other DataContext nothing is sent.
        /// </summary>
        private static void DescriptionPropertyChanged(DependencyObject sender,
                                                       DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;

            if (instance != null && args.NewValue != null)
            {
                var value = args.NewValue as string;

                var machineViewModel = instance.DataContext as SiCGenericMachineInfoViewModel;
                if (machineViewModel != null)
                {
                    if (machineViewModel.Name != null && !machineViewModel.Name.Equals(value))
                    {
                        instance.GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ConfigChanged;
                        instance.WaitForBindingsAndSendMessage();
                    }
                }
            }
        }

        #endregion

        #region public static DependencyProperty FilePathTextProperty

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Pfad für Local Storage and Cache")]   
        public string FilePathText
        {
            get { return (string)GetValue(FilePathTextProperty); }
            set { SetValue(FilePathTextProperty, value); }
        }

        #endregion

        #region public static DependencyProperty ExportFolderPathTextProperty

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Pfad für Export Folder")]
        public string ExportFolderPathText
        {
            get { return (string)GetValue(ExportFolderPathTextProperty); }
            set { SetValue(ExportFolderPathTextProperty, value); }
        }

        #endregion

        #region public static DependencyProperty ImageFilePathTextProperty

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Pfad für Bild File")]
        public string ImageFilePathText
        {
            get { return (string)GetValue(ImageFilePathTextProperty); }
            set { SetValue(ImageFilePathTextProperty, value); }
        }

        #endregion

        #region public static DependencyProperty ImageGUIDProperty

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("GUID für Bild")]
        public string ImageGUID
        {
            get { return (string)GetValue(ImageGUIDProperty); }
            set { SetValue(ImageGUIDProperty, value); }
        }

        /// <summary>
        /// For each non-null GUID string, ImageResource is refreshed from
        /// SiCGuidToImageBrushHelper. Inside the callback instance.ImageGUID already returns the
        /// new value, so it matches args.NewValue. An empty string still goes to the helper; null
        /// leaves the previous image in place.
        /// </summary>
        private static void ImageGUIDPropertyChanged(DependencyObject sender,
                                                     DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;
            if (instance != null && args.NewValue != null)
            {
                instance.SetCurrentValue(ImageResourceProperty,
                                         SiCGuidToImageBrushHelper.GetImageBrushFromGuid(instance.ImageGUID));
            }
        }

        #endregion

        #region public static DependencyProperty ImageResourceProperty

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ressource für das Bild")]
        public ImageSource ImageResource
        {
            get { return (ImageSource)GetValue(ImageResourceProperty); }
            set { SetValue(ImageResourceProperty, value); }
        }

        #endregion

        #region public static DependencyProperty AxisItemsProperty

        /// <summary>
        /// Repräsentiert die Selektierte Axis von <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>AxisItems</c>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Dictionary für ValtaraEvvovik Axis Items")]
        public List<string> AxisItems
        {
            get { return (List<string>)GetValue(AxisItemsProperty); }
            set { SetValue(AxisItemsProperty, value); }
        }
        #endregion

        #region public static DependencyProperty AxisItemsInputProperty

        /// <summary>
        /// Repräsentiert die Verarbeitung der Liste mit Machines Axis ... Evvovik Server<c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>AxisItemsInput</c>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Verarbeitung der Nachrichten mit AxisItems")]
        public List<SiSAxisGenericMachineInfo> AxisItemsInput
        {
            get { return (List<SiSAxisGenericMachineInfo>)GetValue(AxisItemsInputProperty); }
            set { SetValue(AxisItemsInputProperty, value); }
        }

        /// <summary>
        /// Turns a received axis list into the ComboBox content: names are filtered by
        /// ExtractNamesFromAxisGenericMachineInfoList, sorted, translated, and the translations
        /// become AxisItems, while the selection is applied later on the dispatcher. A null or
        /// empty list is ignored, so the previous items, translation map and selection stay as they
        /// were.
        /// </summary>
        private static void AxisItemsInputPropertyChanged(DependencyObject sender,
                                                          DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterGenericMachineInfo;
            var newItems = args.NewValue as List<SiSAxisGenericMachineInfo>;

            if (newItems != null && element != null && newItems.Count > 0)
            {
                List<string> axisList = ExtractNamesFromAxisGenericMachineInfoList(newItems);

                // Descending sort with the default string comparer, applied to the untranslated
                // names, not to the translations; for example "A", "C", "B" become "C", "B", "A".
                var axisListSorted = axisList.OrderByDescending(item => item).ToList();

                // The whole map is replaced, so names present in an earlier input but missing from
                // this one drop out of AxisItems and can no longer be mapped back in
                // GenerateMessageData.
                element._translatedAxisItems = TranslatedListDictionary(axisListSorted);
                element.SetCurrentValue(AxisItemsProperty,
                                        element._translatedAxisItems
                                            .Values.ToList());

                // Inside the callback this property already returns the new value, so the stored
                // list is the same object as newItems.
                element._axisItemsInputFromMessage = element.AxisItemsInput;

                // Loaded priority ranks below DataBind and Render, so this runs after pending
                // binding and render work and the ComboBox bound to AxisItems already holds the
                // new entries when SelectedAxis is set.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
                {
                    element._selectedAxisFromMessage = true;

                    // Picks the first item flagged isSelected whose isVisible is not false. The
                    // search runs over the raw input, not over the filtered name list; if nothing
                    // matches, the null-conditional access yields null and that is what is passed
                    // to TranslateString.
                    string selectedAxis =
                        newItems.FirstOrDefault(item => item.isSelected == true &&
                                                item.isVisible != false)?.m_sAxisName;
                    
                    // The translated text is stored because AxisItems holds translations;
                    // GenerateMessageData maps it back to the raw name through
                    // _translatedAxisItems.
                    element.SetCurrentValue(SelectedAxisProperty,
                                        SiCLanguageManager.TranslateString(selectedAxis, ""));
                    
                    
                    // Lowered inside the same queued action, so only this one assignment is
                    // treated as coming from incoming data.
                    element._selectedAxisFromMessage = false;
                }));

            }
        }
        #endregion

        #region public static DependencyProperty SelectedAxisProperty

        /// <summary>
        /// Repräsentiert die Selektierte Axis von <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>SelectedAxis</c>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Selektiertes Item der Evvovik Server ComboBox")]
        public string SelectedAxis
        {
            get { return (string)GetValue(SelectedAxisProperty); }
            set { SetValue(SelectedAxisProperty, value); }
        }

        /// <summary>
        /// Reacts only to non-null selections made outside the deferred update in
        /// AxisItemsInputPropertyChanged. A newly chosen axis first switches the A/B link off,
        /// which makes IsLinkAandBPropertyChanged do nothing, and then sends ConfigChanged carrying
        /// the new axis.
        /// </summary>
        private static void SelectedAxisPropertyChanged(DependencyObject sender,
                                                        DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;
            var selected = args.NewValue as string;

            if (instance != null && selected != null &&
                !instance._selectedAxisFromMessage)
            {
                instance.SetCurrentValue(IsLinkAandBProperty, false);
                instance.GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ConfigChanged;
                instance.WaitForBindingsAndSendMessage();
            }
        }

        #endregion

        #region public static DependencyProperty IsTextEditableProperty

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob der Name des Machines gegenwärtig editierbar <c>True</c> ist, oder nicht <c>False</c>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der angibt, ob der Name des Machines gegenwärtig editierbar <c>True</c> ist, oder nicht <c>False</c>.e")]
        public bool IsTextEditable
        {
            get { return (bool)GetValue(IsTextEditableProperty); }
            set { SetValue(IsTextEditableProperty, value); }
        }

        #endregion

        #region public static DependencyProperty IsLinkAandBProperty

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der angibt, ob der Name des Machines gegenwärtig editierbar <c>True</c> ist, oder nicht <c>False</c>.e")]
        public bool IsLinkAandB
        {
            get { return (bool)GetValue(IsLinkAandBProperty); }
            set { SetValue(IsLinkAandBProperty, value); }
        }

        /// <summary>
        /// Only switching the link on does work: B's setup range is rebuilt from its own limits
        /// with A's current value, the B value object takes A's m_dValue in place, and a message is
        /// sent. GenericMachineAction is not changed here, so that message carries whichever action
        /// was set last. Switching the link off sends nothing.
        /// </summary>
        private static void IsLinkAandBPropertyChanged(DependencyObject sender,
                                                       DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;

            if (instance != null && instance.IsLinkAandB)
            {
                // Example: with B limits 0 to 90 and A at 30, B's new setup range keeps 0 to 90
                // but gets m_dValue 30, eMsgAction SiEMAEnableDisable and manipulation
                // SiEValueMIN. AxisBSliderSetupRangeInfo must already be set, because
                // PrepareLinkData reads its fields.
                instance.SetCurrentValue(AxisBSliderSetupRangeInfoProperty,
                    PrepareLinkData(instance.AxisBSliderSetupRangeInfo, instance.AxisASliderValue));

                // Writes the field of the existing B value object instead of assigning
                // AxisBSliderValue, so the B setter with its own link and send logic does not run.
                instance.AxisBSliderValue.m_dValue = instance.AxisASliderValue.m_dValue;

                instance.WaitForBindingsAndSendMessage();
            }
        }

        #endregion

        #region public static DependencyProperty SetFocusSwitchProperty

        [Browsable(true)]
        public bool SetFocusSwitch
        {
            get { return (bool)GetValue(SetFocusSwitchProperty); }
            set { SetValue(SetFocusSwitchProperty, value); }
        }

        #endregion

        #region public static DependencyProperty IsManualRegionDisableProperty

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob der manuell Region verfügbar ist<c>True</c>, oder nicht <c>False</c>
        /// </summary>     
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der angibt, ob der manuell Region verfügbar ist<c>True</c>, oder nicht <c>False</c>")]
        public bool IsManualRegionDisable
        {
            get { return (bool)GetValue(IsManualRegionDisableProperty); }
            set { SetValue(IsManualRegionDisableProperty, value); }
        }

        #endregion

        #region public static DependencyProperty IsAddFileRegionDisableProperty

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob der Datei einfügen Region nicht verfügbar ist <c>True</c>, oder nicht <c>False</c>.
        /// </summary>        
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der angibt, ob der Datei einfügen Region nicht verfügbar ist<c>True</c>, oder nicht <c>False</c>")]
        public bool IsAddFileRegionDisable
        {
            get { return (bool)GetValue(IsAddFileRegionDisableProperty); }
            set { SetValue(IsAddFileRegionDisableProperty, value); }
        }
        #endregion

        #region public static DependencyProperty IsDeliveredFileProperty

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob es eine ausgelieferte Datei <c>True</c> ist, oder nicht <c>False</c>.
        /// </summary>        
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der angibt, ob  es eine ausgelieferte Datei <c>True</c> ist, oder nicht <c>False</c>")]
        public bool IsDeliveredFile
        {
            get { return (bool)GetValue(IsDeliveredFileProperty); }
            set { SetValue(IsDeliveredFileProperty, value); }
        }

        #endregion

        #region public static DependencyProperty IsEditDeviceProperty

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob das Gerät bearbeitet wird <c>True</c>, oder nicht <c>False</c>.
        /// </summary>        
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der angibt, ob  es eine ausgelieferte Datei <c>True</c> ist, oder nicht <c>False</c>")]
        public bool IsEditDevice
        {
            get { return (bool)GetValue(IsEditDeviceProperty); }
            set { SetValue(IsEditDeviceProperty, value); }
        }

        #endregion

        #region public static DependencyProperty SerialNumberProperty

        /// <summary>
        /// Gibt zurück oder setzt die Seriennummer der Maschine; nur Werte größer 0 werden übernommen.
        /// </summary>        
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Seriennummer der Maschine <c>True</c> ist, oder nicht <c>False</c>")]
        public int SerialNumber
        {
            get { return (int)GetValue(SerialNumberProperty); }
            set
            {
                // Values of 0 or below are dropped: 0 or -5 leave the stored number unchanged,
                // 1234 is stored. The check lives only in this CLR wrapper; a binding or a direct
                // SetValue on SerialNumberProperty writes the dependency property itself and skips
                // it.
                if (value > 0)
                {
                    SetValue(SerialNumberProperty, value);
                }
            }
        }
        #endregion

        #region public static DependencyProperty ConfigFileStatusProperty

        /// <summary>
        /// Repräsentiert den Status der Konfigurationsdatei für <c>SiCTilePresenterGenericMachineInfo</c> Kachel<c>ConfigFileStatus</c>.
        /// </summary>      
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("RadioButton Enum zur Ansteuerung der Instrument Shape Cylinder und Sphere")]
        public SiEConfigFileStatus ConfigFileStatus
        {
            get { return (SiEConfigFileStatus)GetValue(ConfigFileStatusProperty); }
            set { SetValue(ConfigFileStatusProperty, value); }
        }

        /// <summary>
        /// Translates the file status into the two disable flags: OK enables both regions,
        /// FILE_MISSING disables only the manual region, CHANGED_PARAMS disables both. NONE and
        /// other values leave the flags unchanged, and no message is sent. GenerateMessageData
        /// applies the reverse mapping, so these three statuses come back unchanged in the next
        /// message.
        /// </summary>
        private static void ConfigFileStatusPropertyChanged(DependencyObject sender,
                                                            DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;

            if (instance != null && args.NewValue != null)
            {
                SiEConfigFileStatus value = ((SiEConfigFileStatus)args.NewValue);

                switch (value)
                {
                    case SiEConfigFileStatus.SiEConfigFileStatus_OK:
                        instance.SetCurrentValue(IsManualRegionDisableProperty, false);
                        instance.SetCurrentValue(IsAddFileRegionDisableProperty, false);
                        break;
                    case SiEConfigFileStatus.SiEConfigFileStatus_FILE_MISSING:
                        instance.SetCurrentValue(IsManualRegionDisableProperty, true);
                        instance.SetCurrentValue(IsAddFileRegionDisableProperty, false);
                        break;
                    case SiEConfigFileStatus.SiEConfigFileStatus_CHANGED_PARAMS:
                        instance.SetCurrentValue(IsManualRegionDisableProperty, true);
                        instance.SetCurrentValue(IsAddFileRegionDisableProperty, true);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        #region public static DependencyProperty FolderSaveAsTextProperty

        /// <summary>
        /// Gets or sets the value of the FolderSaveAsTextProperty.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Pfad für Local Storage and Cache")]
        public string FolderSaveAsText
        {
            get { return (string)GetValue(FolderSaveAsTextProperty); }
            set { SetValue(FolderSaveAsTextProperty, value); }
        }

        #endregion

        #region public static DependencyProperty InstrumentDiameterSliderProperty

        /// <summary>
        /// Gibt den Wert des InstrumentDiameterSliderProperty weiter oder legt ihn fest.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Rangeinfo für den Slider")]
        public SiCSliderModel InstrumentDiameterSlider
        {
            get { return (SiCSliderModel)GetValue(InstrumentDiameterSliderProperty); }
            set { SetValue(InstrumentDiameterSliderProperty, value); }
        }

        private static void InstrumentDiameterSliderPropertyChanged(DependencyObject sender,
                                                                    DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Captures each non-null slider model assigned to InstrumentDiameterSlider as a
        /// SiSRangeInfo in InstrumentDiameterSliderSetupRangeInfo. baseValue must be a
        /// SiCSliderModel, because PrepareSetupInfo reads its members through an as-cast. Returning
        /// DependencyProperty.UnsetValue makes WPF reject the coerced value, so the model is not
        /// kept on this property and its change callback is not raised; only the derived range info
        /// remains.
        /// </summary>
        private static object InstrumentDiameterSliderCoerceValue(DependencyObject sender, object baseValue)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;
            if (instance != null && baseValue != null)
            {
                var setupData = PrepareSetupInfo(baseValue);
                instance.SetCurrentValue(InstrumentDiameterSliderSetupRangeInfoProperty, setupData);
            }

            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Gibt den Wert des InstrumentDiameterSliderSetupRangeInfoProperty weiter oder legt ihn fest.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Rangeinfo für den Slider")]
        public SiSRangeInfo InstrumentDiameterSliderSetupRangeInfo
        {
            get { return (SiSRangeInfo)GetValue(InstrumentDiameterSliderSetupRangeInfoProperty); }
            set { SetValue(InstrumentDiameterSliderSetupRangeInfoProperty, value); }
        }

        /// <summary>
        /// Holds the live slider value assigned from outside. A new object sends ConfigChanged only
        /// when its m_eRangeManipulation is SiEValueMAX or SiEValueMIN; otherwise it is just stored
        /// and goes out with the next message if IsValid() accepts it. Assigning the same object
        /// again does nothing, and a new value must not be null because its manipulation is read
        /// right after storing.
        /// </summary>
        public SiSRangeInfo InstrumentDiameterSliderValue
        {
            get { return instrumentDiameterSliderValue; }
            set
            {
                if (instrumentDiameterSliderValue != value)
                {
                    instrumentDiameterSliderValue = value;

                    // Example: a value with manipulation SiEValueMAX sends ConfigChanged at once,
                    // while one with any other manipulation is stored silently and only travels
                    // with the next message sent for another reason.
                    if (InstrumentDiameterSliderValue.m_eRangeManipulation == SiERangeManipulation.SiEValueMAX ||
                        InstrumentDiameterSliderValue.m_eRangeManipulation == SiERangeManipulation.SiEValueMIN)
                    {
                        GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ConfigChanged;
                        WaitForBindingsAndSendMessage();
                    }
                }
            }
        }

        #endregion

        #region public static DependencyProperty AxisASliderProperty

        /// <summary>
        /// Gibt den Wert des AxisASliderProperty weiter oder legt ihn fest.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("SliderModel für den A Slider")]
        public SiCSliderModel AxisASlider
        {
            get { return (SiCSliderModel)GetValue(AxisASliderProperty); }
            set { SetValue(AxisASliderProperty, value); }
        }

        private static void AxisASliderPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {

        }

        /// <summary>
        /// Same capture as InstrumentDiameterSliderCoerceValue, feeding AxisASliderSetupRangeInfo;
        /// the A slider model is likewise rejected as a property value, leaving only the range
        /// info.
        /// </summary>
        private static object AxisASliderCoerceValue(DependencyObject sender, object baseValue)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;
            if (instance != null && baseValue != null)
            {
                var setupData = PrepareSetupInfo(baseValue);
                instance.SetCurrentValue(AxisASliderSetupRangeInfoProperty, setupData);
            }

            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Gibt den Wert des AxisASliderSetupRangeInfoProperty weiter oder legt ihn fest.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Rangeinfo für den Slider")]
        public SiSRangeInfo AxisASliderSetupRangeInfo
        {
            get { return (SiSRangeInfo)GetValue(AxisASliderSetupRangeInfoProperty); }
            set { SetValue(AxisASliderSetupRangeInfoProperty, value); }
        }

        /// <summary>
        /// When linked, each new A value rebuilds B's setup range with A's m_dValue and copies that
        /// number into the B value object, so both sliders carry the same value. The B setter is
        /// bypassed, which keeps B from echoing back into A. A ConfigChanged message follows only
        /// for SiEValueMAX or SiEValueMIN manipulations.
        /// </summary>
        public SiSRangeInfo AxisASliderValue
        {
            get { return _axisASliderValue; }
            set
            {
                if (_axisASliderValue != value)
                {
                    _axisASliderValue = value;

                    // Linking runs before the send check, so a message sent by this setter already
                    // carries B's updated value.
                    if (IsLinkAandB)
                    {
                        SetCurrentValue(AxisBSliderSetupRangeInfoProperty,
                            PrepareLinkData(AxisBSliderSetupRangeInfo, AxisASliderValue));

                        // Example: linked, an A value with m_dValue 45 sets B's setup m_dValue and
                        // AxisBSliderValue.m_dValue to 45, while B's own minimum and maximum stay.
                        AxisBSliderValue.m_dValue = AxisASliderValue.m_dValue;
                    }

                    if (AxisASliderValue.m_eRangeManipulation == SiERangeManipulation.SiEValueMAX ||
                        AxisASliderValue.m_eRangeManipulation == SiERangeManipulation.SiEValueMIN)
                    {
                        GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ConfigChanged;
                        WaitForBindingsAndSendMessage();
                    }
                }
            }
        }
        #endregion

        #region public static DependencyProperty AxisBSliderProperty

        /// <summary>
        /// Gibt den Wert des AxisBSliderProperty weiter oder legt ihn fest.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("SliderModel für den B Slider")]
        public SiCSliderModel AxisBSlider
        {
            get { return (SiCSliderModel)GetValue(AxisBSliderProperty); }
            set { SetValue(AxisBSliderProperty, value); }
        }

        private static void AxisBSliderPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {

        }

        /// <summary>
        /// Same capture for the B slider, feeding AxisBSliderSetupRangeInfo and rejecting the model
        /// as a property value.
        /// </summary>
        private static object AxisBSliderCoerceValue(DependencyObject sender, object baseValue)
        {
            var instance = sender as SiCTilePresenterGenericMachineInfo;
            if (instance != null && baseValue != null)
            {
                var setupData = PrepareSetupInfo(baseValue);
                instance.SetCurrentValue(AxisBSliderSetupRangeInfoProperty, setupData);
            }

            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Gibt den Wert des AxisBSliderSetupRangeInfoProperty weiter oder legt ihn fest.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Rangeinfo für den Slider")]
        public SiSRangeInfo AxisBSliderSetupRangeInfo
        {
            get { return (SiSRangeInfo)GetValue(AxisBSliderSetupRangeInfoProperty); }
            set { SetValue(AxisBSliderSetupRangeInfoProperty, value); }
        }

        /// <summary>
        /// Mirror of AxisASliderValue with A and B swapped: when linked, a new B value rebuilds A's
        /// setup range and overwrites A's m_dValue in place, without running the A setter.
        /// </summary>
        public SiSRangeInfo AxisBSliderValue
        {
            get { return _axisBSliderValue; }
            set
            {
                if (_axisBSliderValue != value)
                {
                    _axisBSliderValue = value;

                    if (IsLinkAandB)
                    {
                        SetCurrentValue(AxisASliderSetupRangeInfoProperty,
                            PrepareLinkData(AxisASliderSetupRangeInfo, AxisBSliderValue));

                        AxisASliderValue.m_dValue = AxisBSliderValue.m_dValue;

                    }

                    if (AxisBSliderValue.m_eRangeManipulation == SiERangeManipulation.SiEValueMAX ||
                        AxisBSliderValue.m_eRangeManipulation == SiERangeManipulation.SiEValueMIN)
                    {
                        GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ConfigChanged;
                        WaitForBindingsAndSendMessage();
                    }
                }
            }
        }
        #endregion

        #region property GenericMachineAction

        /// <summary>
        /// Plain CLR property without change notification; setting it has no effect of its own.
        /// Most senders set it right before WaitForBindingsAndSendMessage. If two sends are queued
        /// before the dispatcher runs them, both messages carry the action set last, because
        /// GenerateMessageData reads the field when it runs.
        /// </summary>
        public SiEGenericMachineAction GenericMachineAction
        {
            get { return _genericMachineAction; }
            set
            {
                if (_genericMachineAction != value)
                {
                    _genericMachineAction = value;
                }
            }
        }
        #endregion
        #endregion

        #region Propertys

        #region public static DependencyProperty IsValueOutOfRangeProperty

        /// <summary>
        /// Registered read-only: only code holding this private key can set IsValueOutOfRange,
        /// while bindings can still read it through IsValueOutOfRangeProperty.
        /// </summary>
        private static readonly DependencyPropertyKey IsValueOutOfRangePropertyKey = DependencyProperty.RegisterReadOnly(
            "IsValueOutOfRange", typeof(bool), typeof(SiCTilePresenterGenericMachineInfo),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Repräsentiert den logischen Zustand von <c>SiCRangeControl</c> IsValueOutOfRange.
        /// </summary>
        public static readonly DependencyProperty IsValueOutOfRangeProperty = IsValueOutOfRangePropertyKey.DependencyProperty;

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob <c>SiCTilePresenterGenericMachineInfo</c> OutOfRange ist.
        /// </summary>
        public bool IsValueOutOfRange
        {
            get { return (bool)GetValue(IsValueOutOfRangeProperty); }
            private set { SetValue(IsValueOutOfRangePropertyKey, value); }
        }
        #endregion
        #endregion

        #region CommandBindings

        #region property OpenDialogCommand

        //Identifiziert den <see cref="RoutedUICommand"/>,
        //der die DoOpenFileDialogCommand() Methode beim Mausklick aufruft.
        private readonly RoutedUICommand _openFileDialogCommand = new RoutedUICommand(
            "OpenDialog", "OpenFileDialogCommand", typeof(SiCTilePresenterGenericMachineInfo));

        /// <summary>
        /// Gibt den <see cref="RoutedUICommand"/> zurück, der die <see cref="CanDoOpenFileDialogCommand"/> 
        /// und <see cref="DoOpenFileDialogCommand"/> Methode aufruft.
        /// </summary>
        public RoutedUICommand OpenFileDialogCommand
        {
            get { return _openFileDialogCommand; }
        }

        /// <summary>
        /// Always executable; DoOpenFileDialogCommand itself decides by the command parameter what
        /// to do.
        /// </summary>
        private void CanDoOpenFileDialogCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// One handler serves two buttons told apart by the parameter string: "BrowseLoadImage"
        /// picks a .jpg into ImageFilePathText and sends NewPictureChanged, "BrowseAddFileButton"
        /// picks a .config into FilePathText and sends ConfigAdded. e.Parameter must not be null,
        /// since Equals is called on it. Any other parameter still opens the dialog without title
        /// or filter, and a confirmed choice is ignored.
        /// </summary>
        private void DoOpenFileDialogCommand(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

            // Title and filter are chosen per parameter; both checks run, but the two strings
            // differ, so at most one applies.
            if (e.Parameter.Equals("BrowseLoadImage"))
            {
                openFileDialog.Title = "Select Image File";
                openFileDialog.Filter = "Image files (*.jpg)|*.jpg";
            }

            if (e.Parameter.Equals("BrowseAddFileButton"))
            {
                openFileDialog.Title = "Select Config File";
                openFileDialog.Filter = "Config files (*.config)|*.config";
            }

            // RestoreDirectory makes the dialog put back the process's current directory after
            // closing, so browsing does not change how relative paths resolve elsewhere;
            // CheckFileExists lets only existing files be confirmed.
            openFileDialog.RestoreDirectory = true;
            openFileDialog.CheckFileExists = true;

            // Reopens at the last chosen file: for FilePathText C:\cfg\machine.config the dialog
            // starts in C:\cfg with machine.config preselected. With no stored path, the dialog's
            // own default start folder is used.
            if (e.Parameter.Equals("BrowseAddFileButton") && !string.IsNullOrEmpty(FilePathText))
            {
                openFileDialog.InitialDirectory = Path.GetDirectoryName(FilePathText);
                openFileDialog.FileName = Path.GetFileName(FilePathText);
            }
            else if (e.Parameter.Equals("BrowseLoadImage") && !string.IsNullOrEmpty(ImageFilePathText))
            {
                openFileDialog.InitialDirectory = Path.GetDirectoryName(ImageFilePathText);
                openFileDialog.FileName = Path.GetFileName(ImageFilePathText);
            }

            // Cancel leaves every property unchanged and sends nothing.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (e.Parameter.Equals("BrowseAddFileButton"))
                {
                    // SetCurrentValue keeps any binding on FilePathText in place while writing the
                    // new path; the message is built afterwards on the dispatcher and therefore
                    // contains this path.
                    SetCurrentValue(FilePathTextProperty, openFileDialog.FileName);
                    GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ConfigAdded;
                    WaitForBindingsAndSendMessage();
                }

                if (e.Parameter.Equals("BrowseLoadImage"))
                {
                    // Same sequence for the image: the path is stored first, then
                    // NewPictureChanged is queued so the message includes it.
                    SetCurrentValue(ImageFilePathTextProperty, openFileDialog.FileName);
                    GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_NewPictureChanged;
                    WaitForBindingsAndSendMessage();
                }
            }
        }

        #endregion

        #region property FolderDialogCommand

        //Identifiziert den <see cref="RoutedUICommand"/>,
        //der die DoFolderDialogCommand() Methode beim Mausklick aufruft.
        private readonly RoutedUICommand _folderDialogCommand = new RoutedUICommand(
            "FolderDialog", "FolderDialogCommand", typeof(SiCTilePresenterGenericMachineInfo));

        /// <summary>
        /// Gibt den <see cref="RoutedUICommand"/> zurück, der die <see cref="CanDoFolderDialogCommand"/> 
        /// und <see cref="DoFolderDialogCommand"/> Methode aufruft.
        /// </summary>
        public RoutedUICommand FolderDialogCommand
        {
            get { return _folderDialogCommand; }
        }

        private void CanDoFolderDialogCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Chooses the export folder for the "BrowseExportFolderButton" parameter, stores it in
        /// ExportFolderPathText and sends ExportFolderChanged. The dialog starts at the parent of
        /// the stored path: with D:\export\out stored, it opens at D:\export. ShowDialog is
        /// evaluated before the parameter check, so other parameters still show the dialog but the
        /// result is dropped.
        /// </summary>
        private void DoFolderDialogCommand(object sender, ExecutedRoutedEventArgs e)
        {            
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

            if (e.Parameter.Equals("BrowseExportFolderButton") && !string.IsNullOrEmpty(ExportFolderPathText))
            {
                folderBrowserDialog.SelectedPath = Path.GetDirectoryName(ExportFolderPathText);
            }

            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                e.Parameter.Equals("BrowseExportFolderButton"))
            {
                SetCurrentValue(ExportFolderPathTextProperty, folderBrowserDialog.SelectedPath);
                GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ExportFolderChanged;
                WaitForBindingsAndSendMessage();
            }
        }
        #endregion

        #region property SaveAsDialogCommand

        //Identifiziert den <see cref="RoutedUICommand"/>,
        //der die DoSaveAsDialogCommand() Methode beim Mausklick aufruft.
        private readonly RoutedUICommand _saveAsDialogCommand = new RoutedUICommand(
            "SaveAsDialog", "SaveAsDialogCommand", typeof(SiCTilePresenterGenericMachineInfo));

        /// <summary>
        /// Gibt den <see cref="RoutedUICommand"/> zurück, der die <see cref="CanDoSaveAsDialogCommand"/> 
        /// und <see cref="DoSaveAsDialogCommand"/> Methode aufruft.
        /// </summary>
        public RoutedUICommand SaveAsDialogCommand
        {
            get { return _saveAsDialogCommand; }
        }

        private void CanDoSaveAsDialogCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Asks for a save location for the "BrowseSaveAsFileButton" parameter, proposing the
        /// machine name from Description as file name and offering only *.xml. The full chosen file
        /// path, not just a folder, is stored in FolderSaveAsText and sent with
        /// ConfigSaveAsChanged. Other parameters show the dialog and discard the answer.
        /// </summary>
        private void DoSaveAsDialogCommand(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog saveAsDialog = new System.Windows.Forms.SaveFileDialog();
            saveAsDialog.Title = "Save Config File";
            saveAsDialog.Filter = "Config files (*.xml)|*.xml";

            if (e.Parameter.Equals("BrowseSaveAsFileButton") && !string.IsNullOrEmpty(Description))
            {
                saveAsDialog.FileName = Description;
            }

            if (saveAsDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                e.Parameter.Equals("BrowseSaveAsFileButton"))
            {
                SetCurrentValue(FolderSaveAsTextProperty, saveAsDialog.FileName);
                GenericMachineAction = SiEGenericMachineAction.SiEGenericMachineAction_ConfigSaveAsChanged;
                WaitForBindingsAndSendMessage();
            }
        }
        #endregion

        #region property EditNameCommand

        //Identifiziert den <see cref="RoutedUICommand"/>,
        //der die DoEditNameCommand() Methode beim Mausklick aufruft.
        private readonly RoutedUICommand _editNameCommand = new RoutedUICommand(
            "EditName", "EditNameCommand", typeof(SiCTilePresenterGenericMachineInfo));

        /// <summary>
        /// Gibt den <see cref="RoutedUICommand"/> zurück, der die <see cref="CanDoEditNameCommand"/> 
        /// und <see cref="DoEditNameCommand"/> Methode aufruft.
        /// </summary>
        public RoutedUICommand EditNameCommand
        {
            get { return _editNameCommand; }
        }

        private void CanDoEditNameCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens the machine name for editing and raises SetFocusSwitch; both flags are cleared
        /// again by IsPerFileAddedPropertyChanged when per-file mode becomes true.
        /// </summary>
        private void DoEditNameCommand(object sender, ExecutedRoutedEventArgs e)
        {
            SetCurrentValue(IsTextEditableProperty, true);
            SetCurrentValue(SetFocusSwitchProperty, true);
        }
        #endregion

        #endregion

        #region Construction and Termination

        /// <summary>
        /// Konstruktor der Klasse<c>SiCTilePresenterGenericMachineInfo</c>.
        /// </summary>
        public SiCTilePresenterGenericMachineInfo()
        {
            // AxisItems is registered without a default value, so each instance gets its own empty
            // list here and bindings see an empty list rather than null before the first
            // AxisItemsInput arrives.
            AxisItems = new List<string>();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #region private void OnLoaded

        /// <summary>
        /// The routed commands are instance fields, so each tile binds its own command objects to
        /// its own handlers; a command source reaches these handlers only when it uses this
        /// instance's command properties.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Add(new CommandBinding(OpenFileDialogCommand, DoOpenFileDialogCommand, CanDoOpenFileDialogCommand));
            CommandBindings.Add(new CommandBinding(FolderDialogCommand, DoFolderDialogCommand, CanDoFolderDialogCommand));
            CommandBindings.Add(new CommandBinding(EditNameCommand, DoEditNameCommand, CanDoEditNameCommand));
            CommandBindings.Add(new CommandBinding(SaveAsDialogCommand, DoSaveAsDialogCommand, CanDoSaveAsDialogCommand));
        }
        #endregion

        #region private void OnUnloaded

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Remove(new CommandBinding(OpenFileDialogCommand, DoOpenFileDialogCommand, CanDoOpenFileDialogCommand));
            CommandBindings.Remove(new CommandBinding(FolderDialogCommand, DoFolderDialogCommand, CanDoFolderDialogCommand));
            CommandBindings.Remove(new CommandBinding(EditNameCommand, DoEditNameCommand, CanDoEditNameCommand));
            CommandBindings.Remove(new CommandBinding(SaveAsDialogCommand, DoSaveAsDialogCommand, CanDoSaveAsDialogCommand));
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the visible axis names from one input list, taking items in order so later
        /// entries decide for a repeated name. Update, New and EnableDisable add a visible name
        /// once or remove a hidden one; Remove deletes it; other actions are ignored. Example: [X
        /// New visible, Y Update visible, X Update hidden] gives [Y]. The list starts empty on each
        /// call, so removals only affect names added earlier in the same input.
        /// </summary>
        private static List<string> ExtractNamesFromAxisGenericMachineInfoList(List<SiSAxisGenericMachineInfo> newItems) 
        {
            List<string> axisNameList = new List<string>();
            foreach (SiSAxisGenericMachineInfo dataItem in newItems)
            {
                if (dataItem.eMsgAction == SiEMessageAction.SiEMAUpdate ||
                    dataItem.eMsgAction == SiEMessageAction.SiEMANew ||
                    dataItem.eMsgAction == SiEMessageAction.SiEMAEnableDisable)
                {
                    if (dataItem.isVisible == true)
                    {
                        // The Contains check keeps names unique, which TranslatedListDictionary
                        // relies on because Dictionary.Add throws on a repeated key.
                        if (!axisNameList.Contains(dataItem.m_sAxisName))
                        {
                            axisNameList.Add(dataItem.m_sAxisName);
                        }
                    }
                    else
                    {
                        // List.Remove on a name that is not present simply returns false, so an
                        // item hidden before it was ever added is skipped.
                        axisNameList.Remove(dataItem.m_sAxisName);
                    }
                }
                else if (dataItem.eMsgAction == SiEMessageAction.SiEMARemove)
                {
                    if (axisNameList.Contains(dataItem.m_sAxisName))
                    {
                        axisNameList.Remove(dataItem.m_sAxisName);
                    }
                }
            }

            return axisNameList;
        }
        #region PrepareSetupInfo

        /// <summary>
        /// Snapshots a slider model into a SiSRangeInfo marked SiEMAUpdate. Both the start value
        /// and the current value take the model's Value, and the last range manipulation is copied
        /// along. The argument must be a SiCSliderModel; anything else becomes null after the
        /// as-cast and its members cannot be read.
        /// </summary>
        private static SiSRangeInfo PrepareSetupInfo(object baseValue)
        {
            var sliderModel = baseValue as SiCSliderModel;

            var setupData = new SiSRangeInfo
            {
                eMsgAction = SiEMessageAction.SiEMAUpdate,
                isEnabled = sliderModel.IsEnabled,
                isVisible = sliderModel.IsVisible,
                m_dInitValue = sliderModel.Value,
                m_dMaximum = sliderModel.Maximum,
                m_dMinimum = sliderModel.Minimum,
                m_dValue = sliderModel.Value,
                m_dSmallChange = sliderModel.SmallChange,
                m_dLargeChange = sliderModel.LargeChange,
                m_eRangeManipulation = sliderModel.LastRangeManipulation,
            };

            return setupData;
        }
        #endregion

        #region PrepareLinkData

        /// <summary>
        /// Builds the range info for the linked partner: limits, step sizes, visibility, enable
        /// state and start value come from the partner's own setup range, m_dValue from the driving
        /// slider's value, with eMsgAction fixed to SiEMAEnableDisable and manipulation to
        /// SiEValueMIN. Both arguments must be non-null.
        /// </summary>
        private static SiSRangeInfo PrepareLinkData(SiSRangeInfo rangeInfo, SiSRangeInfo axisSliderValue)
        {
            SiSRangeInfo linkData = new SiSRangeInfo
            {
                eMsgAction = SiEMessageAction.SiEMAEnableDisable,
                isEnabled = rangeInfo.isEnabled,
                isVisible = rangeInfo.isVisible,
                m_dInitValue = rangeInfo.m_dInitValue,
                m_dMaximum = rangeInfo.m_dMaximum,
                m_dMinimum = rangeInfo.m_dMinimum,
                m_dValue = axisSliderValue.m_dValue,
                m_dSmallChange = rangeInfo.m_dSmallChange,
                m_dLargeChange = rangeInfo.m_dLargeChange,
                m_eRangeManipulation = SiERangeManipulation.SiEValueMIN,
            };

            return linkData;
        }
        #endregion

        #region Translate ListTilePresenter
        /// <summary>
        /// Builds a new map for the calling instance. Keys are untranslated
        /// names and values are the displayed translations. An empty translation is stored as
        /// returned.
        /// </summary>
        private static Dictionary<string, string> TranslatedListDictionary(List<string> items)
        {
            // Two distinct names may still share one translation; both entries then show the same
            // text, and GenerateMessageData's reverse lookup returns the first key it meets for
            // that text.
            var axisItems = new Dictionary<string, string>();
            foreach (string item in items)
            {
                axisItems.Add(item, SiCLanguageManager.TranslateString(item, ""));
            }

            return axisItems;
        }

        #endregion

        #region SendMessage
        /// <summary>
        /// Queues SendMessage at Render priority, which ranks below DataBind, so bindings updated
        /// by the change that triggered the send are processed first and GenerateMessageData reads
        /// current values. Each call queues its own send, so several changes in one step produce
        /// several messages.
        /// </summary>
        private void WaitForBindingsAndSendMessage()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SendMessage();

            }),
                DispatcherPriority.Render);
        }

        /// <summary>
        /// Wraps the current state in a selection-list message keyed by this tile's
        /// SelectionListKey from the base class and hands it to the shared SiCSelectionListManager
        /// instance.
        /// </summary>
        private void SendMessage()
        {
            SiSMessageWFASelectionListData messageWFASelectionListData = new SiSMessageWFASelectionListData();

            messageWFASelectionListData.m_GenericMachineInfo = GenerateMessageData();
            messageWFASelectionListData.selectionListKey = this.SelectionListKey;

            SiCSelectionListManager.Instance.Send(messageWFASelectionListData);
        }

        /// <summary>
        /// Builds the outgoing SiSGenericMachineInfo from the control's property values at the time
        /// the queued send runs; apart from the slider value fields and the axis maps, nothing is
        /// held between sends.
        /// </summary>
        private SiSGenericMachineInfo GenerateMessageData()
        {
            SiSGenericMachineInfo sendData = new SiSGenericMachineInfo();
            sendData.m_sName = Description;
            sendData.m_iSerialNumber = SerialNumber;
            sendData.m_sCustomFilePath = FilePathText;
            sendData.m_sCustomExportFolderPath = ExportFolderPathText;
            sendData.m_sCustomImageFilePath = ImageFilePathText;
            sendData.m_sCustomFolderSaveAs = FolderSaveAsText;
            sendData.m_bIsDeliveredFile = IsDeliveredFile;
            sendData.m_bIsEditDevice = IsEditDevice;
            sendData.m_eGenericMachineAction = GenericMachineAction;
            // Only the selected axis is sent, flagged isSelected. With no selection m_AxisList
            // keeps whatever default a new SiSGenericMachineInfo has.
            if (SelectedAxis != null)
            {
                sendData.m_AxisList = new List<SiSAxisGenericMachineInfo>();
                SiSAxisGenericMachineInfo selectedAxis = new SiSAxisGenericMachineInfo();
                selectedAxis.isSelected = true;
                // The visible ComboBox text is the translated name, so the untranslated axis name
                // is found again by searching the dictionary values. If two axes translate to the
                // same text, the first match wins. The lookup uses _translatedAxisItems, which
                // holds the map built for this instance from its last AxisItemsInput.
                selectedAxis.m_sAxisName = _translatedAxisItems.FirstOrDefault(a => a.Value == SelectedAxis).Key;
                // If no translation matched, FirstOrDefault returned a default pair and
                // m_sAxisName is null. The axis number comes from the last input list; if the name
                // is not found there, or no input has arrived yet, m_nAxisNumber keeps its
                // default.
                var inputAxis =
                    _axisItemsInputFromMessage?.FirstOrDefault(a => a.m_sAxisName == selectedAxis.m_sAxisName);
                if (inputAxis != null)
                {
                    selectedAxis.m_nAxisNumber = inputAxis.m_nAxisNumber;
                }

                sendData.m_AxisList.Add(selectedAxis);
            }

            // The booleans are mapped back to enums. Later checks overwrite earlier ones, so if
            // both flags of a pair are true, Manual, Print and Sphere win; if neither is true, the
            // enum field keeps its default.
            if (IsPerFileAdded)
            {
                sendData.m_eConfigurationModeSelection =
                    SiEConfigurationModeSelection.SiEConfigurationModeSelection_PerFileAdded;
            }
            if (IsManual)
            {
                sendData.m_eConfigurationModeSelection =
                    SiEConfigurationModeSelection.SiEConfigurationModeSelection_Manual;
            }
            if (IsMillGrind)
            {
                sendData.m_eManualOptionSelection =
                    SiEManualOptionSelection.SiEManualOptionSelection_Mill_Grind;
            }
            if (IsPrint)
            {
                sendData.m_eManualOptionSelection =
                    SiEManualOptionSelection.SiEManualOptionSelection_Print;
            }
            if (IsCylinder)
            {
                sendData.m_eInstrumentShapeSelection =
                    SiEInstrumentShapeSelection.SiEInstrumentShapeSelection_Cylinder;
            }
            if (IsSphere)
            {
                sendData.m_eInstrumentShapeSelection =
                    SiEInstrumentShapeSelection.SiEInstrumentShapeSelection_Sphere;
            }

            // Reverse of ConfigFileStatusPropertyChanged: only the manual region disabled gives
            // FILE_MISSING, both disabled give CHANGED_PARAMS because the second check overwrites
            // the first, neither gives OK. Only the add-file region disabled, a state
            // ConfigFileStatusPropertyChanged never sets, also yields CHANGED_PARAMS.
            if (IsManualRegionDisable)
            {
                sendData.m_eConfigFileStatus = SiEConfigFileStatus.SiEConfigFileStatus_FILE_MISSING;
            }
            if (IsAddFileRegionDisable)
            {
                sendData.m_eConfigFileStatus = SiEConfigFileStatus.SiEConfigFileStatus_CHANGED_PARAMS;
            }
            if (!IsManualRegionDisable && !IsAddFileRegionDisable)
            {
                sendData.m_eConfigFileStatus = SiEConfigFileStatus.SiEConfigFileStatus_OK;
            }

            // Each slider sends its live value object when IsValid() accepts it, and otherwise the
            // setup range captured by its coerce callback.
            if (instrumentDiameterSliderValue.IsValid())
            {
                sendData.m_InstrumentDiameterSlider = InstrumentDiameterSliderValue;
            }
            else
            {
                sendData.m_InstrumentDiameterSlider = InstrumentDiameterSliderSetupRangeInfo;
            }

            // Same rule for the A axis; with IsLinkAandB on, its m_dValue may already have been
            // overwritten in place by a B assignment, and the same holds for B below.
            if (_axisASliderValue.IsValid())
            {
                sendData.m_AxisASlider = AxisASliderValue;
            }
            else
            {
                sendData.m_AxisASlider = AxisASliderSetupRangeInfo;
            }

            if (_axisBSliderValue.IsValid())
            {
                sendData.m_AxisBSlider = AxisBSliderValue;
            }
            else
            {
                sendData.m_AxisBSlider = AxisBSliderSetupRangeInfo;
            }

            return sendData;
        }
        #endregion

        #endregion
    }
}
