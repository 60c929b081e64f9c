/*
 * Represents one preset row in a master/detail preset editor. It mirrors the preset's default,
 * factory, new-enabled, editable and renaming flags into dependency properties, and it runs an
 * inline rename cycle. StartEdit turns on text editing and saves the current header. ConfirmEdit
 * raises eRename, while AbortEdit restores the saved header and raises eRenameAbort. A rename is
 * confirmed when keyboard focus is lost, when a user-driven selection change happens, or through
 * the confirm command. Incoming updates merge only the fields that are set, and they can start or
 * abort a rename.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel
{
    /// <summary>
    ///  Items for SiCPresetEditorControlViewModel.
    /// </summary>
    #region Class SiCPresetEditorItemViewModel
    public class SiCPresetEditorItemViewModel : SiCMasterDetailControlItemViewModel<SiSParameterPresetsInfo, SiEPresetCommand>
    {
        /// <summary>
        /// Holds the header as it was when editing started, and AbortEdit puts it back.
        /// </summary>
        private string _headerInputCache;
        /// <summary>
        /// Defaults to false. The change callback confirms a pending rename when focus goes away.
        /// </summary>
        public static readonly DependencyProperty IsKeyboardFocusedProperty =
            DependencyProperty.Register("IsKeyboardFocused", typeof(bool), typeof(SiCPresetEditorItemViewModel), new FrameworkPropertyMetadata(false, IsKeyboardFocusedPropertyChanged));
        [System.ComponentModel.Browsable(false)]
        public bool IsKeyboardFocused
        {
            get { return (bool)GetValue(IsKeyboardFocusedProperty); }
            set { SetValue(IsKeyboardFocusedProperty, value); }
        }
        private static void IsKeyboardFocusedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCPresetEditorItemViewModel vm = sender as SiCPresetEditorItemViewModel;
            if (vm != null)
            {
                // Callbacks fire only on real changes, so a false value here means focus has just
                // been lost.
                if (args.NewValue != null && ((bool)args.NewValue) == false) //Lost focus
                {
                    vm.ConfirmEdit();
                }
            }
        }
        public static readonly DependencyProperty IsTextEditableProperty =
       DependencyProperty.Register("IsTextEditable", typeof(bool), typeof(SiCPresetEditorItemViewModel));
        [System.ComponentModel.Browsable(false)]
        public bool IsTextEditable
        {
            get { return (bool)GetValue(IsTextEditableProperty); }
            set { SetValue(IsTextEditableProperty, value); }
        }

        public static readonly DependencyProperty IsPresetEditableProperty =
            DependencyProperty.Register("IsPresetEditable", typeof(bool), typeof(SiCPresetEditorItemViewModel));
        [System.ComponentModel.Browsable(false)]
        public bool IsPresetEditable
        {
            get { return (bool)GetValue(IsPresetEditableProperty); }
            set { SetValue(IsPresetEditableProperty, value); }
        }

        public static readonly DependencyProperty IsFactoryProperty =
            DependencyProperty.Register("IsFactory", typeof(bool), typeof(SiCPresetEditorItemViewModel));
        [System.ComponentModel.Browsable(false)]
        public bool IsFactory
        {
            get { return (bool)GetValue(IsFactoryProperty); }
            set { SetValue(IsFactoryProperty, value); }
        }

        public static readonly DependencyProperty IsDefaultProperty =
            DependencyProperty.Register("IsDefault", typeof(bool), typeof(SiCPresetEditorItemViewModel));
        [System.ComponentModel.Browsable(false)]
        public bool IsDefault
        {
            get { return (bool)GetValue(IsDefaultProperty); }
            set { SetValue(IsDefaultProperty, value); }
        }
        /// <summary>
        /// Unlike the other flags, this one defaults to true, so the New action stays enabled until
        /// an update turns it off.
        /// </summary>
        public static readonly DependencyProperty IsNewEnabledProperty =
            DependencyProperty.Register("IsNewEnabled", typeof(bool), typeof(SiCPresetEditorItemViewModel), new FrameworkPropertyMetadata(true));
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Steuert ob das New icon enabled ist.")]
        public bool IsNewEnabled
        {
            get { return (bool)GetValue(IsNewEnabledProperty); }
            set { SetValue(IsNewEnabledProperty, value); }
        }

        /// <summary>
        /// Holds the raw header from the model without the factory suffix. It feeds both the
        /// automation id and InvalidateHeader.
        /// </summary>
        public string HeaderCache { get; private set; }
        #region Ctor
        public SiCPresetEditorItemViewModel() : this(null)
        {
        }
        public SiCPresetEditorItemViewModel(SiSParameterPresetsInfo originalValue)
            : base(originalValue)
        {
            InitInstance();
         }
        #endregion ctor
        #region private functions
        private void InitInstance()
        {
        }
        /// <summary>
        /// Builds the displayed header from HeaderCache. For example, "Preset A" on a factory
        /// preset becomes "Preset A" plus a space and the translated not-editable text.
        /// SetCurrentValue changes the value without replacing any binding on Header.
        /// </summary>
        private void InvalidateHeader()
        {
            string tempHeader = HeaderCache;
            if (IsFactory == true)
            {
                tempHeader = tempHeader + " " + SiCLanguageManager.TranslateString("IDS_NotEditablePreset");
            }
            SetCurrentValue(HeaderProperty, tempHeader);
        }
        public void AbortEdit()
        {
            // The guard makes a second abort a no-op, so eRenameAbort is raised once for each
            // edit.
            if (IsTextEditable == true)
            {
                IsTextEditable = false;//Do it this way to avoid trigger SiCMasterDetailActionTriggered twice.
                Header = _headerInputCache;
                RaiseMasterDetailActionTriggered(SiEPresetCommand.eRenameAbort);
            }
        }
        private void StartEdit()
        {
            // The guard keeps a repeated start from overwriting the saved header with text that is
            // already being edited.
            if (IsTextEditable == false)
            {
                IsTextEditable = true;
                // Switches editing on and sets the inherited SetFocusSwitch, before the current
                // header is saved for a possible abort.
                SetFocusSwitch = true;
                _headerInputCache = Header;
            }
        }
        private void ConfirmEdit()
        {
            if (IsTextEditable == true)
            {
                IsTextEditable = false;//Do it this way to avoid trigger SiCMasterDetailActionTriggered twice.
                RaiseMasterDetailActionTriggered(SiEPresetCommand.eRename);
            }
        }
        #endregion
        #region overrides

        protected override string OnGetAutomationId()
        {
            // Returns empty while there is no original value, and otherwise returns the raw
            // header, or empty if that header is null.
            string result = string.Empty;
            if (OriginalValue != null)
            {
                result = HeaderCache ?? string.Empty;
            }
            return result;
        }
        /// <summary>
        /// Gets Called if the model should be updated (before it is assigned).
        /// </summary>
        protected override void OnUpdate(SiSParameterPresetsInfo updateValue)
        {
            // Base handling runs first, and then only the fields that carry a value are applied.
            base.OnUpdate(updateValue);
            if (updateValue != null)
            {
                // A header that matches the ignore template leaves the previous HeaderCache as it
                // is.
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
                {
                    HeaderCache = updateValue.m_sHeader;
                }
                // A null flag means the value is unchanged, so each property keeps its current
                // value unless the update supplies one.
                if (updateValue.m_bIsDefault != null && updateValue.m_bIsDefault != null)
                {
                    IsDefault = updateValue.m_bIsDefault.Value;
                }
                if (updateValue.m_bIsFactory != null && updateValue.m_bIsFactory != null)
                {
                    IsFactory = updateValue.m_bIsFactory.Value;
                }
                if (updateValue.m_bNewEnabled != null && updateValue.m_bNewEnabled != null)
                {
                    IsNewEnabled = updateValue.m_bNewEnabled.Value;
                }
                if (updateValue.m_bIsEditable != null && updateValue.m_bIsEditable != null)
                {
                    IsPresetEditable = updateValue.m_bIsEditable.Value;
                }
                if (updateValue.m_bIsUnderRenaming != null && updateValue.m_bIsUnderRenaming != null)
                {
                    if (updateValue.m_bIsUnderRenaming.Value == true)
                    {
                        // The start of the rename is queued at Loaded priority rather than run
                        // inline, so StartEdit runs after this update has finished.
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            StartEdit();
                        }), DispatcherPriority.Loaded);
                    }
                    else
                    {
                        // A false renaming flag cancels any edit in progress and restores the
                        // saved header, without deferring.
                        AbortEdit();
                    }
                }
                // The header is rebuilt on every non-null update, so a change to the factory flag
                // or the header shows up at once.
                InvalidateHeader();
            }
        }
        /// <summary>
        /// Gets called after the (raw) property value has been updated.
        /// </summary>
        /// <param name="updateValue"></param>
        protected override void OnUpdateOriginalValue(SiSParameterPresetsInfo updateValue)
        {
            // Merges the update into the stored original value with the same filters as OnUpdate.
            // Ignored headers and null flags leave the stored fields untouched, so partial updates
            // add up instead of replacing the whole value.
            base.OnUpdateOriginalValue(updateValue);
            if (updateValue != null)
            {
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
                {
                    OriginalValue.m_sHeader = updateValue.m_sHeader;
                }
                if (updateValue.m_bIsDefault != null && updateValue.m_bIsDefault != null)
                {
                    OriginalValue.m_bIsDefault = updateValue.m_bIsDefault;
                }
                if (updateValue.m_bIsFactory != null && updateValue.m_bIsFactory != null)
                {
                    OriginalValue.m_bIsFactory = updateValue.m_bIsFactory;
                }
                if (updateValue.m_bNewEnabled != null && updateValue.m_bNewEnabled != null)
                {
                    OriginalValue.m_bNewEnabled = updateValue.m_bNewEnabled;
                }
                if (updateValue.m_bIsEditable != null && updateValue.m_bIsEditable != null)
                {
                    OriginalValue.m_bIsEditable = updateValue.m_bIsEditable;
                }
                if (updateValue.m_bIsUnderRenaming != null && updateValue.m_bIsUnderRenaming != null)
                {
                    OriginalValue.m_bIsUnderRenaming = updateValue.m_bIsUnderRenaming;
                }
            }
        }
        protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);
            // Only selection changes outside a model update count as user actions. They confirm
            // any pending rename first and then raise eSelect.
            if (IsUpdating == false)
            {
                if (IsTextEditable == true)
                {
                    ConfirmEdit();
                }
                RaiseMasterDetailActionTriggered(SiEPresetCommand.eSelect);
            }
        }
        protected override double GetSelectionHeight()
        {
            // Every preset row reports a fixed selection height of 44.
            return 44;
        }
        #region CommandImplementations
        protected override bool OnCanMasterDetailCommandExecute(SiEPresetCommand action)
        {
            // Only the two rename commands depend on IsPresetEditable. All other commands,
            // including unknown ones, can always execute.
            bool canExecute = true;
            switch (action)
            {
                case SiEPresetCommand.eRename:
                    canExecute = IsPresetEditable;
                    break;
                case SiEPresetCommand.eRenameConfirm:
                    canExecute = IsPresetEditable;
                    break;
                case SiEPresetCommand.eSelect:
                    break;
                case SiEPresetCommand.eSetDefault:
                    break;
                case SiEPresetCommand.eNew:
                    break;
                default:
                    break;
            }
            return canExecute;
        }
        protected override void OnMasterDetailCommandExecute(SiEPresetCommand action)
        {
            // Rename is handled here by entering edit mode and is not passed to the base class.
            // All other commands go to the base implementation.
            if (action == SiEPresetCommand.eRename)
            {
                StartEdit();
            }
            else
            {
                base.OnMasterDetailCommandExecute(action);
            }
        }
        protected override bool OnCanConfirmCommandExecute()
        {
            // Confirm and cancel are available only while the header text is being edited.
            return (IsTextEditable);
        }
        protected override bool OnCanCancelCommandExecute()
        {
            return IsTextEditable;
        }
        protected override void OnConfirmCommandExecute()
        {
            ConfirmEdit();
        }
        protected override void OnCancelCommandExecute()
        {
            AbortEdit();
        }
        #endregion //CommandImplementations
        #endregion
    }

    #endregion //Class SiCPresetEditorItemViewModel    
}
