/*
 * Represents one preset in the preset list and manages renaming it in place. Preset messages set
 * the raw header and the default, factory, editable, new-enabled and renaming flags, each only
 * when that field is present. The displayed Header is then rebuilt from the raw header, with a
 * translated suffix for factory presets. A rename starts through the Rename command or a renaming
 * flag and caches the current header. It ends either by confirming, which raises Rename, or by
 * aborting, which restores the cached header and raises RenameAbort. Confirming happens through
 * the Confirm command, a loss of keyboard focus, or a user selection change.
 */
namespace SiCommonGUI.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using VelleVan.Consts;
    using SiCommonGUI.Presentation;
    using FenraNo;
    using FenraNo.Manager;

    /// <summary>
    /// PresetEditorItemViewModel
    /// </summary>
    public class SiCPresetEditorItemViewModel :
        SiCMasterDetailControlItemViewModel<SiSParameterPresetsInfo, SiEPresetCommand>
    {
        #region CachedProperties

        #region Header
        /// <summary>
        /// Works as the cache of the content value
        /// > <see cref="Header"/>
        /// This will be shown in frontend after edition (depending on setting)
        /// </summary>
        public string HeaderCache { get; private set; }
        #endregion Header

        #endregion CachedProperties

        #region property

        #region IsKeyboardFocused dependency property
        /// <summary>
        /// When this flag turns false, the callback confirms any running rename, so leaving the
        /// text box commits the new name.
        /// </summary>
        public static readonly DependencyProperty IsKeyboardFocusedProperty =
            DependencyProperty.Register("IsKeyboardFocused",
                                        typeof(bool),
                                        typeof(SiCPresetEditorItemViewModel),
                                        new FrameworkPropertyMetadata(false,
                                        new PropertyChangedCallback(IsKeyboardFocusedPropertyChanged))
            );

        [Browsable(false)]
        public bool IsKeyboardFocused
        {
            get { return (bool)this.GetValue(IsKeyboardFocusedProperty); }
            set { this.SetValue(IsKeyboardFocusedProperty, value); }
        }

        private static void IsKeyboardFocusedPropertyChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // Acts only on this type when the new value is false; gaining focus does nothing.
            SiCPresetEditorItemViewModel item = sender as SiCPresetEditorItemViewModel;
            if (item != null
                && args.NewValue != null
                && !(bool)args.NewValue)
            {
                item.ConfirmEdit();
            }
        }
        #endregion IsKeyboardFocused dependency property

        #region IsTextEditable dependency property

        /// <summary>
        /// True while the header is being edited: StartEdit sets it, ConfirmEdit and AbortEdit
        /// clear it, and it alone decides whether Confirm and Cancel can run.
        /// </summary>
        public static readonly DependencyProperty IsTextEditableProperty =
            DependencyProperty.Register("IsTextEditable", typeof(bool), typeof(SiCPresetEditorItemViewModel));

        [Browsable(false)]
        public bool IsTextEditable
        {
            get { return (bool)this.GetValue(IsTextEditableProperty); }
            set { this.SetValue(IsTextEditableProperty, value); }
        }
        #endregion IsTextEditable dependency property

        #region IsPresetEditable dependency property

        /// <summary>
        /// Set from m_bIsEditable; OnCanMasterDetailCommandExecute uses it to allow or block Delete
        /// and Rename.
        /// </summary>
        public static readonly DependencyProperty IsPresetEditableProperty =
            DependencyProperty.Register("IsPresetEditable", typeof(bool), typeof(SiCPresetEditorItemViewModel));

        /// <summary>
        /// Determines whether a preset can be edited (by field in the message object)
        /// </summary>
        [Browsable(false)]
        public bool IsPresetEditable
        {
            get { return (bool)this.GetValue(IsPresetEditableProperty); }
            set { this.SetValue(IsPresetEditableProperty, value); }
        }
        #endregion IsPresetEditable dependency property

        #region IsFactory dependency property

        /// <summary>
        /// For factory presets, InvalidateHeader appends the translated not-editable text to the
        /// displayed header.
        /// </summary>
        public static readonly DependencyProperty IsFactoryProperty =
            DependencyProperty.Register("IsFactory", typeof(bool), typeof(SiCPresetEditorItemViewModel));

        /// <summary>
        /// This preset is a factory preset
        /// </summary>
        [Browsable(false)]
        public bool IsFactory
        {
            get { return (bool)this.GetValue(IsFactoryProperty); }
            set { this.SetValue(IsFactoryProperty, value); }
        }
        #endregion IsFactory dependency property

        #region IsDefault dependency property

        public static readonly DependencyProperty IsDefaultProperty =
            DependencyProperty.Register("IsDefault", typeof(bool), typeof(SiCPresetEditorItemViewModel));
        /// <summary>
        /// This preset is the default preset
        /// </summary>
        [Browsable(false)]
        public bool IsDefault
        {
            get { return (bool)this.GetValue(IsDefaultProperty); }
            set { this.SetValue(IsDefaultProperty, value); }
        }
        #endregion IsDefault dependency property

        #region IsNewEnabled dependency property

        /// <summary>
        /// Defaults to true, so the New icon stays enabled until a message carries m_bNewEnabled
        /// set to false.
        /// </summary>
        public static readonly DependencyProperty IsNewEnabledProperty =
            DependencyProperty.Register(
                "IsNewEnabled",
                typeof(bool),
                typeof(SiCPresetEditorItemViewModel),
                new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Steuert ob das New icon enabled ist.
        /// </summary>
        [Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [Description("Steuert ob das New icon enabled ist.")]
        public bool IsNewEnabled
        {
            get { return (bool)this.GetValue(IsNewEnabledProperty); }
            set { this.SetValue(IsNewEnabledProperty, value); }
        }
        #endregion IsNewEnabled dependency property


        #endregion property  
        #region ctor/dtor

        /// <summary>
        /// Standard constructor
        /// </summary>
        public SiCPresetEditorItemViewModel()
            : this(null)
        {
        }

        /// <summary>
        /// Constructor with OriginalValue
        /// </summary>
        public SiCPresetEditorItemViewModel(SiSParameterPresetsInfo originalValue)
            : base(originalValue)
        {
            this.InitInstance();
        }

        private void InitInstance()
        {
        }

        #endregion ctor/dtor

        #region operations

        /// <summary>
        /// Header as it was when editing started; AbortEdit puts it back.
        /// </summary>
        private string _headerInputCache = null;

        /// <summary>
        /// Rebuilds the displayed Header from HeaderCache. Example: with HeaderCache "Preset 1" on
        /// a factory preset, Header becomes "Preset 1", a space and the translated not-editable
        /// text. SetCurrentValue changes the value without replacing a binding on HeaderProperty.
        /// </summary>
        private void InvalidateHeader()
        {
            string newHeader = this.HeaderCache;            
            if (this.IsFactory)
            {
                newHeader += " " + SiCLanguageManager.TranslateString("IDS_NotEditablePreset");                
            }

            this.SetCurrentValue(HeaderProperty, newHeader);
        }

        /// <summary>
        /// Cancel doing a text edit operation
        /// </summary>
        public void AbortEdit()
        {
            // Does nothing when no edit is running, so RenameAbort is raised at most once per
            // edit.
            if (this.IsTextEditable)
            {
                this.IsTextEditable = false;
                this.Header = _headerInputCache;

                this.RaiseMasterDetailActionTriggered(SiEPresetCommand.RenameAbort);
            }
        }

        /// <summary>
        /// Starts the text edit operation
        /// </summary>
        private void StartEdit()
        {
            // Only the first call of an edit caches the header and sets SetFocusSwitch; a repeated
            // StartEdit keeps the original text for AbortEdit.
            if (!this.IsTextEditable)
            {
                this.IsTextEditable = true;
                this.SetFocusSwitch = true;
                this._headerInputCache = this.Header;
            }
        }

        /// <summary>
        /// Confirm a preset name edit and send it to the server
        /// </summary>
        private void ConfirmEdit()
        {
            // Unlike AbortEdit, this keeps the edited Header and passes the result on by raising
            // Rename.
            if (this.IsTextEditable)
            {
                this.IsTextEditable = false;

                this.RaiseMasterDetailActionTriggered(SiEPresetCommand.Rename);
            }
        }

        #endregion operations

        #region overrides

        /// <summary>
        /// Get the automation id as header
        /// </summary>
        /// <returns></returns>
        protected override string OnGetAutomationId()
        {
            // The automation id is the raw header without the factory suffix; it is empty when
            // there is no original value or no header yet.
            string result = string.Empty;

            if (this.OriginalValue != null)
            {
                result = this.HeaderCache ?? string.Empty;
            }

            return result;
        }


        /// <summary>
        /// OnUpdate message
        /// </summary>
        protected override void OnUpdate(SiSParameterPresetsInfo updateValue)
        {
            // The base update runs first; a null message then changes nothing here.
            base.OnUpdate(updateValue);
            if (updateValue != null)
            {
                // A header value that IsIgnore accepts leaves HeaderCache unchanged.
                if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
                {
                    this.HeaderCache = updateValue.m_sHeader;
                }
                
                // Each flag is copied only when the message carries a value for it, so absent
                // fields keep their previous state.
                if(updateValue.m_bIsDefault.HasValue && updateValue.m_bIsDefault.HasValue)
                {
                    this.IsDefault = updateValue.m_bIsDefault.Value;    
                }

                if(updateValue.m_bIsFactory.HasValue && updateValue.m_bIsFactory.HasValue)
                {
                    this.IsFactory = updateValue.m_bIsFactory.Value;    
                }
                if (updateValue.m_bNewEnabled.HasValue && updateValue.m_bNewEnabled.HasValue)
                {
                    this.IsNewEnabled = updateValue.m_bNewEnabled.Value;
                }
                
                if (updateValue.m_bIsEditable.HasValue && updateValue.m_bIsEditable.HasValue)
                {
                    this.IsPresetEditable = updateValue.m_bIsEditable.Value;
                }

                if(updateValue.m_bIsUnderRenaming.HasValue && updateValue.m_bIsUnderRenaming.HasValue)
                {
                    // Starting an edit is queued on the dispatcher at Loaded priority instead of
                    // running at once, while a false flag aborts immediately.
                    if(updateValue.m_bIsUnderRenaming == true)
                    {
                        this.Dispatcher.BeginInvoke(new System.Action(
                            () => {this.StartEdit();}),
                             priority: System.Windows.Threading.DispatcherPriority.Loaded);
                    }
                    else 
                    {
                        this.AbortEdit();
                    }

                }

                // Runs after any AbortEdit above, so the header rebuilt from HeaderCache replaces
                // the restored input text.
                this.InvalidateHeader();
            }
            
        }

        /// <summary>
        /// OnUpdate message original value
        /// </summary>
        protected override void OnUpdateOriginalValue(SiSParameterPresetsInfo updateValue)
        {
            // Copies each field the message carries into OriginalValue, so it holds the latest
            // value received for that field; m_bIsUnderRenaming is stored here but acted on only
            // in OnUpdate.
            base.OnUpdateOriginalValue(updateValue);
            if (updateValue != null)
            {
                if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
                {
                    this.OriginalValue.m_sHeader = updateValue.m_sHeader;
                }

                if (updateValue.m_bIsDefault.HasValue && updateValue.m_bIsDefault.HasValue)
                {
                    this.OriginalValue.m_bIsDefault = updateValue.m_bIsDefault.Value;
                }
                if (updateValue.m_bIsFactory.HasValue && updateValue.m_bIsFactory.HasValue)
                {
                    this.OriginalValue.m_bIsFactory = updateValue.m_bIsFactory.Value;
                }
                
                if (updateValue.m_bNewEnabled.HasValue && updateValue.m_bNewEnabled.HasValue)
                {
                    this.OriginalValue.m_bNewEnabled = updateValue.m_bNewEnabled.Value;
                }

                if (updateValue.m_bIsEditable.HasValue && updateValue.m_bIsEditable.HasValue)
                {
                    this.OriginalValue.m_bIsEditable = updateValue.m_bIsEditable.Value;
                }
                if (updateValue.m_bIsUnderRenaming.HasValue && updateValue.m_bIsUnderRenaming.HasValue)
                {
                    this.OriginalValue.m_bIsUnderRenaming = updateValue.m_bIsUnderRenaming.Value;
                }
            }
        }

        /// <summary>
        /// OnIsSelectedChanged
        /// </summary>
        protected override void OnIsSelectedChanged(EventArgs e)
        {
            // Reacts only to selection changes that are not caused by an update: any running
            // rename is confirmed first, then Selection is raised.
            base.OnIsSelectedChanged(e);
            if (!this.IsUpdating)
            {
                if (this.IsTextEditable)
                {
                    // confirm editing if selection is changing 
                    this.ConfirmEdit();
                }
                this.RaiseMasterDetailActionTriggered(SiEPresetCommand.Selection);
            }
        }

        /// <summary>
        /// Get item height
        /// </summary>
        /// <returns></returns>
        protected override double GetSelectionHeight()
        {
            // Fixed row height for preset items.
            return 44.0;
        }

        /// <summary>
        /// Check whether specified action can be executed, return falise to suppress the action
        /// </summary>
        protected override bool OnCanMasterDetailCommandExecute(SiEPresetCommand action)
        {
            // This item allows every command other than Delete and Rename without checks.
            bool result = true;

            switch (action)
            {
                case SiEPresetCommand.Delete:
                    {
                        result = this.IsPresetEditable;
                        break;
                    }

                case SiEPresetCommand.Rename:
                    {
                        result = this.IsPresetEditable;
                        break;
                    }
                default:
                break;
            }

            return result;
        }

        /// <summary>
        /// Action was executed
        /// </summary>
        protected override void OnMasterDetailCommandExecute(SiEPresetCommand action)
        {

            // Rename only starts local edit mode here, and ConfirmEdit raises the Rename action
            // later; other commands go to the base handling.
            if (action == SiEPresetCommand.Rename)
            {
                StartEdit();
            }
            else

            {
                base.OnMasterDetailCommandExecute(action);
            }
        }

        /// <summary>
        /// Returns true if the specified command can be executed
        /// </summary>
        protected override bool OnCanConfirmCommandExecute()
        {
            // Confirm and Cancel are available only while an edit is running.
            return this.IsTextEditable;
        }
        
        /// <summary>
        /// Returns true if the specified command can be executed
        /// </summary>
        protected override bool OnCanCancelCommandExecute()
        {
            return this.IsTextEditable;
        }

        /// <summary>
        /// Called if confirm was performed
        /// </summary>
        protected override void OnConfirmCommandExecute()
        {
            // Commits through ConfirmEdit, which does nothing outside edit mode.
            this.ConfirmEdit();
        }

        /// <summary>
        /// If cancel command was send
        /// </summary>
        protected override void OnCancelCommandExecute()
        {
            // Cancel restores the header cached at the start of the edit through AbortEdit.
            this.AbortEdit();
        }

        #endregion overrides
    }
}
