/*
 * View model for one compact parameter preset. It builds an item view model for each visible
 * parameter in the preset's list and stores them by parameter ID, with a collection view sorted
 * for display. It runs the close, rename, delete and factory commands. Parameter events, selection
 * across preset groups, name uniqueness and deletion are passed to the SiCCompactParametersManager
 * singleton. Changes to the preset are posted as SiCAPIMessageWFAConfigParametersCompact messages,
 * while ConfirmChangedParameters returns changed values to its caller. Clean removes the event
 * handlers that CreateList attaches.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.CompactParameters;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.Windows;
using FenraNo;
using FenraNo.Collections;
using FenraNo.Commands;
using FenraNo.CustomControls;
using SiESliderState = FenraNo.CustomControls.SiESliderState; // FenraNo has an enum of this name too
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterPresetCompactViewModel : SiCParameterPresetCompactInfoViewModel
    {
        private bool _canBeRenamed = true;
        private bool _canBeDeleted = true;
        private string _title = string.Empty;
        private string _subTitle = string.Empty;

        private SiCParameterEditorCompactItemViewModel _selectedParameter;
        public ICollectionView ParametersListCollection { get; private set; }
        /// <summary>
        /// The setter ignores null, invisible items and the current item. To clear the selection,
        /// use ResetSelectedParameter. Selections in other preset groups are reset before the new
        /// item is stored and marked IsCurrent.
        /// </summary>
        public SiCParameterEditorCompactItemViewModel SelectedParameter
        {
            get { return _selectedParameter; }
            set
            {
                if (value != null && value.IsVisible && value != _selectedParameter)
                {
                    // Selection of compact parameters in other preset groups must be reset
                    // if a preset from a sliders preset group is selected.
                    // Otherwise two entries would be slected (sliders preset group and other preset group)
                    SiCCompactParametersManager.Instance.ResetSelectionInOtherPresetGroups(this.PresetGroup);
                    _selectedParameter = value;
                    _selectedParameter.IsCurrent = true;
                    OnPropertyChanged("SelectedParameter");
                }
            }
        }

        private bool _isEditing;
        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                _isEditing = value;
                OnPropertyChanged("IsEditing");
            }
        }

        /// <summary>
        /// Keyed by ParameterID and filled only by CreateList. It is initialised at declaration, so
        /// it exists, still empty, when the constructor calls OnUpdate.
        /// </summary>
        public SiCObservableDictionary<SiEConfigParameters, SiCParameterEditorCompactItemViewModel> ParametersListVM { get; private set; } = new SiCObservableDictionary<SiEConfigParameters, SiCParameterEditorCompactItemViewModel>();

        /// <summary>
        /// PropertyChanged fires only when the value actually changes; CanBeDeleted below works the
        /// same way.
        /// </summary>
        public override bool CanBeRenamed
        {
            get { return _canBeRenamed; }
            set
            {
                if (_canBeRenamed != value)
                {
                    _canBeRenamed = value;
                    OnPropertyChanged("CanBeRenamed");
                }
            }
        }

        public override bool CanBeDeleted
        {
            get { return _canBeDeleted; }
            set
            {
                if (_canBeDeleted != value)
                {
                    _canBeDeleted = value;
                    OnPropertyChanged("CanBeDeleted");
                }
            }
        }

        private SiCRelayCommand _presetCommand;
        /// <summary>
        /// Created on first access. Its enabled state comes from CanDoPresetCommand, which reads
        /// the command parameter as a string.
        /// </summary>
        public SiCRelayCommand PresetCommand
        {
            get
            {
                if (_presetCommand == null) _presetCommand = new SiCRelayCommand(DoPresetCommand, CanDoPresetCommand);
                return _presetCommand;
            }
        }

        private SiCRelayCommand _confirmCommand;
        public SiCRelayCommand ConfirmCommand
        {
            get
            {
                if (_confirmCommand == null) _confirmCommand = new SiCRelayCommand(DoConfirmCommand, CanDoConfirmCommand);
                return _confirmCommand;
            }
        }

        private SiCRelayCommand _cancelCommand;
        public SiCRelayCommand CancelCommand
        {
            get
            {
                // No can-execute predicate is given, so Cancel is always available.
                if (_cancelCommand == null) _cancelCommand = new SiCRelayCommand(DoCancelCommand);
                return _cancelCommand;
            }
        }

        private bool _textBoxHasKeyboardFocus;
        /// <summary>
        /// When the text box loses focus during a rename, the edit is abandoned and the stored name
        /// is restored. This property raises no change notification.
        /// </summary>
        public bool TextBoxHasKeyboardFocus
        {
            get { return _textBoxHasKeyboardFocus; }
            set
            {
                if (value == false && IsEditing)
                {
                    AbortEditing();
                }
                _textBoxHasKeyboardFocus = value;
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public string SubTitle
        {
            get { return _subTitle; }
            set
            {
                _subTitle = value;
                OnPropertyChanged("SubTitle");
            }
        }

        public bool IsTemporary { get; set; }

        public SiCCompactPresetsGroupControl PresetGroup { get; set; }

        /// <summary>
        /// OriginalValue is set before CreateList because CreateList reads
        /// OriginalValue.m_ParameterList. The dictionary is still empty at this point, so OnUpdate
        /// only updates base state here.
        /// </summary>
        public SiCParameterPresetCompactViewModel(SiSParameterPresetCompactInfo originalValue, SiCCompactPresetsGroupControl presetGroup)
        {
            OriginalValue = originalValue;
            OnUpdate(originalValue);

            // The view wraps the dictionary's values. Its sort order, SortingIndex then
            // ParameterID, must be set before CreateList calls Refresh and UpdateSelection walks
            // the view.
            ParametersListCollection = CollectionViewSource.GetDefaultView(ParametersListVM.Values);
            ParametersListCollection.SortDescriptions.Add(new SortDescription("SortingIndex", ListSortDirection.Ascending));
            ParametersListCollection.SortDescriptions.Add(new SortDescription("ParameterID", ListSortDirection.Ascending));

            CreateHeader();
            CreateList();
            // Assigned after CreateList, so a selection made during construction passes the
            // PresetGroup value that is current at that moment.
            this.PresetGroup = presetGroup;
        }

        /// <summary>
        /// For ordinary presets, header text H and preset name N give the title "H: N". Case data
        /// always gets the fixed customised header instead.
        /// </summary>
        private void UpdateTitle()
        {
            if (!IsCaseData)
            {
                string generalTitle = SiCLanguageManager.TranslateString("IDS_PresetsHeader");
                Title = string.Format("{0}: {1}", generalTitle, PresetName);
            }
            else
            {
                Title = SiCLanguageManager.TranslateString("IDS_PresetsHeaderCustomized");
            }
        }

        private void CreateHeader()
        {
            // Only factory presets get a subtitle; others keep the empty default.
            if (IsFactorySetting)
            {
                SubTitle = SiCLanguageManager.TranslateString("IDS_NotEditablePreset");
            }
            UpdateTitle();
        }

        /// <summary>
        /// Creates entries only for parameters visible under the manager's current group,
        /// configuration, license and split flags. Later lookups by ID therefore skip hidden
        /// parameters through ContainsKey. Slider items are also hooked to current-value changes,
        /// so Clean must unhook both kinds of event.
        /// </summary>
        private void CreateList()
        {
            if (OriginalValue != null && OriginalValue.m_ParameterList != null)
            {
                for (int i = 0; i < OriginalValue.m_ParameterList.Count; i++)
                {
                    SiSParameterValueCompactInfo item = OriginalValue.m_ParameterList[i];

                    bool isVisible = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetIsVisible(
                            item.m_eParameterID,
                            SiCCompactParametersManager.Instance.GetParameterGroup(),
                            SiCCompactParametersManager.Instance.IsInConfiguration,
                            SiCCompactParametersManager.Instance.HasExtendedLicense,
                            SiCCompactParametersManager.Instance.IsSplitted);

                    if (isVisible)
                    {
                        SiCParameterEditorCompactItemViewModel newItem = SiCConfigurationManager.Instance.Configuration.ParameterConfiguration.GetParameterViewModel(item, SiCCompactParametersManager.Instance.GetParameterGroup());
                        newItem.ParentPreset = this;
                        newItem.ParameterChanged += OnParameterChanged;
                        if (newItem is SiCParameterEditorCompactItemSliderViewModel)
                        {
                            (newItem as SiCParameterEditorCompactItemSliderViewModel).ParameterCurrentValueChanged += OnParameterCurrentValueChanged;
                        }
                        ParametersListVM.Add(newItem.ParameterID, newItem);
                    }
                }

                // A first parameter is auto-selected only when the manager reports a single preset
                // group. Refresh then applies the sort to the newly added items.
                if (!SiCCompactParametersManager.Instance.HasMultiplePresetGroups)
                {
                    UpdateSelection();
                }
                ParametersListCollection.Refresh();
            }
        }

        /// <summary>
        /// For enabling the 'Confirm' button, we need to know if a preset has ANY parameter with changed current value. So here we catch the
        /// current value change events and just set the flag on the presets collection views. The flag is evaluated by the button's style trigger.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnParameterCurrentValueChanged(object sender, EventArgs e)
        {
            // Senders that are not sliders count as normal. A slider counts as normal only when
            // its CurrentSliderState is Normal.
            bool normalState = true;
            SiCParameterEditorCompactItemSliderViewModel slider = sender as SiCParameterEditorCompactItemSliderViewModel;
            if (slider != null)
            {
                normalState = slider.CurrentSliderState == SiESliderState.Normal ? true : false;
            }
            SiCCompactParametersManager.Instance.OnPresetHasParameterCurrentValueChanged(this, normalState);
        }

        private void OnParameterChanged(object sender, EventArgs e)
        {
            SiCCompactParametersManager.Instance.OnPresetHasChangedParameter();
        }

        private bool UserConfirmedDelete()
        {
            // Both themes must match for the custom OK/Cancel box; otherwise a Yes/No box is
            // shown. A null translation becomes an empty message text.
            bool isCustomTheme = SiCThemeSettings.CurrentColorScheme == EColorSchemes.xPSFullTransparentPA &&
                SiCThemeSettings.CurrentControlStyle == EControlStyle.xPSFullTransparentPA;

            var messageBoxData = new SiSMessageBoxData()
            {
                eType = isCustomTheme ? EMessageBoxType.CustomOKCancel : EMessageBoxType.YesNo,
                sText = SiCLanguageManager.TranslateString("IDS_DeletePresetMessage") ?? string.Empty,
            };

            SiCMessageBoxWindow.Show(Application.Current.MainWindow, messageBoxData);

            // eResult is read after Show returns, so the answer comes from Show filling
            // messageBoxData.
            return messageBoxData.eResult == EMessageBoxResult.Yes;
        }

        /// <summary>
        /// A null parameter disables the command. Rename and Delete are disabled for read-only
        /// presets, and every other value is enabled.
        /// </summary>
        private bool CanDoPresetCommand(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            SiEPresetCommand commandTask;
            // The return value is ignored, so a string that does not parse leaves commandTask at
            // the enum's default value.
            Enum.TryParse(obj as string, out commandTask);

            bool canDo = true;
            if (commandTask == SiEPresetCommand.Rename || commandTask == SiEPresetCommand.Delete)
            {
                canDo = !IsReadOnly;
            }

            return canDo;
        }

        private void DoPresetCommand(object obj)
        {
            if (obj == null)
            {
                return;
            }

            SiEPresetCommand commandTask;
            Enum.TryParse(obj as string, out commandTask);

            switch (commandTask)
            {
                case SiEPresetCommand.Close:
                    AbortEditing();
                    break;
                case SiEPresetCommand.Rename:
                    StartEditing();
                    break;
                case SiEPresetCommand.Delete:
                    // Order on deletion: the manager removes the preset, Clean unhooks events and
                    // empties the dictionary, and then the message is sent. This order works
                    // because SendMessage reads only the preset's ID, name and group.
                    bool confirmDelete = UserConfirmedDelete();
                    if (confirmDelete)
                    {
                        SiCCompactParametersManager.Instance.DeletePreset(this);
                        Clean();
                        SendMessage(commandTask);
                    }
                    break;
                case SiEPresetCommand.Factory:
                    //This is only a local update, data will be sent by confirm command
                    SiCCompactParametersManager.Instance.ResetDefaultPreset(this);
                    // IsDefault is set before SendMessage because the Factory branch there copies
                    // IsDefault into OriginalValue.m_tsIsDefault.
                    IsDefault = true;
                    SendMessage(commandTask);
                    break;
                default:
                    break;
            }
        }

        private bool CanDoConfirmCommand(object obj)
        {
            // Confirm is enabled only while the edited name is non-empty.
            return !string.IsNullOrEmpty(PresetName);
        }

        private void DoConfirmCommand(object obj)
        {
            ConfirmRename();
        }

        private void DoCancelCommand(object obj)
        {
            AbortEditing();
        }

        /// <summary>
        /// Always sends a one-entry preset list for the current parameter group. Actions other than
        /// Delete, Rename and Factory leave m_eTaskID at its default.
        /// </summary>
        private void SendMessage(SiEPresetCommand action)
        {
            SiSParameterPresetCompactInfo presetInfo = new SiSParameterPresetCompactInfo
            {
                m_sPresetID = this.PresetID,
                m_sPresetName = this.PresetName,
                m_sPresetGroupID = this.PresetGroupID,
            };

            SiSConfigParametersCompactInfo paraInfo = new SiSConfigParametersCompactInfo
            {
                m_eParameterGroup = SiCCompactParametersManager.Instance.GetParameterGroup(),
                m_PresetList = new List<SiSParameterPresetCompactInfo>(),
            };

            switch (action)
            {
                case SiEPresetCommand.Delete:
                    paraInfo.m_eTaskID = SiEConfigParameterTask.DeletePreset;
                    break;
                case SiEPresetCommand.Rename:
                    paraInfo.m_eTaskID = SiEConfigParameterTask.RenamePreset;
                    // The order matters here: the message takes the old name before OriginalValue
                    // is overwritten. For example, renaming A to B sends original name A, and
                    // OriginalValue then holds B with A kept as its original name, so a later
                    // AbortEditing restores B.
                    presetInfo.m_sOriginalPresetName = this.OriginalValue.m_sPresetName;
                    OriginalValue.m_sOriginalPresetName = OriginalValue.m_sPresetName;
                    OriginalValue.m_sPresetName = PresetName;
                    break;
                case SiEPresetCommand.Factory:
                    paraInfo.m_eTaskID = SiEConfigParameterTask.ResetPresetToDefault;
                    // for restore factory settings we need the current change value 
                    // to display button with changed back ground
                    OriginalValue.m_tsIsDefault = IsDefault;
                    break;
                default:
                    break;
            }

            paraInfo.m_PresetList.Add(presetInfo);
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAConfigParametersCompact(paraInfo));
        }

        private void StartEditing()
        {
            // Repeated rename requests while already editing change nothing.
            if (!IsEditing)
            {
                IsEditing = true;
                this.SetFocusSwitch = true;
            }
        }

        public void ResetChangedParameters()
        {
            // Only items that report IsValueChanged are reset; hidden parameters have no item and
            // are never touched.
            IEnumerable<SiCParameterEditorCompactItemViewModel> items = ParametersListVM.Values.Where(item => item.IsValueChanged);
            foreach (var item in items)
            {
                item.ResetValue();
            }
        }
        /// <summary>
        /// Creates preset info data based on changed presets only.
        /// If originalSelectedPreset is provided (selected preset before compact window has been opened)
        /// the currently selected preset will be compared to this selected preset.
        /// If no selected parameter is provided all changed presets will be conaverted into preset info.
        /// </summary>
        /// <param name="originalSelectedPreset">Currently selected preset (if null no comparison will be performed)</param>
        /// <returns>Preset info data</returns>
        public SiSParameterPresetCompactInfo ConfirmChangedParameters(SiCParameterPresetCompactViewModel originalSelectedPreset = null)
        {
            // The result always carries this preset's ID, name and group, even when the parameter
            // list stays empty.
            SiSParameterPresetCompactInfo newInfo = new SiSParameterPresetCompactInfo();
            newInfo.m_ParameterList = new List<SiSParameterValueCompactInfo>();

            newInfo.m_sPresetID = PresetID;
            newInfo.m_sPresetName = PresetName;
            newInfo.m_sPresetGroupID = PresetGroupID;

            if (originalSelectedPreset != null)
            {
                // In comparison mode, a parameter is skipped if it is missing from the other
                // preset or if the two items differ in type. Sliders are compared in core units: a
                // current value of 3 here against 5 there adds this parameter. Item types other
                // than slider and check box are never added.
                foreach (var param in ParametersListVM.Values)
                {
                    var originalSelectedParam = originalSelectedPreset.ParametersListVM.Values.FirstOrDefault(parameter => parameter.ParameterID == param.ParameterID);
                    if (originalSelectedParam != null)
                    {
                        if (param is SiCParameterEditorCompactItemSliderViewModel && originalSelectedParam is SiCParameterEditorCompactItemSliderViewModel)
                        {
                            if ((param as SiCParameterEditorCompactItemSliderViewModel).CurrentValueInCoreUnit() !=
                                (originalSelectedParam as SiCParameterEditorCompactItemSliderViewModel).CurrentValueInCoreUnit())
                            {
                                newInfo.m_ParameterList.Add(param.ConfirmChange());
                            }
                        }
                        else if (param is SiCParameterEditorCompactItemCheckBoxViewModel && originalSelectedParam is SiCParameterEditorCompactItemCheckBoxViewModel)
                        {
                            if ((param as SiCParameterEditorCompactItemCheckBoxViewModel).IsChecked != (originalSelectedParam as SiCParameterEditorCompactItemCheckBoxViewModel).IsChecked)
                            {
                                newInfo.m_ParameterList.Add(param.ConfirmChange());
                            }
                        }
                    }
                }
            }
            else
            {
                // ToList fixes the set of changed items before any ConfirmChange call runs, so
                // changes that ConfirmChange makes to the items do not affect which ones are
                // collected.
                List<SiCParameterEditorCompactItemViewModel> items = ParametersListVM.Values.Where(item => item.IsValueChanged).ToList();
                foreach (var item in items)
                {
                    newInfo.m_ParameterList.Add(item.ConfirmChange());
                }
            }

            return newInfo;
        }

        public bool GetHasChangedParameter()
        {
            // Only visible changed items count, unlike ConfirmChangedParameters, which does not
            // check IsVisible.
            var result = ParametersListVM.Values.FirstOrDefault(item => item.IsValueChanged && item.IsVisible);
            return result != null;
        }

        /// <summary>
        /// After this the preset has no parameter items, so ID-based updates, resets and selection
        /// find nothing until the object is rebuilt.
        /// </summary>
        public void Clean()
        {
            foreach (var item in ParametersListVM.Values)
            {
                if (item is SiCParameterEditorCompactItemSliderViewModel)
                {
                    (item as SiCParameterEditorCompactItemSliderViewModel).ParameterCurrentValueChanged -= OnParameterCurrentValueChanged;
                }
                item.ParameterChanged -= OnParameterChanged;
            }

            ParametersListVM.Clear();
        }

        /// <summary>
        /// Only slider items receive the new current values. IDs without an item are ignored, as is
        /// a null info.
        /// </summary>
        public void UpdateDependencies(SiSParameterPresetCompactInfo info)
        {
            if (info != null)
            {
                foreach (SiSParameterValueCompactInfo item in info.m_ParameterList)
                {
                    SiEConfigParameters id = item.m_eParameterID;
                    if (ParametersListVM.ContainsKey(id))
                    {
                        if (ParametersListVM[id] is SiCParameterEditorCompactItemSliderViewModel parameter)
                        {
                            parameter.UpdateCurrentValue(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has no effect when not editing, so Close and a focus loss are harmless outside a rename.
        /// It restores the name last stored in OriginalValue.
        /// </summary>
        public void AbortEditing()
        {
            if (IsEditing)
            {
                IsEditing = false;
                this.SetFocusSwitch = false;
                PresetName = OriginalValue.m_sPresetName;
            }
        }

        public void ConfirmRename()
        {
            // IsEditing is cleared first, so a later loss of text-box focus does not run
            // AbortEditing and revert the new name.
            if (IsEditing)
            {
                IsEditing = false;
                // A name that clashes with another preset is replaced by one the manager
                // generates. If the final name equals the stored one, no title update and no
                // message follow.
                if (SiCCompactParametersManager.Instance.CheckPresetNameExists(PresetName, this))
                {
                    PresetName = SiCCompactParametersManager.Instance.CreateNewPresetName(PresetName, this);
                }

                if (PresetName != OriginalValue.m_sPresetName)
                {
                    UpdateTitle();
                    SendMessage(SiEPresetCommand.Rename);
                }
            }
        }


        public void ResetToFactorySettings()
        {
            // Goes through the stored parameter list but resets only parameters that have an item,
            // meaning those that were visible when the list was built.
            if (OriginalValue != null && OriginalValue.m_ParameterList != null)
            {
                foreach (SiSParameterValueCompactInfo item in OriginalValue.m_ParameterList)
                {
                    SiEConfigParameters id = item.m_eParameterID;
                    if (ParametersListVM.ContainsKey(id))
                    {
                        ParametersListVM[id].ResetToFactoryValue();
                    }
                }
            }
        }

        public void UpdateSelection()
        {
            // Runs only when items exist, nothing is selected and this preset is selected. It
            // walks the sorted view, so the first visible item in SortingIndex then ParameterID
            // order is chosen, and the loop runs at most once per dictionary entry.
            if (ParametersListVM.Count > 0 && SelectedParameter == null && IsSelected)
            {
                var iterator = ParametersListCollection.GetEnumerator();
                iterator.MoveNext();
                for (var i = 0; i < ParametersListVM.Count; i++)
                {
                    if (iterator.Current is SiCParameterEditorCompactItemViewModel item)
                    {
                        if (item.IsVisible)
                        {
                            SelectedParameter = item;
                            break;
                        }
                    }
                    iterator.MoveNext();
                }
            }
        }

        public void ResetSelectedParameter()
        {
            // Writes the field directly, bypassing the setter's null check and the manager call;
            // the previous item's IsCurrent is left unchanged.
            _selectedParameter = null;
            OnPropertyChanged("SelectedParameter");  
        }

        protected override void OnUpdate(SiSParameterPresetCompactInfo updateInfo)
        {
            base.OnUpdate(updateInfo);

            // Passes each incoming parameter info to the matching item as its new OriginalValue;
            // IDs without an item are ignored.
            foreach (SiSParameterValueCompactInfo item in updateInfo.m_ParameterList)
            {
                SiEConfigParameters id = item.m_eParameterID;
                if (ParametersListVM.ContainsKey(id))
                {
                    SiCParameterEditorCompactItemViewModel parameter = ParametersListVM[id];
                    parameter.OriginalValue = item;
                }
            }
        }

        protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);

            // On becoming selected, a parameter is chosen if none is. The manager then gets
            // SelectedParameter, which stays null when no visible item exists.
            if (IsSelected)
            {
                if (SelectedParameter == null)
                {
                    UpdateSelection();
                }
                SiCCompactParametersManager.Instance.SetAnimatedControlStyle(SelectedParameter);
            }
        }
    }
}
