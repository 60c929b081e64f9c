/*
 * Holds one machine entry of a master-detail editor list and runs the inline rename of its header.
 * A rename starts from the RenameMachine command or from an update whose m_bIsUnderRenaming is
 * true. Starting a rename caches the current Header and sets IsTextEditable. Losing keyboard
 * focus, changing selection or running the confirm command ends the rename and raises
 * RenameMachine to the master. The cancel command, or an update with m_bIsUnderRenaming false,
 * puts the cached Header back. When the user changes the selection, the item also raises
 * SetConfigActive.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using System;
using System.ComponentModel;
using System.Windows;
using FenraNo.Commands;

namespace SiCommonGUI.ViewModel
{
	/// <summary>
	///   Defines a machine Editor list-item viewmodel - class
	/// </summary>
	public class SiCMachineEditorItemViewModel : SiCMasterDetailControlItemViewModel<SiSMachineInfo, SiEGenericMachinesCommand>
	{
		#region Fields
        /// <summary>
        /// Header as it was when the current rename started; AbortEdit restores it. It only means
        /// something while IsTextEditable is true.
        /// </summary>
        private string _headerCache;
		#endregion Fields

		#region Dependency properties

		public static readonly DependencyProperty IsKeyboardFocusedProperty = DependencyProperty.Register(
																								  "IsKeyboardFocused",
																								  typeof(bool),
																								  typeof(SiCMachineEditorItemViewModel),
                                                                                                  new FrameworkPropertyMetadata(false, IsKeyboardFocusedPropertyChanged));

        /// <summary>
        /// Focus loss confirms a rename rather than discarding it. ConfirmEdit does nothing outside
        /// a rename, so ordinary focus changes have no effect.
        /// </summary>
        private static void IsKeyboardFocusedPropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCMachineEditorItemViewModel sender2 = sender as SiCMachineEditorItemViewModel;

            if (sender2 != null && args.NewValue != null)
            {
                if (((bool)args.NewValue) == false)
                {
                    sender2.ConfirmEdit();
                }       
            }
        }

        /// <summary>
        /// Each change of IsTextEditable is passed on to IsTextEditingChanged, with this item as
        /// sender, whether a rename started or ended.
        /// </summary>
        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register(
                                                                                                  "IsTextEditable",
                                                                                                  typeof (bool),
                                                                                                  typeof(SiCMachineEditorItemViewModel),
                                                                                                  new FrameworkPropertyMetadata(false, (sender, args) => (sender as SiCMachineEditorItemViewModel)?.IsTextEditingChanged?.Invoke(sender, args)));

        /// <summary>
        /// Set from m_bIsEditable in OnUpdate. It decides whether SaveMachine and RenameMachine can
        /// execute.
        /// </summary>
        public static readonly DependencyProperty IsMachineEditableProperty = DependencyProperty.Register(
                                                                                                 "IsMachineEditable",
                                                                                                 typeof (bool),
                                                                                                 typeof(SiCMachineEditorItemViewModel));

		#endregion Dependency properties

		#region Properties
		[System.ComponentModel.Browsable(false)]
		public bool IsKeyboardFocused
		{
			get { return (bool)GetValue(IsKeyboardFocusedProperty); }
			set { SetValue(IsKeyboardFocusedProperty, value); }
		}

        [System.ComponentModel.Browsable(false)]
        public bool IsTextEditable
        {
            get { return (bool)GetValue(IsTextEditableProperty); }
            set { SetValue(IsTextEditableProperty, value); }
        }


        [System.ComponentModel.Browsable(false)]
        public bool IsMachineEditable
        {
            get { return (bool)GetValue(IsMachineEditableProperty); }
            set { SetValue(IsMachineEditableProperty, value); }
        }			
		#endregion Properties

		#region Delegates, events, enums and its EventArgs
		/// <summary>
		/// Raised when IsTextEditable changes, that is when a rename starts or ends.
		/// </summary>
		public event DependencyPropertyChangedEventHandler IsTextEditingChanged;
		#endregion Delegates, events, enums and its EventArgs

		#region Constructors
		/// <summary>
		/// A default-constructed item has a null OriginalValue until it is updated.
		/// </summary>
		public SiCMachineEditorItemViewModel()
			: this(null)
        {}

        public SiCMachineEditorItemViewModel(SiSMachineInfo originalValue)
			: base(originalValue)
		{
		}
		#endregion Constructors

		#region Public methods
		/// <summary>
		/// Clears the flag first and then restores the cached Header. Outside a rename it does
		/// nothing, so the cache is never applied when it is out of date.
		/// </summary>
		public void AbortEdit()
        {
            if (IsTextEditable)
            {
                IsTextEditable = false;
                Header = _headerCache;
            }
		}
		#endregion Public methods

		#region Protected methods
        /// <summary>
        /// The guard keeps a second start from caching the text already being edited over the
        /// pre-edit Header. Setting IsTextEditable raises IsTextEditingChanged before the cache is
        /// written.
        /// </summary>
        private void StartEdit()
        {
            if (!IsTextEditable)
            {
                IsTextEditable = true;
                SetFocusSwitch = true;
                _headerCache = Header;
            }
        }       

        /// <summary>
        /// The flag is cleared before RenameMachine is raised, so a later focus loss or confirm
        /// sees no rename and does not raise the action twice. Header keeps the edited text.
        /// </summary>
        private void ConfirmEdit()
	    {
	        if (IsTextEditable)
	        {
                IsTextEditable = false;
                RaiseMasterDetailActionTriggered(SiEGenericMachinesCommand.RenameMachine);
	        }
	    }

        /// <summary>
        ///   Converts a <see cref="SiCommonGUI.ViewModel.SiCMachineEditorItemViewModel"> SiCMachineEditorItemViewModel </see> object to its <see cref="VelleVan.Consts.SiSMachineInfo"> SiSMachineInfo </see> counterpart.
        /// </summary>
        public SiSMachineInfo GetMachineInfo()
        {
            // The deep copy keeps OriginalValue unchanged; only the current Header is laid over
            // the copy.
            SiSMachineInfo result = SiCDeepCopyHelper.DeepCopy(OriginalValue);
            result.m_sHeader = Header;

            return result;
        }

		/// <summary>
		/// Treats the update as partial. Strings marked by SiSStringTemplates.IsIgnore and nullable
		/// flags without a value leave the current state as it is.
		/// </summary>
		protected override void OnUpdate(VelleVan.Consts.SiSMachineInfo updateValue)
		{
			base.OnUpdate(updateValue);

			if (updateValue != null)
			{
				Id = updateValue.m_MachineID;

                if (!SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
                {
                    Header = updateValue.m_sHeader;
                }

                if (!SiSStringTemplates.IsIgnore(updateValue.m_sDescription))
                {
                    Description = updateValue.m_sDescription;
                }

                if (updateValue.m_bIsEditable.HasValue && updateValue.m_bIsEditable.HasValue)
                {
                    IsMachineEditable = updateValue.m_bIsEditable.Value;
                }

                // For example, an update with m_bIsUnderRenaming false during a rename calls
                // AbortEdit, which throws away the typed text and restores the cached Header.
                if (updateValue.m_bIsUnderRenaming.HasValue && updateValue.m_bIsUnderRenaming.HasValue)
                {
                    if (updateValue.m_bIsUnderRenaming.Value)
                    {
                        StartEdit();
                    }
                    else
                    {
                        AbortEdit();
                    }
                }
			}
		}

		/// <summary>
		/// Only the header is mirrored into OriginalValue, which is the base that GetMachineInfo
		/// copies.
		/// </summary>
		protected override void OnUpdateOriginalValue(SiSMachineInfo updateValue)
		{
			base.OnUpdateOriginalValue(updateValue);


			if (updateValue != null)
            {
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sHeader))
                {
                    OriginalValue.m_sHeader = updateValue.m_sHeader;
                }
            }
		}

		/// <summary>
		/// Skipped while IsUpdating, so a selection set by an update raises no action. An open
		/// rename is confirmed first, so RenameMachine goes out before SetConfigActive.
		/// </summary>
		protected override void OnIsSelectedChanged(EventArgs e)
        {
            base.OnIsSelectedChanged(e);
            
            if (!IsUpdating)
            {
                if (IsTextEditable)
                {
                    ConfirmEdit();
                }
              
                RaiseMasterDetailActionTriggered(SiEGenericMachinesCommand.SetConfigActive);
            }
        }

        protected override double GetSelectionHeight()
        {
            return 44.0;
        }

        /// <summary>
        /// Only SaveMachine and RenameMachine depend on IsMachineEditable; every other command is
        /// allowed.
        /// </summary>
        protected override bool OnCanMasterDetailCommandExecute(SiEGenericMachinesCommand action)
        {
            bool result = true;

            switch (action)
            {
                case SiEGenericMachinesCommand.SaveMachine:
                    result = IsMachineEditable;
                    break;
                case SiEGenericMachinesCommand.RenameMachine:
                    result = IsMachineEditable;
                    break;
                default:
                    break;
            }

            return result;
        }
        
        /// <summary>
        /// RenameMachine only enters edit mode here. The action itself is raised later by
        /// ConfirmEdit. All other commands go to the base.
        /// </summary>
        protected override void OnMasterDetailCommandExecute(SiEGenericMachinesCommand action)
		{
			if (action == SiEGenericMachinesCommand.RenameMachine)
			{
				StartEdit();
			}
			else
			{
				base.OnMasterDetailCommandExecute(action);
			}
		}

        /// <summary>
        /// Confirm and cancel are available only while a rename is in progress.
        /// </summary>
        protected override bool OnCanConfirmCommandExecute()
        {
            return IsTextEditable;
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
    

	    #endregion Protected methods

		#region Event delegates
		#endregion Event delegates

		#region Private methods
		#endregion Private methods
	}
}
