/*
 * Edits a machine property as free text, with an optional folder, save or open dialog to fill it.
 * Each change of Text posts a message carrying a copy of the property with the new input text.
 * That includes typing, updates and dialog results. Updates set the dialog filter, text and dialog
 * type. AllowDialog follows whether the type is not None and decides whether ShowDialogCommand can
 * execute.
 */
using Microsoft.Win32;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.Commands;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

namespace SiCommonGUI.ViewModel
{
	/// <summary>
	///   Defines a Machine-Properties Editor's Editbox viewmodel - class
	/// </summary>
	public class SiCMachinePropertyEditorItemTextBoxViewModel : SiCMachinePropertyEditorItemViewModel
	{
		#region Dependency properties

        /// <summary>
        /// WPF calls the callback only when the value really changes. Any new non-null text,
        /// including text set by OnUpdate or a dialog, is sent at once.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
                                                                                                 "Text",
                                                                                                 typeof (string),
                                                                                                 typeof(SiCMachinePropertyEditorItemTextBoxViewModel),
                                                                                                 new FrameworkPropertyMetadata(string.Empty, TextPropertyPropertyChanged));

        /// <summary>
        /// A null new value sends nothing.
        /// </summary>
        private static void TextPropertyPropertyChanged(
            DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCMachinePropertyEditorItemTextBoxViewModel sender2 = sender as SiCMachinePropertyEditorItemTextBoxViewModel;

            if (sender2 != null && args.NewValue != null)
            {
                sender2.SendCurrentState();
            }
        }

