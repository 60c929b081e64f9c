/*
 * Walks the user through a chain of dependent choices for a blank: machine type, manufacturer,
 * material, processing mode, blank and color, each list fetched from the blank database wrapper
 * and narrowed by the choice above it, plus a name, LOT number and blow factors. Setting any
 * selected index raises PropertyChanged, refills the next list and auto-selects when exactly one
 * entry remains, so one assignment can ripple down the whole chain. The constructor fills the
 * machine types and then, for an edited blank, replays its stored values level by level in the
 * same order. UpdateUserInputComplete recomputes blow-factor validity and the overall completeness
 * flag after each relevant change. Confirm builds a blank info message, sends it through the
 * selection list manager, scrolls a newly inserted blank into view and raises OnCloseRequested;
 * cancel only raises OnCloseRequested.
 */
using SiCommonGUI.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    // Inherited from Control, because we do NOT need neither Navigation nor Content, we use our own Template with its own datacontext.
    public class SiCCAMBlankSettingsControl : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// Restoration-data items used to narrow the database queries; only fetched in the
        /// collect-tab configuration, and when it is null or empty every query falls back to a
        /// single call with a null item.
        /// </summary>
        private List<SiCAMManagedApiBlankDB.SiManagedRestorationData> _elementsForBlankDBQuery;

        /// <summary>
        /// Set once in the constructor; decides whether queries are narrowed by the selected job
        /// items, how the machine type is preselected and which model scrolls a newly inserted
        /// blank into view.
        /// </summary>
        private SiEBlankSettingsConfiguration _config;

        #region private members
        
        /// <summary>
        /// GUID of the edited blank, copied from the edit blank during initialization and sent back
        /// on confirm in edit mode so the update addresses the same record; stays empty for a new
        /// blank.
        /// </summary>
        private string _editBlankGUID = String.Empty;

        /// <summary>
        /// True when the constructor received an edit blank; chooses the update action over insert
        /// on confirm and skips the scroll step afterwards.
        /// </summary>
        private bool _isEditMode;

        /// <summary>
        /// These comparers are handed to Union when per-item query results are merged, so an entry
        /// returned for several restoration items is listed once.
        /// </summary>
        private SiCAMManagedStructureComparer.SiCCAMManufacturerComparer _manufacturerComparer = new SiCAMManagedStructureComparer.SiCCAMManufacturerComparer();
        private SiCAMManagedStructureComparer.SiCCAMMaterialComparer _materialComparer = new SiCAMManagedStructureComparer.SiCCAMMaterialComparer();
        private SiCAMManagedStructureComparer.SiCCAMBlankComparer _blankComparer = new SiCAMManagedStructureComparer.SiCCAMBlankComparer();
        private SiCAMManagedStructureComparer.SiCCAMProcessingModeComparer _processingComparer = new SiCAMManagedStructureComparer.SiCCAMProcessingModeComparer();

        /// <summary>
        /// A single wrapper instance per control serves every lookup: lists, material ID
        /// resolution, blow-factor defaults and availability checks.
        /// </summary>
        private SiCAMManagedApiBlankDB.SiCAMBlankDataBaseWrapper _blankDB = new SiCAMManagedApiBlankDB.SiCAMBlankDataBaseWrapper();

        /// <summary>
        /// Combined material ID resolved from device type, processing mode and base material when a
        /// processing mode is selected; it is used for blank queries and blow-factor lookups only
        /// while _isFinalMaterialIDValid is true, because the old value is left in place when the
        /// selection is cleared.
        /// </summary>
        uint _finalMaterialID = 0u;
        bool _isFinalMaterialIDValid = false;

        private FenraNo.Commands.SiCRelayCommand _cancelCommand;

        private string _headerText;

        #endregion private members

        #region public members
        public event EventHandler OnCloseRequested;

        /// <summary>
        /// Creates the relay command on first read and binds it to DoCancelCommand; a value
        /// assigned through the setter replaces it.
        /// </summary>
        public FenraNo.Commands.SiCRelayCommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                    _cancelCommand = new FenraNo.Commands.SiCRelayCommand(DoCancelCommand);

                return _cancelCommand;
            }
            set { _cancelCommand = value; }
        }

        /// <summary>
        /// Routed command the template can raise; its CommandBinding to DoButtoConfirmClickCommand
        /// is added in OnLoaded and removed in OnUnloaded.
        /// </summary>
        private readonly RoutedUICommand _buttonConfirmClickCommand = new RoutedUICommand("ButtonConfirmClickCommand", "ButtonConfirmClickCommand", typeof(SiCCAMBlankSettingsControl));

        public RoutedUICommand ButtonConfirmClickCommand
        {
            get { return this._buttonConfirmClickCommand; }
        }

        /// <summary>
        /// Chosen in the constructor from the application resources, one key for a new blank and
        /// one for editing; it is null when the resource is missing or not a string.
        /// </summary>
        public string HeaderText
        {
            get { return _headerText; }
        }

        #region User Input    
        #region Blank Name

        private string _displayName = String.Empty;

        /// <summary>
        /// Null is ignored; a real change re-evaluates completeness, because an empty name alone
        /// keeps UserInputComplete false.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }

            set
            {
                if (value != null && value != _displayName)
                {
                    _displayName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("DisplayName"));

                    UpdateUserInputComplete();
                }
            }
        }

        private string _LOTNumber = String.Empty;

        /// <summary>
        /// Null is ignored; the LOT number is sent on confirm but plays no part in the completeness
        /// check.
        /// </summary>
        public string LOTNumber
        {
            get { return _LOTNumber; }

            set
            {
                if (value != null && value != _LOTNumber)
                {
                    _LOTNumber = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("LOTNumber"));
                }
            }
        }
        #endregion Blank Name

        #region Machine Type
        /// <summary>
        /// Filled once by FillMachineTypeCollection; its order defines what every machine-type
        /// index means.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiEDeviceGroupType> _machineTypeCollection = new System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiEDeviceGroupType>();

        public System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiEDeviceGroupType> MachineTypeCollection
        {
            get { return _machineTypeCollection; }
        }

        private int _selectedMachineTypeIndex = -1;

        /// <summary>
        /// Values below -1 are ignored and -1 means no selection; a valid index must lie inside
        /// MachineTypeCollection because ElementAt is called on it.
        /// </summary>
        public int SelectedMachineTypeIndex
        {
            get { return _selectedMachineTypeIndex; }

            set
            {
                if (value >= -1 && value != _selectedMachineTypeIndex)
                {
                    _selectedMachineTypeIndex = value;

                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedMachineTypeIndex")); // this first
                    UpdateManufacturerCollection(); // also tries to set the index

                    // The blow factor is mandatory for every machine type except BladeGrinder2,
                    // and also while no machine type is selected.
                    if (_selectedMachineTypeIndex > -1)
                    {
                        IsBlowFactorMandatory = _machineTypeCollection.ElementAt(_selectedMachineTypeIndex) != SiCAMManagedStructures.SiEDeviceGroupType.DeviceGroupTypeBladeGrinder2;
                    }
                    else
                    {
                        IsBlowFactorMandatory = true;
                    }
                }
            }
        }

        #endregion Machine Type

        #region Manufacturer

        private System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMManufacturer> _manufacturerCollection = new System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMManufacturer>();

        public System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMManufacturer> ManufacturerCollection
        {
            get { return _manufacturerCollection; }
        }

        private int _selectedManufacturerIndex = -1;

        /// <summary>
        /// Values below -1 are ignored; a change refills the materials, which in turn refills
        /// processing modes, blanks and colors.
        /// </summary>
        public int SelectedManufacturerIndex
        {
            get { return _selectedManufacturerIndex; }

            set
            {
                if (value >= -1 && value != _selectedManufacturerIndex)
                {
                    _selectedManufacturerIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedManufacturerIndex"));
                    UpdateMaterialCollection();

                    // The free-text color box is shown only for the manufacturer whose ID equals
                    // the database's misc manufacturer ID; at -1 the flag keeps its previous
                    // value.
                    if (_selectedManufacturerIndex > -1)
                    {
                        uint manufacturerID = _manufacturerCollection.ElementAt(_selectedManufacturerIndex).ManufacturerID;
                        ShowBlankColorTextBox = (manufacturerID == SiCAMManagedApiBlankDB.SiCAMBlankDataBaseWrapper.GetMiscManufacturerID());
                    }
                }
            }
        }
        #endregion Manufacturer

        #region Material
        private System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMMaterial> _materialCollection = new System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMMaterial>();

        public System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMMaterial> MaterialCollection
        {
            get { return _materialCollection; }
        }

        private int _selectedMaterialIndex = -1;

        /// <summary>
        /// Values below -1 are ignored; a change refills the processing modes, which cascades on to
        /// blanks and colors.
        /// </summary>
        public int SelectedMaterialIndex
        {
            get { return _selectedMaterialIndex; }

            set
            {
                if (value >= -1 && value != _selectedMaterialIndex)
                {
                    _selectedMaterialIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedMaterialIndex"));
                    UpdateProcessingModeCollection();
                }
            }
        }
        #endregion Material

        #region Processing Mode

        private System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMProcessingMode> _processingModeCollection = new System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMProcessingMode>();

        public System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMProcessingMode> ProcessingModeCollection
        {
            get { return _processingModeCollection; }
        }

        private int _selectedProcessingModeIndex = -1;

        /// <summary>
        /// Values below -1 are ignored; a real selection also needs valid machine-type and material
        /// indexes, which holds because processing modes are only listed once a material is
        /// selected.
        /// </summary>
        public int SelectedProcessingModeIndex
        {
            get { return _selectedProcessingModeIndex; }

            set
            {
                if (value >= -1 && value != _selectedProcessingModeIndex)
                {
                    _selectedProcessingModeIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedProcessingModeIndex"));

                    if (_selectedProcessingModeIndex > -1)
                    {
                        SiCAMManagedStructures.SiEDeviceGroupType deviceType = _machineTypeCollection.ElementAt(_selectedMachineTypeIndex);
                        SiCAMManagedStructures.SiEProcessingMode processingMode = _processingModeCollection.ElementAt(_selectedProcessingModeIndex).ProcessingMode;
                        uint materialID = _materialCollection.ElementAt(_selectedMaterialIndex).MaterialID;

                        // The database turns the triple of device type, processing mode and base
                        // material ID into the combined ID that the blank list and blow-factor
                        // lookups use.
                        _finalMaterialID = _blankDB.GetMaterialID(deviceType, processingMode, materialID);
                        _isFinalMaterialIDValid = true;
                    }
                    else
                    {
                        _isFinalMaterialIDValid = false;
                    }

                    // Runs after the flag is updated because UpdateBlankCollection lists blanks
                    // only while the combined material ID is valid.
                    UpdateBlankCollection();
                }
            }
        }

        #endregion Processing Mode

        #region Blank

        private System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMBlank> _blankCollection = new System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMBlank>();

        public System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMBlank> BlankCollection
        {
            get { return _blankCollection; }
        }

        private int _selectedBlankIndex = -1;

        /// <summary>
        /// Values below -1 are ignored; a change first refills the colors for the new blank, then
        /// derives the ronde flag, blow-factor availability and starting blow factors before
        /// completeness is recomputed.
        /// </summary>
        public int SelectedBlankIndex
        {
            get { return _selectedBlankIndex; }

            set
            {
                if (value >= -1 && value != _selectedBlankIndex)
                {
                    _selectedBlankIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedBlankIndex"));
                    UpdateColorCollection();

                    if (_selectedBlankIndex > -1)
                    {
                        IsRonde = _blankCollection.ElementAt(_selectedBlankIndex).IsRonde;

                        // Blow-factor availability comes from the database for the combined
                        // material ID; without a valid ID it is always off.
                        if (_isFinalMaterialIDValid)
                        {
                            IsBlowFactorEnabled = _blankDB.IsBlowFactorEnabled(_finalMaterialID);
                        }
                        else
                        {
                            IsBlowFactorEnabled = false;
                        }

                        // When the user may enter blow factors they start at 1; when not, the
                        // database default for the material is used, or 1 without a valid material
                        // ID.
                        if (IsBlowFactorEnabled)
                        {
                            // The chained assignment sets BlowFactorZ first and then BlowFactorXY,
                            // and each setter recomputes completeness.
                            BlowFactorXY = BlowFactorZ = 1;
                        }
                        else
                        {
                            if (_isFinalMaterialIDValid)
                            {
                                BlowFactorXY = BlowFactorZ = _blankDB.GetDefaultBlowFactor(_finalMaterialID);
                            }
                            else
                            {
                                BlowFactorXY = BlowFactorZ = 1;
                            }
                        }
                    }
                    else
                    {
                        // With no blank selected the control falls back to ronde, blow factor
                        // disabled and both factors at 1.
                        IsRonde = true;
                        IsBlowFactorEnabled = false;
                        BlowFactorXY = BlowFactorZ = 1;
                    }

                    UpdateUserInputComplete();
                }
            }
        }

        #endregion Blank

        #region Color

        private System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMColor> _colorCollection = new System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMColor>();

        public System.Collections.ObjectModel.ObservableCollection<SiCAMManagedStructures.SiSCAMColor> ColorCollection
        {
            get { return _colorCollection; }
        }

        private int _selectedColorIndex = -1;

        /// <summary>
        /// Values below -1 are ignored; no other state depends on this index until confirm, where
        /// -1 means the free-text color is sent instead.
        /// </summary>
        public int SelectedColorIndex
        {
            get { return _selectedColorIndex; }

            set
            {
                if (value >= -1 && value != _selectedColorIndex)
                {
                    _selectedColorIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedColorIndex"));
                }
            }
        }

        private string _colorAsString = String.Empty;

        /// <summary>
        /// Free-text color, sent on confirm only when no listed color is selected; null is ignored.
        /// </summary>
        public string ColorAsString
        {
            get { return _colorAsString; }

            set
            {
                if (value != null && value != _colorAsString)
                {
                    _colorAsString = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ColorAsString"));
                }
            }
        }
        #endregion Color

        #region Blow Factor        
        /// <summary>
        /// Numeric XY blow factor, normally fed by DoBlowFactorXYZTextChanged from the text
        /// property.
        /// </summary>
        private float _blowFactorXY = 1.0f;

        public float BlowFactorXY
        {
            get { return _blowFactorXY; }
            // Completeness is recomputed even when the value is unchanged, so a text edit that
            // leaves the number the same still refreshes the flags.
            set
            {
                if (value != _blowFactorXY)
                {
                    _blowFactorXY = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BlowFactorXY"));
                }
                UpdateUserInputComplete();
            }
        }

        private float _blowFactorZ = 1.0f;

        public float BlowFactorZ
        {
            get { return _blowFactorZ; }
            // Same pattern as BlowFactorXY: change notification only on a new value, completeness
            // recomputed on every assignment.
            set
            {
                if (value != _blowFactorZ)
                {
                    _blowFactorZ = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BlowFactorZ"));
                }
                UpdateUserInputComplete();
            }
        }

        /// <summary>
        /// Dependency property holding the XY text as typed; its change callback parses it into
        /// BlowFactorXY, and the empty default does not fire the callback.
        /// </summary>
        public static readonly DependencyProperty BlowFactorXYTextProperty =
            DependencyProperty.Register("BlowFactorXYText", typeof(string), typeof(SiCCAMBlankSettingsControl),
                new FrameworkPropertyMetadata(string.Empty, BlowFactorXYTextChanged));

        public string BlowFactorXYText
        {
            get { return (string)GetValue(BlowFactorXYTextProperty); }
            set { SetValue(BlowFactorXYTextProperty, value); }
        }

        /// <summary>
        /// Static callback required by the dependency property; it forwards string values to the
        /// instance parser with the XY flag set.
        /// </summary>
        private static void BlowFactorXYTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCCAMBlankSettingsControl blankSettings = sender as SiCCAMBlankSettingsControl;

            if (blankSettings != null && args.NewValue != null && args.NewValue is string)
            {
                blankSettings.DoBlowFactorXYZTextChanged((string)args.NewValue, true);
            }
        }

        public static readonly DependencyProperty BlowFactorZTextProperty =
            DependencyProperty.Register("BlowFactorZText", typeof(string), typeof(SiCCAMBlankSettingsControl),
                new FrameworkPropertyMetadata(string.Empty, BlowFactorZTextChanged));

        public string BlowFactorZText
        {
            get { return (string)GetValue(BlowFactorZTextProperty); }
            set { SetValue(BlowFactorZTextProperty, value); }
        }

        /// <summary>
        /// Same forwarding as the XY callback, with the flag cleared so the value lands in
        /// BlowFactorZ.
        /// </summary>
        private static void BlowFactorZTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCCAMBlankSettingsControl blankSettings = sender as SiCCAMBlankSettingsControl;

            if (blankSettings != null && args.NewValue != null && args.NewValue is string)
            {
                blankSettings.DoBlowFactorXYZTextChanged((string)args.NewValue, false);
            }
        }

        private string _blowFactorBarcode = String.Empty;

        /// <summary>
        /// Barcode alternative to typed factors, validated in UpdateUserInputComplete when blow
        /// factors are enabled but the blank is not ronde; null is ignored.
        /// </summary>
        public string BlowFactorBarcode
        {
            get { return _blowFactorBarcode; }

            set
            {
                if (value != null && value != _blowFactorBarcode)
                {
                    _blowFactorBarcode = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("BlowFactorBarcode"));

                    UpdateUserInputComplete();
                }
            }
        }

        private bool _isBlowFactorInputValid = false;

        /// <summary>
        /// Has a public setter, but UpdateUserInputComplete overwrites it on every recomputation.
        /// </summary>
        public bool IsBlowFactorInputValid
        {
            get => _isBlowFactorInputValid;
            set
            {
                if (value != _isBlowFactorInputValid)
                {
                    _isBlowFactorInputValid = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsBlowFactorInputValid"));
                }
            }
        }

        private bool _showBlankColorTextBox = false;

        /// <summary>
        /// Driven only by the manufacturer selection; true when the misc manufacturer is chosen.
        /// </summary>
        public bool ShowBlankColorTextBox
        {
            get => _showBlankColorTextBox;
            private set
            {
                if (value != _showBlankColorTextBox)
                {
                    _showBlankColorTextBox = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("ShowBlankColorTextBox"));
                }
            }
        }

        private bool _isBlowFactorEnabled = false;

        /// <summary>
        /// Set in the blank setter from the database; it decides in UpdateUserInputComplete whether
        /// blow-factor input is checked at all.
        /// </summary>
        public bool IsBlowFactorEnabled
        {
            get => _isBlowFactorEnabled;
            private set
            {
                if (value != _isBlowFactorEnabled)
                {
                    _isBlowFactorEnabled = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsBlowFactorEnabled"));
                }
            }
        }

        private bool _isBlowFactorMandatory = true;

        /// <summary>
        /// Starts true and is switched off only when BladeGrinder2 is the selected machine type.
        /// </summary>
        public bool IsBlowFactorMandatory
        {
            get => _isBlowFactorMandatory;
            private set
            {
                if (value != _isBlowFactorMandatory)
                {
                    _isBlowFactorMandatory = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsBlowFactorMandatory"));
                }
            }
        }

        private bool _isBlowFactorComplete = false;

        /// <summary>
        /// Result of the blow-factor check alone, before mandatory rules; confirm uses it to choose
        /// between the entered values and the default factor.
        /// </summary>
        public bool IsBlowFactorComplete
        {
            get => _isBlowFactorComplete;
            private set
            {
                if (value != _isBlowFactorComplete)
                {
                    _isBlowFactorComplete = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsBlowFactorComplete"));
                }
            }
        }

        #endregion Blow Factor    
        #endregion User Input

        private bool _userInputComplete = false;

        /// <summary>
        /// True only when the name is non-empty, a blank is selected and the blow-factor input is
        /// valid.
        /// </summary>
        public bool UserInputComplete
        {
            get { return _userInputComplete; }
            private set
            {
                if (value != _userInputComplete)
                {
                    _userInputComplete = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("UserInputComplete"));
                }
            }
        }

        private bool _isRonde = false;

        /// <summary>
        /// Set from the selected blank, forced to true when no blank is selected, and set again
        /// during initialization from the machine type.
        /// </summary>
        public bool IsRonde
        {
            get { return _isRonde; }
            private set
            {
                if (value != _isRonde)
                {
                    _isRonde = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsRonde"));
                }
            }
        }

        private bool _isEditAllowed = true;

        /// <summary>
        /// Turned off for an edit blank that has been machined on the collect tab, or for an
        /// administered blank with a known machine type; exposed for binding.
        /// </summary>
        public bool IsEditAllowed
        {
            get { return _isEditAllowed; }
            private set
            {
                if (value != _isEditAllowed)
                {
                    _isEditAllowed = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsEditAllowed"));
                }
            }
        }

        private bool _isMachineTypeEditAllowed = true;

        /// <summary>
        /// Turned off on the collect tab and for an administered blank with a known machine type,
        /// so the preselected machine type stays fixed.
        /// </summary>
        public bool IsMachineTypeEditAllowed
        {
            get { return _isMachineTypeEditAllowed; }
            private set
            {
                if (value != _isMachineTypeEditAllowed)
                {
                    _isMachineTypeEditAllowed = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsMachineTypeEditAllowed"));
                }
            }
        }

        #endregion public members

        #region private functions
        private void DoCancelCommand(object element)
        {
            InvokeCloseRequest();
        }

        /// <summary>
        /// Handlers receive null as the event arguments and must not rely on them.
        /// </summary>
        private void InvokeCloseRequest()
        {
            OnCloseRequested?.Invoke(this, null);
        }

        /// <summary>
        /// Turns typed text into a numeric factor: empty text gives 0, and only text that starts
        /// and ends with a digit is parsed, other text leaves the number untouched and just
        /// recomputes completeness.
        /// </summary>
        private void DoBlowFactorXYZTextChanged(string blowFactorXYZText, bool isXY)
        {
            if (blowFactorXYZText == null)
            {
                return;
            }

            if (blowFactorXYZText == string.Empty)
            {
                if (isXY)
                {
                    BlowFactorXY = 0.0f;
                }
                else
                {
                    BlowFactorZ = 0.0f;
                }
                return;
            }

            bool isFloat = char.IsDigit(blowFactorXYZText[0]) && char.IsDigit(blowFactorXYZText[blowFactorXYZText.Length - 1]);

            if (isFloat)
            {
                // Commas become dots and the text is read with en-US rules, so "1,05" and "1.05"
                // both give 1.05.
                string germanWellFormatedFloatString = blowFactorXYZText.Replace(',', '.');

                float result;
                // The result of TryParse is not checked; on failure result is 0 and that 0 is
                // assigned, so "1.2.3" passes the digit test and yields 0.
                float.TryParse(germanWellFormatedFloatString, NumberStyles.Any, new CultureInfo("en-US"), out result);

                if (isXY)
                {
                    BlowFactorXY = result;
                }
                else
                {
                    BlowFactorZ = result;
                }
            }
            else
            {
                UpdateUserInputComplete();
            }
        }

        /// <summary>
        /// Confirms the input: the name is checked against the characters Windows forbids in file
        /// names, then a blank info message is built, sent and the control asks to close; with a
        /// forbidden character an error box appears and the control stays open.
        /// </summary>
        private void DoButtoConfirmClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            char[] sForbiddenCharacters = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
            // Starts true and is cleared as soon as any forbidden character is found, so true here
            // means the name is acceptable.
            bool bContainsCorrignatedCharacters = true;
            foreach (char ster in sForbiddenCharacters)
            {
                if (DisplayName.Contains(ster.ToString()))
                {
                    bContainsCorrignatedCharacters = false;
                }
            }
            if (bContainsCorrignatedCharacters)
            {
                VelleVan.Consts.SiSCAMBlankInfo blankInfo = new VelleVan.Consts.SiSCAMBlankInfo();

                // Edit mode updates the existing record; otherwise a new record is inserted under
                // a freshly generated unique ID.
                blankInfo.m_eBlankAction = _isEditMode ? VelleVan.Consts.SiEBlankAction.SI_BLANKACTION_UPDATE : VelleVan.Consts.SiEBlankAction.SI_BLANKACTION_INSERT;

                // Generate a new GUID or use the one of the edited blank
                blankInfo.m_sBlankGUID = _isEditMode ? _editBlankGUID : SiManagedCAMServerWrapper.SiManagedCyUniqueIDWrapper.GetUniqueID();

                // Blank Name
                blankInfo.m_sDisplayName = _displayName;

                // Blank LOT Number
                blankInfo.m_sLOTNumber = _LOTNumber;

                // Machine Type
                blankInfo.m_iDeviceGroupTypeEnum = (int)_machineTypeCollection.ElementAt(_selectedMachineTypeIndex);

                // Color
                if (_selectedColorIndex > -1)
                {
                    // A listed color supplies both its ID and name; without a selection the color
                    // ID is 0 and the free text is sent.
                    blankInfo.m_uiBlankColorID = _colorCollection.ElementAt(_selectedColorIndex).ColorID;
                    blankInfo.m_sBlankColor = _colorCollection.ElementAt(_selectedColorIndex).ColorName;
                }
                else
                {
                    blankInfo.m_uiBlankColorID = 0;
                    blankInfo.m_sBlankColor = _colorAsString;
                }

                // BlankID
                blankInfo.m_uiBlankID = _selectedBlankIndex > -1 ? _blankCollection.ElementAt(_selectedBlankIndex).BlankID : 0;

                // Blow Factors
                if (_isBlowFactorComplete)
                {
                    // Entered factors are used only when the blow-factor check passed; the single
                    // XY value is written to both X and Y.
                    blankInfo.m_sBlowFactorBarcode = _blowFactorBarcode;
                    blankInfo.m_fBlowFactorX = _blowFactorXY;
                    blankInfo.m_fBlowFactorY = _blowFactorXY;
                    blankInfo.m_fBlowFactorZ = _blowFactorZ;
                }
                else
                {
                    // Otherwise the barcode is cleared and every axis gets the material default,
                    // or 1.00 without a valid combined material ID.
                    blankInfo.m_sBlowFactorBarcode = String.Empty;

                    // try set Blow Factor 1 if it is not there (thanks to Rotationtisch mounting problems...)
                    float fDefaultBlowFactor = _isFinalMaterialIDValid ? _blankDB.GetDefaultBlowFactor(_finalMaterialID) : 1.00f;

                    blankInfo.m_fBlowFactorX = fDefaultBlowFactor;
                    blankInfo.m_fBlowFactorY = fDefaultBlowFactor;
                    blankInfo.m_fBlowFactorZ = fDefaultBlowFactor;
                }

                // Send Blank
                VelleVan.Consts.SiSMessageWFASelectionListData messageItem = new VelleVan.Consts.SiSMessageWFASelectionListData();

                // The message marks one blank item as selected for the stack resource selection
                // target, and the selection list manager delivers it.
                messageItem.m_BlankInfo = blankInfo;
                messageItem.selectionClickType = VelleVan.Consts.SiESelectionClickType.eESelectionClickOneItem;
                messageItem.selectionListKey = new VelleVan.Consts.SiCSelectionListKey(VelleVan.Consts.SiESelectionTarget.E_WFA_STACK_RESOURCE_SELECTION, VelleVan.Consts.SiESelectionTargetKind.WFA_STACK_RESOURCE_TYPE_BLANK);
                messageItem.isSelected = true;
                SiCSelectionListManager.Instance.Send(messageItem);
                // Only inserted blanks are scrolled to: the storage item is looked up by the new
                // GUID with the insert action.
                if (!_isEditMode)
                {
                    // Scroll
                    VelleVan.Consts.SiSStorageServerItemInfo storageServerItemInfo = SiCStackBlockModel.Instance.GetStorageServerItem(blankInfo.m_sBlankGUID, VelleVan.Consts.SiEItemAction.STORAGEITEM_ACTION_INSERT);

                    // The configuration picks which model scrolls; any other configuration skips
                    // scrolling.
                    switch (_config)
                    {
                        case SiEBlankSettingsConfiguration.eBSC_CollectTab:
                            SiCStackBlockModel.Instance.ScrollBlankIntoViewViaServerItem(storageServerItemInfo);
                            break;

                        case SiEBlankSettingsConfiguration.eBSC_BlankAdministration:
                            SiCCAMBlankAdministrationModel.Instance.ScrollBlankIntoViewViaServerItem(storageServerItemInfo);
                            break;

                        default:
                            break;
                    }
                }
                // Closing follows the send, so listeners see the new or updated blank before the
                // close request.
                InvokeCloseRequest();
            }
            else
            {
                // No owner window is passed; caption and text come from the application string
                // resources.
                SiCMessageBoxWindow.Show(null, new VelleVan.Consts.SiSMessageBoxData
                {
                    eType = VelleVan.Consts.EMessageBoxType.eCATYSTOK,
                    sCaption = SiCommonGUI.ViewModel.SidePanel.SiCSidePanelHelper.GetApplicationStringResource("IDS_ERROR", null, "Error", false),
                    sText = SiCommonGUI.ViewModel.SidePanel.SiCSidePanelHelper.GetApplicationStringResource("IDS_Forbidden_Characters", null, null, false)
                }, IntPtr.Zero);
            }
        }
        #endregion private functions

        #region init functions

        /// <summary>
        /// BladeGrinder and SpintopRider are always listed and BladeGrinder2 only when the MCXL2
        /// parameter is enabled, so there are two or three entries and SpintopRider sits at index 1
        /// or 2.
        /// </summary>
        private void FillMachineTypeCollection()
        {
            _machineTypeCollection.Clear();
            _machineTypeCollection.Add(SiCAMManagedStructures.SiEDeviceGroupType.DeviceGroupTypeBladeGrinder);
            if (SiCAMManagedApiParameter.SiCAMParameterWrapper.IsMCXL2Enabled())
            {
                _machineTypeCollection.Add(SiCAMManagedStructures.SiEDeviceGroupType.DeviceGroupTypeBladeGrinder2);
            }
            _machineTypeCollection.Add(SiCAMManagedStructures.SiEDeviceGroupType.DeviceGroupTypeSpintopRider);
        }

        /// <summary>
        /// Replaces the manufacturer list for the selected machine type and auto-selects when
        /// exactly one manufacturer is returned, otherwise clears the selection; the index setter
        /// then cascades further down.
        /// </summary>
        private void UpdateManufacturerCollection()
        {
            if (_selectedMachineTypeIndex > -1)
            {
                List<SiCAMManagedStructures.SiSCAMManufacturer> manufacturerCollection = GetManufacturerCollection();
                _manufacturerCollection.Clear();

                foreach (SiCAMManagedStructures.SiSCAMManufacturer manufacturer in manufacturerCollection)
                {
                    _manufacturerCollection.Add(manufacturer);
                }

                if (_manufacturerCollection.Count == 1)
                {
                    SelectedManufacturerIndex = 0;
                }
                else
                {
                    SelectedManufacturerIndex = -1;
                }
            }
            else
            {
                SelectedManufacturerIndex = -1;
            }
        }

        /// <summary>
        /// Replaces the material list for the selected manufacturer with the same single-entry
        /// auto-select; without a manufacturer the selection is cleared before the list is emptied.
        /// </summary>
        private void UpdateMaterialCollection()
        {
            if (_selectedManufacturerIndex > -1)
            {
                List<SiCAMManagedStructures.SiSCAMMaterial> collection = GetMaterialCollection();
                _materialCollection.Clear();

                foreach (SiCAMManagedStructures.SiSCAMMaterial material in collection)
                {
                    _materialCollection.Add(material);
                }

                if (_materialCollection.Count == 1)
                {
                    SelectedMaterialIndex = 0;
                }
                else
                {
                    SelectedMaterialIndex = -1;
                }
            }
            else
            {
                SelectedMaterialIndex = -1;
                _materialCollection.Clear();
            }
        }

        /// <summary>
        /// Replaces the processing-mode list for the selected material with the same single-entry
        /// auto-select; without a material it clears the selection and the list.
        /// </summary>
        private void UpdateProcessingModeCollection()
        {
            if (_selectedMaterialIndex > -1)
            {
                List<SiCAMManagedStructures.SiSCAMProcessingMode> collection = GetProcessingModeCollection();
                _processingModeCollection.Clear();

                foreach (SiCAMManagedStructures.SiSCAMProcessingMode processingMode in collection)
                {
                    _processingModeCollection.Add(processingMode);
                }

                if (_processingModeCollection.Count == 1)
                {
                    SelectedProcessingModeIndex = 0;
                }
                else
                {
                    SelectedProcessingModeIndex = -1;
                }
            }
            else
            {
                SelectedProcessingModeIndex = -1;
                _processingModeCollection.Clear();
            }
        }

        /// <summary>
        /// Lists blanks only when a processing mode is selected and the combined material ID is
        /// valid, auto-selecting a single blank; otherwise clears selection and list.
        /// </summary>
        private void UpdateBlankCollection()
        {
            if (_selectedProcessingModeIndex > -1 && _isFinalMaterialIDValid)
            {
                List<SiCAMManagedStructures.SiSCAMBlank> collection = GetBlankCollection();
                _blankCollection.Clear();

                foreach (SiCAMManagedStructures.SiSCAMBlank blank in collection)
                {
                    _blankCollection.Add(blank);
                }

                if (_blankCollection.Count == 1)
                {
                    SelectedBlankIndex = 0;
                }
                else
                {
                    SelectedBlankIndex = -1;
                }
            }
            else
            {
                SelectedBlankIndex = -1;
                _blankCollection.Clear();
            }
        }

        /// <summary>
        /// Replaces the color list with the colors known for the selected blank's ID and
        /// auto-selects a single color; without a blank only the selection is cleared.
        /// </summary>
        private void UpdateColorCollection()
        {
            if (_selectedBlankIndex > -1)
            {
                uint blankID = _blankCollection.ElementAt(_selectedBlankIndex).BlankID;
                List<SiCAMManagedStructures.SiSCAMColor> collection = _blankDB.GetBlankColorCollection(blankID);
                _colorCollection.Clear();

                foreach (SiCAMManagedStructures.SiSCAMColor color in collection)
                {
                    _colorCollection.Add(color);
                }

                if (_colorCollection.Count == 1)
                {
                    SelectedColorIndex = 0;
                }
                else
                {
                    SelectedColorIndex = -1;
                }
            }
            else
            {
                SelectedColorIndex = -1;
            }
        }

        /// <summary>
        /// In the collect tab with restoration items, one query per item is merged with Union, so
        /// results {A,B} and {B,C} become {A,B,C}; otherwise a single query with a null item
        /// returns all manufacturers for the device type.
        /// </summary>
        private List<SiCAMManagedStructures.SiSCAMManufacturer> GetManufacturerCollection()
        {
            if (_selectedMachineTypeIndex < 0)
            {
                return new List<SiCAMManagedStructures.SiSCAMManufacturer>();
            }

            List<SiCAMManagedStructures.SiSCAMManufacturer> collection;
            SiCAMManagedStructures.SiEDeviceGroupType deviceType = _machineTypeCollection.ElementAt(_selectedMachineTypeIndex);

            if (_config == SiEBlankSettingsConfiguration.eBSC_CollectTab
                && _elementsForBlankDBQuery != null && _elementsForBlankDBQuery.Count > 0)
            {
                collection = new List<SiCAMManagedStructures.SiSCAMManufacturer>();
                foreach (SiCAMManagedApiBlankDB.SiManagedRestorationData item in _elementsForBlankDBQuery)
                {
                    List<SiCAMManagedStructures.SiSCAMManufacturer> partialCollection = _blankDB.GetManufacturerCollection(deviceType, item);
                    collection = collection.Union<SiCAMManagedStructures.SiSCAMManufacturer>(partialCollection, _manufacturerComparer).ToList();
                }
            }
            else
            {
                collection = _blankDB.GetManufacturerCollection(deviceType, null);
            }

            return collection;
        }

        /// <summary>
        /// Same merge scheme for materials, narrowed by device type and the selected manufacturer
        /// ID; without both selections it returns an empty list.
        /// </summary>
        private List<SiCAMManagedStructures.SiSCAMMaterial> GetMaterialCollection()
        {
            if (_selectedMachineTypeIndex < 0 || _selectedManufacturerIndex < 0)
            {
                return new List<SiCAMManagedStructures.SiSCAMMaterial>();
            }

            List<SiCAMManagedStructures.SiSCAMMaterial> collection;
            SiCAMManagedStructures.SiEDeviceGroupType deviceType = _machineTypeCollection.ElementAt(_selectedMachineTypeIndex);
            uint manufacturerID = _manufacturerCollection.ElementAt(_selectedManufacturerIndex).ManufacturerID;

            if (_config == SiEBlankSettingsConfiguration.eBSC_CollectTab
                && _elementsForBlankDBQuery != null && _elementsForBlankDBQuery.Count > 0)
            {
                collection = new List<SiCAMManagedStructures.SiSCAMMaterial>();
                foreach (SiCAMManagedApiBlankDB.SiManagedRestorationData item in _elementsForBlankDBQuery)
                {
                    List<SiCAMManagedStructures.SiSCAMMaterial> partialCollection = _blankDB.GetMaterialCollection(deviceType, item, manufacturerID);
                    collection = collection.Union<SiCAMManagedStructures.SiSCAMMaterial>(partialCollection, _materialComparer).ToList();
                }
            }
            else
            {
                collection = _blankDB.GetMaterialCollection(deviceType, null, manufacturerID);
            }

            return collection;
        }

        /// <summary>
        /// Same merge scheme for processing modes, narrowed by device type and the selected base
        /// material ID; without both selections it returns an empty list.
        /// </summary>
        private List<SiCAMManagedStructures.SiSCAMProcessingMode> GetProcessingModeCollection()
        {
            if (_selectedMachineTypeIndex < 0 || _selectedMaterialIndex < 0)
            {
                return new List<SiCAMManagedStructures.SiSCAMProcessingMode>();
            }

            List<SiCAMManagedStructures.SiSCAMProcessingMode> collection;
            SiCAMManagedStructures.SiEDeviceGroupType deviceType = _machineTypeCollection.ElementAt(_selectedMachineTypeIndex);
            uint materialID = _materialCollection.ElementAt(_selectedMaterialIndex).MaterialID;

            if (_config == SiEBlankSettingsConfiguration.eBSC_CollectTab
                && _elementsForBlankDBQuery != null && _elementsForBlankDBQuery.Count > 0)
            {
                collection = new List<SiCAMManagedStructures.SiSCAMProcessingMode>();
                foreach (SiCAMManagedApiBlankDB.SiManagedRestorationData item in _elementsForBlankDBQuery)
                {
                    List<SiCAMManagedStructures.SiSCAMProcessingMode> partialCollection = _blankDB.GetBlankProcessingModeCollection(deviceType, item, materialID);
                    collection = collection.Union<SiCAMManagedStructures.SiSCAMProcessingMode>(partialCollection, _processingComparer).ToList();
                }
            }
            else
            {
                collection = _blankDB.GetBlankProcessingModeCollection(deviceType, null, materialID);
            }

            return collection;
        }

        /// <summary>
        /// Same merge scheme for blanks, queried with the combined material ID rather than the base
        /// material selection.
        /// </summary>
        private List<SiCAMManagedStructures.SiSCAMBlank> GetBlankCollection()
        {
            if (_selectedMachineTypeIndex < 0)
            {
                return new List<SiCAMManagedStructures.SiSCAMBlank>();
            }

            List<SiCAMManagedStructures.SiSCAMBlank> collection;
            SiCAMManagedStructures.SiEDeviceGroupType deviceType = _machineTypeCollection.ElementAt(_selectedMachineTypeIndex);

            if (_config == SiEBlankSettingsConfiguration.eBSC_CollectTab
                && _elementsForBlankDBQuery != null && _elementsForBlankDBQuery.Count > 0)
            {
                collection = new List<SiCAMManagedStructures.SiSCAMBlank>();
                foreach (SiCAMManagedApiBlankDB.SiManagedRestorationData item in _elementsForBlankDBQuery)
                {
                    List<SiCAMManagedStructures.SiSCAMBlank> partialCollection = _blankDB.GetBlankCollection(deviceType, item, _finalMaterialID);
                    collection = collection.Union<SiCAMManagedStructures.SiSCAMBlank>(partialCollection, _blankComparer).ToList();
                }
            }
            else
            {
                collection = _blankDB.GetBlankCollection(deviceType, null, _finalMaterialID);
            }

            return collection;
        }

        /// <summary>
        /// Picks the starting machine type: on the collect tab the stack model's selected device
        /// type, locked for editing; in blank administration the edited blank's own type, or, if it
        /// has none, the first type available in this application for which the blank exists in the
        /// database.
        /// </summary>
        private void InitializeSelectedMachineType(SiCCAMBlankInfoViewModel editBlank)
        {
            int selectedMachineTypeIndex = -1;

            if (_config == SiEBlankSettingsConfiguration.eBSC_CollectTab)
            {
                foreach (SiCAMManagedStructures.SiEDeviceGroupType machineType in _machineTypeCollection)
                {
                    if (machineType == SiCStackBlockModel.Instance.SelectedDeviceType)
                    {
                        selectedMachineTypeIndex = _machineTypeCollection.IndexOf(machineType);
                        break;
                    }
                }

                IsMachineTypeEditAllowed = false;

                if (editBlank != null)
                {
                    // Job data is loaded on demand so HasBeenMachined can be read for the edited
                    // blank.
                    if (!editBlank.IsInitializedViaJobs)
                    {
                        editBlank.InitializeViaJobs(null);
                    }

                    IsEditAllowed = !editBlank.HasBeenMachined;
                }
            }
            else if (_config == SiEBlankSettingsConfiguration.eBSC_BlankAdministration && (editBlank != null))
            {
                if (editBlank.DeviceType != SiCAMManagedStructures.SiEDeviceGroupType.DeviceGroupTypeNone)
                {
                    foreach (SiCAMManagedStructures.SiEDeviceGroupType machineType in _machineTypeCollection)
                    {
                        if (machineType == editBlank.DeviceType)
                        {
                            selectedMachineTypeIndex = _machineTypeCollection.IndexOf(machineType);
                            break;
                        }
                    }

                    // Show this as known but restricted from editing
                    IsEditAllowed = false;
                    IsMachineTypeEditAllowed = false;
                }
                else
                {
                    // If a blank has no machine type (whatever it do be), make sure that the first one gets preselected where the new blank can be used
                    SiCAMManagedStructures.SiEDeviceGroupType[] deviceTypes = 
                    {
                        SiCAMManagedStructures.SiEDeviceGroupType.DeviceGroupTypeSpintopRider,
                        SiCAMManagedStructures.SiEDeviceGroupType.DeviceGroupTypeBladeGrinder,
                        SiCAMManagedStructures.SiEDeviceGroupType.DeviceGroupTypeBladeGrinder2
                    };

                    // Checked in the order SpintopRider, BladeGrinder, BladeGrinder2; a type
                    // counts only if listed here and the database reports the blank available for
                    // it.
                    foreach (SiCAMManagedStructures.SiEDeviceGroupType deviceType in deviceTypes)
                    {
                        // Is handler available in this application?
                        if (_machineTypeCollection.Contains(deviceType))
                        {
                            // Is Blank available for this hadler type?
                            if (_blankDB.IsBlankAvailable(deviceType, editBlank.BlankID))
                            {
                                selectedMachineTypeIndex = _machineTypeCollection.IndexOf(deviceType);
                                break;
                            }
                        }
                    }
                }
            }

            if (selectedMachineTypeIndex == -1 && _machineTypeCollection.Count == 1)
            {
                selectedMachineTypeIndex = 0;
            }

            // This assignment starts the whole cascade down to colors, including single-entry
            // auto-selection at each level.
            SelectedMachineTypeIndex = selectedMachineTypeIndex;

            if (SelectedMachineTypeIndex > -1)
            {
                // Runs after the cascade, so it overrides any ronde value set by an auto-selected
                // blank: SpintopRider means ronde, every other type not.
                IsRonde = _machineTypeCollection.ElementAt(SelectedMachineTypeIndex) == SiCAMManagedStructures.SiEDeviceGroupType.DeviceGroupTypeSpintopRider;
            }
        }

        /// <summary>
        /// Machine type is set first, then each further level is restored only if the level above
        /// ended up selected, because each assignment refills the list that the next loop searches.
        /// </summary>
        private void InitializeUserInputElements(SiCCAMBlankInfoViewModel editBlank)
        {
            InitializeSelectedMachineType(editBlank);

            if (editBlank == null)
            {
                return;
            }

            // Null fields of the edit blank leave the current values unchanged.
            if (editBlank.BlankGUID != null)
            {
                _editBlankGUID = editBlank.BlankGUID;
            }

            if (editBlank.DisplayName != null)
            {
                DisplayName = editBlank.DisplayName;
            }

            if (editBlank.LOTNumber != null)
            {
                LOTNumber = editBlank.LOTNumber;
            }

            if (SelectedMachineTypeIndex > -1)
            {
                foreach (SiCAMManagedStructures.SiSCAMManufacturer manufacturer in _manufacturerCollection)
                {
                    if (manufacturer.ManufacturerID == editBlank.ManufacturerID)
                    {
                        SelectedManufacturerIndex = _manufacturerCollection.IndexOf(manufacturer);
                        break;
                    }
                }
            }

            // Materials are matched on combined IDs: the blank's stored material and each listed
            // base material are both resolved with the blank's processing mode, so the listed base
            // entry that maps to the same combined ID is chosen.
            if (SelectedManufacturerIndex > -1)
            {
                uint finalMaterialIDFromBlankInfo;
                if (editBlank.ProcessingMode != SiCAMManagedStructures.SiEProcessingMode.ProcessingModeNone)
                {
                    SiCAMManagedStructures.SiEDeviceGroupType deviceType = _machineTypeCollection.ElementAt(_selectedMachineTypeIndex);
                    SiCAMManagedStructures.SiEProcessingMode processingMode = editBlank.ProcessingMode;
                    finalMaterialIDFromBlankInfo = _blankDB.GetMaterialID(deviceType, processingMode, editBlank.MaterialID);
                }
                else
                {
                    // Compatibility, when ProcessingModeNone leave the materialID as is
                    finalMaterialIDFromBlankInfo = editBlank.MaterialID;
                }

                foreach (SiCAMManagedStructures.SiSCAMMaterial material in _materialCollection)
                {
                    uint finalMaterialIDFromMaterialCollection;
                    if (editBlank.ProcessingMode != SiCAMManagedStructures.SiEProcessingMode.ProcessingModeNone)
                    {
                        SiCAMManagedStructures.SiEDeviceGroupType deviceType = _machineTypeCollection.ElementAt(_selectedMachineTypeIndex);
                        SiCAMManagedStructures.SiEProcessingMode processingMode = editBlank.ProcessingMode;
                        finalMaterialIDFromMaterialCollection = _blankDB.GetMaterialID(deviceType, processingMode, material.MaterialID);
                    }
                    else
                    {
                        // Compatibility, when ProcessingModeNone leave the materialID as is
                        finalMaterialIDFromMaterialCollection = material.MaterialID;
                    }

                    if (finalMaterialIDFromMaterialCollection == finalMaterialIDFromBlankInfo)
                    {
                        SelectedMaterialIndex = _materialCollection.IndexOf(material);
                        break;
                    }
                }
            }

            if (SelectedMaterialIndex > -1)
            {
                foreach (SiCAMManagedStructures.SiSCAMProcessingMode processingMode in _processingModeCollection)
                {
                    if (processingMode.ProcessingMode == editBlank.ProcessingMode)
                    {
                        SelectedProcessingModeIndex = _processingModeCollection.IndexOf(processingMode);
                        break;
                    }
                }
            }

            if (SelectedProcessingModeIndex > -1)
            {
                foreach (SiCAMManagedStructures.SiSCAMBlank blank in _blankCollection)
                {
                    if (blank.BlankID == editBlank.BlankID)
                    {
                        SelectedBlankIndex = _blankCollection.IndexOf(blank);
                        break;
                    }
                }
            }

            if (SelectedBlankIndex > -1)
            {
                foreach (SiCAMManagedStructures.SiSCAMColor color in _colorCollection)
                {
                    if (color.ColorID == editBlank.BlankColorID)
                    {
                        SelectedColorIndex = _colorCollection.IndexOf(color);
                        break;
                    }
                }
            }

            // The stored color name is restored whether or not a listed color matched, so it is
            // sent again if the color selection stays empty.
            if (editBlank.BlankColorName != null)
            {
                ColorAsString = editBlank.BlankColorName;
            }

            // Stored factors override the selection-time defaults only for a ronde blank with
            // enabled blow factors; XY takes the larger of X and Y, so X 1.02 and Y 1.03 give
            // 1.03.
            if (IsRonde && _isFinalMaterialIDValid && IsBlowFactorEnabled)
            {
                BlowFactorXY = editBlank.BlowFactorX > editBlank.BlowFactorY
                            ? editBlank.BlowFactorX
                            : editBlank.BlowFactorY;
                BlowFactorZ = editBlank.BlowFactorZ;
            }

            if (editBlank.BlowFactorBarcode != null)
            {
                BlowFactorBarcode = editBlank.BlowFactorBarcode;
            }
        }

        /// <summary>
        /// Called after every change that affects validity; it derives the blow-factor state first
        /// and the overall completeness last.
        /// </summary>
        private void UpdateUserInputComplete()
        {
            bool blowFactorComplete;

            if (IsBlowFactorEnabled)
            {
                // BlowFactor can only be defined for processing mode Grinding Only. 
                // All other processing modes (blades + bonds) cannot have a blow factor, as the blow factor is red directly from the RFID tag at the processing mode handler
                // OR
                // If the blank has complexity like bonds, then it can not be ronde (1m tested and the new blank too)
                if (IsRonde)
                {
                    // Both texts must be present and each must start and end with a digit before
                    // the numeric values are checked by ValidateBlowFactorXYZ.
                    bool bIsEmpty = String.IsNullOrEmpty(BlowFactorXYText) || String.IsNullOrEmpty(BlowFactorZText);
                    if (bIsEmpty)
                    {
                        blowFactorComplete = false;
                    }
                    else
                    {
                        char firstCharXY = BlowFactorXYText[0];
                        char lastCharXY = BlowFactorXYText[BlowFactorXYText.Length - 1];

                        char firstCharZ = BlowFactorZText[0];
                        char lastCharZ = BlowFactorZText[BlowFactorZText.Length - 1];

                        bool isFloat = char.IsDigit(firstCharXY) && char.IsDigit(lastCharXY) && char.IsDigit(firstCharZ) && char.IsDigit(lastCharZ);
                        if (isFloat)
                        {
                            blowFactorComplete = SiCDialogTextInputViewModel.ValidateBlowFactorXYZ(BlowFactorXY, BlowFactorZ);
                        }
                        else
                        {
                            blowFactorComplete = false;
                        }
                    }
                }
                else
                {
                    blowFactorComplete = SiCDialogTextInputViewModel.ValidateBlowFactorBarcode(BlowFactorBarcode);
                }
            }
            else
            {
                // With blow factors disabled there is nothing to enter, so the check always
                // passes.
                blowFactorComplete = true;
            }

            IsBlowFactorComplete = blowFactorComplete;

            // Where optional, incomplete input is still accepted as long as no barcode has been
            // typed: a BladeGrinder2 blank with empty texts and empty barcode is valid, while a
            // partial barcode is not.
            if (IsBlowFactorMandatory)
            {
                IsBlowFactorInputValid = IsBlowFactorComplete;
            }
            else
            {
                IsBlowFactorInputValid = IsBlowFactorComplete || BlowFactorBarcode == string.Empty;
            }

            // Example: name "A", blank index 0 and valid blow-factor input give true; an empty
            // name gives false whatever else is set.
            UserInputComplete = (DisplayName != String.Empty
                && SelectedBlankIndex > -1
                && IsBlowFactorInputValid);
        }
        #endregion init functions

        static SiCCAMBlankSettingsControl()
        {
            // Points the default style key at this type so the control takes its template from the
            // theme style for this class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCAMBlankSettingsControl), new FrameworkPropertyMetadata(typeof(SiCCAMBlankSettingsControl)));
        }

        /// <summary>
        /// Order matters: config and query items are set before the lists are filled, because the
        /// query methods read both, and the machine types must exist before initialization selects
        /// one.
        /// </summary>
        public SiCCAMBlankSettingsControl(SiCCAMBlankInfoViewModel editBlank, SiEBlankSettingsConfiguration configuration)
        {
            _config = configuration;

            if (_config == SiEBlankSettingsConfiguration.eBSC_CollectTab)
            {
                // Captured once; later changes to the job selection do not reach this control.
                _elementsForBlankDBQuery = SiCStackJobModel.Instance.GetSelectedItemsForBlankDBQuery();
            }

            if (editBlank == null)
            {
                _headerText = Application.Current.TryFindResource("IDS_NewBlank") as string;
                _isEditMode = false;
            }
            else
            {
                _headerText = Application.Current.TryFindResource("IDS_BL_Edit") as string;
                _isEditMode = true;
            }

            FillMachineTypeCollection();

            InitializeUserInputElements(editBlank);

            // The confirm command binding is attached only while loaded.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so external code can raise change notifications; nothing is raised when no
        /// handler is attached.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion INotifyPropertyChanged

        #region QuiteAboutCommands
        /// <summary>
        /// Detaches both lifecycle handlers, so once unloaded the control does not add its command
        /// binding again on a later load.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;
            Unloaded -= OnUnloaded;

            this.CommandBindings.Remove(new CommandBinding(ButtonConfirmClickCommand, DoButtoConfirmClickCommand));
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Lets ButtonConfirmClickCommand raised inside the template route to
            // DoButtoConfirmClickCommand.
            this.CommandBindings.Add(new CommandBinding(ButtonConfirmClickCommand, DoButtoConfirmClickCommand));
        }
        #endregion QuiteAboutCommands
    }
}
