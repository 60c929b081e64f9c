/*
 * Shows and edits the configuration of one device inside a selection-list tile, and reports user
 * changes to SiCSelectionListManager as Response messages. Values from the data side arrive in the
 * IsData… and Data… properties. They are copied with SetCurrentValue into the properties the view
 * edits. The checkbox and shade guide handlers compare the edited value with its data-side twin
 * and send only when the two differ, so a value that came from data is not sent straight back.
 * Each message is started by PrepareMessage from the DataContext item; for CCT and QCC view models
 * a second helper then copies the whole editable state into it. Sound keys become SoundList
 * tuples, the selected sound id is matched against that list, and the custom sound entry drives
 * the IsCustomSound… flags and the file dialog command.
 */
#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI;
using FenraNo.SelectionList;
using SiCommonGUI.Media;
using SiCommonGUI.ViewModel;
using SiCommonGUI.ViewModel.Data;
using System.Windows.Forms;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

#endregion

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Tile detail control whose behaviour depends on which configuration view model is the
    /// DataContext. Most handlers try the view model casts in a fixed order and act on the first
    /// that matches. A DataContext of any other type makes those handlers do nothing.
    /// </summary>
    internal class SiCTilePresenterDeviceDetailControl : SiCTilePresenterItemControl
    {
        #region Constructors

        /// <summary>
        /// Sound key that the code treats as the user-defined sound. EvaluateSelectedSoundId
        /// compares the selected id with it to set IsCustomSoundSelected, and OnPropertyChanged
        /// looks for it in SoundList to set IsCustomSoundAvailable.
        /// </summary>
        private const int CustomSoundId = 5;

        /// <summary>
        /// Set to true only while EvaluateSelectedSoundId assigns SelectedSound from data.
        /// OnPropertyChanged checks it, so a selection that came from data does not trigger
        /// SendMessage; only a selection made in the view does.
        /// </summary>
        private bool _lockSelectedSoundChanged;

        /// <summary>
        /// Hooks the lifetime and DataContext events. Command bindings are not added here but in
        /// Loaded, because Unloaded clears them and a control that is loaded again needs them back.
        /// </summary>
        public SiCTilePresenterDeviceDetailControl()
        {
            Loaded += SiCTilePresenterDeviceDetailControl_Loaded;
            Unloaded += SiCTilePresenterDeviceDetailControl_Unloaded;
            DataContextChanged += SiCTilePresenterDeviceDetailControl_DataContextChanged;
            // The dictionary given as the default in the property metadata is one object shared by
            // every instance. Setting a new dictionary per control keeps the in-place edits of
            // EvaluateShadeGuideList from reaching other controls.
            SetCurrentValue(ShadeGuideListProperty, new Dictionary<int, string>());
        }
        
        /// <summary>
        /// Clears every command binding that Loaded added, so the next Loaded can add them again
        /// without duplicates. It also stops any sound still playing through the shared
        /// SiCSoundController, so playback does not outlive the tile.
        /// </summary>
        private void SiCTilePresenterDeviceDetailControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Clear();
            SiCSoundController.Instance.Stop();

            CommandBindings.Remove(new CommandBinding(OpenFileDialogCommand, DoOpenFileDialogCommand, CanDoOpenFileDialogCommand));
        }

        /// <summary>
        /// Binds Play, Stop and the file dialog command to this control, so command sources inside
        /// it reach these handlers. Stop has no CanExecute handler of its own.
        /// </summary>
        private void SiCTilePresenterDeviceDetailControl_Loaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Add(new CommandBinding(MediaCommands.Play, Play_Executed, Play_CanExecute));
            CommandBindings.Add(new CommandBinding(MediaCommands.Stop, Stop_Executed));
            CommandBindings.Add(new CommandBinding(OpenFileDialogCommand, DoOpenFileDialogCommand, CanDoOpenFileDialogCommand));
        }

        /// <summary>
        /// Play_CanExecute lets this run only with an int parameter, so the conversion is a plain
        /// unboxing of the sound key. For example, a parameter of 3 sends a CCT or QCC message with
        /// m_iPlaySoundId set to 3.
        /// </summary>
        private void Play_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            SendMessage(Convert.ToInt32(args.Parameter));
        }

        /// <summary>
        /// Calls SendMessage with its default play id of -1, so m_iPlaySoundId keeps whatever value
        /// PrepareMessage put there. The message still carries the current selection and the custom
        /// sound data.
        /// </summary>
        private void Stop_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            SendMessage();
        }

        /// <summary>
        /// CanExecute starts false and is set true only for a boxed int. A string such as "3" or a
        /// null parameter therefore leaves Play disabled, rather than failing later in
        /// Convert.ToInt32.
        /// </summary>
        private void Play_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            if (args.Parameter is int)
            {
                args.CanExecute = true;
            }
        }

        /// <summary>
        /// Derives DeviceType from the wrapped info type of a model-based view model. A DataContext
        /// of another kind, or a wrapped type not listed below, leaves DeviceType at its previous
        /// value.
        /// </summary>
        private void SiCTilePresenterDeviceDetailControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = DataContext as SiIModelBasedViewModel;

            if (viewModel == null)
            {
                return;
            }

            // The comparisons test for exact type equality, so a type derived from one of these
            // info types matches no branch.
            if (viewModel.WrappedItemInfoType == typeof(SiSConfigBlueCamInfo))
            {
                SetCurrentValue(DeviceTypeProperty, SiEDeviceType.BlueCam);
            }
            else if (viewModel.WrappedItemInfoType == typeof(SiSConfigCCTCamInfo))
            {
                SetCurrentValue(DeviceTypeProperty, SiEDeviceType.CCTCam);
            }
            else if (viewModel.WrappedItemInfoType == typeof(SiSConfigQCCCamInfo))
            {
                SetCurrentValue(DeviceTypeProperty, SiEDeviceType.QCCCam);
            }
            else if (viewModel.WrappedItemInfoType == typeof(SiSConfigInEosBlueInfo))
            {
                SetCurrentValue(DeviceTypeProperty, SiEDeviceType.InEosBlue);
            }
            else if (viewModel.WrappedItemInfoType == typeof(SiSConfigInEos2Info))
            {
                SetCurrentValue(DeviceTypeProperty, SiEDeviceType.InEos2);
            }
            else if (viewModel.WrappedItemInfoType == typeof(SiSConfigInEos2MInfo))
            {
                SetCurrentValue(DeviceTypeProperty, SiEDeviceType.InEos2M);
            }
        }

        #endregion Constructors

        #region public Properties

        #region Description

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="Description"/>.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(string.Empty, DescriptionPropertyChanged));

        /// <summary>
        /// See <see cref="DescriptionProperty"/>.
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
        /// Sends the new description for BlueCam, InEosBlue, CCT and QCC view models; other
        /// DataContexts send nothing. No comparison with DataDescription is made here. Any change
        /// that reaches Description, including one copied in by DataDescriptionPropertyChanged,
        /// therefore produces a message.
        /// </summary>
        private static void DescriptionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            // Leaves early if the sender is not this control or the new text is null, so no
            // message is built for a cleared description.
            if (targetFrame == null || args.NewValue == null) return;

            var newValue = (string)args.NewValue;
            
            // Despite its name, this variable holds the BlueCam view model; the branches below
            // test the casts in the order they are written.
            var cctViewModel = targetFrame.DataContext as SiCConfigBlueCamInfoViewModel;
            
            var inEosBlueCamViewModel = targetFrame.DataContext as SiCConfigInEosBlueInfoViewModel;

            var cctCameraViewModel = targetFrame.DataContext as SiCConfigCCTCamInfoViewModel;

            var qccCameraViewModel = targetFrame.DataContext as SiCConfigQCCCamInfoViewModel;

            if (cctViewModel != null)
            {
                // PrepareMessage returns null when no response builder exists for the item or the
                // builder fails. In that case the description is not sent at all.
                var messageData = targetFrame.PrepareMessage(cctViewModel, SiESelectionClickType.Response);
                if (messageData != null)
                {
                    messageData.m_ConfigBlueCamInfo.m_sDescription = newValue;
                    SiCSelectionListManager.Instance.Send(messageData);
                }
            }
            else if (inEosBlueCamViewModel != null)
            {
                var messageData = targetFrame.PrepareMessage(inEosBlueCamViewModel, SiESelectionClickType.Response);
                if (messageData != null)
                {
                    messageData.m_ConfigInEosBlueInfo.m_sDescription = newValue;
                    SiCSelectionListManager.Instance.Send(messageData);
                }
            }
            else if (cctCameraViewModel != null)
            {
                var messageData = targetFrame.PrepareMessage(cctCameraViewModel, SiESelectionClickType.Response);
                if (messageData != null)
                {
                    messageData.m_ConfigCCTCamInfo.m_sDescription = newValue;
                    SiCSelectionListManager.Instance.Send(messageData);
                }
            }
            else if (qccCameraViewModel != null)
            {
                var messageData = targetFrame.PrepareMessage(qccCameraViewModel, SiESelectionClickType.Response);
                if (messageData != null)
                {
                    messageData.m_ConfigQCCCamInfo.m_sDescription = newValue;
                    SiCSelectionListManager.Instance.Send(messageData);
                }
            }
        }
        #endregion

        #region SoundKeyList, PlaySoundId, SelectedSoundID

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="SoundKeyList"/>
        /// </summary>
        public static readonly DependencyProperty SoundKeyListProperty = DependencyProperty.Register("SoundKeyList", typeof(List<SiSKeyValuePair>), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(SoundKeyListPropertyChanged));

        /// <summary>
        /// Key Value Pair Liste zur verfügung stehender Sounds
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Key Value Pair Liste zur verfügung stehender Sounds")]
        public List<SiSKeyValuePair> SoundKeyList
        {
            // Raw key/value list of sounds as delivered from data. Setting it rebuilds SoundList
            // and reapplies SelectedSoundID through SoundKeyListPropertyChanged.
            get { return (List<SiSKeyValuePair>)GetValue(SoundKeyListProperty); }
            set { SetValue(SoundKeyListProperty, value); }
        }

        /// <summary>
        /// Rebuilds SoundList from the new key list and then matches SelectedSoundID against it
        /// again. The order matters: EvaluateSelectedSoundId searches SoundList, so running it
        /// first would select a tuple from the old list.
        /// </summary>
        private static void SoundKeyListPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;
            var list = (List<SiSKeyValuePair>)args.NewValue;

            // PlaySoundId is read at this point to flag the matching tuple. A later change of
            // PlaySoundId alone does not rebuild the list.
            targetFrame.EvaluateSounds(list, targetFrame.PlaySoundId);
            targetFrame.EvaluateSelectedSoundId(targetFrame.SelectedSoundID);
        }

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="PlaySoundId"/>
        /// </summary>
        public static readonly DependencyProperty PlaySoundIdProperty = DependencyProperty.Register("PlaySoundId", typeof(int), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(-1, PlaySoundIdPropertyChanged));

        /// <summary>
        /// Play Id
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Play Id")]
        public int PlaySoundId
        {
            get { return (int)GetValue(PlaySoundIdProperty); }
            set { SetValue(PlaySoundIdProperty, value); }
        }

        private static void PlaySoundIdPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;
            var newValue = (int)args.NewValue;
        }

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="SelectedSoundID"/>
        /// </summary>
        public static readonly DependencyProperty SelectedSoundIDProperty = DependencyProperty.Register("SelectedSoundID", typeof(int), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(-1, SelectedSoundIDPropertyChanged));

        /// <summary>
        /// Die ID des selektierten Sounds
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Die ID des selektierten Sounds")]
        public int SelectedSoundID
        {
            // Sound key selected by the data side; -1, the default, means no selection. Each
            // change is matched against SoundList by SelectedSoundIDPropertyChanged.
            get { return (int)GetValue(SelectedSoundIDProperty); }
            set { SetValue(SelectedSoundIDProperty, value); }
        }

        private static void SelectedSoundIDPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;
            var newValue = (int)args.NewValue;

            targetFrame.EvaluateSelectedSoundId(newValue);
        }
        #endregion

        #region SoundList, SelectedSound

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="SoundList"/>
        /// </summary>
        public static readonly DependencyProperty SoundListProperty = DependencyProperty.Register("SoundList", typeof(IEnumerable), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gibt zurück oder setzt eine Liste mit ungültigen Sounds.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt eine Liste mit ungültigen Sounds.")]
        public IEnumerable SoundList
        {
            // Holds Tuple<int, string, bool> items built by EvaluateSounds: the sound key, its
            // text, and whether the key equals PlaySoundId. EvaluateSounds,
            // EvaluateSelectedSoundId and OnPropertyChanged cast every element to that tuple type.
            // A list with other element types assigned from outside would make those casts throw.
            get { return (IEnumerable)GetValue(SoundListProperty); }
            set { SetValue(SoundListProperty, value); }
        }
        
        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="SelectedSound"/>.
        /// </summary>
        public static readonly DependencyProperty SelectedSoundProperty = DependencyProperty.Register("SelectedSound", typeof(object), typeof(SiCTilePresenterDeviceDetailControl));

        /// <summary>
        /// Gibt zurück oder setzt den aktuell ausgewählten Gültigen Sound.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den aktuell ausgewählten Gültigen Sound.")]
        public object SelectedSound
        {
            // Tuple selected in the view. When the user changes it, OnPropertyChanged sends the
            // selection with SendMessage. When EvaluateSelectedSoundId changes it from data, the
            // lock flag suppresses that message.
            get { return GetValue(SelectedSoundProperty); }
            set { SetValue(SelectedSoundProperty, value); }
        }
        #endregion

        #region AreSoundsAvailable

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="AreSoundsAvailable"/> property.
        /// </summary>
        public static readonly DependencyProperty AreSoundsAvailableProperty = DependencyProperty.Register("AreSoundsAvailable", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// See <see cref="AreSoundsAvailableProperty"/>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public bool AreSoundsAvailable
        {
            // Maintained by OnPropertyChanged whenever SoundList changes: true when the list holds
            // at least one entry, false when it is null or empty.
            get { return (bool)GetValue(AreSoundsAvailableProperty); }
            set { SetValue(AreSoundsAvailableProperty, value); }
        }
        #endregion

        #region IsCustomSoundSelected

        private static readonly DependencyPropertyKey IsCustomSoundSelectedPropertyKey = DependencyProperty.RegisterReadOnly("IsCustomSoundSelected", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(IsCustomSoundSelectedPropertyChanged));

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsCustomSoundSelected"/> property.
        /// </summary>
        public static readonly DependencyProperty IsCustomSoundSelectedProperty = IsCustomSoundSelectedPropertyKey.DependencyProperty;

        /// <summary>
        /// See <see cref="IsCustomSoundSelectedProperty"/>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob es sich bei dem aktuell ausgewählten Sound um den benutzerdefinierten handelt.")]
        public bool IsCustomSoundSelected
        {
            // True when the id last passed to EvaluateSelectedSoundId equals CustomSoundId. It is
            // read-only from outside because only that method sets it.
            get => (bool)GetValue(IsCustomSoundSelectedProperty);
            private set => SetValue(IsCustomSoundSelectedPropertyKey, value);
        }

        /// <summary>
        /// Recomputes IsCustomSoundEnabled, which depends on this flag and on IsCheckbox1Checked.
        /// The callback runs only when the flag actually changes value.
        /// </summary>
        private static void IsCustomSoundSelectedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            targetFrame?.UpdateIsCustomSoundEnabled();
        }
        #endregion

        #region IsCustomSoundEnabled

        private static readonly DependencyPropertyKey IsCustomSoundEnabledPropertyKey = DependencyProperty.RegisterReadOnly("IsCustomSoundEnabled", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsCustomSoundEnabled"/> property.
        /// </summary>
        public static readonly DependencyProperty IsCustomSoundEnabledProperty = IsCustomSoundEnabledPropertyKey.DependencyProperty;

        /// <summary>
        /// See <see cref="IsCustomSoundEnabledProperty"/>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob die Steuerelemente zur Auswahl des benutzerdefinierten Sounds aktiv sind.")]
        public bool IsCustomSoundEnabled
        {
            get => (bool)GetValue(IsCustomSoundEnabledProperty);
            private set => SetValue(IsCustomSoundEnabledPropertyKey, value);
        }

        /// <summary>
        /// Both conditions must hold. For example, with the custom sound selected and
        /// IsCheckbox1Checked true the controls are enabled; unchecking the box disables them even
        /// though the selection stays on the custom sound. IsCheckbox1CheckedPropertyChanged also
        /// calls this so the result follows the checkbox.
        /// </summary>
        private void UpdateIsCustomSoundEnabled()
        {
            IsCustomSoundEnabled = IsCustomSoundSelected && IsCheckbox1Checked;
        }
        #endregion

        #region IsCustomSoundAvailable

        private static readonly DependencyPropertyKey IsCustomSoundAvailablePropertyKey = DependencyProperty.RegisterReadOnly("IsCustomSoundAvailable", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsCustomSoundAvailable"/> property.
        /// </summary>
        public static readonly DependencyProperty IsCustomSoundAvailableProperty = IsCustomSoundAvailablePropertyKey.DependencyProperty;

        /// <summary>
        /// See <see cref="IsCustomSoundAvailableProperty"/>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob die Auswahlliste einen Eintrag für den benutzerdefinierten Sound hat.")]
        public bool IsCustomSoundAvailable
        {
            // Set by OnPropertyChanged to whether any SoundList entry has CustomSoundId as its
            // key; false when the list is null or empty.
            get => (bool)GetValue(IsCustomSoundAvailableProperty);
            private set => SetValue(IsCustomSoundAvailablePropertyKey, value);
        }
        #endregion


        #region CustomSoundPath

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="CustomSoundPath"/> property.
        /// </summary>
        public static readonly DependencyProperty CustomSoundPathProperty = DependencyProperty.Register("CustomSoundPath", typeof(string), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(string.Empty, CustomSoundPathChanged));

        /// <summary>
        /// See <see cref="CustomSoundPathProperty"/>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Der Pfad der ausgewählten benutzerdefinierten Sound-Datei.")]
        public string CustomSoundPath
        {
            get => (string)GetValue(CustomSoundPathProperty);
            set => SetValue(CustomSoundPathProperty, value);
        }

        /// <summary>
        /// For a non-empty path, shows only the file name and loads the file through the sound
        /// controller. For example, a path ending in \sounds\beep.wav shows "beep.wav". An empty
        /// path leaves CustomSoundFilenameText unchanged and loads nothing.
        /// </summary>
        private static void CustomSoundPathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;

            if (targetFrame != null && !string.IsNullOrEmpty(targetFrame.CustomSoundPath))
            {
                // The handler reads the property again instead of args.NewValue; inside the
                // changed callback both give the new path.
                targetFrame.SetCurrentValue(CustomSoundFilenameTextProperty, Path.GetFileName(targetFrame.CustomSoundPath));

                SiCSoundController.Instance.LoadCameraVolumeLevelCCTCustomSound(targetFrame.CustomSoundPath);
            }
        }
        #endregion

        #region CustomSoundFilenameText

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="CustomSoundFilenameText"/> property.
        /// </summary>
        public static readonly DependencyProperty CustomSoundFilenameTextProperty = DependencyProperty.Register("CustomSoundFilenameText", typeof(string), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// See <see cref="CustomSoundFilenameTextProperty"/>.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Der angezeigte Dateiname der ausgewählten benutzerdefinierten Sound-Datei.")]
        public string CustomSoundFilenameText
        {
            // Display text for the custom sound. CustomSoundPathChanged writes it, and SendMessage
            // and the CCT and QCC helpers send it as m_sCustomSoundText.
            get => (string)GetValue(CustomSoundFilenameTextProperty);
            set => SetValue(CustomSoundFilenameTextProperty, value);
        }
        #endregion

        /// <summary>
        /// Builds tuples from the sound pairs, skipping entries whose text
        /// SiSStringTemplates.IsIgnore accepts. It replaces SoundList only when the key set differs
        /// from the current one. Example: current keys {1,2,5} and new {1,2,5} keep the old list.
        /// New {1,2} differs in count and replaces it. New {1,2,7} lacks key 5 and replaces it too.
        /// Because matching uses keys only, a changed text or play flag under the same keys leaves
        /// the old tuples in place.
        /// </summary>
        private void EvaluateSounds(List<SiSKeyValuePair> sounds, int playSoundId)
        {
            var resultList = new List<Tuple<int, string, bool>>();

            // A null sound list yields an empty result. That differs from an existing non-empty
            // SoundList, so SoundList becomes empty and AreSoundsAvailable turns false.
            if (sounds != null)
            {
                foreach (var entry in sounds)
                {
                    if (SiSStringTemplates.IsIgnore(entry.m_sValue))
                    {
                        continue;
                    }
                    var boolResult = false;
                    if (playSoundId == entry.m_iKey)
                    {
                        boolResult = true;
                    }
                    resultList.Add(new Tuple<int, string, bool>(entry.m_iKey, entry.m_sValue, boolResult));
                }
            }
            // The flag starts true and is cleared when the lists differ; SoundList is assigned
            // only when it ends false.
            bool hasChanged = true;
            Tuple<int, string, bool> currentTupleItem = null;

            // The predicate reads currentTupleItem, which the loop below updates before each Find.
            // Each search therefore looks for the key of the old tuple being checked.
            Predicate<Tuple<int, string, bool>> finder = (Tuple<int, string, bool> tupleItem) =>
            {
                bool result = false;
                if (currentTupleItem != null && currentTupleItem.Item1 == tupleItem.Item1)
                {
                    result = true;
                }
                return result;
            };

            // Equal counts are required before the key-by-key check. A null SoundList always leads
            // to assignment of the new list.
            if (SoundList != null && resultList.Count == SoundList.Cast<Tuple<int, string, bool>>().Count())
            {
                foreach (Tuple<int, string, bool> tupleItem in SoundList)
                {
                    currentTupleItem = tupleItem;
                    var searchedItem = resultList.Find(finder);
                    if (searchedItem == null)
                    {
                        hasChanged = false;
                    }
                }
            }
            else
            {
                hasChanged = false;
            }
            if (!hasChanged)
            {
                // Assigning SoundList raises OnPropertyChanged for it, which recomputes
                // AreSoundsAvailable and IsCustomSoundAvailable from the new list.
                SoundList = resultList;
            }
        }

        /// <summary>
        /// Selects the SoundList tuple whose key equals the id. The loop does not stop at the first
        /// match, so with duplicate keys the last one wins. A negative id, a null list or an
        /// unknown id leaves SelectedSound as it was. IsCustomSoundSelected is updated in every
        /// case; for example, an id equal to CustomSoundId sets it true even if the list has no
        /// such entry.
        /// </summary>
        private void EvaluateSelectedSoundId(int selectedSoundId)
        {
            if (selectedSoundId >= 0 && SoundList != null)
            {
                foreach (Tuple<int, string, bool> index in SoundList)
                {
                    if (index.Item1 == selectedSoundId)
                    {
                        // Raising the lock around the assignment makes OnPropertyChanged skip
                        // SendMessage, so a selection that came from data is not sent back.
                        _lockSelectedSoundChanged = true;
                        SelectedSound = index;
                        _lockSelectedSoundChanged = false;
                    }
                }
            }

            IsCustomSoundSelected = selectedSoundId == CustomSoundId;
        }

        /// <summary>
        /// The base call runs first so base class handling sees the change before this control
        /// reacts to it.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == SoundListProperty)
            {
                // The list is enumerated twice here, once to count and once to find the custom
                // entry; any element that is not the expected tuple makes the cast throw.
                if (SoundList != null && SoundList.Cast<Tuple<int, string, bool>>().Count() > 0)
                {
                    AreSoundsAvailable = true;
                    IsCustomSoundAvailable = SoundList.Cast<Tuple<int, string, bool>>().Any(entry => entry.Item1 == CustomSoundId);
                }
                else
                {
                    AreSoundsAvailable = false;
                    IsCustomSoundAvailable = false;
                }
            }
            else if (e.Property == SelectedSoundProperty && !_lockSelectedSoundChanged)
            {
                SendMessage();
            }

        }

        /// <summary>
        /// Builds and sends a sound-related message for CCT or QCC view models only; any other
        /// DataContext sends nothing. A play id of 0 or more is written as m_iPlaySoundId, while -1
        /// leaves the field as PrepareMessage returned it. The selected id is taken from the tuple,
        /// or -1 when nothing is selected. The custom sound flag, path and display text are copied
        /// each time.
        /// </summary>
        private void SendMessage(int playSoundId = -1, bool newCustomSoundSpecified = false)
        {
            var viewModelCCT = DataContext as SiCConfigCCTCamInfoViewModel;
            var viewModelQCC = DataContext as SiCConfigQCCCamInfoViewModel;

            SiSMessageWFASelectionListData messageData = null;

            if (viewModelCCT != null)
            {
                messageData = PrepareMessage(viewModelCCT, SiESelectionClickType.Response);
                if (messageData != null)
                {
                    if (playSoundId >= 0)
                    {
                        messageData.m_ConfigCCTCamInfo.m_iPlaySoundId = playSoundId;
                    }

                    if (SelectedSound is Tuple<int, string, bool>)
                    {
                        messageData.m_ConfigCCTCamInfo.m_iSelectedSoundId = (SelectedSound as Tuple<int, string, bool>).Item1;
                    }
                    else
                    {
                        messageData.m_ConfigCCTCamInfo.m_iSelectedSoundId = -1;
                    }

                    // The view model's own sound list is sent back unchanged. When it is null, the
                    // field keeps the builder's value.
                    var soundList = viewModelCCT.SoundList;
                    if (soundList != null)
                    {
                        messageData.m_ConfigCCTCamInfo.m_SoundList = soundList;
                    }

                    // True only when DoOpenFileDialogCommand has just taken a new file. Play, Stop
                    // and selection changes send false with the current path.
                    messageData.m_ConfigCCTCamInfo.m_tsNewCustomSoundSpecified = newCustomSoundSpecified;
                    messageData.m_ConfigCCTCamInfo.m_sNewCustomSoundPath = CustomSoundPath;
                    messageData.m_ConfigCCTCamInfo.m_sCustomSoundText = CustomSoundFilenameText;
                }
            }
            else if (viewModelQCC != null)
            {
                messageData = PrepareMessage(viewModelQCC, SiESelectionClickType.Response);
                if (messageData != null)
                {
                    if (playSoundId >= 0)
                    {
                        messageData.m_ConfigQCCCamInfo.m_iPlaySoundId = playSoundId;
                    }

                    if (SelectedSound is Tuple<int, string, bool>)
                    {
                        messageData.m_ConfigQCCCamInfo.m_iSelectedSoundId = (SelectedSound as Tuple<int, string, bool>).Item1;
                    }
                    else
                    {
                        messageData.m_ConfigQCCCamInfo.m_iSelectedSoundId = -1;
                    }

                    var soundList = viewModelQCC.SoundList;
                    if (soundList != null)
                    {
                        messageData.m_ConfigQCCCamInfo.m_SoundList = soundList;
                    }

                    messageData.m_ConfigQCCCamInfo.m_tsNewCustomSoundSpecified = newCustomSoundSpecified;
                    messageData.m_ConfigQCCCamInfo.m_sNewCustomSoundPath = CustomSoundPath;
                    messageData.m_ConfigQCCCamInfo.m_sCustomSoundText = CustomSoundFilenameText;
                }
            }

            if (messageData != null)
            {
                SiCSelectionListManager.Instance.Send(messageData);
            }
        }

        #region IsShadeDetectionAvailable

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsShadeDetectionAvailable"/>.
        /// </summary>
        public static readonly DependencyProperty IsShadeDetectionAvailableProperty = DependencyProperty.Register("IsShadeDetectionAvailable", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Stellt die ShadeDetection Funktion zur Verfügung
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Stellt die ShadeDetection Funktion zur Verfügung")]
        public bool IsShadeDetectionAvailable
        {
            // Defaults to true. The CCT and QCC helpers copy it into m_tsShadeDetectionAvailable.
            get { return (bool)GetValue(IsShadeDetectionAvailableProperty); }
            set { SetValue(IsShadeDetectionAvailableProperty, value); }
        }
        #endregion

        #region IsShadeDetectionCheckBoxChecked

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsShadeDetectionCheckBoxChecked"/>.
        /// </summary>
        public static readonly DependencyProperty IsShadeDetectionCheckBoxCheckedProperty = DependencyProperty.Register("IsShadeDetectionCheckBoxChecked", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(IsShadeDetectionCheckBoxCheckedPropertyChanged));

        /// <summary>
        /// Gibt an, ob die CheckBox für die Shade Detection checked ist oder nicht.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob die CheckBox für die Shade Detection checked ist oder nicht.")]
        public bool IsShadeDetectionCheckBoxChecked
        {
            get { return (bool)GetValue(IsShadeDetectionCheckBoxCheckedProperty); }
            set { SetValue(IsShadeDetectionCheckBoxCheckedProperty, value); }
        }

        /// <summary>
        /// Sends the full CCT or QCC state when the checkbox value differs from
        /// IsDataShadeDetectionCheckBoxChecked. When the data side pushes a value, its handler
        /// copies it here and the two are equal, so nothing is sent. When the user toggles the box,
        /// they differ and the new state is sent.
        /// </summary>
        private static void IsShadeDetectionCheckBoxCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null)
            {
                return;
            }

            var newValue = (bool) args.NewValue;

            var cctCameraViewModel = targetFrame.DataContext as SiCConfigCCTCamInfoViewModel;

            var qccCameraViewModel = targetFrame.DataContext as SiCConfigQCCCamInfoViewModel;

            // The message helpers read IsShadeDetectionCheckBoxChecked itself, which already holds
            // the new value when this callback runs.
            if (targetFrame.IsDataShadeDetectionCheckBoxChecked != newValue)
            {
                if (cctCameraViewModel != null)
                {
                    SiCSelectionListManager.Instance.Send(targetFrame.PrepareConfigCCTCamResponseMessageData());
                }
                else if (qccCameraViewModel != null)
                {
                    SiCSelectionListManager.Instance.Send(targetFrame.PrepareConfigQCCCamResponseMessageData());
                }
            }
        }
        #endregion

        #region IsDataShadeDetectionCheckBoxChecked

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsDataShadeDetectionCheckBoxChecked"/>.
        /// </summary>
        public static readonly DependencyProperty IsDataShadeDetectionCheckBoxCheckedProperty = DependencyProperty.Register("IsDataShadeDetectionCheckBoxChecked", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(IsDataShadeDetectionCheckBoxCheckedPropertyChanged));

        /// <summary>
        /// Gibt an, ob die ShadeDetectionCheckBox gewählt sein soll oder nicht. Wird vom Kern beschrieben.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob die ShadeDetectionCheckBox gewählt sein soll oder nicht. Wird vom Kern beschrieben.")]
        public bool IsDataShadeDetectionCheckBoxChecked
        {
            get { return (bool)GetValue(IsDataShadeDetectionCheckBoxCheckedProperty); }
            set { SetValue(IsDataShadeDetectionCheckBoxCheckedProperty, value); }
        }

        /// <summary>
        /// Copies the data-side value into the user-facing checkbox with SetCurrentValue, which
        /// keeps any binding on that property in place. Because both properties then hold the same
        /// value, the checkbox handler does not send.
        /// </summary>
        private static void IsDataShadeDetectionCheckBoxCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;

            var newValue = (bool)args.NewValue;
            targetFrame.SetCurrentValue(IsShadeDetectionCheckBoxCheckedProperty, newValue);
        }
        #endregion
        
        #region IsColorCalibrationNotificationCheckBoxChecked

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsColorCalibrationNotificationCheckBoxChecked"/>.
        /// </summary>
        public static readonly DependencyProperty IsColorCalibrationNotificationCheckBoxCheckedProperty = DependencyProperty.Register("IsColorCalibrationNotificationCheckBoxChecked", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(IsColorCalibrationNotificationCheckBoxCheckedPropertyChanged));

        /// <summary>
        /// Gibt an, ob die CheckBox für die Information zur nächsten Farbkalibrierung gesetzt ist oder nicht.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob die CheckBox für die Information zur nächsten Farbkalibrierung gesetzt ist oder nicht.")]
        public bool IsColorCalibrationNotificationCheckBoxChecked
        {
            get { return (bool)GetValue(IsColorCalibrationNotificationCheckBoxCheckedProperty); }
            set { SetValue(IsColorCalibrationNotificationCheckBoxCheckedProperty, value); }
        }

        /// <summary>
        /// Same pattern as shade detection: a user toggle that differs from
        /// IsDataColorCalibrationNotificationCheckBoxChecked sends the full CCT or QCC state. The
        /// value ends up in m_bCalibrationNotificationEnabled.
        /// </summary>
        private static void IsColorCalibrationNotificationCheckBoxCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null)
            {
                return;
            }

            var cctCameraViewModel = targetFrame.DataContext as SiCConfigCCTCamInfoViewModel;

            var qccCameraViewModel = targetFrame.DataContext as SiCConfigQCCCamInfoViewModel;

            var newValue = (bool)args.NewValue;

            if (targetFrame.IsDataColorCalibrationNotificationCheckBoxChecked != newValue)
            {
                if (cctCameraViewModel != null)
                {
                    SiCSelectionListManager.Instance.Send(targetFrame.PrepareConfigCCTCamResponseMessageData());
                }
                else if (qccCameraViewModel != null)
                {
                    SiCSelectionListManager.Instance.Send(targetFrame.PrepareConfigQCCCamResponseMessageData());
                }
            }
        }
        #endregion

        #region IsDataColorCalibrationNotificationCheckBoxChecked

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsDataColorCalibrationNotificationCheckBoxChecked"/>.
        /// </summary>
        public static readonly DependencyProperty IsDataColorCalibrationNotificationCheckBoxCheckedProperty = DependencyProperty.Register("IsDataColorCalibrationNotificationCheckBoxChecked", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(IsDataColorCalibrationNotificationCheckBoxCheckedPropertyChanged));

        /// <summary>
        /// Gibt an, ob die Notification-CheckBox gewählt sein soll oder nicht. Wird vom Kern beschrieben.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob die Notification-CheckBox gewählt sein soll oder nicht. Wird vom Kern beschrieben.")]
        public bool IsDataColorCalibrationNotificationCheckBoxChecked
        {
            get { return (bool)GetValue(IsDataColorCalibrationNotificationCheckBoxCheckedProperty); }
            set { SetValue(IsDataColorCalibrationNotificationCheckBoxCheckedProperty, value); }
        }

        /// <summary>
        /// Data-side value for the calibration notification checkbox; copying it with
        /// SetCurrentValue leaves the user-facing property equal to it, so no message follows.
        /// </summary>
        private static void IsDataColorCalibrationNotificationCheckBoxCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;

            var newValue = (bool)args.NewValue;
            targetFrame.SetCurrentValue(IsColorCalibrationNotificationCheckBoxCheckedProperty, newValue);
        }
        #endregion

        #region ShadeGuideList
        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="ShadeGuideList"/>.
        /// </summary>
        public static readonly DependencyProperty ShadeGuideListProperty = DependencyProperty.Register("ShadeGuideList", typeof(Dictionary<int, string>), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(new Dictionary<int, string>()));

        /// <summary>
        /// Liste der verfügbaren Shade Guides zum Befüllen der ComboBox
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Liste der verfügbaren Shade Guides zum Befüllen der ComboBox")]
        public Dictionary<int, string> ShadeGuideList
        {
            // Key-to-text dictionary that feeds the shade guide selection. EvaluateShadeGuideList
            // edits it in place and DataSelectedShadeGuidePropertyChanged looks keys up in it.
            get { return (Dictionary<int, string>)GetValue(ShadeGuideListProperty); }
            set { SetValue(ShadeGuideListProperty, value); }
        }
        #endregion

        #region DataShadeGuideList

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="DataShadeGuideList"/>.
        /// </summary>
        public static readonly DependencyProperty DataShadeGuideListProperty = DependencyProperty.Register("DataShadeGuideList", typeof(IEnumerable), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(null, DataShadeGuideListPropertyChanged));

        /// <summary>
        /// Liste von SiSKeyValuePairs, die an die Werte der Nachricht gebunden wird.
        /// </summary>
        [Browsable(false)]
        [Category("Evvovik")]
        [Description("Liste von SiSKeyValuePairs, die an die Werte der Nachricht gebunden wird.")]
        public IEnumerable DataShadeGuideList
        {
            get { return (IEnumerable)GetValue(DataShadeGuideListProperty); }
            set { SetValue(DataShadeGuideListProperty, value); }
        }

        /// <summary>
        /// Each new DataShadeGuideList is applied to the existing dictionary as a set of Add, Set
        /// and Remove actions, not as a replacement. A null list is ignored.
        /// </summary>
        private static void DataShadeGuideListPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;

            var items = (IEnumerable) args.NewValue;
            targetFrame.EvaluateShadeGuideList(items);
        }

        #endregion

        #region DataSelectedShadeGuide
        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="DataSelectedShadeGuide"/>.
        /// </summary>
        public static readonly DependencyProperty DataSelectedShadeGuideProperty = DependencyProperty.Register("DataSelectedShadeGuide", typeof(int), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(0, DataSelectedShadeGuidePropertyChanged));

        /// <summary>
        /// Der Key des ausgewählten Shade Guide aus der Nachricht
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Der Key des ausgewählten Shade Guide aus der Nachricht")]
        public int DataSelectedShadeGuide
        {
            get { return (int)GetValue(DataSelectedShadeGuideProperty); }
            set { SetValue(DataSelectedShadeGuideProperty, value); }
        }

        /// <summary>
        /// Selects the shade guide with this key only if the dictionary already holds it. For
        /// example, key 2 with entries {1:"A", 2:"B"} selects (2,"B"), while an unknown key leaves
        /// the selection unchanged. The default key is 0, so a first value of 0 raises no callback.
        /// </summary>
        private static void DataSelectedShadeGuidePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;

            var key = (int)args.NewValue;

            if (targetFrame.ShadeGuideList.ContainsKey(key))
            {
                targetFrame.SetCurrentValue(SelectedShadeGuideProperty, new KeyValuePair<int, string>(key, targetFrame.ShadeGuideList[key]));
            }
        }

        #endregion

        #region SelectedShadeGuide
        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="SelectedShadeGuide"/>.
        /// </summary>
        public static readonly DependencyProperty SelectedShadeGuideProperty = DependencyProperty.Register("SelectedShadeGuide", typeof(KeyValuePair<int, string>), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(SelectedShadeGuidePropertyChanged));

        /// <summary>
        /// Das in der ComboBox ausgewählte Shade Guide
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Das in der ComboBox ausgewählte Shade Guide")]
        public KeyValuePair<int, string> SelectedShadeGuide
        {
            get { return (KeyValuePair<int, string>)GetValue(SelectedShadeGuideProperty); }
            set { SetValue(SelectedShadeGuideProperty, value); }
        }

        /// <summary>
        /// KeyValuePair is a value type, so NewValue is never null here. A message is sent only
        /// when the new key differs from DataSelectedShadeGuide. A selection made by
        /// DataSelectedShadeGuidePropertyChanged carries that same key and is not sent back.
        /// </summary>
        private static void SelectedShadeGuidePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null)
            {
                return;
            }
            var cctCameraViewModel = targetFrame.DataContext as SiCConfigCCTCamInfoViewModel;

            var qccCameraViewModel = targetFrame.DataContext as SiCConfigQCCCamInfoViewModel;

            var value = (KeyValuePair<int, string>) args.NewValue;

            if (targetFrame.DataSelectedShadeGuide != value.Key)
            {
                if (cctCameraViewModel != null)
                {
                    SiCSelectionListManager.Instance.Send(targetFrame.PrepareConfigCCTCamResponseMessageData());
                }
                else if (qccCameraViewModel != null)
                {
                    SiCSelectionListManager.Instance.Send(targetFrame.PrepareConfigQCCCamResponseMessageData());
                }
            }
        }
        #endregion

        #region NextCalibrationDate
        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="NextCalibrationDate"/>.
        /// </summary>
        public static readonly DependencyProperty NextCalibrationDateProperty = DependencyProperty.Register("NextCalibrationDate", typeof(string), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Ein strin mit dem Datum, an dem die nächste Farbkalibrierung fällig ist.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ein strin mit dem Datum, an dem die nächste Farbkalibrierung fällig ist.")]
        public string NextCalibrationDate
        {
            get { return (string)GetValue(NextCalibrationDateProperty); }
            set { SetValue(NextCalibrationDateProperty, value); }
        }

        /// <summary>
        /// Walks the incoming pairs once. Pairs flagged as selected set SelectedShadeGuide, which
        /// can send a message through its change handler. Add adds only new keys, Set changes only
        /// existing keys, Remove drops only existing keys, and other actions are ignored.
        /// Afterwards a selection no longer found in the dictionary is moved to the first entry.
        /// </summary>
        private void EvaluateShadeGuideList(IEnumerable items)
        {
            foreach (var item in items)
            {
                var keyValuePair = item as SiSKeyValuePair;
                // isSelected is nullable; GetValueOrDefault treats null as false, so only an
                // explicit true selects the pair.
                if (keyValuePair.isSelected.GetValueOrDefault() == true)
                {
                    SelectedShadeGuide = new KeyValuePair<int, string>(keyValuePair.m_iKey, keyValuePair.m_sValue);
                }

                if (keyValuePair != null)
                {
                    switch (keyValuePair.eMsgAction)
                    {
                        case SiEMessageAction.Add:
                        {
                            if (ShadeGuideList.ContainsKey(keyValuePair.m_iKey) == false)
                            {
                                // ShadeGuideList is changed in place and no new dictionary is
                                // assigned, so no property-changed notification fires for the list
                                // itself. Each control starts with its own dictionary from the
                                // constructor, so controls do not share the list.
                                ShadeGuideList.Add(keyValuePair.m_iKey, keyValuePair.m_sValue);
                            }
                            break;
                        }
                        case SiEMessageAction.Set:
                        {
                            if (ShadeGuideList.ContainsKey(keyValuePair.m_iKey))
                            {
                                ShadeGuideList[keyValuePair.m_iKey] = keyValuePair.m_sValue;
                            }
                            break;
                        }
                        case SiEMessageAction.Remove:
                        {
                            if (ShadeGuideList.ContainsKey(keyValuePair.m_iKey))
                            {
                                ShadeGuideList.Remove(keyValuePair.m_iKey);
                            }
                            break;
                        }
                    }
                }
            }

            // Contains compares key and value together, so a selection whose text was changed by a
            // Set action also counts as missing. Example: selected (3,"X") after key 3 is removed,
            // with {1:"A"} left, becomes (1,"A"). A selection with blank text, such as the default
            // pair, is never replaced here.
            if (!string.IsNullOrWhiteSpace(SelectedShadeGuide.Value) && !ShadeGuideList.Contains(SelectedShadeGuide) && ShadeGuideList.Count > 0)
            {
                // The first entry is taken in the dictionary's enumeration order.
                SelectedShadeGuide = ShadeGuideList.ElementAt(0);
            }
        }
        #endregion

        #region IsCameraAutoStartAvailable

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsCameraAutoStartAvailable"/>.
        /// </summary>
        public static readonly DependencyProperty IsCameraAutoStartAvailableProperty = DependencyProperty.Register("IsCameraAutoStartAvailable", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Gibt an, ob die Camera Auto Start Funktion überhaupt einstellbar ist.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob die Camera Auto Start Funktion überhaupt einstellbar ist.")]
        public bool IsCameraAutoStartAvailable
        {
            // Defaults to true. It is sent as m_tsIsCameraAutoStartAvailable in the CCT and QCC
            // messages.
            get { return (bool)GetValue(IsCameraAutoStartAvailableProperty); }
            set { SetValue(IsCameraAutoStartAvailableProperty, value); }
        }
        #endregion

        #region IsCameraAutoStartCheckBoxChecked

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsCameraAutoStartCheckBoxChecked"/>.
        /// </summary>
        public static readonly DependencyProperty IsCameraAutoStartCheckBoxCheckedProperty = DependencyProperty.Register("IsCameraAutoStartCheckBoxChecked", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(false, IsCameraAutoStartCheckBoxCheckedPropertyChanged));

        /// <summary>
        /// Autostart Checkbox
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Autostart Checkbox")]
        public bool IsCameraAutoStartCheckBoxChecked
        {
            get { return (bool)GetValue(IsCameraAutoStartCheckBoxCheckedProperty); }
            set { SetValue(IsCameraAutoStartCheckBoxCheckedProperty, value); }
        }

        /// <summary>
        /// Sends the full CCT or QCC state only when the auto start checkbox differs from
        /// IsDataCameraAutoStartCheckBoxChecked, following the same compare-before-send rule as the
        /// other checkboxes.
        /// </summary>
        private static void IsCameraAutoStartCheckBoxCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null)
            {
                return;
            }

            var newValue = (bool)args.NewValue;

            var cctCameraViewModel = targetFrame.DataContext as SiCConfigCCTCamInfoViewModel;

            var qccCameraViewModel = targetFrame.DataContext as SiCConfigQCCCamInfoViewModel;

            if (targetFrame.IsDataCameraAutoStartCheckBoxChecked != newValue)
            {
                if (cctCameraViewModel != null)
                {
                    SiCSelectionListManager.Instance.Send(targetFrame.PrepareConfigCCTCamResponseMessageData());
                }
                else if (qccCameraViewModel != null)
                {
                    SiCSelectionListManager.Instance.Send(targetFrame.PrepareConfigQCCCamResponseMessageData());
                }
            }
            
        }
        #endregion

        #region IsDataCameraAutoStartCheckBoxChecked

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsDataCameraAutoStartCheckBoxChecked"/>.
        /// </summary>
        public static readonly DependencyProperty IsDataCameraAutoStartCheckBoxCheckedProperty = DependencyProperty.Register("IsDataCameraAutoStartCheckBoxChecked", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(IsDataCameraAutoStartCheckBoxCheckedPropertyChanged));

        /// <summary>
        /// Gibt an, ob die CameraAutoStartCheckBox gewählt sein soll oder nicht. Wird vom Kern beschrieben.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob die CameraAutoStartCheckBox gewählt sein soll oder nicht. Wird vom Kern beschrieben.")]
        public bool IsDataCameraAutoStartCheckBoxChecked
        {
            get { return (bool)GetValue(IsDataCameraAutoStartCheckBoxCheckedProperty); }
            set { SetValue(IsDataCameraAutoStartCheckBoxCheckedProperty, value); }
        }

        /// <summary>
        /// Copies the data-side auto start value into the checkbox property with SetCurrentValue,
        /// so the two match and no message is sent.
        /// </summary>
        private static void IsDataCameraAutoStartCheckBoxCheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;

            var newValue = (bool)args.NewValue;
            targetFrame.SetCurrentValue(IsCameraAutoStartCheckBoxCheckedProperty, newValue);
        }
        #endregion
        #region IsCheckbox1Checked

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsCheckbox1Checked"/>.
        /// </summary>
        public static readonly DependencyProperty IsCheckbox1CheckedProperty = DependencyProperty.Register("IsCheckbox1Checked", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(IsCheckbox1CheckedPropertyChanged));

        /// <summary>
        /// Beschreibung der DependencyProperty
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
        /// The meaning of checkbox 1 depends on the DataContext. BlueCam sends
        /// m_deleteAutomatically, InEos2 sends m_completeReconstruction, and CCT or QCC send the
        /// full state, where it appears as m_bPlaySound. For InEosBlue and InEos2M the handler
        /// returns without sending anything.
        /// </summary>
        private static void IsCheckbox1CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;
            var newValue = (bool)args.NewValue;


            // This variable holds the BlueCam view model even though it is named after CCT.
            var cctViewModel = targetFrame.DataContext as SiCConfigBlueCamInfoViewModel;

            var inEosBlueCamViewModel = targetFrame.DataContext as SiCConfigInEosBlueInfoViewModel;

            var inEos2ViewModel = targetFrame.DataContext as SiCConfigInEos2InfoViewModel;

            var inEos2MViewModel = targetFrame.DataContext as SiCConfigInEos2MInfoViewModel;

            var cctCameraViewModel = targetFrame.DataContext as SiCConfigCCTCamInfoViewModel;

            var qccCameraViewModel = targetFrame.DataContext as SiCConfigQCCCamInfoViewModel;

            // The first guard stops values copied from IsDataCheckbox1Checked. BlueCam and InEos2
            // also compare with the value their view model holds, so a message goes out only when
            // the new state differs from both.
            if (!targetFrame.IsDataCheckbox1Checked.Equals(newValue))
            {
                SiSMessageWFASelectionListData messageData;
                if (cctViewModel != null)
                {
                    messageData = targetFrame.PrepareMessage(cctViewModel, SiESelectionClickType.Response);
                    if (messageData != null)
                    {
                        messageData.m_ConfigBlueCamInfo.m_deleteAutomatically = newValue;
                        if (newValue != cctViewModel.DeleteAutomatically)
                        {
                            SiCSelectionListManager.Instance.Send(messageData);
                        }
                    }
                }
                else if (inEosBlueCamViewModel != null)
                {
                    // This return also skips the UpdateIsCustomSoundEnabled call at the end of the
                    // handler.
                    return;
                }
                else if (inEos2ViewModel != null)
                {
                    messageData = targetFrame.PrepareMessage(inEos2ViewModel, SiESelectionClickType.Response);
                    if (messageData != null)
                    {
                        messageData.m_ConfigInEos2Info.m_completeReconstruction = newValue;
                        if (newValue != inEos2ViewModel.CompleteReconstruction)
                        {
                            SiCSelectionListManager.Instance.Send(messageData);
                        }
                    }
                }
                else if (inEos2MViewModel != null)
                {
                    return;
                }
                else if (cctCameraViewModel != null)
                {
                    SiCSelectionListManager.Instance.Send(targetFrame.PrepareConfigCCTCamResponseMessageData());
                }
                else if (qccCameraViewModel != null)
                {
                    SiCSelectionListManager.Instance.Send(targetFrame.PrepareConfigQCCCamResponseMessageData());
                }
            }
            // For CCT and QCC, checkbox 1 is the play-sound switch, and it gates the custom sound
            // controls together with IsCustomSoundSelected.
            targetFrame.UpdateIsCustomSoundEnabled();
        }
        #endregion

        #region IsCheckbox2Checked

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsCheckbox2Checked"/>.
        /// </summary>
        public static readonly DependencyProperty IsCheckbox2CheckedProperty = DependencyProperty.Register("IsCheckbox2Checked", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(IsCheckbox2CheckedPropertyChanged));

        /// <summary>
        /// Beschreibung der DependencyProperty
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
        /// Checkbox 2 is used only with a BlueCam view model, where it is sent as
        /// m_registerWithAll. The new state is sent when it differs both from
        /// IsDataCheckbox2Checked and from the view model's RegisterWithAll.
        /// </summary>
        private static void IsCheckbox2CheckedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;
            var newValue = (bool)args.NewValue;


            var cctViewModel = targetFrame.DataContext as SiCConfigBlueCamInfoViewModel;

            if (!targetFrame.IsDataCheckbox2Checked.Equals(newValue))
            {
                if (cctViewModel != null)
                {
                    var messageData = targetFrame.PrepareMessage(cctViewModel, SiESelectionClickType.Response);
                    if (messageData != null)
                    {
                        messageData.m_ConfigBlueCamInfo.m_registerWithAll = newValue;
                        if (newValue != cctViewModel.RegisterWithAll)
                        {
                            SiCSelectionListManager.Instance.Send(messageData);
                        }
                    }
                }
            }
        }
        #endregion

        #region IsCheckbox2Visible

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsCheckbox2Visible"/>.
        /// </summary>
        public static readonly DependencyProperty IsCheckbox2VisibleProperty = DependencyProperty.Register("IsCheckbox2Visible", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Steuert die Sichtbarkeit der Checkbox2, Default ist true.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Steuert die Sichtbarkeit der Checkbox2, Default ist true.")]
        public bool IsCheckbox2Visible
        {
            // Defaults to true. Nothing in this class changes it; it is set from outside.
            get { return (bool)GetValue(IsCheckbox2VisibleProperty); }
            set { SetValue(IsCheckbox2VisibleProperty, value); }
        }
        #endregion

        #region DataDescription

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="DataDescription"/>.
        /// </summary>
        public static readonly DependencyProperty DataDescriptionProperty = DependencyProperty.Register("DataDescription", typeof(string), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(string.Empty, DataDescriptionPropertyChanged));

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
        /// Copies the data-side description into Description. Because DescriptionPropertyChanged
        /// does not compare against this value, the copy itself sends a description message for the
        /// view models it handles.
        /// </summary>
        private static void DataDescriptionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;

            var newValue = (string)args.NewValue;
            targetFrame.SetCurrentValue(DescriptionProperty, newValue);
        }
        #endregion
        #region IsDataCheckbox1Checked

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsDataCheckbox1Checked"/>.
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox1CheckedProperty = DependencyProperty.Register("IsDataCheckbox1Checked", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(IsDataCheckbox1CheckedChanged));

        /// <summary>
        /// Beschreibung der DependencyProperty
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschreibung der DependencyProperty")]
        public bool IsDataCheckbox1Checked
        {
            get { return (bool)GetValue(IsDataCheckbox1CheckedProperty); }
            set { SetValue(IsDataCheckbox1CheckedProperty, value); }
        }

        /// <summary>
        /// Copies the data-side value into IsCheckbox1Checked. Since the two are then equal, the
        /// checkbox handler sends nothing, but it still recomputes IsCustomSoundEnabled.
        /// </summary>
        private static void IsDataCheckbox1CheckedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;

            var newValue = (bool)args.NewValue;
            targetFrame.SetCurrentValue(IsCheckbox1CheckedProperty, newValue);
        }
        #endregion

        #region IsDataCheckbox2Checked

        /// <summary>
        /// The <see cref="DependencyProperty"/> for <see cref="IsDataCheckbox2Checked"/>.
        /// </summary>
        public static readonly DependencyProperty IsDataCheckbox2CheckedProperty = DependencyProperty.Register("IsDataCheckbox2Checked", typeof(bool), typeof(SiCTilePresenterDeviceDetailControl), new FrameworkPropertyMetadata(IsDataCheckbox2CheckedChanged));

        /// <summary>
        /// Beschreibung der DependencyProperty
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
        /// Copies the data-side value into IsCheckbox2Checked so the two match and the checkbox
        /// handler sends nothing.
        /// </summary>
        private static void IsDataCheckbox2CheckedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame == null || args.NewValue == null) return;

            var newValue = (bool)args.NewValue;
            targetFrame.SetCurrentValue(IsCheckbox2CheckedProperty, newValue);
        }
        #endregion


        #region DeviceType

        /// <summary>
        /// Written by the DataContextChanged handler from the wrapped info type; it has no change
        /// callback of its own.
        /// </summary>
        public static readonly DependencyProperty DeviceTypeProperty = DependencyProperty.Register("DeviceType", typeof(SiEDeviceType), typeof(SiCTilePresenterDeviceDetailControl));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("beschreibt den DeviceType ")]
        public SiEDeviceType DeviceType
        {
            get { return (SiEDeviceType)GetValue(DeviceTypeProperty); }
            set { SetValue(DeviceTypeProperty, value); }
        }

        #endregion

        #region RangeInfo

        /// <summary>
        /// RangeInfo does its work in its coerce callback. The changed callback registered with it
        /// has no body.
        /// </summary>
        public static readonly DependencyProperty RangeInfoProperty = DependencyProperty.Register("RangeInfo", typeof(SiCSliderModel), typeof(SiCTilePresenterDeviceDetailControl), new PropertyMetadata(null, RangeInfoPropertyChanged, RangeInfoCoerceValue));

        private static void RangeInfoPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Converts the slider model into a SiSRangeInfo with action Add, using the current value
        /// as both initial and current value, and pushes it into SetupRangeInfo and Unit. It
        /// returns UnsetValue, which makes the property system reject the new value, so RangeInfo
        /// itself keeps its previous value. A null model changes nothing.
        /// </summary>
        private static object RangeInfoCoerceValue(DependencyObject sender, object baseValue)
        {
            var targetFrame = sender as SiCTilePresenterDeviceDetailControl;
            if (targetFrame != null && baseValue != null)
            {
                var val = baseValue as SiCSliderModel;
                var info = new SiSRangeInfo()
                {
                    eMsgAction = SiEMessageAction.Add, isEnabled = val.IsEnabled, isVisible = val.IsVisible, m_dInitValue = val.Value, m_dMaximum = val.Maximum, m_dMinimum = val.Minimum, m_dValue = val.Value, m_dSmallChange = val.SmallChange, m_dLargeChange = val.LargeChange, m_eRangeManipulation = val.LastRangeManipulation
                };
                targetFrame.SetCurrentValue(SetupRangeInfoProperty, info);
                targetFrame.SetCurrentValue(UnitProperty, val.Unit);
            }
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// MyDescription
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public SiCSliderModel RangeInfo
        {
            get { return (SiCSliderModel)GetValue(RangeInfoProperty); }
            set { SetValue(RangeInfoProperty, value); }
        }

        /// <summary>
        /// Range setup derived from RangeInfo. The CCT and QCC helpers fall back to it as
        /// m_VolumeLevel when SliderValue is not valid.
        /// </summary>
        public static readonly DependencyProperty SetupRangeInfoProperty = DependencyProperty.Register("SetupRangeInfo", typeof(SiSRangeInfo), typeof(SiCTilePresenterDeviceDetailControl));

        /// <summary>
        /// MyDescription
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public SiSRangeInfo SetupRangeInfo
        {
            get { return (SiSRangeInfo)GetValue(SetupRangeInfoProperty); }
            set { SetValue(SetupRangeInfoProperty, value); }
        }
        
        /// <summary>
        /// Backing field of SliderValue, so the slider value is held outside the dependency
        /// property system and raises no property change.
        /// </summary>
        private SiSRangeInfo sliderValue = new SiSRangeInfo();
        
        public SiSRangeInfo SliderValue
        {
            get { return sliderValue; }
            // The field is updated on every differing value, but a message is sent only when the
            // manipulation is not RANGE_MANIPULATION_INVALID and IsValid() holds. For BlueCam,
            // InEosBlue, InEos2 and InEos2M the value is sent as m_AcquisitionMode; for CCT and
            // QCC it is sent as the volume level through the full-state helpers.
            set {
                if (sliderValue != value)
                {
                    sliderValue = value;
                    if (SliderValue.m_eRangeManipulation != SiERangeManipulation.RANGE_MANIPULATION_INVALID && SliderValue.IsValid())
                    {
                        var viewModelBlue = DataContext as SiCConfigBlueCamInfoViewModel;
                        var viewModelInEosBlue = DataContext as SiCConfigInEosBlueInfoViewModel;
                        var viewModelInEos2 = DataContext as SiCConfigInEos2InfoViewModel;
                        var viewModelInEos2M = DataContext as SiCConfigInEos2MInfoViewModel;
                        var viewModelCCT = DataContext as SiCConfigCCTCamInfoViewModel;
                        var viewModelQCC = DataContext as SiCConfigQCCCamInfoViewModel;

                        SiSMessageWFASelectionListData messageData = null;
                        if (viewModelBlue != null)
                        {
                            messageData = PrepareMessage(viewModelBlue, SiESelectionClickType.Response);
                            if (messageData != null)
                            {
                                messageData.m_ConfigBlueCamInfo.m_AcquisitionMode = value;
                            }
                        }
                        else if (viewModelInEosBlue != null)
                        {
                            messageData = PrepareMessage(viewModelInEosBlue, SiESelectionClickType.Response);
                            if (messageData != null)
                            {
                                messageData.m_ConfigInEosBlueInfo.m_AcquisitionMode = value;
                            }
                        }
                        else if (viewModelInEos2 != null)
                        {
                            messageData = PrepareMessage(viewModelInEos2, SiESelectionClickType.Response);
                            if (messageData != null)
                            {
                                messageData.m_ConfigInEos2Info.m_AcquisitionMode = value;
                            }
                        }
                        else if (viewModelInEos2M != null)
                        {
                            messageData = PrepareMessage(viewModelInEos2M, SiESelectionClickType.Response);
                            if (messageData != null)
                            {
                                messageData.m_ConfigInEos2MInfo.m_AcquisitionMode = value;
                            }
                        }
                        else if (viewModelCCT != null)
                        {
                            // The true argument makes the helper fill m_VolumeLevel from
                            // SliderValue, which was assigned just before.
                            messageData = PrepareConfigCCTCamResponseMessageData(true);
                        }
                        else if (viewModelQCC != null)
                        {
                            messageData = PrepareConfigQCCCamResponseMessageData(true);
                        }
                        if (messageData != null)
                        {
                            SiCSelectionListManager.Instance.Send(messageData);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Unit text taken from the slider model by RangeInfoCoerceValue.
        /// </summary>
        public string Unit
        {
            get { return (string) GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(SiCTilePresenterDeviceDetailControl), new PropertyMetadata(string.Empty));

        public int PrecisionValue
        {
            get { return (int) GetValue(PrecisionValueProperty); }
            set { SetValue(PrecisionValueProperty, value); }
        }

        public static readonly DependencyProperty PrecisionValueProperty = DependencyProperty.Register("PrecisionValue", typeof(int), typeof(SiCTilePresenterDeviceDetailControl), new PropertyMetadata(0));

        #endregion

        /// <summary>
        /// Copies the editable CCT state into a message started by PrepareMessage. The shade
        /// detection, calibration notification, shade guide, play-sound, auto start and custom
        /// sound fields are filled here. Fields not set here keep the values PrepareMessage
        /// returned. m_VolumeLevel is written only when updateSlider is true: SliderValue if valid,
        /// otherwise SetupRangeInfo.
        /// </summary>
        private SiSMessageWFASelectionListData PrepareConfigCCTCamResponseMessageData(bool updateSlider = false)
        {
            var viewModelCCTCam = DataContext as SiCConfigCCTCamInfoViewModel;
            
            var messageData = PrepareMessage(viewModelCCTCam, SiESelectionClickType.Response);
            {
                messageData.m_ConfigCCTCamInfo.m_bShadeDetectionEnabled = IsShadeDetectionCheckBoxChecked;
                messageData.m_ConfigCCTCamInfo.m_bCalibrationNotificationEnabled = IsColorCalibrationNotificationCheckBoxChecked;
                messageData.m_ConfigCCTCamInfo.m_iSelectedShadeGuideId = SelectedShadeGuide.Key;
                messageData.m_ConfigCCTCamInfo.m_bPlaySound = IsCheckbox1Checked;
                messageData.m_ConfigCCTCamInfo.m_tsShadeDetectionAvailable = IsShadeDetectionAvailable;
                messageData.m_ConfigCCTCamInfo.m_tsIsCameraAutoStartAvailable = IsCameraAutoStartAvailable;
                messageData.m_ConfigCCTCamInfo.m_tsIsCameraAutoStartEnabled = IsCameraAutoStartCheckBoxChecked;

                // Unlike SendMessage, no -1 is written when nothing is selected; the builder's
                // value for m_iSelectedSoundId is kept.
                if (SelectedSound is Tuple<int, string, bool>)
                {
                    messageData.m_ConfigCCTCamInfo.m_iSelectedSoundId = (SelectedSound as Tuple<int, string, bool>).Item1;
                }
                if (updateSlider)
                {
                    if (sliderValue.IsValid())
                    {
                        messageData.m_ConfigCCTCamInfo.m_VolumeLevel = SliderValue;
                    }
                    else
                    {
                        messageData.m_ConfigCCTCamInfo.m_VolumeLevel = SetupRangeInfo;
                    }
                }

                var soundList = viewModelCCTCam.SoundList;
                if (soundList != null)
                {
                    messageData.m_ConfigCCTCamInfo.m_SoundList = soundList;
                }

                messageData.m_ConfigCCTCamInfo.m_sNewCustomSoundPath = CustomSoundPath;
                messageData.m_ConfigCCTCamInfo.m_sCustomSoundText = CustomSoundFilenameText;
            }

            return messageData;
        }

        /// <summary>
        /// QCC counterpart of the CCT helper, filling the same fields under m_ConfigQCCCamInfo with
        /// the same rules for the slider and the selected sound.
        /// </summary>
        private SiSMessageWFASelectionListData PrepareConfigQCCCamResponseMessageData(bool updateSlider = false)
        {
            var viewModelQCCCam = DataContext as SiCConfigQCCCamInfoViewModel;
            
            var messageData = PrepareMessage(viewModelQCCCam, SiESelectionClickType.Response);
            {
                messageData.m_ConfigQCCCamInfo.m_bShadeDetectionEnabled = IsShadeDetectionCheckBoxChecked;
                messageData.m_ConfigQCCCamInfo.m_bCalibrationNotificationEnabled = IsColorCalibrationNotificationCheckBoxChecked;
                messageData.m_ConfigQCCCamInfo.m_iSelectedShadeGuideId = SelectedShadeGuide.Key;
                messageData.m_ConfigQCCCamInfo.m_bPlaySound = IsCheckbox1Checked;
                messageData.m_ConfigQCCCamInfo.m_tsShadeDetectionAvailable = IsShadeDetectionAvailable;
                messageData.m_ConfigQCCCamInfo.m_tsIsCameraAutoStartAvailable = IsCameraAutoStartAvailable;
                messageData.m_ConfigQCCCamInfo.m_tsIsCameraAutoStartEnabled = IsCameraAutoStartCheckBoxChecked;

                if (SelectedSound is Tuple<int, string, bool>)
                {
                    messageData.m_ConfigQCCCamInfo.m_iSelectedSoundId = (SelectedSound as Tuple<int, string, bool>).Item1;
                }
                if (updateSlider)
                {
                    if (sliderValue.IsValid())
                    {
                        messageData.m_ConfigQCCCamInfo.m_VolumeLevel = SliderValue;
                    }
                    else
                    {
                        messageData.m_ConfigQCCCamInfo.m_VolumeLevel = SetupRangeInfo;
                    }
                }

                var soundList = viewModelQCCCam.SoundList;
                if (soundList != null)
                {
                    messageData.m_ConfigQCCCamInfo.m_SoundList = soundList;
                }

                messageData.m_ConfigQCCCamInfo.m_sNewCustomSoundPath = CustomSoundPath;
                messageData.m_ConfigQCCCamInfo.m_sCustomSoundText = CustomSoundFilenameText;
            }

            return messageData;
        }
        
        /// <summary>
        /// Starting point of each outgoing message. It returns null for a null item. Otherwise it
        /// creates message data carrying this tile's SelectionListKey and the click type, and lets
        /// the builder chosen for the item fill it by reference. It returns null when no builder
        /// exists or BuildResponseMessage reports failure.
        /// </summary>
        private SiSMessageWFASelectionListData PrepareMessage(SiISelectionListItem item, SiESelectionClickType clickType)
        {
            if (item == null)
            {
                return null;
            }

            var messageData = new SiSMessageWFASelectionListData()
            {
                selectionListKey = SelectionListKey, selectionClickType = clickType
            };
            var builder = SiCItemViewModelResponseFactory.CreateResponseBuilder(item);

            if (builder != null && builder.BuildResponseMessage(item, ref messageData))
            {
                return messageData;
            }
            return null;
        }
        #endregion public Properties

        #region public Commands

        public RoutedUICommand OpenFileDialogCommand => _openFileDialogCommand;
        /// <summary>
        /// Each control creates its own command instance, and the binding added in Loaded connects
        /// that instance to DoOpenFileDialogCommand.
        /// </summary>
        private readonly RoutedUICommand _openFileDialogCommand = new RoutedUICommand("OpenDialog", "OpenFileDialogCommand", typeof(SiCTilePresenterDeviceDetailControl));

        /// <summary>
        /// The dialog command is enabled without conditions.
        /// </summary>
        private void CanDoOpenFileDialogCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens a modal file dialog limited to .wav files that must exist, starting in the folder
        /// and at the file name of the current custom sound when one is set. Cancelling changes
        /// nothing.
        /// </summary>
        private void DoOpenFileDialogCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog()
            {
                Title = "Select User Sound File",
                Filter = "Sound files (*.wav)|*.wav",
                RestoreDirectory = true,
                CheckFileExists = true,
            };

            if (!string.IsNullOrEmpty(CustomSoundPath))
            {
                openFileDialog.InitialDirectory = Path.GetDirectoryName(CustomSoundPath);
                openFileDialog.FileName = Path.GetFileName(CustomSoundPath);
            }

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Setting the path first runs CustomSoundPathChanged at once, which updates
                // CustomSoundFilenameText and loads the file. SendMessage therefore sends the new
                // path and name together with the new-sound flag.
                SetCurrentValue(CustomSoundPathProperty, openFileDialog.FileName);

                SendMessage(newCustomSoundSpecified: true);
            }
        }

        #endregion public Commands

    }
}