        /// <summary>
        /// Stays true until the first update derives it from the dialog type.
        /// </summary>
        public static readonly DependencyProperty AllowDialogProperty = DependencyProperty.Register(
                                                                                                      "AllowDialog",
                                                                                                      typeof (bool),
                                                                                                      typeof(SiCMachinePropertyEditorItemTextBoxViewModel),
                                                                                                      new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Chooses the dialog that ShowDialogCommand opens.
        /// </summary>
        public static readonly DependencyProperty CurrentDialogTypeProperty = DependencyProperty.Register(
                                                                                                       "CurrentDialogType",
                                                                                                       typeof(SiEMachinePropertyDialogType),
                                                                                                       typeof(SiCMachinePropertyEditorItemTextBoxViewModel));

        /// <summary>
        /// Passed as Filter to the save and open dialogs, which use their pipe-separated filter
        /// format.
        /// </summary>
        public static readonly DependencyProperty DialogFilterProperty =
            DependencyProperty.Register("DialogFilter", typeof (string), typeof (SiCMachinePropertyEditorItemTextBoxViewModel),
                                        new FrameworkPropertyMetadata(string.Empty));
		#endregion Dependency properties

		#region Properties

        /// <summary>
        /// Its can-execute check returns AllowDialog.
        /// </summary>
        public SiCRelayCommand ShowDialogCommand { get; private set; }

        [System.ComponentModel.Browsable(false)]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool AllowDialog
        {
            get { return (bool)GetValue(AllowDialogProperty); }
            private set { SetValue(AllowDialogProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public SiEMachinePropertyDialogType CurrentDialogType
        {
            get { return (SiEMachinePropertyDialogType)GetValue(CurrentDialogTypeProperty); }
            private set { SetValue(CurrentDialogTypeProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public string DialogFilter
        {
            get { return (string)GetValue(DialogFilterProperty); }
            private set { SetValue(DialogFilterProperty, value); }
        }
		#endregion Properties
        
		#region Constructors
		public SiCMachinePropertyEditorItemTextBoxViewModel()
			: this(null)
		{ }

		public SiCMachinePropertyEditorItemTextBoxViewModel(SiSMachinePropertyInfo originalValue)
            : base(originalValue)
		{
            ShowDialogCommand = new SiCRelayCommand(ShowDialogCommandExecute, CanShowDialogCommandExecute);
		}
		#endregion Constructors

		#region Public methods
		#endregion Public methods

		#region Protected methods
		protected override void OnOriginalValueChanged(SiSMachinePropertyInfo oldValue, SiSMachinePropertyInfo newValue)
		{
			base.OnOriginalValueChanged(oldValue, newValue);
		}

        /// <summary>
        /// Puts the current Text into a deep copy, leaving OriginalValue unchanged, and posts it.
        /// </summary>
        private void SendCurrentState()
		{
			SiSMessageWFASelectionListData messageData = new SiSMessageWFASelectionListData();
			messageData.m_MachinePropertyInfo = SiCDeepCopyHelper.DeepCopy<SiSMachinePropertyInfo>(OriginalValue);
			messageData.m_MachinePropertyInfo.m_sInputText = Text;
			messageData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.STMachineProperty);
			

			new SiCAPIMessageWFASelectionListLevel2(messageData).Post();
		}
        
		/// <summary>
		/// Filter and text change only when not marked ignore, and setting Text here also sends
		/// state. The dialog type is always applied: for example, Folder gives AllowDialog true,
		/// and None gives false.
		/// </summary>
		protected override void OnUpdate(SiSMachinePropertyInfo updateValue)
		{
			base.OnUpdate(updateValue);

            if (updateValue != null)
            {
                if (!SiSStringTemplates.IsIgnore(updateValue.m_sDialogFilter))
                {
                    DialogFilter = updateValue.m_sDialogFilter;
                }

                if (!SiSStringTemplates.IsIgnore(updateValue.m_sInputText))
                {
                    Text = updateValue.m_sInputText;
                }

                if (updateValue.m_eDialogType != SiEMachinePropertyDialogType.None)
                {
                    AllowDialog = true;
                }
                else
                {
                    AllowDialog = false;
                }

                CurrentDialogType = updateValue.m_eDialogType;
            }
		}
        
		/// <summary>
		/// Dialog type is copied unconditionally, while the two strings are skipped when marked
		/// ignore.
		/// </summary>
		protected override void OnUpdateOriginalValue(SiSMachinePropertyInfo updateValue)
		{
			base.OnUpdateOriginalValue(updateValue);

			if (updateValue != null)
			{
				if (!SiSStringTemplates.IsIgnore(updateValue.m_sDialogFilter))
				{
					OriginalValue.m_sDialogFilter = updateValue.m_sDialogFilter;
				}

                if (!SiSStringTemplates.IsIgnore(updateValue.m_sInputText))
                {
                    OriginalValue.m_sInputText = updateValue.m_sInputText;
                }

                OriginalValue.m_eDialogType = updateValue.m_eDialogType;
			}
		}

		/// <summary>
		/// Selecting the item sets SetFocusSwitch; deselection changes nothing here.
		/// </summary>
		protected override void OnIsSelectedChanged(EventArgs e)
		{
            base.OnIsSelectedChanged(e);

		    if (IsSelected)
		    {
                SetFocusSwitch = true;
		    }
		}


		#endregion Protected methods

		#region Event delegates

        private bool CanShowDialogCommandExecute(object parameter)
        {
            return AllowDialog;
        }

        /// <summary>
        /// Folder uses the Windows Forms browser and takes the path only on OK. Save and Open use
        /// the WPF dialogs and take the file name in their FileOk handlers. Any other type opens
        /// nothing.
        /// </summary>
        private void ShowDialogCommandExecute(object parameter)
        {
            if (CurrentDialogType == SiEMachinePropertyDialogType.Folder)
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.ShowNewFolderButton = true;

                DialogResult result = dlg.ShowDialog();

                if (result == DialogResult.OK)
                {
                    this.Text = dlg.SelectedPath;
                }
            }
            else if (CurrentDialogType == SiEMachinePropertyDialogType.Save)
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Filter = DialogFilter;
                dlg.FileOk += SaveFileDialog_FileOk;
                dlg.ShowDialog();
            }
            else if (CurrentDialogType == SiEMachinePropertyDialogType.Open)
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Filter = DialogFilter;
                dlg.FileOk += OpenFileDialog_FileOk;
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// FileOk is raised only when the user accepts a file. Writing Text here sends the new
        /// state; e.Cancel is left alone, so the dialog closes.
        /// </summary>
        private void SaveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = sender as Microsoft.Win32.SaveFileDialog;

            if (dlg != null)
            {
                Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Same as the save handler: an accepted file name becomes Text and is sent.
        /// </summary>
        private void OpenFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = sender as Microsoft.Win32.OpenFileDialog;

            if (dlg != null)
            {
                Text = dlg.FileName;
            }
        }
		#endregion Event delegates

		#region Private methods
		#endregion Private methods
	}
}
