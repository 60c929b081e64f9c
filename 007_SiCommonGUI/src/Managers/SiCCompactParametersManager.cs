/*
 * Runs the compact parameters popup. It takes configuration messages, builds preset groups from
 * their preset lists and tracks the selected preset. It posts dependency checks, new presets and
 * confirmed values back through the API message manager. One instance, created and registered on
 * first access, holds the shared state: the last ShowParameters payload, the preset the user
 * started from, and a snapshot of the step menu items. An edit shows Confirm and Reset and locks
 * step menu navigation until SendConfirmationMessage or ResetChanges runs. In single-group mode
 * outside configuration, the first edit also turns the selected preset into a customized temporary
 * entry next to an unedited copy. It also maps each parameter group and parameter to a style
 * resource key for the animated preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Controls.CompactParameters;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel;
using FenraNo.Attached;
using FenraNo.Collection;
using FenraNo.Collections;
using FenraNo.Commands;
using FenraNo.ContextFx;
using FenraNo.Manager;
using FenraNo.StepMenu;
using VelleVan;
namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Singleton view model behind the compact parameters control. Most bindable properties raise
    /// PropertyChanged, but PresetsGroupsList, HasExtendedLicense, IsResetting and the three
    /// auto-properties for jaw and denture flags raise nothing. Per-popup state is torn down only
    /// in the ShowParameters and ClosePopup branches of OnMessageArrived. A new field that belongs
    /// to one popup session needs clearing there as well.
    /// </summary>
    public class SiCCompactParametersManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Step menu functions that keep working while parameters are being edited. For these,
        /// DisableStepMenuNavigtion adds OK and Cancel actions wired to SendConfirmationMessage and
        /// ResetChanges. It disables every other item of the current step menu, so any function
        /// missing from this list becomes unusable during an edit.
        /// </summary>
        private readonly List<SiEMenuItemFunction> _stepMenuItemsToShowConfirmationButtons =
            new List<SiEMenuItemFunction> { SiEMenuItemFunction.FunctionValidateAligner, SiEMenuItemFunction.FunctionRevalidateAligner, SiEMenuItemFunction.FunctionSinterUpdatePreview };

        /// <summary>
        /// Suffix that CreateNewPresetName appends to a base name. With index 2 it yields " (2)",
        /// so "Standard" becomes "Standard (2)". The leading space matters because
        /// CreateNewPresetName trims the base text left of an old suffix before appending a new
        /// one.
        /// </summary>
        private const string _newPresetNameFormat = " ({0})";
        /// <summary>
        /// Control placed into the configuration layer. When ShowParameters or ClosePopup finds it
        /// already there, it is removed and replaced by a new instance, so the next popup never
        /// reuses the old control. SetAnimatedControlStyle always works on whichever instance is
        /// current.
        /// </summary>
        private SiCCompactParametersControl _viewControl = new SiCCompactParametersControl();


        /// <summary>
        /// Sole instance, created lazily by InitInstance. The private constructor means no copy can
        /// exist without the message handler registration that InitInstance performs.
        /// </summary>
        private static SiCCompactParametersManager _instance;
        /// <summary>
        /// Payload of the most recent ShowParameters message. Its parameter group goes into every
        /// outgoing message, GetParameterGroup and the style lookup. DeletePreset and UpdateImports
        /// edit its preset list in place. It is null until the first ShowParameters arrives, so
        /// every method that reads m_eParameterGroup from it needs that message first. Of these,
        /// only SetAnimatedControlStyle checks for null.
        /// </summary>
        private SiSConfigParametersCompactInfo _originalData;

        /// <summary>
        /// True while Confirm and Reset are registered on the context bar. ShowConfirmationButtons
        /// and HideConfirmationButtons check it, so each option is registered at most once and
        /// unregistered only after it was registered.
        /// </summary>
        private bool _contextBarItemsShown;
        /// <summary>
        /// Preset the user started from before switching or editing outside configuration.
        /// ResetChanges selects it again, SendConfirmationMessage hands it to
        /// ConfirmChangedParameters, and RemoveCaseDataPreset never deletes it. The SelectedPreset
        /// setter records it only while it is null, and OnPresetHasChangedParameter may point it at
        /// the unedited copy. It is cleared after confirm, reset, ShowParameters and ClosePopup.
        /// </summary>
        private SiCParameterPresetCompactViewModel _originalSelectedPreset;
        /// <summary>
        /// Reentrancy guard raised by SendConfirmationMessage and ResetChanges while they rewrite
        /// presets. While it is set, OnPresetHasParameterCurrentValueChanged returns at once and
        /// OnPresetHasChangedParameter creates no temporary copy. This keeps the value changes
        /// those two methods cause from starting a new customization.
        /// </summary>
        private bool _isUpdating;
        private bool _hasMultiplePresetGroups;
        private SiCParameterPresetCompactViewModel _selectedPreset;
        private SiCRelayCommand _addPresetCommand;
        private Visibility _addButtonVisibility;
        private ImageSource _headerImage;
        private bool _isSplitted;
        private bool _hasExtendedLicense;
        /// <summary>
        /// Copies of step menu items taken by DisableStepMenuNavigtion, matched by MenuItemFunction
        /// when EnableStepMenuNavigtion writes them back and empties the list. Each Disable call
        /// appends a fresh copy of every item, but restoring uses the first copy per function. That
        /// is the copy taken by the first Disable after the last Enable, so the state before the
        /// edit wins.
        /// </summary>
        private List<SiCStepMenuItemProxy<SiEMenuItemFunction>> _originalStepMenuItems = new List<SiCStepMenuItemProxy<SiEMenuItemFunction>>();
        private bool _arePresetsEnabled = true;
        private string _title = String.Empty;
        private bool _isAddButtonEnabled = true;
        private bool _isNavigationEnabled = true;
        /// <summary>
        /// Starts as true, so until a payload says otherwise the manager behaves as inside
        /// configuration. In that mode there are no temporary customized presets, no similar-preset
        /// matching and no return-to-original tracking.
        /// </summary>
        private bool _isInConfiguration = true;
        private Visibility _applyToAllVisibility = Visibility.Collapsed;
        private bool _applyToAll;
        private bool _isApplyToAllEnabled;

        /// <summary>
        /// Private, so the only way in is Instance or InitInstance, both of which make sure the
        /// message handler is registered.
        /// </summary>
        private SiCCompactParametersManager()
        {
        }

        /// <summary>
        /// Every read goes through InitInstance. The first access, from any caller, creates the
        /// instance and registers OnMessageArrived, and later reads return the same object.
        /// </summary>
        public static SiCCompactParametersManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        /// <summary>
        /// One group control per distinct m_sPresetGroupID, in the order the IDs first appear in
        /// the incoming list. It stays null until CreateList runs for a payload with a preset list.
        /// The private setter raises no PropertyChanged, and CreateList creates the collection only
        /// once, so the view follows it through collection change notifications.
        /// </summary>
        public FenraNo.Collection.SiCObservableCollection<SiCommonGUI.Controls.CompactParameters.SiCCompactPresetsGroupControl> PresetsGroupsList { get; private set; }
        /// <summary>
        /// Set by CreateList to whether more than one group exists. Several flows branch on it.
        /// With several groups no temporary customized copy is created and no similar preset is
        /// searched. Change detection in IsPresetHasChangedParameter also covers every preset of
        /// every group.
        /// </summary>
        public bool HasMultiplePresetGroups
        {
            get => _hasMultiplePresetGroups;
            set
            {
                if (_hasMultiplePresetGroups != value)
                {
                    _hasMultiplePresetGroups = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Preset currently being edited, across all groups. A real change deselects the old preset
        /// when both share a group and marks the new one selected. It also refreshes the
        /// restore-to-defaults menu item. Outside configuration, and only for a preset that is not
        /// case data, it updates the confirm state through OnSelectedPresetChanged.
        /// </summary>
        public SiCParameterPresetCompactViewModel SelectedPreset
        {
            get => _selectedPreset;
            set
            {
                // Null is dropped silently, so assigning null, as Clean does, leaves the previous
                // preset in the field. Code that must forget the selection writes _selectedPreset
                // directly.
                if (value != null && _selectedPreset != value)
                {
                    if (_selectedPreset != null)
                    {
                        // Across different groups the old preset keeps IsSelected, because each
                        // group shows its own selection. ResetSelectionInOtherPresetGroups is what
                        // clears the selection in the other groups.
                        if (_selectedPreset.PresetGroupID.Equals(value.PresetGroupID))
                        {
                            _selectedPreset.IsSelected = false;
                        }

                        // The first preset left outside configuration becomes the one to return
                        // to, and later switches do not overwrite it. Example: with A selected,
                        // picking B and then C leaves _originalSelectedPreset at A, so
                        // ResetChanges goes back to A.
                        if (!IsInConfiguration && _originalSelectedPreset == null)
                        {
                            _originalSelectedPreset = _selectedPreset;
                        }
                    }

                    _selectedPreset = value;
                    _selectedPreset.IsSelected = true;
                    // Runs on every real change, also inside configuration, because the
                    // restore-to-defaults item depends on the new preset's read-only and
                    // factory-setting flags.
                    UpdateResetToFactoryButton();
                    // A case-data preset bypasses OnSelectedPresetChanged. Selecting the
                    // customized entry therefore neither toggles the confirm buttons nor removes a
                    // case-data preset through this path.
                    if (!IsInConfiguration && !_selectedPreset.IsCaseData)
                    {
                        OnSelectedPresetChanged();
                    }

                    // Raised last, so listeners see the new preset only after IsSelected, the menu
                    // item and the confirm state are already updated.
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Created on first use and then kept, so every binding receives the same command object.
        /// It runs DoAddPresetCommand, which copies the selected preset.
        /// </summary>
        public SiCRelayCommand AddPresetCommand => _addPresetCommand ?? (_addPresetCommand = new SiCRelayCommand(DoAddPresetCommand));

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// OnPresetHasChangedParameter sets it false during an edit inside configuration.
        /// SendConfirmationMessage sets it back to true, as does the branch of
        /// OnPresetHasChangedParameter taken when no change remains.
        /// </summary>
        public bool ArePresetsEnabled
        {
            get => _arePresetsEnabled;
            set
            {
                _arePresetsEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set by InitiatePresets from translated text and raised on every set. A null translation
        /// leaves the previous title.
        /// </summary>
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Visible only when the payload carries m_tsUserCanCreatePreset and the group is not
        /// Virtual_Articulator. In that case IsAddButtonEnabled holds the flag's value.
        /// </summary>
        public Visibility AddButtonVisibility
        {
            get => _addButtonVisibility;
            set
            {
                _addButtonVisibility = value;
                OnPropertyChanged();
            }
        }

        public bool IsAddButtonEnabled
        {
            get => _isAddButtonEnabled;
            set
            {
                _isAddButtonEnabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// False while an edit waits for Confirm or Reset. It goes back to true through
        /// SendConfirmationMessage, ResetChanges when returning to the original, Clean,
        /// OnSelectedPresetChanged on return, and the no-change branch of
        /// OnPresetHasChangedParameter.
        /// </summary>
        public bool IsNavigationEnabled
        {
            get => _isNavigationEnabled;
            set
            {
                _isNavigationEnabled = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Set from the resource IDI_&lt;group&gt;80 when InitiatePresets finds it. When no image
        /// is found, the previous header image stays.
        /// </summary>
        public ImageSource HeaderImage
        {
            get => _headerImage;
            set
            {
                _headerImage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Taken from m_tsIsInConfiguration when the payload has it. When true, the temporary-copy
        /// workflow, similar-preset matching and return-to-original tracking are skipped. An edit
        /// then also disables the preset list.
        /// </summary>
        public bool IsInConfiguration
        {
            get => _isInConfiguration;
            set
            {
                if (value != _isInConfiguration)
                {
                    _isInConfiguration = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Copied from m_tsIsSplitted when the payload has it. It raises a notification only when
        /// the value actually changes.
        /// </summary>
        public bool IsSplitted
        {
            get => _isSplitted;
            set
            {
                if (value != _isSplitted)
                {
                    _isSplitted = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Set without change notification, so a binding does not see later changes.
        /// InitiatePresets copies m_tsHasExtendedLicense into it when the payload carries that
        /// flag.
        /// </summary>
        public bool HasExtendedLicense
        {
            get => _hasExtendedLicense;
            set => _hasExtendedLicense = value;
        }

        /// <summary>
        /// Controlled by m_tsShowApplyToAll when present. Clean collapses it again for the next
        /// popup.
        /// </summary>
        public Visibility ApplyToAllVisibility
        {
            get => _applyToAllVisibility;
            set
            {
                if(_applyToAllVisibility != value)
                {
                    _applyToAllVisibility = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Sent as m_tsApplyToAll with the confirmed values. After notifying,
        /// OnApplyToAllValueChanged makes IsApplyToAllEnabled follow this value while no parameter
        /// has changed. Once a change exists, the enabled state is left as it is.
        /// </summary>
        public bool ApplyToAll
        {
            get => _applyToAll;
            set
            {
                if(_applyToAll != value)
                {
                    _applyToAll = value;
                    OnPropertyChanged();
                    OnApplyToAllValueChanged();
                }
            }
        }

        /// <summary>
        /// OnPresetHasChangedParameter turns it on once a change exists. SendConfirmationMessage,
        /// ResetChanges and Clean set it back to false.
        /// </summary>
        public bool IsApplyToAllEnabled
        {
            get => _isApplyToAllEnabled;
            set
            {
                if(_isApplyToAllEnabled != value)
                {
                    _isApplyToAllEnabled = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// This flag and the two denture flags below only store payload values when present. They
        /// raise no notification and keep their last value when a later payload omits them.
        /// </summary>
        public bool IsOnUpperJaw { get; set; }

        public bool HasDentureBiogenericParameters { get; set; }

        public bool HasDentureDatabaseParameters { get; set; }

        /// <summary>
        /// True while ResetChanges restores the values, so the editors send no dependency check.
        /// </summary>
        public bool IsResetting { get; private set; }

        /// <summary>
        /// Raised when a ShowParameters payload selects a parameter group, after Title is set.
        /// </summary>
        public event EventHandler ParameterGroupSelected;

        /// <summary>
        /// Creates and registers the singleton on the first call; later calls do nothing. Instance
        /// calls it on every read, so an explicit call matters only to register the handler before
        /// anyone reads Instance.
        /// </summary>
        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCCompactParametersManager();
                _instance.Register();
            }
        }

        /// <summary>
        /// Returns the group of the last ShowParameters payload. That payload must already have
        /// arrived, because _originalData is read without a null check.
        /// </summary>
        public SiEParameterGroup GetParameterGroup()
        {
            return _originalData.m_eParameterGroup;
        }

        /// <summary>
        /// Clears the default flag on the first default preset in newDefaultPreset's group, in both
        /// its view model and its stored OriginalValue. It does not mark newDefaultPreset itself as
        /// default. When the group has no default, nothing changes. When newDefaultPreset is the
        /// current default, it loses the flag.
        /// </summary>
        public void ResetDefaultPreset(SiCParameterPresetCompactViewModel newDefaultPreset)
        {
            var group = newDefaultPreset.PresetGroup;
            var defaultPreset = group.PresetsList.FirstOrDefault(item => item.IsDefault);
            if (defaultPreset != null)
            {
                defaultPreset.IsDefault = false;
                defaultPreset.OriginalValue.m_tsIsDefault = false;
            }
        }

        /// <summary>
        /// Called when a preset's current parameter values change. With several groups it only
        /// syncs the manager's selection to the changed group. In single-group mode outside
        /// configuration, with a case-data selection and permission from the caller, it looks for a
        /// preset with the same visible values. When it finds one, it switches to it and drops the
        /// temporary entries.
        /// </summary>
        public void OnPresetHasParameterCurrentValueChanged(SiCParameterPresetCompactViewModel changedPreset,
            bool canSelectSimilarPreset)
        {
            // Skipped while confirm or reset rewrite values, so their own value changes never
            // cause a switch to a similar preset.
            if (_isUpdating)
            {
                return;
            }

            // With more than one group, the manager's selection follows the group whose preset
            // changed. The setter ignores the assignment when that preset is already selected.
            if (PresetsGroupsList.Count > 1)
            {
                var group = changedPreset.PresetGroup;
                SelectedPreset = group.SelectedPreset;
            }

            // Matching runs only on a customized case-data selection. After a switch to a preset
            // that is not case data, later calls stop searching.
            if (!IsInConfiguration && SelectedPreset.IsCaseData && !HasMultiplePresetGroups && canSelectSimilarPreset)
            {
                var group = SelectedPreset.PresetGroup;
                // Three passes, first hit wins: the group's default preset, then a non-temporary
                // preset that is not case data, then any non-temporary preset. Example: values
                // edited back to match the default Standard select Standard. Values that match
                // only a user preset MyPreset select MyPreset. Only parameters visible in both
                // presets are compared.
                var similarPreset = group.PresetsList.FirstOrDefault(preset => preset.IsDefault && DoPresetsHaveSimilarParameterValues(preset.ParametersListVM, SelectedPreset.ParametersListVM)) ??
                    group.PresetsList.FirstOrDefault(preset => !preset.IsTemporary && 
                    !preset.IsCaseData && DoPresetsHaveSimilarParameterValues(preset.ParametersListVM, SelectedPreset.ParametersListVM)) ??
                    group.PresetsList.FirstOrDefault(preset => !preset.IsTemporary && DoPresetsHaveSimilarParameterValues(preset.ParametersListVM, SelectedPreset.ParametersListVM));

                if (similarPreset != null)
                {
                    // The same parameter stays selected in the target preset. The lookup by ID
                    // works because DoPresetsHaveSimilarParameterValues has already required both
                    // presets to have identical key sets.
                    var parameterId = SelectedPreset.SelectedParameter.ParameterID;
                    var newSelectedParameter = similarPreset.ParametersListVM[parameterId];
                    similarPreset.SelectedParameter = newSelectedParameter;
                    group.SelectedPreset = similarPreset;
                    // Removes every temporary preset from the selected preset's group and lets the
                    // group settle its selection.
                    RemoveTemporaryPresets();
                    // When the match is the preset the session started from, nothing is left to
                    // confirm, so Confirm and Reset are removed.
                    if (SelectedPreset == _originalSelectedPreset)
                    {
                        HideConfirmationButtons();
                    }
                }
            }
        }

        /// <summary>
        /// Called after a parameter edit to decide whether an edit session is pending and update
        /// the UI. In single-group mode outside configuration, the first edit of a non-temporary
        /// preset makes it the customized temporary entry. An unedited copy of its stored data is
        /// inserted before it. Then Confirm/Reset and the navigation lock are shown or removed.
        /// </summary>
        public void OnPresetHasChangedParameter()
        {
            // Edits turn Apply-to-all on, but nothing in this method turns it off;
            // SendConfirmationMessage, ResetChanges and Clean do that.
            var presetChanged = IsPresetHasChangedParameter();
            if(presetChanged)
            {
                IsApplyToAllEnabled = true;
            }
            // A preset that is already temporary is not copied again, so repeated edits of the
            // customized entry keep a single unedited copy beside it.
            if (!IsInConfiguration && presetChanged &&
                !SelectedPreset.IsTemporary &&
                !HasMultiplePresetGroups &&
                !_isUpdating)
            {
                // Older temporary presets are removed while the selected one is still not
                // temporary, so this call never removes the preset being edited.
                RemoveTemporaryPresets();
                // True when the user has so far only switched presets, that is, when the
                // remembered original is the preset now being edited.
                var selectionOnly = _originalSelectedPreset == SelectedPreset;
                SiSParameterPresetCompactInfo presetInfo;
                // The deep copy is taken before the lines below change OriginalValue, so it keeps
                // the preset's stored data from before this edit, including its case-data and
                // default flags.
                presetInfo = SiCDeepCopyHelper.DeepCopy(SelectedPreset.OriginalValue);
                // From here on the selected preset is the customized one: case data in both its
                // stored value and its view model, temporary, retitled from
                // IDS_PresetsHeaderCustomized and no longer default.
                SelectedPreset.OriginalValue.m_tsIsCaseData = true;
                SelectedPreset.IsCaseData = true;
                SelectedPreset.IsTemporary = true;
                SelectedPreset.Title = SiCLanguageManager.TranslateString("IDS_PresetsHeaderCustomized", "");
                SelectedPreset.IsDefault = false;
                var group = SelectedPreset.PresetGroup;
                // Example: when the edited preset sits at index 2, the unedited copy is inserted
                // at 2 and the customized preset moves to 3, so the original appears directly
                // above its customized version.
                var tempPreset = new SiCParameterPresetCompactViewModel(presetInfo, group);
                var index = group.PresetsList.IndexOf(SelectedPreset);
                group.PresetsList.Insert(index, tempPreset);
                // With no remembered original, or when the original is the preset now customized,
                // the unedited copy becomes the return target for ResetChanges. Otherwise the
                // original remembered from an earlier preset switch stays.
                if (_originalSelectedPreset == null ||
                    selectionOnly)
                {
                    _originalSelectedPreset = tempPreset;
                }

                // Drops one leftover case-data preset from an earlier session. The selected preset
                // and the remembered original are protected from removal.
                RemoveCaseDataPreset();
            }
            // && binds tighter than ||, so the test reads: a change exists, or in single-group
            // mode the selection differs from the remembered original. Either case counts as
            // pending work, so Confirm and Reset appear and the step menu is restricted to its
            // confirmable items.
            if (presetChanged || 
                _originalSelectedPreset != null && SelectedPreset != _originalSelectedPreset && !HasMultiplePresetGroups)
            {
                ShowConfirmationButtons();
                DisableStepMenuNavigtion();
                // Inside configuration the preset list is disabled as well. Outside it stays
                // usable, so the user can still switch back to a preset.
                if (IsInConfiguration)
                {
                    ArePresetsEnabled = false;
                }

                IsNavigationEnabled = false;
            }
            else if (!presetChanged || 
                (_originalSelectedPreset != null && SelectedPreset == _originalSelectedPreset))
            {
                // Reached whenever the first test fails, since presetChanged is then false. The
                // session has nothing pending, so buttons, step menu, preset list and navigation
                // return to normal.
                HideConfirmationButtons();
                EnableStepMenuNavigtion();
                ArePresetsEnabled = true;
                IsNavigationEnabled = true;
            }
        }

        /// <summary>
        /// Asks for a dependency check after a dependant slider or check box changed; any other
        /// parameter sends nothing. The request is a copy of the selected preset's stored data, with the parameter
        /// list rebuilt from the current editor values and the changed parameter flagged with
        /// m_tsIsCurrent. The answer comes back as DependencyCheckResult and is applied to whatever
        /// preset is selected at that time.
        /// </summary>
        public void SendDependencyCheckMessage(SiCParameterEditorCompactItemViewModel changedParameter)
        {
            if ((changedParameter != null) && changedParameter.IsDependant)
            {
                var msgInfo = new SiSConfigParametersCompactInfo
                {
                    m_eTaskID = SiEConfigParameterTask.DependencyCheck,
                    m_eParameterGroup = _originalData.m_eParameterGroup
                };
                // Exactly one preset goes into the request. UpdateDependencies later applies a
                // result only when its list has exactly one entry.
                msgInfo.m_PresetList = new List<SiSParameterPresetCompactInfo>();
                var preset = new SiSParameterPresetCompactInfo();
                // The deep copy means the request never modifies the selected preset's stored
                // OriginalValue, even though its parameter list is replaced next.
                preset = SiCDeepCopyHelper.DeepCopy(SelectedPreset.OriginalValue);
                preset.m_ParameterList = new List<SiSParameterValueCompactInfo>();
                // Walks every editor, visible or not. Each entry gets a fresh SiSRangeInfo, so
                // only m_dValue is filled and the other range fields keep their defaults.
                foreach (var parameter in SelectedPreset.ParametersListVM.Values)
                {
                    var p = new SiSParameterValueCompactInfo
                    {
                        m_eParameterID = parameter.ParameterID,
                        m_Value = new SiSRangeInfo()
                    };
                    // Sliders send the value returned by CurrentValueInCoreUnit, and check boxes
                    // send 1 when checked, else 0. Any other editor kind keeps the default
                    // m_dValue.
                    if (parameter is SiCParameterEditorCompactItemSliderViewModel)
                    {
                        p.m_Value.m_dValue = (parameter as SiCParameterEditorCompactItemSliderViewModel).CurrentValueInCoreUnit();
                    }
                    else if (parameter is SiCParameterEditorCompactItemCheckBoxViewModel)
                    {
                        p.m_Value.m_dValue = (parameter as SiCParameterEditorCompactItemCheckBoxViewModel).IsChecked ? 1 : 0;
                    }

                    preset.m_ParameterList.Add(p);
                }
                // The changed parameter is found in the rebuilt list by ID. If its ID is missing,
                // the request is still posted with no parameter flagged.
                var parameterId = changedParameter.ParameterID;
                var changedInfo = preset.m_ParameterList.FirstOrDefault(param => param.m_eParameterID == parameterId);

                if (changedInfo != null)
                {
                    changedInfo.m_tsIsCurrent = true;
                }

                msgInfo.m_PresetList.Add(preset);

                // Nothing waits for an answer here. The DependencyCheckResult arrives later
                // through OnMessageArrived.
                SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAConfigParametersCompact(msgInfo));
            }
        }

        /// <summary>
        /// Removes the preset in two places: the first stored entry in _originalData with the same
        /// name and group ID, and the view model in its group, whose selection is then updated. No
        /// message is posted from here.
        /// </summary>
        public void DeletePreset(SiCParameterPresetCompactViewModel preset)
        {
            // Matching on name plus group ID lets two groups hold presets with the same name.
            // Within one group, only the first match is removed.
            var deletedPreset = _originalData.m_PresetList.FirstOrDefault(item => item.m_sPresetName == preset.PresetName && item.m_sPresetGroupID == preset.PresetGroupID);
            if (deletedPreset != null)
            {
                _originalData.m_PresetList.Remove(deletedPreset);
            }

            var group = preset.PresetGroup;
            if (group != null)
            {
                // Removing the view model comes before UpdateSelectedPreset, so the group can pick
                // a new selection among the remaining presets.
                group.PresetsList.Remove(preset);
                group.UpdateSelectedPreset();
            }
        }

        /// <summary>
        /// Does nothing when no group exists. Otherwise SelectedPreset must be set, because it is
        /// used without a check.
        /// </summary>
        public void ResetSelectedPresetToFactorySettings()
        {
            if (PresetsGroupsList.Count > 0)
            {
                SelectedPreset.ResetToFactorySettings();
            }
        }

        /// <summary>
        /// Picks the preview style for a parameter, using the key that
        /// GetAnimatedContentResourceKey returns for the current group and parameter. Returns early
        /// before the first ShowParameters or for a null parameter.
        /// </summary>
        public void SetAnimatedControlStyle(SiCParameterEditorCompactItemViewModel selectedParameter)
        {
            if (_originalData == null || selectedParameter == null)
            {
                return;
            }

            var resourceKey = GetAnimatedContentResourceKey(_originalData.m_eParameterGroup, selectedParameter.ParameterID);

            _viewControl.DataContext = selectedParameter;
            _viewControl.SetAnimatedControlStyle(resourceKey);
        }

        /// <summary>
        /// Commits the pending edit. It collects the selected preset of every group and posts them
        /// as ParameterValuesChanged with the Apply-to-all flag. It then returns the buttons, step
        /// menu, navigation and preset list to their idle state.
        /// </summary>
        public void SendConfirmationMessage(object obj)
        {
            // Held up for the whole method, because the steps below change presets and ApplyToAll
            // and would otherwise re-enter the customization logic.
            _isUpdating = true;
            var msgInfo = new SiSConfigParametersCompactInfo
            {
                m_eTaskID = SiEConfigParameterTask.ParameterValuesChanged,
                m_eParameterGroup = _originalData.m_eParameterGroup
            };
            msgInfo.m_PresetList = new List<SiSParameterPresetCompactInfo>();
            msgInfo.m_tsApplyToAll = ApplyToAll;
            // The selected preset stops being temporary first, so the RemoveTemporaryPresets call
            // right after keeps it in the list.
            SelectedPreset.IsTemporary = false;
            RemoveTemporaryPresets();
            SiSParameterPresetCompactInfo preset;
            // Groups without a selection contribute nothing, so the message holds at most one
            // preset per group.
            foreach (var group in PresetsGroupsList)
            {
                if (group.SelectedPreset != null)
                {
                    // In single-group mode outside configuration, if the selection moved away from
                    // the remembered original, that original goes to ConfirmChangedParameters.
                    // Every other case passes null.
                    if (!IsInConfiguration && !HasMultiplePresetGroups && _originalSelectedPreset != group.SelectedPreset)
                    {
                        preset = group.SelectedPreset.ConfirmChangedParameters(_originalSelectedPreset);
                    }
                    else
                    {
                        preset = group.SelectedPreset.ConfirmChangedParameters(null);
                    }

                    // The case-data flag is taken from the view model and overrides whatever the
                    // confirmed copy carried.
                    preset.m_tsIsCaseData = group.SelectedPreset.IsCaseData;

                    msgInfo.m_PresetList.Add(preset);
                }
            }

            // Cleared before RemoveCaseDataPreset, so the remembered original no longer shields a
            // case-data preset from removal.
            _originalSelectedPreset = null;
            RemoveCaseDataPreset();


            // The message is complete at this point. The UI is restored only after posting.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAConfigParametersCompact(msgInfo));

            HideConfirmationButtons();
            EnableStepMenuNavigtion();
            IsNavigationEnabled = true;
            ArePresetsEnabled = true;
            // Setting ApplyToAll false runs OnApplyToAllValueChanged, and the next line then
            // forces IsApplyToAllEnabled to false whatever that call did.
            ApplyToAll = false;
            IsApplyToAllEnabled = ApplyToAll;
            _isUpdating = false;
        }

        /// <summary>
        /// Discards the pending edit by resetting the selected preset's changed parameters. Outside
        /// configuration with a remembered original, it also selects that original again, removes
        /// temporary and case-data presets and lifts the navigation lock.
        /// </summary>
        public void ResetChanges(object obj)
        {
            _isUpdating = true;
            // Both flags stay raised until the end, so every value restored below, in any group,
            // happens under them.
            IsResetting = true;
            SelectedPreset.ResetChangedParameters();
            ApplyToAll = false;
            IsApplyToAllEnabled = ApplyToAll;

            // Inside configuration, or when no original is remembered, only the selected preset's
            // values are reset. In that case this method leaves the confirm buttons and step menu
            // as they are.
            if (!IsInConfiguration && _originalSelectedPreset != null)
            {
                var group = _originalSelectedPreset.PresetGroup;
                // Selection is set on the original's own group, which can differ from the current
                // selection's group when several groups exist.
                group.SelectedPreset = _originalSelectedPreset;
                RemoveTemporaryPresets();
                RemoveCaseDataPreset();

                HideConfirmationButtons();
                EnableStepMenuNavigtion();
                IsNavigationEnabled = true;

                _originalSelectedPreset = null;

                // Inside this block IsInConfiguration is already false, so only
                // HasMultiplePresetGroups decides. With several groups, every preset in every
                // group has its changes reset, not only the selected one.
                if (HasMultiplePresetGroups && !IsInConfiguration)
                {
                    for (var groupIndex = 0; groupIndex < PresetsGroupsList.Count; groupIndex++)
                    {
                        var presetGroup = PresetsGroupsList[groupIndex];
                        var presetCount = presetGroup.PresetsList.Count;
                        for (var presetIndex = 0; presetIndex < presetCount; presetIndex++)
                        {
                            presetGroup.PresetsList[presetIndex].ResetChangedParameters();
                        }
                    }
                }
            }

            IsResetting = false;
            _isUpdating = false;
        }

        /// <summary>
        /// True when another preset in originalPreset's group has exactly this name. string.Equals
        /// compares ordinally and case-sensitively. originalPreset itself is skipped, so a preset
        /// may keep its own name while being renamed.
        /// </summary>
        public bool CheckPresetNameExists(string presetName, SiCParameterPresetCompactViewModel originalPreset)
        {
            var group = originalPreset.PresetGroup;
            return group.PresetsList.FirstOrDefault(preset => preset.PresetName.Equals(presetName) && preset.PresetGroupID.Equals(originalPreset.PresetGroupID) && preset != originalPreset) != null;
        }

        /// <summary>
        /// Builds a free name from a base. A trailing "(n)" with a number is stripped and counting
        /// restarts at n+1; otherwise counting starts at 0. Example: "Standard (2)" gives "Standard
        /// (3)", and "Standard" gives "Standard (0)". A non-numeric suffix stays: "Standard (a)"
        /// gives "Standard (a) (0)", because a failed TryParse leaves index at 0.
        /// </summary>
        public string CreateNewPresetName(string originalName, SiCParameterPresetCompactViewModel originalPreset)
        {
            var index = 0;
            const char firstId = '(';
            const char lastId = ')';
            var startIndex = originalName.LastIndexOf(firstId);
            var endIndex = originalName.LastIndexOf(lastId);
            // The suffix counts only when ')' is the last character and comes after the last '('.
            // Example: "A (1) b" fails the second test and is kept whole as the base.
            if (startIndex >= 0 && endIndex == originalName.Count() - 1 && endIndex > startIndex)
            {
                var indexStr = originalName.Substring(startIndex + 1, endIndex - startIndex - 1);
                if (int.TryParse(indexStr, out index))
                {
                    // Increments once; assigning the result back to index adds nothing further, so
                    // "(2)" yields 3.
                    index = ++index;
                    originalName = originalName.Substring(0, startIndex).Trim();
                }
            }

            var newName = originalName + String.Format(_newPresetNameFormat, index);
            // Each candidate is checked against originalPreset's group, and the loop stops at the
            // first unused number. Example: from "Standard (2)", with "Standard (3)" and "Standard
            // (4)" taken, it returns "Standard (5)".
            while (CheckPresetNameExists(newName, originalPreset))
            {
                index++;
                newName = originalName + String.Format(_newPresetNameFormat, index);
            }

            return newName;
        }

        /// <summary>
        /// With several groups, clears the shown selection in every group except the given one and
        /// makes that group's selected preset the manager's selection. In single-group mode, or for
        /// a null group, nothing happens.
        /// </summary>
        public void ResetSelectionInOtherPresetGroups(SiCCompactPresetsGroupControl selectedPresetGroup)
        {
            if (HasMultiplePresetGroups && selectedPresetGroup != null)
            {
                for (var i = 0; i < PresetsGroupsList.Count; i++)
                {
                    var group = PresetsGroupsList[i];
                    if (group != selectedPresetGroup)
                    {
                        group.ResetSelectionInSelectedPreset();
                    }
                }

                SelectedPreset = selectedPresetGroup.SelectedPreset;
            }
        }

        /// <summary>
        /// Selects the first group's selected preset and lets it refresh its selection. With
        /// several groups, it also clears the other groups, scrolls the first into view and applies
        /// its preview style. Nothing happens before CreateList or with an empty list. The first
        /// group must have a selected preset, since UpdateSelection is called on the result.
        /// </summary>
        public void InitiatePresetSelection()
        {
            if (PresetsGroupsList != null && PresetsGroupsList.Count > 0)
            {
                SelectedPreset = PresetsGroupsList[0].SelectedPreset;
                SelectedPreset.UpdateSelection();
                if (HasMultiplePresetGroups)
                {
                    ResetSelectionInOtherPresetGroups(PresetsGroupsList[0]);
                    SiCScrollViewerService.BringIntoView(PresetsGroupsList[0]);
                    SetAnimatedControlStyle(SelectedPreset.SelectedParameter);
                }
            }
        }

        /// <summary>
        /// Two parameter sets count as similar when both exist, share the same keys, and agree on
        /// every parameter visible in both. Sliders must have equal CurrentValue and check boxes
        /// equal IsChecked. Hidden parameters and other editor kinds are not compared. Example:
        /// sliders 0.1/0.1 and check boxes both on give true, and a hidden slider at 0.1 versus 0.2
        /// does not matter.
        /// </summary>
        public bool DoPresetsHaveSimilarParameterValues(SiCObservableDictionary<SiEConfigParameters, SiCParameterEditorCompactItemViewModel> firstPresetParameters,
            SiCObservableDictionary<SiEConfigParameters, SiCParameterEditorCompactItemViewModel> secondPresetParameters)
        {
            if (firstPresetParameters == null || secondPresetParameters == null || firstPresetParameters.Count != secondPresetParameters.Count)
            {
                return false;
            }

            foreach (var key in firstPresetParameters.Keys)
            {
                // With equal counts, finding every key of the first set in the second means the
                // two key sets are identical.
                if (!secondPresetParameters.Keys.Contains(key))
                {
                    return false;
                }

                var firstPreset = firstPresetParameters[key];
                var secondPreset = secondPresetParameters[key];
                if (firstPreset.IsVisible && secondPreset.IsVisible)
                {
                    if (firstPreset is SiCParameterEditorCompactItemSliderViewModel)
                    {
                        if ((firstPreset as SiCParameterEditorCompactItemSliderViewModel).CurrentValue ==
                            (secondPreset as SiCParameterEditorCompactItemSliderViewModel).CurrentValue)
                        {
                            // A slider match moves straight on to the next key, and a mismatch
                            // ends the whole check with false.
                            continue;
                        }

                        return false;
                    }
                    if (firstPreset is SiCParameterEditorCompactItemCheckBoxViewModel)
                    {
                        if ((firstPreset as SiCParameterEditorCompactItemCheckBoxViewModel).IsChecked !=
                            (secondPreset as SiCParameterEditorCompactItemCheckBoxViewModel).IsChecked)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Subscribes OnMessageArrived to incoming SiCAPIMessageGUIConfigParametersCompact
        /// messages. It is called from InitInstance, once per created instance.
        /// </summary>
        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIConfigParametersCompact))
                .Register(new SiCAPIMessageHandler<SiSConfigParametersCompactInfo>.MsgDelegate(OnMessageArrived));
        }
        
        /// <summary>
        /// Passes a new delegate for the same method and instance. Delegates for the same target
        /// and method compare equal, which is what lets this stand for the delegate given to
        /// Register. It does not clear _instance, so InitInstance will not register again
        /// afterwards.
        /// </summary>
        public void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIConfigParametersCompact)).
                Unregister(new SiCAPIMessageHandler<SiSConfigParametersCompactInfo>.MsgDelegate(OnMessageArrived));
        }

        /// <summary>
        /// Dispatches on m_eTaskID. Null payloads and task IDs not listed here are ignored.
        /// </summary>
        private void OnMessageArrived(SiSConfigParametersCompactInfo data)
        {
            if (data != null)
            {
                switch (data.m_eTaskID)
                {
                    case SiEConfigParameterTask.ShowParameters:
                        // Stored first, so the rebuild below and every later message use this
                        // payload's group and preset list.
                        _originalData = data;
                        // A popup already showing is torn down as on ClosePopup, except that the
                        // step menu is not cleared. Presets are emptied, the selection and the
                        // original are forgotten, and the control is replaced.
                        if (SiCConfigurationLayerManager.Instance.Items.Contains(_viewControl))
                        {
                            Clean();
                            // Written to the field directly because the SelectedPreset setter
                            // ignores null.
                            _selectedPreset = null;
                            _originalSelectedPreset = null;
                            SiCConfigurationLayerManager.Instance.Items.Remove(_viewControl);
                            _viewControl = new SiCCompactParametersControl();
                        }
                        // Added in both paths, so each ShowParameters leaves exactly one control
                        // from this manager in the layer.
                        SiCConfigurationLayerManager.Instance.Items.Add(_viewControl);
                        InitiatePresets(data);
                        break;
                    // Acts only when the control is present. It empties the presets, clears the
                    // parameter control step menu, forgets the selection and swaps in a fresh
                    // control, so the next ShowParameters starts from nothing.
                    case SiEConfigParameterTask.ClosePopup:
                        if (SiCConfigurationLayerManager.Instance.Items.Contains(_viewControl))
                        {
                            Clean();
                            CleanStepMenu();
                            _selectedPreset = null;
                            _originalSelectedPreset = null;
                            SiCConfigurationLayerManager.Instance.Items.Remove(_viewControl);
                            _viewControl = new SiCCompactParametersControl();
                        }
                        break;
                    // Result of SendDependencyCheckMessage, applied to whatever preset is selected
                    // when it arrives.
                    case SiEConfigParameterTask.DependencyCheckResult:
                        UpdateDependencies(data);
                        break;
                    // Marks the named preset as its group's default and selects it.
                    case SiEConfigParameterTask.SetPresetAsDefault:
                        SetPresetAsDefault(data);
                        break;
                    // Both import tasks are handled the same way here.
                    case SiEConfigParameterTask.ImportParameterPresets:
                    case SiEConfigParameterTask.ImportParameterPresetsWithJaw:
                        UpdateImports(data);
                        break;
                }
            }
        }

        /// <summary>
        /// Applies one ShowParameters payload. Optional flags apply only when present, otherwise
        /// the previous value stays. Then come the preset list, title, ParameterGroupSelected, Add
        /// button, header image and Apply-to-all state.
        /// </summary>
        private void InitiatePresets(SiSConfigParametersCompactInfo data)
        {
            if (data.m_tsIsInConfiguration.HasValue)
            {
                IsInConfiguration = data.m_tsIsInConfiguration.Value;
            }

            if (data.m_tsIsSplitted.HasValue)
            {
                IsSplitted = data.m_tsIsSplitted.Value;
            }

            if (data.m_tsHasExtendedLicense.HasValue)
            {
                HasExtendedLicense = data.m_tsHasExtendedLicense.Value;
            }

            if (data.m_tsIsOnUpperJaw.HasValue)
            {
                IsOnUpperJaw = data.m_tsIsOnUpperJaw.Value;
            }

            if (data.m_tsHasDentureBiogenericParameters.HasValue)
            {
                HasDentureBiogenericParameters = data.m_tsHasDentureBiogenericParameters.Value;
            }

            if (data.m_tsHasDentureDatabaseParameters.HasValue)
            {
                HasDentureDatabaseParameters = data.m_tsHasDentureDatabaseParameters.Value;
            }

            // Without a preset list the current groups are kept. When a control was already
            // showing, Clean emptied them before this call.
            if (data.m_PresetList != null)
            {
                CreateList(data.m_PresetList);
            }

            // Title lookup tries IDS_<group>_Title first, then IDS_<group> when that text is null
            // or empty. Example for group Crown: IDS_Crown_Title, then IDS_Crown.
            var undefinedTitle = string.Concat("IDS_", data.m_eParameterGroup, "_Title");
            var title = SiCLanguageManager.TranslateString(undefinedTitle, "");

            if (string.IsNullOrEmpty(title))
            {
                title = SiCLanguageManager.TranslateString("IDS_" + data.m_eParameterGroup, "");
            }

            // A null result keeps the old title, while an empty string from the second lookup is
            // still assigned.
            if (title != null)
            {
                Title = title;
            }
            // Raised after Title is set, on every ShowParameters, whether or not the title text
            // changed.
            ParameterGroupSelected?.Invoke(this, EventArgs.Empty);
            // Virtual_Articulator never shows the Add button. Other groups show it only when the
            // payload carries the flag, and the flag's value decides whether it can be clicked.
            if(data.m_tsUserCanCreatePreset.HasValue && (data.m_eParameterGroup != SiEParameterGroup.Virtual_Articulator))
            {
                AddButtonVisibility = Visibility.Visible;
                IsAddButtonEnabled = data.m_tsUserCanCreatePreset.Value;
            }
            else
            {
                AddButtonVisibility = Visibility.Collapsed;
            }

            // Header image key has the form IDI_<group>80, for example IDI_Crown80 for group
            // Crown.
            var resourceKey = "IDI_" + data.m_eParameterGroup + "80";
            var imageSource = SiCResourceHelper.FindImageSource(resourceKey);
            if (imageSource != null)
            {
                HeaderImage = imageSource;
            }

            // Visibility changes only when the payload says so. Otherwise the value from Clean or
            // the previous popup stays.
            if(data.m_tsShowApplyToAll.HasValue)
            {
                ApplyToAllVisibility = data.m_tsShowApplyToAll.Value ? Visibility.Visible : Visibility.Collapsed;
            }

            // Setting ApplyToAll also runs OnApplyToAllValueChanged, which copies the value into
            // IsApplyToAllEnabled while no parameter has changed.
            if(data.m_tsApplyToAll.HasValue)
            {
                ApplyToAll = data.m_tsApplyToAll.Value;
            }
        }

        /// <summary>
        /// Adds presets to the group list, creating a group control the first time a group ID
        /// appears and appending presets in payload order. Example: IDs A, B, A give two groups, A
        /// with two presets and B with one. Existing groups are kept, and UpdateImports relies on
        /// that to append imported presets.
        /// </summary>
        private void CreateList(List<SiSParameterPresetCompactInfo> presetsList)
        {
            if (PresetsGroupsList == null)
            {
                PresetsGroupsList = new SiCObservableCollection<SiCCompactPresetsGroupControl>();
            }
            foreach (var preset in presetsList)
            {
                var group = PresetsGroupsList.FirstOrDefault(g => g.PresetGroupID.Equals(preset.m_sPresetGroupID));
                if (group == null)
                {
                    group = new SiCCompactPresetsGroupControl(preset.m_sPresetGroupID);
                    PresetsGroupsList.Add(group);
                }
                var p = new SiCParameterPresetCompactViewModel(preset, group);
                group.PresetsList.Add(p);
            }
            // Recomputed over all groups, including those built by earlier calls.
            HasMultiplePresetGroups = PresetsGroupsList.Count > 1;
            // Every group, old or new, runs UpdateSelectedPreset(null) once all presets are in
            // place, so selection is settled against the full list.
            for (var i = 0; i < PresetsGroupsList.Count; i++)
            {
                var group = PresetsGroupsList[i];
                group.UpdateSelectedPreset(null);
            }
        }

        /// <summary>
        /// Restricts the current step menu during an edit. It snapshots every item, gives the items
        /// listed in _stepMenuItemsToShowConfirmationButtons OK and Cancel actions, and disables
        /// all others. It returns silently when there is no step menu group, selected node or
        /// current step menu.
        /// </summary>
        private void DisableStepMenuNavigtion()
        {
            var stepMenuContextGroup = SiCContextManager.Instance.Groups["StepMenus"] as SiCStepMenuContextGroup;
            var currentSelectedNode = stepMenuContextGroup?.SelectedNode as SiCStepMenuContextNode;
            var currentStepMenu = currentSelectedNode?.CurrentStepMenu;

            // ToList copies the items, so the loop runs over a fixed list while the proxies are
            // modified.
            var items = currentStepMenu?.Items.ToList();
            if (items == null)
            {
                return;
            }

            foreach (var proxy in items)
            {
                // Holder proxy for the item's confirm flags, commands and enabled state.
                // EnableStepMenuNavigtion reads back only its MenuItemFunction and these copied
                // properties.
                var originalItem = new SiCStepMenuItemProxy<SiEMenuItemFunction>(proxy.MenuItemFunction, SiEMenuItemFunction.FunctionInvalid, SiEStatebarStates.Invisible)
                {
                    IsConfirmVisible = proxy.IsConfirmVisible,
                    IsConfirmOkEnabled = proxy.IsConfirmOkEnabled,
                    IsConfirmCancelEnabled = proxy.IsConfirmCancelEnabled,
                    OkCommand = proxy.OkCommand, 
                    CancelCommand = proxy.CancelCommand,
                    IsEnabled = proxy.IsEnabled
                };
                _originalStepMenuItems.Add(originalItem);

                // FirstOrDefault returns the enum's default value when the function is not listed.
                // The item counts as confirmable only when the result is not FunctionInvalid.
                var filteredItemFunction = _stepMenuItemsToShowConfirmationButtons.FirstOrDefault(e => e == proxy.MenuItemFunction);
                if (filteredItemFunction != SiEMenuItemFunction.FunctionInvalid)
                {
                    proxy.IsConfirmVisible = true;
                    proxy.IsConfirmOkEnabled = true;
                    proxy.IsConfirmCancelEnabled = true;
                    // The step menu's OK and Cancel run the same commit and discard paths as the
                    // context bar's Confirm and Reset.
                    proxy.OkCommand = new SiCRelayCommand(SendConfirmationMessage);
                    proxy.CancelCommand = new SiCRelayCommand(ResetChanges);
                }
                else
                {
                    proxy.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Reverses DisableStepMenuNavigtion on the current step menu. Each item whose function has
        /// a snapshot gets back its confirm flags, commands and enabled state. Items without a
        /// snapshot are left untouched.
        /// </summary>
        private void EnableStepMenuNavigtion()
        {
            var stepMenuContextGroup = SiCContextManager.Instance.Groups["StepMenus"] as SiCStepMenuContextGroup;
            var currentSelectedNode = stepMenuContextGroup?.SelectedNode as SiCStepMenuContextNode;
            var currentStepMenu = currentSelectedNode?.CurrentStepMenu;

            var items = currentStepMenu?.Items;
            for (var i = 0; items != null && i < items.Count; i++)
            {
                var proxy = items[i];
                var originalProxy = _originalStepMenuItems.FirstOrDefault(item => item.MenuItemFunction == proxy.MenuItemFunction);
                if (originalProxy != null)
                {
                    proxy.IsConfirmVisible = originalProxy.IsConfirmVisible;
                    proxy.IsConfirmOkEnabled = originalProxy.IsConfirmOkEnabled;
                    proxy.IsConfirmCancelEnabled = originalProxy.IsConfirmCancelEnabled;
                    proxy.OkCommand = originalProxy.OkCommand;
                    proxy.CancelCommand = originalProxy.CancelCommand;
                    proxy.IsEnabled = originalProxy.IsEnabled;
                }
            }

            // The snapshot list is emptied even when no step menu was found, so the next Disable
            // starts a fresh snapshot.
            _originalStepMenuItems.Clear();
        }

        /// <summary>
        /// Asks the step menu manager to update the restore-to-defaults item of the parameter
        /// control menu. The item is enabled unless the selected preset is read-only or a factory
        /// setting. SelectedPreset must be set, and the setter calls this right after assigning it.
        /// </summary>
        private void UpdateResetToFactoryButton()
        {
            var msgInfo = new SiSMessageGUIMenuData
            {
                eMsgAction = SiEMessageAction.Update,
                menuKey = new SiCMenuKey(SiEMenuTarget.MenuParamControl),
                items = new List<SiSMenuItem>(),
                isVisible = true
            };
            var item = new SiSMenuItem
            {
                eMsgAction = SiEMessageAction.Update,
                isEnabled = !SelectedPreset.IsReadOnly && !SelectedPreset.IsFactorySetting,
                eMenuItemFunction = SiEMenuItemFunction.FunctionParameterRestoreToDefaults
            };
            msgInfo.items.Add(item);

            SiCStepMenuManager.Instance.ProcessMessage(msgInfo);
        }

        /// <summary>
        /// Sends a Clear with no items for the parameter control menu. The ClosePopup branch is its
        /// only caller.
        /// </summary>
        private void CleanStepMenu()
        {
            var msgInfo = new SiSMessageGUIMenuData
            {
                eMsgAction = SiEMessageAction.Clear,
                menuKey = new SiCMenuKey(SiEMenuTarget.MenuParamControl),
                items = new List<SiSMenuItem>()
            };
            SiCStepMenuManager.Instance.ProcessMessage(msgInfo);
        }

        /// <summary>
        /// Registers Confirm and Reset on the context bar, each with a new relay command to
        /// SendConfirmationMessage or ResetChanges. A second call while they are shown does
        /// nothing.
        /// </summary>
        private void ShowConfirmationButtons()
        {
            if (!_contextBarItemsShown)
            {
                SiCContextBarManager.Instance.RegisterOption(SiEMenuItemFunction.FunctionConfirm,
                new SiCRelayCommand(SendConfirmationMessage));
                SiCContextBarManager.Instance.RegisterOption(SiEMenuItemFunction.FunctionReset,
                    new SiCRelayCommand(ResetChanges));
                _contextBarItemsShown = true;
            }
        }

        /// <summary>
        /// Unregisters both options only when this manager registered them, so repeated calls do
        /// nothing further.
        /// </summary>
        private void HideConfirmationButtons()
        {
            if (_contextBarItemsShown)
            {
                SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.FunctionConfirm);
                SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.FunctionReset);
                _contextBarItemsShown = false;
            }
        }

        /// <summary>
        /// Creates a user preset from the selected one. It is a deep copy with a new GUID ID,
        /// cleared default, factory and read-only flags, and delete and rename allowed. It gets a
        /// unique name from CreateNewPresetName and records the source name. The new preset is
        /// added to the group, selected, put in editing state and posted as AddParameterPreset.
        /// </summary>
        private void DoAddPresetCommand(object obj)
        {
            var preset = SiCDeepCopyHelper.DeepCopy(SelectedPreset.OriginalValue);
            preset.m_sPresetID = Guid.NewGuid().ToString();
            preset.m_tsIsDefault = false;
            preset.m_tsIsFactorySetting = false;
            preset.m_tsIsReadOnly = false;
            preset.m_tsCanBeDeleted = true;
            preset.m_tsCanBeRenamed = true;
            // Example: copying "Standard" when "Standard (0)" already exists gives "Standard (1)".
            preset.m_sPresetName = CreateNewPresetName(SelectedPreset.PresetName, SelectedPreset);
            preset.m_sOriginalPresetName = SelectedPreset.PresetName;
            // Every parameter of the copy becomes editable, and those the parameter configuration
            // reports as lockable for this group also start locked. Null entries are skipped.
            for (var i = 0; i < preset.m_ParameterList.Count; i++)
            {
                var param = preset.m_ParameterList[i];
                if (param != null)
                {
                    param.m_tsIsReadOnly = false;
                    if (SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetIsLockable(param.m_eParameterID, GetParameterGroup()))
                    {
                        param.m_tsIsLocked = true;
                    }
                }
            }

            var p = new SiCParameterPresetCompactViewModel(preset, SelectedPreset.PresetGroup)
            {
                IsSelected = true,
                IsEditing = true,
                SetFocusSwitch = true
            };
            var group = p.PresetGroup;
            group.PresetsList.Add(p);
            // The group's selection moves to the new preset.
            group.SelectedPreset = p;
            // The message carries only the new preset. Unlike imports, it is not added to
            // _originalData.m_PresetList here.
            var info = new SiSConfigParametersCompactInfo
            {
                m_eTaskID = SiEConfigParameterTask.AddParameterPreset,
                m_eParameterGroup = _originalData.m_eParameterGroup,
                m_PresetList = new List<SiSParameterPresetCompactInfo> { preset }
            };
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAConfigParametersCompact(info));
        }

        /// <summary>
        /// Empties every group after calling Clean on each preset, then empties the group list. It
        /// hides Confirm and Reset, re-enables navigation and resets Apply-to-all.
        /// PresetsGroupsList must exist.
        /// </summary>
        private void Clean()
        {
            // The setter drops null, so the selection is actually forgotten by the callers in
            // OnMessageArrived, which write _selectedPreset directly after this call.
            SelectedPreset = null;
            foreach (var group in PresetsGroupsList)
            {
                foreach (var preset in group.PresetsList)
                {
                    preset.Clean();
                }
                group.PresetsList.Clear();
            }
            PresetsGroupsList.Clear();
            HideConfirmationButtons();
            PresetsGroupsList.Clear();
            IsNavigationEnabled = true;
            // Setting ApplyToAll false also runs OnApplyToAllValueChanged, and the lines after fix
            // the visibility as collapsed and IsApplyToAllEnabled as false regardless.
            ApplyToAll = false;
            ApplyToAllVisibility = Visibility.Collapsed;
            IsApplyToAllEnabled = false;
        }

        /// <summary>
        /// Applies a DependencyCheckResult carrying exactly one preset to whatever preset is
        /// selected now. Lists of any other size are ignored.
        /// </summary>
        private void UpdateDependencies(SiSConfigParametersCompactInfo data)
        {
            if (data.m_PresetList != null && data.m_PresetList.Count == 1)
            {
                SelectedPreset.UpdateDependencies(data.m_PresetList[0]);
            }
        }

        /// <summary>
        /// Makes the single preset in the message its group's default. It clears the previous
        /// default on both view model and stored value, sets the flag on the preset found by name
        /// and group ID, and selects it. Messages with no presets or several presets are ignored,
        /// and the group must exist.
        /// </summary>
        private void SetPresetAsDefault(SiSConfigParametersCompactInfo data)
        {
            if (data.m_PresetList != null && data.m_PresetList.Count == 1)
            {
                var presetName = data.m_PresetList[0].m_sPresetName;
                var presetGroupId = data.m_PresetList[0].m_sPresetGroupID;
                var group = PresetsGroupsList.FirstOrDefault(g => g.PresetGroupID.Equals(presetGroupId));
                var previousDefaultPreset = group.PresetsList.FirstOrDefault(item => item.IsDefault);
                if(previousDefaultPreset != null)
                {
                    previousDefaultPreset.OriginalValue.m_tsIsDefault = false;
                    previousDefaultPreset.IsDefault = false;
                }
                
                var preset = group.PresetsList.FirstOrDefault(item => item.PresetName.Equals(presetName) && item.PresetGroupID.Equals(presetGroupId));
                if (preset != null)
                {
                    preset.OriginalValue.m_tsIsDefault = true;
                    preset.IsDefault = true;
                    group.SelectedPreset = preset;
                }
            }
        }

        /// <summary>
        /// Merges imported presets. A preset whose name already exists in its group replaces that
        /// view model's OriginalValue. The rest are added to _originalData and, through CreateList,
        /// to the group list. Example: importing Standard and New into a group holding Standard
        /// updates Standard and adds New.
        /// </summary>
        private void UpdateImports(SiSConfigParametersCompactInfo data)
        {
            var newPresetsList = new List<SiSParameterPresetCompactInfo>();
            foreach (var preset in data.m_PresetList)
            {
                var group = PresetsGroupsList.FirstOrDefault(g => g.PresetGroupID.Equals(preset.m_sPresetGroupID));
                // Names are matched only within the imported preset's group, with case-sensitive
                // ordinal comparison.
                var existingPreset = group.PresetsList.FirstOrDefault(item => item.PresetName.Equals(preset.m_sPresetName));
                
                if (existingPreset == null)
                {
                    newPresetsList.Add(preset);
                    _originalData.m_PresetList.Add(preset);
                }
                else
                {
                    existingPreset.OriginalValue = preset;
                }
            }

            // CreateList appends to existing groups, may create new ones, and re-runs
            // UpdateSelectedPreset(null) on every group.
            CreateList(newPresetsList);
             
            // If the group refresh left the manager's preset unmarked, it is marked selected
            // again.
            if (!SelectedPreset.IsSelected)
            {
                SelectedPreset.IsSelected = true;
            }
        }

        /// <summary>
        /// Reacts to a selection change outside configuration once an original is remembered.
        /// Moving away from it shows Confirm/Reset and restricts the step menu, and coming back
        /// reverses that. In both cases one stray case-data preset is removed afterwards. Without a
        /// remembered original it does nothing.
        /// </summary>
        private void OnSelectedPresetChanged()
        {
            if (_originalSelectedPreset != null)
            {
                if (_originalSelectedPreset != SelectedPreset)
                {
                    DisableStepMenuNavigtion();
                    ShowConfirmationButtons();
                }
                else if (_originalSelectedPreset == SelectedPreset)
                {
                    EnableStepMenuNavigtion();
                    HideConfirmationButtons();
                    IsNavigationEnabled = true;
                }
                RemoveCaseDataPreset();
            }
        }

        /// <summary>
        /// Removes at most one case-data preset from the selected preset's group, skipping the
        /// selected preset and the remembered original, then lets the group update its selection.
        /// Example: group [Customized (case data), Standard] with Standard selected and nothing
        /// remembered loses Customized.
        /// </summary>
        private void RemoveCaseDataPreset()
        {
            var group = SelectedPreset.PresetGroup;
            var tempPreset = group.PresetsList.FirstOrDefault(preset => preset.IsCaseData && preset != SelectedPreset && preset != _originalSelectedPreset);
            if (tempPreset != null)
            {
                group.PresetsList.Remove(tempPreset);
                group.UpdateSelectedPreset();
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt never shifts an entry not yet visited. Example: [A temp, B,
        /// C temp] removes index 2, then 0, leaving [B]. UpdateSelectedPreset runs even when
        /// nothing was removed.
        /// </summary>
        private void RemoveTemporaryPresets()
        {
            var group = SelectedPreset.PresetGroup;
            for (var index = group.PresetsList.Count - 1; index >= 0; index--)
            {
                if (group.PresetsList[index].IsTemporary)
                {
                    group.PresetsList.RemoveAt(index);
                }
            }

            group.UpdateSelectedPreset();
        }

        /// <summary>
        /// With a single group it reports whether the selected preset has a changed parameter. With
        /// several groups it is also true when any preset in any group has one. The ||
        /// short-circuits, so presets after the first hit are not queried.
        /// </summary>
        private bool IsPresetHasChangedParameter()
        {
            var presetChanged = SelectedPreset.GetHasChangedParameter();
            if (HasMultiplePresetGroups)
            {
                foreach (var group in PresetsGroupsList)
                {
                    foreach (var preset in group.PresetsList)
                    {
                        presetChanged = presetChanged || preset.GetHasChangedParameter();
                    }
                }
            }

            return presetChanged;
        }

        /// <summary>
        /// While nothing is edited, the enabled state mirrors ApplyToAll: checking enables the
        /// control and unchecking disables it. Once an edit exists, the state set by
        /// OnPresetHasChangedParameter is kept.
        /// </summary>
        private void OnApplyToAllValueChanged()
        {
            var presetChanged = IsPresetHasChangedParameter();
            if (!presetChanged)
            {
                IsApplyToAllEnabled = ApplyToAll;
            }
        }

        /// <summary>
        /// Maps a parameter group and parameter to a style key for the animated preview. Most keys
        /// are ComponentResourceKeys on SiCParameterEditorItemViewModel with a
        /// SiEParameterGroupType ID. A few come from the parameter configuration instead: margin
        /// thickness for Crown/Bridge, Inlay and Veneer, and tooth-selection undercuts for Inlay.
        /// Combinations not listed get the Unknown key.
        /// </summary>
        private ComponentResourceKey GetAnimatedContentResourceKey(SiEParameterGroup group, SiEConfigParameters parameter)
        {
            ComponentResourceKey currentResourceKey;
            switch (group)
            {
                // Crown and Bridge share one table, which also holds the biogeneric preselection
                // and horizontal connector entries that other groups map separately.
                case SiEParameterGroup.Crown:
                case SiEParameterGroup.Bridge:
                    switch (parameter)
                    {
                        case SiEConfigParameters.SpacerRadial:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownSpacerRadial);
                            break;
                        case SiEConfigParameters.SpacerOcclusal:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownSpacerOcclusal);
                            break;
                        case SiEConfigParameters.AproximalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMinimalOcclusalThickness);
                            break;
                        case SiEConfigParameters.MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMinimalRadialThickness);
                            break;
                        case SiEConfigParameters.OcclusalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.DynamicContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.OcclusalOffset:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalOffset);
                            break;
                        case SiEConfigParameters.Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownSpacer);
                            break;
                        case SiEConfigParameters.MarginThickness:
                            // Crown and Bridge margin thickness uses the key supplied by the
                            // parameter configuration, so that style is chosen by configuration
                            // rather than fixed here.
                            currentResourceKey = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.CrownAnatomic_MarginThickness_StyleResourceKey;
                            break;
                        case SiEConfigParameters.PreselectionAnterior:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionAnterior);
                            break;
                        case SiEConfigParameters.PreselectionPosterior:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionPosterior);
                            break;
                        case SiEConfigParameters.RegardInstrumentGeometrie:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.RemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownRemoveUndercuts);
                            break;
                        case SiEConfigParameters.HorizontalRestorationConnectorDiameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrossSectionDiameter);
                            break;
                        case SiEConfigParameters.UseHorizontalRestorationConnector:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.UseHorizontalConnector);
                            break;
                        case SiEConfigParameters.InterdentalDistance:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.RestorationDistance);
                            break;
                        case SiEConfigParameters.MarginRampAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampAngle);
                            break;
                        case SiEConfigParameters.MarginRampThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampThickness);
                            break;
                        // Tooth-selection undercuts and both Substructure_ thickness parameters
                        // reuse the keys of RemoveUndercuts and the minimal thickness entries, so
                        // each pair shows the same preview.
                        case SiEConfigParameters.ToothSelectionRemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownRemoveUndercuts);
                            break;
                        case SiEConfigParameters.Substructure_MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMinimalRadialThickness);
                            break;
                        case SiEConfigParameters.Substructure_MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMinimalOcclusalThickness);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Framework crowns have their own thickness, spacer, margin and undercut keys,
                // while contact strengths, occlusal offset and the margin ramp share the Crown
                // keys. FrameworkMarginRampThickness uses the Crown margin ramp thickness key.
                case SiEParameterGroup.CrownFramework:
                    switch (parameter)
                    {
                        case SiEConfigParameters.AproximalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.OcclusalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.DynamicContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.OcclusalOffset:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalOffset);
                            break;
                        case SiEConfigParameters.Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkSpacer);
                            break;
                        case SiEConfigParameters.SpacerOcclusal:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkSpacerOcclusal);
                            break;
                        case SiEConfigParameters.SpacerRadial:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkSpacerRadial);
                            break;
                        case SiEConfigParameters.MarginThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkMarginThickness);
                            break;
                        case SiEConfigParameters.RemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkRemoveUndercuts);
                            break;
                        case SiEConfigParameters.RegardInstrumentGeometrie:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.MarginRampAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampAngle);
                            break;
                        case SiEConfigParameters.FrameworkMarginRampThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampThickness);
                            break;
                        case SiEConfigParameters.ToothSelectionRemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownFrameworkRemoveUndercuts);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Telescope crowns add angle, height and shoulder width keys. As with framework
                // crowns, contact strengths, occlusal offset and the margin ramp reuse the Crown
                // keys.
                case SiEParameterGroup.CrownTelescope:
                    switch (parameter)
                    {
                        case SiEConfigParameters.AproximalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.OcclusalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.DynamicContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.OcclusalOffset:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalOffset);
                            break;
                        case SiEConfigParameters.Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeSpacer);
                            break;
                        case SiEConfigParameters.SpacerOcclusal:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeSpacerOcclusal);
                            break;
                        case SiEConfigParameters.SpacerRadial:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeSpacerRadial);
                            break;
                        case SiEConfigParameters.MarginThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeMarginThickness);
                            break;
                        case SiEConfigParameters.TelescopeAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeAngle);
                            break;
                        case SiEConfigParameters.TelescopeShoulderWidthCervical:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeCervicalShoulderWidth);
                            break;
                        case SiEConfigParameters.TelescopeHeight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeHeight);
                            break;
                        case SiEConfigParameters.TelescopeShoulderWidthOcclusal:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeOcclusalShoulderWidth);
                            break;
                        case SiEConfigParameters.RegardInstrumentGeometrie:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.RemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeRemoveUndercuts);
                            break;
                        case SiEConfigParameters.MarginRampAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampAngle);
                            break;
                        case SiEConfigParameters.FrameworkMarginRampThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampThickness);
                            break;
                        case SiEConfigParameters.ToothSelectionRemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTelescopeRemoveUndercuts);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Abutment uses its anatomic keys for contacts, thickness, offset and gingival
                // pressure. Preselection reuses the biogeneric keys. Spacer and cap margin
                // thickness use AbutmentImplantSpacer and AbutmentAdhesiveCapMarginThickness,
                // which several abutment tables share.
                case SiEParameterGroup.Abutment:
                    switch (parameter)
                    {
                        case SiEConfigParameters.AproximalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicAproximalContactStrength);
                            break;
                        case SiEConfigParameters.OcclusalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.DynamicContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicDynamicContactStrength);
                            break;
                        case SiEConfigParameters.PreselectionAnterior:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionAnterior);
                            break;
                        case SiEConfigParameters.PreselectionPosterior:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionPosterior);
                            break;
                        case SiEConfigParameters.OcclusalOffset:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicOcclusalMillingOffset);
                            break;
                        case SiEConfigParameters.Abutment_MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.Abutment_MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.GingivalPlacementPressure:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicGingivalPlacementPressure);
                            break;
                        case SiEConfigParameters.GingivalDepth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivalDepth);
                            break;
                        case SiEConfigParameters.Abutment_Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentImplantSpacer);
                            break;
                        case SiEConfigParameters.CapMarginThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAdhesiveCapMarginThickness);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Both bar abutment groups share one table. It maps their Substructure_ parameters
                // onto the anatomic abutment keys, and shoulder width and telescope angle onto the
                // abutment framework keys.
                case SiEParameterGroup.BarAbutment:
                case SiEParameterGroup.BarAbutmentAnatomic:
                    switch (parameter)
                    {
                        case SiEConfigParameters.Substructure_MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.Substructure_MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.Substructure_GingivalPlacementPressure:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAnatomicGingivalPlacementPressure);
                            break;
                        case SiEConfigParameters.Substructure_GingivalDepth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivalDepth);
                            break;
                        case SiEConfigParameters.Substructure_Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentImplantSpacer);
                            break;
                        case SiEConfigParameters.Substructure_CapMarginThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAdhesiveCapMarginThickness);
                            break;
                        case SiEConfigParameters.BarAbutmentShoulderWidth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkShoulderWidth);
                            break;
                        case SiEConfigParameters.BarAbutmentTelescopeAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkTelescopeAngle);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // In AbutmentFramework, ReducedToothGeometry and its Substructure_ counterpart
                // share one key, and the contact strengths reuse the Crown keys.
                case SiEParameterGroup.AbutmentFramework:
                    switch (parameter)
                    {
                        case SiEConfigParameters.AproximalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.OcclusalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.DynamicContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.Abutment_MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.Abutment_MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.GingivalPlacementPressure:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkGingivalPlacementPressure);
                            break;
                        case SiEConfigParameters.ShoulderWidth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkShoulderWidth);
                            break;
                        case SiEConfigParameters.TelescopeAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkTelescopeAngle);
                            break;
                        case SiEConfigParameters.GingivalDepth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivalDepth);
                            break;
                        case SiEConfigParameters.AbutmentHeight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkHeight);
                            break;
                        case SiEConfigParameters.ReducedToothGeometry:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkReducedToothGeo);
                            break;
                        case SiEConfigParameters.Substructure_ReducedToothGeometry:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentFrameworkReducedToothGeo);
                            break;
                        case SiEConfigParameters.Abutment_Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentImplantSpacer);
                            break;
                        case SiEConfigParameters.CapMarginThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAdhesiveCapMarginThickness);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The bottom-layer abutment table mirrors the framework table with BottomLayer
                // keys. It has no Substructure_ReducedToothGeometry entry, so that parameter falls
                // to Unknown here.
                case SiEParameterGroup.AbutmentBottomLayer:
                    switch (parameter)
                    {
                        case SiEConfigParameters.AproximalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.OcclusalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.DynamicContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.Abutment_MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.Abutment_MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.GingivalPlacementPressure:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerGingivalPlacementPressure);
                            break;
                        case SiEConfigParameters.ShoulderWidth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerShoulderWidth);
                            break;
                        case SiEConfigParameters.TelescopeAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerTelescopeAngle);
                            break;
                        case SiEConfigParameters.GingivalDepth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivalDepth);
                            break;
                        case SiEConfigParameters.AbutmentHeight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerHeight);
                            break;
                        case SiEConfigParameters.ReducedToothGeometry:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentBottomLayerReducedToothGeo);
                            break;
                        case SiEConfigParameters.Abutment_Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentImplantSpacer);
                            break;
                        case SiEConfigParameters.CapMarginThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AbutmentAdhesiveCapMarginThickness);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Anatomic pontics have their own contact and gingival keys.
                // PushOffOutsideBaseline shares its key with PonticFramework and PonticInlay.
                case SiEParameterGroup.PonticAnatomic:
                    switch (parameter)
                    {
                        case SiEConfigParameters.PreselectionAnterior:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionAnterior);
                            break;
                        case SiEConfigParameters.PreselectionPosterior:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionPosterior);
                            break;
                        case SiEConfigParameters.AproximalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticAnatomicApproxContact);
                            break;
                        case SiEConfigParameters.OcclusalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticAnatomicOcclusalContact);
                            break;
                        case SiEConfigParameters.DynamicContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticAnatomicDynamicContact);
                            break;
                        case SiEConfigParameters.Substructure_GingivalSpacing:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticAnatomicGingivalSpacing);
                            break;
                        case SiEConfigParameters.Substructure_LingualOpeningAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticAnatomicLingualOpeningAngle);
                            break;
                        case SiEConfigParameters.PushOffOutsideBaseline:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PushOffOutsideBaseline);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Framework pontics reuse the Crown contact keys and have framework-specific
                // gingival spacing and lingual opening angle keys.
                case SiEParameterGroup.PonticFramework:
                    switch (parameter)
                    {
                        case SiEConfigParameters.AproximalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownAproximalContactStrength);
                            break;
                        case SiEConfigParameters.OcclusalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.DynamicContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownDynamicContactStrength);
                            break;
                        case SiEConfigParameters.Substructure_GingivalSpacing:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticFrameworkGingivalSpacing);
                            break;
                        case SiEConfigParameters.Substructure_LingualOpeningAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticFrameworkLingualOpeningAngle);
                            break;
                        case SiEConfigParameters.PushOffOutsideBaseline:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PushOffOutsideBaseline);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The same three connector entries as in the Crown/Bridge table, with the same
                // keys.
                case SiEParameterGroup.HorizontalConnector:
                    switch (parameter)
                    {
                        case SiEConfigParameters.UseHorizontalRestorationConnector:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.UseHorizontalConnector);
                            break;
                        case SiEConfigParameters.HorizontalRestorationConnectorDiameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrossSectionDiameter);
                            break;
                        case SiEConfigParameters.InterdentalDistance:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.RestorationDistance);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Printing keys come from the SiOp_Printings_ parameters; every other parameter in
                // this group falls to Unknown.
                case SiEParameterGroup.Printing:
                    switch (parameter)
                    {
                        case SiEConfigParameters.SiOp_Printings_BasePlateHeight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BasePlateHeight);
                            break;
                        case SiEConfigParameters.SiOp_Printings_BasePlateAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BasePlateAngle);
                            break;
                        case SiEConfigParameters.SiOp_Printings_BasePlateDiameterExpansion:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BasePlateDiameterExpansion);
                            break;
                        case SiEConfigParameters.SiOp_Printings_SupportMaximumThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PrintingSupportMaximumThickness);
                            break;
                        case SiEConfigParameters.SiOp_Printings_SupportMinimumThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PrintingSupportMinimumThickness);
                            break;
                        case SiEConfigParameters.SiOp_Printings_SupportQualityThreshold:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SupportQualityThreshold);
                            break;
                        case SiEConfigParameters.SiOp_Printings_SupportToRestoration:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SupportToRestoration);
                            break;
                        case SiEConfigParameters.SiOp_Printings_SupportPillarPyramidLength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SupportPillarPyramidLength);
                            break;
                        case SiEConfigParameters.SiOp_Printings_SupportPillarMinimumOverhangAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SupportPillarMinimumOverhangAngle);
                            break;
                        case SiEConfigParameters.SiOp_Printings_DrainChannelDiameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PrintingDrainChannelDiameter);
                            break;
                        case SiEConfigParameters.SiOp_Printings_CreateSupportsAlgorithm:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PrintingsCreateSupportsAlgorithm);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                case SiEParameterGroup.Inlay:
                    switch (parameter)
                    {
                        case SiEConfigParameters.AdhesiveGap:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayAdhesiveGap);
                            break;
                        case SiEConfigParameters.AproximalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayContactStrengthApproximal);
                            break;
                        case SiEConfigParameters.OcclusalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayContactStrengthOcclusal);
                            break;
                        case SiEConfigParameters.DynamicContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayContactStrengthDynamic);
                            break;
                        case SiEConfigParameters.MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMinimalRadialThickness);
                            break;
                        case SiEConfigParameters.MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMinimalOcclusalThickness);
                            break;
                        case SiEConfigParameters.OcclusalOffset:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayOcclusalOffset);
                            break;
                        case SiEConfigParameters.Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlaySpacer);
                            break;
                        case SiEConfigParameters.MarginThickness:
                            // Inlay margin thickness comes from the parameter configuration, like
                            // Crown/Bridge, but through its own property.
                            currentResourceKey = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.Inlay_MarginThickness_StyleResourceKey;
                            break;
                        case SiEConfigParameters.RegardInstrumentGeometrie:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.RemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayRemoveUndercuts);
                            break;
                        case SiEConfigParameters.WallRampThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayWallRampThickness);
                            break;
                        case SiEConfigParameters.WallRampAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.InlayMinimalWallRampAngle);
                            break;
                        case SiEConfigParameters.MarginRampAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampAngle);
                            break;
                        case SiEConfigParameters.MarginRampThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampThickness);
                            break;
                        case SiEConfigParameters.ToothSelectionRemoveUndercuts:
                            // For Inlay, tooth-selection undercuts also take a
                            // configuration-provided key instead of sharing the RemoveUndercuts
                            // key.
                            currentResourceKey = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.Inlay_BlockUndercut_StyleResourceKey;
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The crown bottom layer has its own keys for thickness, telescope angle, spacers,
                // undercuts and margin. The margin ramp reuses the Crown keys, and tooth-selection
                // undercuts shares the RemoveUndercuts key.
                case SiEParameterGroup.CrownBottomLayer:
                    switch (parameter)
                    {
                        case SiEConfigParameters.MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.TelescopeAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerTelescopeAngle);
                            break;
                        case SiEConfigParameters.Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerSpacer);
                            break;
                        case SiEConfigParameters.SpacerOcclusal:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerSpacerOcclusal);
                            break;
                        case SiEConfigParameters.SpacerRadial:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerSpacerRadial);
                            break;
                        case SiEConfigParameters.RemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerRemoveUndercuts);
                            break;
                        case SiEConfigParameters.RegardInstrumentGeometrie:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.MarginThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerMarginThickness);
                            break;
                        case SiEConfigParameters.MarginRampAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampAngle);
                            break;
                        case SiEConfigParameters.MarginRampThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownMarginRampThickness);
                            break;
                        case SiEConfigParameters.ToothSelectionRemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownBottomLayerRemoveUndercuts);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // In this group a parameter's key ID need not share its name. For example,
                // ModelBuildDepthMaximum uses ModelDimensionWidthMax, and both virtual gingiva
                // depth parameters use ModelDitchingHeightMin, so a search by name misses them.
                case SiEParameterGroup.Sironate:
                    switch (parameter)
                    {
                        case SiEConfigParameters.ModelBaseDistance:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplateDistance);
                            break;
                        case SiEConfigParameters.ModelPinDiameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplatePinDiameter);
                            break;
                        case SiEConfigParameters.ModelPinLenght:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplatePinLength);
                            break;
                        case SiEConfigParameters.ModelPinSpacing:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplatePinSpacing);
                            break;
                        case SiEConfigParameters.ModelBottomLabelDepth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBottomLabelDepth);
                            break;
                        case SiEConfigParameters.ModelBottomLabelEnabled:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBottomLabelEnabled);
                            break;
                        case SiEConfigParameters.ModelBottomLabelHeight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBottomLabelHeight);
                            break;
                        case SiEConfigParameters.ModelBottomLabelSafety:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBottomLabelSafety);
                            break;
                        case SiEConfigParameters.ModelBridgeLabelThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBridgeLabelThickness);
                            break;
                        case SiEConfigParameters.ModelBuildHeightMaximum:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDimensionHeightMax);
                            break;
                        case SiEConfigParameters.ModelBuildHeightMinimum:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDimensionHeightMin);
                            break;
                        case SiEConfigParameters.ModelDitchingAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDitchingAngle);
                            break;
                        case SiEConfigParameters.ModelLateralSpace:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelLateralSpace);
                            break;
                        case SiEConfigParameters.ModelSideLabelEnabled:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelSideLabelEnabled);
                            break;
                        case SiEConfigParameters.ModelSideLabelHeight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelSideLabelHeight);
                            break;
                        case SiEConfigParameters.ModelSideLabelThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelSideLabelThickness);
                            break;
                        case SiEConfigParameters.ModelBaseplatePinSafety:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplatePinSafety);
                            break;
                        case SiEConfigParameters.ModelBridgePinThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBridgePinThickness);
                            break;
                        case SiEConfigParameters.ModelCaveAllowFullJaws:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelCaveAllowFullJaws);
                            break;
                        case SiEConfigParameters.ModelStackingInterSegmentClearance:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelStackingInterSegmentClearance);
                            break;
                        case SiEConfigParameters.ModelBaseplateOcclusalSpace:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBaseplateOcclusalSpace);
                            break;
                        case SiEConfigParameters.ModelBridgeDivergenceAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBridgeDivergationAngle);
                            break;
                        case SiEConfigParameters.ModelBuildDepthMaximum:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDimensionWidthMax);
                            break;
                        case SiEConfigParameters.ModelStackingExportUndetached:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelStackingExportUnditched);
                            break;
                        case SiEConfigParameters.ModelAssertMinimumBuildAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelAssertMinimumBuildAngle);
                            break;
                        case SiEConfigParameters.ModelBridgeFreeLength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelBridgeFreeLength);
                            break;
                        case SiEConfigParameters.ModelCaveLabelEnabled:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelCaveEnabled);
                            break;
                        case SiEConfigParameters.ModelCaveLabelMarginThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelCaveLateralThickness);
                            break;
                        case SiEConfigParameters.ModelCaveLabelOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelCaveOcclusalThickness);
                            break;
                        case SiEConfigParameters.ModelMinimalBuildAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelMinimumBuildAngle);
                            break;
                        case SiEConfigParameters.ModelVirtualGingivaDepthMaxBuccolingual:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDitchingHeightMin);
                            break;
                        case SiEConfigParameters.ModelVirtualGingivaDepthMaxMesiodistal:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelDitchingHeightMin);
                            break;
                        case SiEConfigParameters.ModelSegmentationCutWidth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelSegmentationCutWidth);
                            break;
                        case SiEConfigParameters.ModelStackingExportStacked:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.ModelStackingExportStacked);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Articulator parameters each map to a VirtualArticulator key. This is also the
                // group for which InitiatePresets keeps the Add button collapsed.
                case SiEParameterGroup.Virtual_Articulator:
                    switch (parameter)
                    {
                        case SiEConfigParameters.VirtualArticultorArms:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorArms);
                            break;
                        case SiEConfigParameters.VirtualArticultorBase:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBase);
                            break;
                        case SiEConfigParameters.VirtualArticultorHeight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorHeight);
                            break;
                        case SiEConfigParameters.VirtualArticultorSagittalRight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorSagitalRight);
                            break;
                        case SiEConfigParameters.VirtualArticultorSagittalLeft:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorSagitalLeft);
                            break;
                        case SiEConfigParameters.VirtualArticultorBennetRight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBennetRight);
                            break;
                        case SiEConfigParameters.VirtualArticultorBennetLeft:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBennetLeft);
                            break;
                        case SiEConfigParameters.VirtualArticultorBennetSideShiftRight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBennetSideShiftRight);
                            break;
                        case SiEConfigParameters.VirtualArticultorBennetSideShiftLeft:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBennetSideShiftLeft);
                            break;
                        case SiEConfigParameters.VirtualArticultorBalkwill:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorBalkwill);
                            break;
                        case SiEConfigParameters.VirtualArticultorIncludeRestorations:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VirtualArticulatorIncludeRestorations);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Attachment parameters, including Bridge_Length and Bridge_Width, map to
                // Attachment keys.
                case SiEParameterGroup.Attachment:
                    switch (parameter)
                    {
                        case SiEConfigParameters.Attachment_Diameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentDiameter);
                            break;
                        case SiEConfigParameters.Bridge_Length:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentBridgeLength);
                            break;
                        case SiEConfigParameters.Bridge_Width:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentBridgeWidth);
                            break;
                        case SiEConfigParameters.GingivaDistance:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentGingivaDistance);
                            break;
                        case SiEConfigParameters.Attachment_Height:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentHeight);
                            break;
                        case SiEConfigParameters.ShoulderOffset:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentShoulderOffset);
                            break;
                        case SiEConfigParameters.SpacerValue:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentSpacerValue);
                            break;
                        case SiEConfigParameters.Shoulder:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentShoulder);
                            break;
                        case SiEConfigParameters.GingivaAdaption:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.AttachmentGingivaAdaption);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                case SiEParameterGroup.Veneer:
                    switch (parameter)
                    {
                        case SiEConfigParameters.MinimalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMinimalThickness);
                            break;
                        case SiEConfigParameters.Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerSpacer);
                            break;
                        case SiEConfigParameters.OcclusalOffset:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerOcclusalOffset);
                            break;
                        case SiEConfigParameters.MarginThickness:
                            // Veneer margin thickness again uses a configuration-provided key, and
                            // its margin ramp thickness maps to VeneerMarginRampWidth.
                            currentResourceKey = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.Veneer_MarginThickness_StyleResourceKey;
                            break;
                        case SiEConfigParameters.RegardInstrumentGeometrie:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.RemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerRemoveUndercuts);
                            break;
                        case SiEConfigParameters.MarginRampThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMarginRampWidth);
                            break;
                        case SiEConfigParameters.MarginRampAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerMarginRampAngle);
                            break;
                        case SiEConfigParameters.ToothSelectionRemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.VeneerRemoveUndercuts);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Each Bar_ parameter maps to its own Bar key.
                case SiEParameterGroup.Bar:
                    switch (parameter)
                    {
                        case SiEConfigParameters.Bar_BarHeight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarHeight);
                            break;
                        case SiEConfigParameters.Bar_BarWidth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarWidth);
                            break;
                        case SiEConfigParameters.Bar_InterdentalSpace:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarInterdentalSpace);
                            break;
                        case SiEConfigParameters.Bar_Smoothing:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarSmoothing);
                            break;
                        case SiEConfigParameters.Bar_ConeAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarConeAngle);
                            break;
                        case SiEConfigParameters.Bar_StraightSegment:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarStraightSegment);
                            break;
                        case SiEConfigParameters.Bar_AdaptEnds:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarAdaptEnds);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // PonticInlay uses the PonticBottomLayer keys plus the shared
                // PushOffOutsideBaseline key.
                case SiEParameterGroup.PonticInlay:
                    switch (parameter)
                    {
                        case SiEConfigParameters.Substructure_GingivalSpacing:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticBottomLayerGingivalSpacing);
                            break;
                        case SiEConfigParameters.Substructure_LingualOpeningAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticBottomLayerLingualOpeningAngle);
                            break;
                        case SiEConfigParameters.TelescopeAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PonticBottomLayerTelescopeAngle);
                            break;
                        case SiEConfigParameters.PushOffOutsideBaseline:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.PushOffOutsideBaseline);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The crown top layer has its own keys for most parameters. Preselection reuses
                // the biogeneric keys, and tooth-selection undercuts shares the RemoveUndercuts
                // key.
                case SiEParameterGroup.CrownTopLayer:
                    switch (parameter)
                    {
                        case SiEConfigParameters.MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerMinimalOcclusalThickness);
                            break;
                        case SiEConfigParameters.MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerMinimalRadialThickness);
                            break;
                        case SiEConfigParameters.OcclusalOffset:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerOcclusalOffset);
                            break;
                        case SiEConfigParameters.Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerSpacer);
                            break;
                        case SiEConfigParameters.SpacerOcclusal:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerSpacerOcclusal);
                            break;
                        case SiEConfigParameters.SpacerRadial:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerSpacerRadial);
                            break;
                        case SiEConfigParameters.RemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerRemoveUndercuts);
                            break;
                        case SiEConfigParameters.RegardInstrumentGeometrie:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.AproximalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerAproximalContactStrength);
                            break;
                        case SiEConfigParameters.OcclusalContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerOcclusalContactStrength);
                            break;
                        case SiEConfigParameters.DynamicContactStrength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerDynamicContactStrength);
                            break;
                        case SiEConfigParameters.PreselectionAnterior:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionAnterior);
                            break;
                        case SiEConfigParameters.PreselectionPosterior:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BiogenericPreselectionPosterior);
                            break;
                        case SiEConfigParameters.ToothSelectionRemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CrownTopLayerRemoveUndercuts);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The bar abutment bottom layer uses BarAbutment keys, except gingival depth,
                // which takes the common GingivalDepth key that several groups share.
                case SiEParameterGroup.BarAbutmentBottomLayer:
                    switch (parameter)
                    {
                        case SiEConfigParameters.BarAbutment_BottomLayer_MinimalOcclusalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarAbutmentAnatomicMinimalThicknessOcclusal);
                            break;
                        case SiEConfigParameters.BarAbutment_BottomLayer_MinimalRadialThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarAbutmentAnatomicMinimalThicknessRadial);
                            break;
                        case SiEConfigParameters.BarAbutment_BottomLayer_GingivalPlacementPressure:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarAbutmentAnatomicGingivalPlacementPressure);
                            break;
                        case SiEConfigParameters.BarAbutment_BottomLayer_GingivalDepth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivalDepth);
                            break;
                        case SiEConfigParameters.BarAbutment_BottomLayer_BarAbutmentTelescopeAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BarAbutmentAbutmentFrameworkTelescopeAngle);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Gingiva and Gingival are separate groups, but both send
                // ToothSelectionRemoveUndercuts to GingivaRemoveUndercuts.
                case SiEParameterGroup.Gingiva:
                    switch (parameter)
                    {
                        case SiEConfigParameters.CleaningSpacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaCleaningSpacer);
                            break;
                        case SiEConfigParameters.Gingiva_Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaSpacer);
                            break;
                        case SiEConfigParameters.ImplantSpacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaImplantSpacer);
                            break;
                        case SiEConfigParameters.Gingiva_MinimalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaMinimalThickness);
                            break;
                        case SiEConfigParameters.Gingiva_MarginThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaMarginThickness);
                            break;
                        case SiEConfigParameters.RegardInstrumentGeometrie:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaRegardInstrumentGeometrie);
                            break;
                        case SiEConfigParameters.RemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaRemoveUndercuts);
                            break;
                        case SiEConfigParameters.Gingiva_SmoothPalatina:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaSmoothPalatinum);
                            break;
                        case SiEConfigParameters.ToothSelectionRemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaRemoveUndercuts);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                case SiEParameterGroup.Gingival:
                    switch (parameter)
                    {
                        case SiEConfigParameters.TelescopeAngle:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaTelescopeAngle);
                            break;
                        case SiEConfigParameters.ToothSelectionRemoveUndercuts:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.GingivaRemoveUndercuts);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // UseBushingCut, SpoonHead_Diameter and GlueDistance share their keys with the
                // bushing groups below.
                case SiEParameterGroup.Sinter:
                    switch (parameter)
                    {
                        case SiEConfigParameters.UseBushingCut:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.UseBushing);
                            break;
                        case SiEConfigParameters.SpoonHead_Diameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonHeadDiameter);
                            break;
                        case SiEConfigParameters.Bushing_GuideThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingGuideThickness);
                            break;
                        case SiEConfigParameters.Bushing_Diameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingDiameter);
                            break;
                        case SiEConfigParameters.Bushing_InnerDiameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingInnerDiameter);
                            break;
                        case SiEConfigParameters.Bushing_Height:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingHeight);
                            break;
                        case SiEConfigParameters.GlueDistance:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingGlueSafetyDistance);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The lip and simple bushing groups share one table.
                case SiEParameterGroup.BushingBushingLip:
                case SiEParameterGroup.BushingBushingSimple:
                    switch (parameter)
                    {
                        case SiEConfigParameters.UseBushingCut:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.UseBushing);
                            break;
                        case SiEConfigParameters.Bushing_Ring:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingLipDiameter);
                            break;
                        case SiEConfigParameters.Bushing_RingHeight:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingLipHeight);
                            break;
                        case SiEConfigParameters.GlueDistance:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingGlueSafetyDistance);
                            break;
                        case SiEConfigParameters.DrillHead_Diameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonBushingDiameter);
                            break;
                        case SiEConfigParameters.DrillHead_Height:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonBushingHeight);
                            break;
                        case SiEConfigParameters.SpoonHead_Diameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonHeadDiameter);
                            break;
                        case SiEConfigParameters.SpoonHead_Height_Manuf:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonHeadHeightManufacturer);
                            break;
                        case SiEConfigParameters.SpoonHead_Height_Evvovik:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SpoonHeadHeightEvvovik);
                            break;
                        case SiEConfigParameters.DrillLength:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.DrillLength);
                            break;
                        case SiEConfigParameters.Bushing_ImplantToBushingTop:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingTipToImplantTop);
                            break;
                        case SiEConfigParameters.Bushing_ImplantFromBushingTop:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.BushingTopToImplantTip);
                            break;
                        case SiEConfigParameters.Bushing_OpenIncludeEvvovikDrillKey:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.UseEvvovikDrillKey);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // Cavity design has only two mapped parameters.
                case SiEParameterGroup.CavityDesign:
                    switch (parameter)
                    {
                        case SiEConfigParameters.CavityIdeal:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CavityIdeal);
                            break;
                        case SiEConfigParameters.CavityTolerance:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CavityTolerance);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // All three template groups share one table.
                case SiEParameterGroup.Template:
                case SiEParameterGroup.TemplateMilled:
                case SiEParameterGroup.TemplatePrinted:
                    switch (parameter)
                    {
                        case SiEConfigParameters.Template_Spacer:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.TemplateSpacer);
                            break;
                        case SiEConfigParameters.Template_Thickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.TemplateThickness);
                            break;
                        case SiEConfigParameters.Template_MinimalThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.TemplateThicknessMin);
                            break;
                        case SiEConfigParameters.Template_MilledBottom:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.TemplateMilledBottom);
                            break;
                        case SiEConfigParameters.Template_ToolDiameter:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.TemplateToolDiameter);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // The nesting group mixes SiOp_Printings_ parameters with the two block wall
                // parameters, each mapped to a Nesting or Sinter key.
                case SiEParameterGroup.EvvovikNest:
                    switch (parameter)
                    {
                        case SiEConfigParameters.SiOp_Printings_Nesting_RondeWall:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingRondeWall);
                            break;
                        case SiEConfigParameters.TopBlockWall:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingBlockWallSide);
                            break;
                        case SiEConfigParameters.SideBlockWall:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingBlockWallTop);
                            break;
                        case SiEConfigParameters.SiOp_Printings_Nesting_ConnectorsXY:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingConnectorsXY);
                            break;
                        case SiEConfigParameters.SiOp_Printings_Nesting_ConnectorsTaperingWidth:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingConnectorTaperingWidth);
                            break;
                        case SiEConfigParameters.SiOp_Printings_Nesting_Spider:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingSpider);
                            break;
                        case SiEConfigParameters.SiOp_Printings_Nesting_Robustness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.NestingRobustness);
                            break;
                        case SiEConfigParameters.SiOp_Printings_Sinter_SupportThickness:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.SinterSupportThickness);
                            break;
                        default:
                            currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                            break;
                    }
                    break;
                // A single-entry group, handled with an if; anything else gets Unknown.
                case SiEParameterGroup.CCTCamHeaterConfig:
                    if (parameter == SiEConfigParameters.CCT_CamHeaterTemperatureSetpoint)
                    {
                        currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.CCTCamHeaterTemperature);
                    }
                    else
                    {
                        currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                    }
                    break;
                // Undefined builds its key from SiEParameterGroup.Undefined rather than a
                // SiEParameterGroupType value, so it differs from the Unknown key returned by
                // every other fallback.
                case SiEParameterGroup.Undefined:
                    currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroup.Undefined);
                    break;
                // Groups without a table fall back to Unknown.
                default:
                    currentResourceKey = new ComponentResourceKey(typeof(SiCParameterEditorItemViewModel), SiEParameterGroupType.Unknown);
                    break;
            }

            // Every branch above assigns the key, so a key is always returned to
            // SetAnimatedControlStyle.
            return currentResourceKey;
        }
        
        #region INotifyPropertyChanged Member

        /// <summary>
        /// Raised by OnPropertyChanged for the properties with notifying setters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call
        /// OnPropertyChanged() with no argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copied to a local before the null check, so a handler removed between the check and
            // the call cannot cause a call on null.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
