/*
 * Runs a first-start wizard in a modal window that walks the user through steps 0 to 4: region,
 * license agreement, data folders, participation and disclaimer. The view model holds the current
 * step and the user's choices, and three code-built buttons all send one routed command; the
 * window tells them apart by the command's original source. The CanExecute handler gates each
 * button on the current step's input, and SetStepButtons shows or hides the buttons after every
 * step change. Start runs WriteConfig, which saves the settings, writes the folder file and copies
 * sample data, then marks the window completed and closes it. Closing it any other way asks for
 * confirmation and shuts the application down.
 */
using SiConfiguration.Validation;
using FenraNo;
using FenraNo.CustomControls;
using FenraNo.Manager;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiConfiguration
{
	/// <summary>
	/// Interaction logic for SiCFirstStartDialogWindow.xaml
	/// </summary>
	public partial class SiCFirstStartDialogWindow : SiCModalWindow
	{
        /// <summary>
        /// These three buttons are built in code, not in XAML, so the command handlers can tell
        /// them apart by reference comparison against e.OriginalSource.
        /// </summary>
        private SiCButton _nextButton = new SiCButton();
        private SiCButton _backButton = new SiCButton();
        private SiCButton _startButton = new SiCButton();
        /// <summary>
        /// The window owns both commands; they have no handlers until OnLoaded adds their bindings.
        /// </summary>
        private readonly RoutedUICommand _buttonClickCommand = new RoutedUICommand("ButtonClickCommand", "ButtonClickCommand", typeof(SiCFirstStartDialogWindow));
        private readonly RoutedUICommand _selectFolderCommand = new RoutedUICommand("SelectFolderCommand", "SelectFolderCommand", typeof(SiCFirstStartDialogWindow));

        /// <summary>
        /// Sets up captions, docking and the title from the current language, then installs a fresh
        /// view model, which starts the wizard on the view model's initial ActiveStep.
        /// </summary>
        public SiCFirstStartDialogWindow()
        {
            InitializeComponent();
            ButtonItems = new ObservableCollection<SiCButton>();

            // TranslateString is given an empty fallback, so a missing resource key gives an empty
            // title.
            string title = SiCLanguageManager.TranslateString("IDS_Dialog_eDT_FirstStart", String.Empty);
            _startButton.Content = SiCLanguageManager.TranslateString("IDS_eDT_FirstStart_Button_Start", String.Empty);
			_startButton.Command = ButtonClickCommand;
			DockPanel.SetDock(_startButton, Dock.Right);

			_nextButton.Content = SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Next", String.Empty);
            _nextButton.Command = ButtonClickCommand;
            DockPanel.SetDock(_nextButton, Dock.Right);

            _backButton.Content = SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Previous", String.Empty);
            _backButton.Command = ButtonClickCommand;
            // Under the MOVREI style all three buttons dock right; otherwise Back sits at the left
            // edge. The Dock values only take effect if the host panel of ButtonItems is a
            // DockPanel.
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.MOVREI)
            {
                DockPanel.SetDock(_backButton, Dock.Right);
            }
            else
            {
                DockPanel.SetDock(_backButton, Dock.Left);
            }

            // Buttons are added as Start, Next, Back, so a right-docking DockPanel places Start
            // outermost and Back nearest the middle.
            ButtonItems.Add(_startButton);
            ButtonItems.Add(_nextButton);
            ButtonItems.Add(_backButton);

            // TitleToUpperCase records the choice so OnCultureChanged can apply the same casing
            // when the language changes.
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.MOVREI)
            {
                TitleToUpperCase = true;
                this.Title = title.ToUpper();
            }
            else
            {
                this.Title = title;
            }

            // Every handler below fetches this view model through DataContext and does nothing if
            // it is of another type.
            SiCDialogFirstStartViewModel vm = new SiCDialogFirstStartViewModel();
            DataContext = vm;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        /// <summary>
        /// Runs when the window has loaded: it binds the commands, subscribes to language changes
        /// and sets the buttons for the starting step.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
		{
            // Each binding pairs a command with an Execute and a CanExecute handler. CanExecute is
            // checked again whenever WPF requeries commands, which keeps Next and Start enabled
            // only while the current step is satisfied.
            CommandBindings.Add(new CommandBinding(ButtonClickCommand, DoButtonClickCommand, CanDoButtonClickCommand));
            CommandBindings.Add(new CommandBinding(SelectFolderCommand, DoSelectFolderCommand, CanDoSelectFolderCommand));
            SiCLanguageManager.CultureChanged += OnCultureChanged;
            Cursor = Cursors.Arrow;
            // The launcher's wait cursor would override the arrow.
            Mouse.OverrideCursor = null;
            // The buttons begin hidden or visible according to the step the view model starts on.
            SetStepButtons();
		}

		/// <summary>
		/// Unsubscribes from the static CultureChanged event so the language manager does not keep
		/// calling a window that has gone.
		/// </summary>
		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			CommandBindings.Remove(new CommandBinding(ButtonClickCommand, DoButtonClickCommand, CanDoButtonClickCommand));
            SiCLanguageManager.CultureChanged -= OnCultureChanged;
		}

		/// <summary>
		/// CulureChanged EventHandler
		/// </summary>
		private void OnCultureChanged(object sender, CultureChangeEventArgs e)
		{
            // Captions are re-read so the buttons follow a language switch made while the dialog
            // is open.
            _startButton.Content = SiCLanguageManager.TranslateString("IDS_eDT_FirstStart_Button_Start", String.Empty);
            _nextButton.Content = SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Next", String.Empty);
            _backButton.Content = SiCLanguageManager.TranslateString("IDS_Dialog_eBT_Previous", String.Empty);
            string title = SiCLanguageManager.TranslateString("IDS_Dialog_eDT_FirstStart", String.Empty);
            // The title is reassigned here only in uppercase mode; in the other mode it keeps the
            // text set by the constructor.
            if (TitleToUpperCase)
            {
                this.Title = title.ToUpper();
            }
        }

		/// <summary>
		/// Decides per button and step whether it may run. Everything starts disabled, and an
		/// unknown source or a missing view model leaves it so.
		/// </summary>
		private void CanDoButtonClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // OriginalSource is the button that raised the command, since each button's Command
            // property is set to this command.
            SiCButton btn = e.OriginalSource as SiCButton;
            SiCDialogFirstStartViewModel vm = DataContext as SiCDialogFirstStartViewModel;
            e.CanExecute = false;
            if (btn != null && vm != null)
            {
                if (btn == _nextButton)
                {
                    // Step 0 needs a region, or the configuration-manager flag that also skips the
                    // region write in WriteConfig. Step 1 needs the EULA box. Step 2 needs valid
                    // folders. Step 3 needs participation only in beta builds. Step 4 needs the
                    // disclaimer.
                    switch (vm.ActiveStep)
                    {
                        case 0:
                            if (vm.IsRegionSelected || SiCConfigurationManagerBase.Instance.IsCerecOrtho)
                            {
                                e.CanExecute = true;
                            }
                            break;
                        case 1:
                            if (vm.IsEulaChecked)
                            {
                                e.CanExecute = true;
                            }
                            break;
                        case 2:
                            // This enables Next unless some folder that is not collapsed is empty
                            // or fails the path check. A Hidden folder counts as shown here,
                            // because only Collapsed is excluded.
                            if (!(vm.CommonDataFolderVisibility != Visibility.Collapsed && (String.IsNullOrEmpty(vm.CommonDataFolder) || !IsFolderPathValid(vm.CommonDataFolder))
                                || vm.CamArchiveFolderVisibility != Visibility.Collapsed && (String.IsNullOrEmpty(vm.CamArchiveFolder) || !IsFolderPathValid(vm.CamArchiveFolder))
                                || vm.CamFolderVisibility != Visibility.Collapsed && (String.IsNullOrEmpty(vm.CamFolder) || !IsFolderPathValid(vm.CamFolder))
                                || vm.PatientFolderVisibility != Visibility.Collapsed && (String.IsNullOrEmpty(vm.PatientFolder) || !IsFolderPathValid(vm.PatientFolder))))
                            {
                                e.CanExecute = true;
                            }
                            break;
                        case 3:
                            if (vm.IsParticipationChecked || !SiCConfigurationManagerBase.Instance.IsBeta)
                            {
                                e.CanExecute = true;
                            }
                            break;
                        // Steps outside 0 to 4 fall to the default, so Next stays disabled.
                        case 4:
                            e.CanExecute = vm.IsDisclaimerChecked;
                            break;
                        default:
                            break;
                    }
                } 
                else if (btn == _backButton)
                {
                    // Back is always enabled; SetStepButtons hides it on step 0, which keeps
                    // ActiveStep from going below zero through the UI.
                    e.CanExecute = true;
                }
                else if (btn == _startButton)
                {
                    // Start repeats the step 3 and step 4 rules that apply to Next, so non-beta
                    // builds can finish at step 3.
                    if (vm.ActiveStep == 3 && (vm.IsParticipationChecked || !SiCConfigurationManagerBase.Instance.IsBeta))
                    {
                        e.CanExecute = true;
                    }
                    else if (vm.ActiveStep == 4 && vm.IsDisclaimerChecked)
                    {
                        e.CanExecute = true;
                    }
                    else if (vm.ActiveStep == 2)
                    {
                        // At step 2 Start requires only that each folder that is not collapsed is
                        // non-empty. The patient and CAM folders must also not be whitespace;
                        // unlike Next, this does not call IsFolderPathValid.
                        var result = (vm.PatientFolderVisibility == Visibility.Collapsed || !string.IsNullOrWhiteSpace(vm.PatientFolder)) &&
                                     (vm.CamFolderVisibility == Visibility.Collapsed || !string.IsNullOrWhiteSpace(vm.CamFolder)) &&
                                     (vm.CamArchiveFolderVisibility == Visibility.Collapsed || !string.IsNullOrEmpty(vm.CamArchiveFolder)) &&
                                     (vm.CommonDataFolderVisibility == Visibility.Collapsed || !string.IsNullOrEmpty(vm.CommonDataFolder));
                        e.CanExecute = result;
                    }

                }
            }
        }

		/// <summary>
		/// Moves the wizard one step or finishes it. e.Handled is set only when both the button and
		/// the view model resolve.
		/// </summary>
		private void DoButtonClickCommand(object sender, ExecutedRoutedEventArgs e)
		{
            SiCButton btn = e.OriginalSource as SiCButton;
            if (btn != null)
            {
                SiCDialogFirstStartViewModel vm = DataContext as SiCDialogFirstStartViewModel;
                if (vm != null)
                {
                    if (btn == _nextButton)
                    {
                        // Steps change by exactly one. Next is enabled only while the step is
                        // satisfied, and the button refresh follows right away so visibility
                        // matches the new step.
                        vm.ActiveStep += 1;
                        SetStepButtons();
                    }
                    else if (btn == _backButton)
                    {
                        vm.ActiveStep -= 1;
                        SetStepButtons();
                    }
                    else if (btn == _startButton)
                    {
                        // IsCompleted must be true before Close so that OnClosing lets the window
                        // close without the abort prompt. If WriteConfig throws, the window stays
                        // open and not completed.
                        WriteConfig();
                        IsCompleted = true;
                        Close();
                    }
                    e.Handled = true;
                }
            }
		}

        /// <summary>
        /// Folder selection is always enabled; the chosen path is checked only after the dialog
        /// returns.
        /// </summary>
        private void CanDoSelectFolderCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens a WinForms folder browser for the folder that belongs to the pressed button and
        /// stores the result in the matching view model property.
        /// </summary>
        private void DoSelectFolderCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            SiCDialogFirstStartViewModel vm = DataContext as SiCDialogFirstStartViewModel;
            if (btn != null && vm != null)
            {
                string path = null;
                using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    // The button's Name sets the starting path. A name not listed leaves the
                    // dialog's default path, and the chosen folder is then discarded by the second
                    // switch.
                    switch (btn.Name)
                    {
                        case "SelectPatientFolderButton":
                            dialog.SelectedPath = vm.PatientFolder;
                            break;
                        case "SelectCamFolderButton":
                            dialog.SelectedPath = vm.CamFolder;
                            break;
                        case "SelectCamArchiveFolderButton":
                            dialog.SelectedPath = vm.CamArchiveFolder;
                            break;
                        case "SelectCommonDataFolderButton":
                            dialog.SelectedPath = vm.CommonDataFolder;
                            break;
                        default:
                            break;
                    }
                    // Cancelling the dialog leaves the view model unchanged.
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        path = dialog.SelectedPath;
                        // Under the MOVREI style any chosen folder is taken without the path
                        // check; otherwise a failing path only brings up a message box and nothing
                        // is stored.
                        if (IsFolderPathValid(path) || SiCThemeSettings.CurrentControlStyle == EControlStyle.MOVREI)
                        {
                            switch (btn.Name)
                            {
                                case "SelectPatientFolderButton":
                                    vm.PatientFolder = path;
                                    break;
                                case "SelectCamFolderButton":
                                    vm.CamFolder = path;
                                    break;
                                case "SelectCamArchiveFolderButton":
                                    vm.CamArchiveFolder = path;
                                    break;
                                case "SelectCommonDataFolderButton":
                                    vm.CommonDataFolder = path;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            MessageBox.Show(
                                $"{path} {SiCLanguageManager.TranslateString("IDS_DataPathNotValid", "is not a valid data path!")}");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the check to the shared validation helper so the Next gate and the folder picker
        /// use the same rule.
        /// </summary>
        private bool IsFolderPathValid(string path)
        {
            return SiCFolderPathValidationHelper.IsFolderPathValid(path);
        }

		/// <summary>
		/// Sets button visibility for the current step. Hidden is used rather than Collapsed, so
		/// the buttons keep their layout space. A step outside 0 to 4 leaves the buttons as they
		/// were.
		/// </summary>
		private void SetStepButtons()
		{
			SiCDialogFirstStartViewModel vm = DataContext as SiCDialogFirstStartViewModel;
			if (vm != null)
			{
				switch (vm.ActiveStep)
				{
					case 0:
						_startButton.Visibility = Visibility.Hidden;
						_nextButton.Visibility = Visibility.Visible;
						_backButton.Visibility = Visibility.Hidden;
						break;
					case 1:
						_startButton.Visibility = Visibility.Hidden;
						_nextButton.Visibility = Visibility.Visible;
						_backButton.Visibility = Visibility.Visible;
						break;
					case 2:
						_startButton.Visibility = Visibility.Hidden;
						_nextButton.Visibility = Visibility.Visible;
						_backButton.Visibility = Visibility.Visible;
						break;
					case 3:
						// In beta builds step 3 leads on to a disclaimer step 4; otherwise step 3
						// is the last step and offers Start instead of Next.
						if (SiCConfigurationManagerBase.Instance.IsBeta)
						{
							_startButton.Visibility = Visibility.Hidden;
							_nextButton.Visibility = Visibility.Visible;
							_backButton.Visibility = Visibility.Visible;
						}
						else 
						{
							_startButton.Visibility = Visibility.Visible;
							_nextButton.Visibility = Visibility.Hidden;
							_backButton.Visibility = Visibility.Visible;
						}
						break;
					case 4:
						_startButton.Visibility = Visibility.Visible;
						_nextButton.Visibility = Visibility.Hidden;
						_backButton.Visibility = Visibility.Visible;
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Saves the wizard's results in a fixed order: EULA flag, region, folder file, sample data
		/// copy, then the participation setting. An exception in an earlier step stops the later
		/// ones.
		/// </summary>
		private void WriteConfig()
        {
			SiCDialogFirstStartViewModel vm = DataContext as SiCDialogFirstStartViewModel;
            if (vm != null)
            {
                SiCConfigurationManagerBase.Instance.SetLicenseAgreementAccepted(vm.IsEulaChecked);
                if (!SiCConfigurationManagerBase.Instance.IsCerecOrtho)
                {
                    String numericRegion = string.Empty;
                    // The culture picks which localized name column SelectedRegion is matched
                    // against. For example, under "fr-FR" the region whose FrFRName equals the
                    // selection supplies its NumericCode, and any culture not listed uses
                    // EnUSName.
                    switch (SiCConfigurationManagerBase.Instance.GetCulture())
                    {
                        case "de-DE":
                            numericRegion = FenraNo.Helpers.SiCRegionCollection.List.Where(r => r.DeDEName == vm.SelectedRegion).FirstOrDefault().NumericCode;
                            break;
                        case "en-GB":
                            numericRegion = FenraNo.Helpers.SiCRegionCollection.List.Where(r => r.EnGBName == vm.SelectedRegion).FirstOrDefault().NumericCode;
                            break;
						case "es-ES":
							numericRegion = FenraNo.Helpers.SiCRegionCollection.List.Where(r => r.EsESName == vm.SelectedRegion).FirstOrDefault().NumericCode;
							break;
						case "fr-FR":
							numericRegion = FenraNo.Helpers.SiCRegionCollection.List.Where(r => r.FrFRName == vm.SelectedRegion).FirstOrDefault().NumericCode;
							break;
						case "it-IT":
							numericRegion = FenraNo.Helpers.SiCRegionCollection.List.Where(r => r.ItITName == vm.SelectedRegion).FirstOrDefault().NumericCode;
							break;
						default:
                            numericRegion = FenraNo.Helpers.SiCRegionCollection.List.Where(r => r.EnUSName == vm.SelectedRegion).FirstOrDefault().NumericCode;
							break;
					}
					// NumericCode is stored as text and parsed to int here, so a code that is not
					// numeric throws FormatException.
					SiCConfigurationManagerBase.Instance.SetRegion(int.Parse(numericRegion));
                }
				// The folder file and the sample copy both read the folder choices from the same
				// view model, so they see the same folders.
				WriteAppInit();
				CopySampleFiles();
				SiCConfigurationManagerBase.Instance.SetConfigBool(SiEConfigScope.Installation,
					SiEConfigSection.Root, "ParticipateSoftwareImprovement", vm.IsParticipationChecked);
			}
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // While IsCompleted is false, the abort prompt is shown and closing is cancelled unless
            // it is answered Yes, which lets this window close and shuts down the whole application
            // (so the shutdown finds no window to ask again). Start sets IsCompleted before Close
            // so the window can close without the prompt.
            if (!IsCompleted)
            {
                e.Cancel = true;
				SiCDialogAbortMessageBox msgBox = new SiCDialogAbortMessageBox();
				msgBox.ShowDialog();
				if(msgBox.Result == MessageBoxResult.Yes)
				{
					e.Cancel = false;
					System.Windows.Application.Current.Shutdown();
				}
            }
        }

		/// <summary>
		/// Writes the chosen data folders as a small INI-style file named Appinit.path in a
		/// version-specific subfolder of the JSON configuration path.
		/// </summary>
		private void WriteAppInit()
		{
			var appInitFilePath = Path.Combine(SiCJsonConfigHelper.Instance.ConfigurationFilePath, SiCConfigurationManagerBase.Instance.Version.Substring(0, SiCConfigurationManagerBase.Instance.Version.LastIndexOf('.')), "Appinit.path");
			SiCDialogFirstStartViewModel vm = DataContext as SiCDialogFirstStartViewModel;
			if (vm != null)
			{
				// Only folders that are Visible and not blank add a key. With just a patient
				// folder of D:\Data, the file reads "[Setup]" followed by "DataDir=D:\Data", each
				// on its own line.
				string fileContent = "[Setup]\n";
				if (vm.PatientFolderVisibility == Visibility.Visible && !string.IsNullOrWhiteSpace(vm.PatientFolder))
				{
					fileContent += $"DataDir={vm.PatientFolder}\n";
				}
				if (vm.CamFolderVisibility == Visibility.Visible && !string.IsNullOrWhiteSpace(vm.CamFolder))
				{
					fileContent += $"CAMdataDir={vm.CamFolder}\n";
				}
				if (vm.CamArchiveFolderVisibility == Visibility.Visible && !string.IsNullOrWhiteSpace(vm.CamArchiveFolder))
				{
					fileContent += $"CAMarchiveDir={vm.CamArchiveFolder}\n";
				}
				if (vm.CommonDataFolderVisibility == Visibility.Visible && !string.IsNullOrWhiteSpace(vm.CommonDataFolder))
				{
					fileContent += $"CommonDataDir={vm.CommonDataFolder}\n";
				}
				// WriteAllText replaces any existing file and throws if the version folder does
				// not exist.
				File.WriteAllText(appInitFilePath, fileContent);
			}
		}

		/// <summary>
		/// Copies bundled sample content from folders beside the executable's directory into each
		/// chosen target folder. It uses the same Visible and non-blank rule as WriteAppInit.
		/// </summary>
		private void CopySampleFiles()
		{
			// The source folders are found relative to the entry assembly's directory, so they
			// depend on where the launched executable lives.
			var exePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
			SiCDialogFirstStartViewModel vm = DataContext as SiCDialogFirstStartViewModel;
			if (vm != null && !string.IsNullOrEmpty(exePath))
			{
				if (vm.PatientFolderVisibility == Visibility.Visible && !string.IsNullOrWhiteSpace(vm.PatientFolder))
				{
					// Data, CAMdata, CAMarchive and CommonData are the sources for the patient,
					// CAM, CAM archive and common data folders. A missing source folder skips that
					// copy without an error.
					var sourceFolderPath = Path.Combine(exePath, @"..\Data");
					var targetFolderPath = vm.PatientFolder;
					if (Directory.Exists(sourceFolderPath))
					{
						if (!Directory.Exists(targetFolderPath))
						{
							Directory.CreateDirectory(targetFolderPath);
						}
						foreach (string filePath in Directory.GetFiles(sourceFolderPath, "*", SearchOption.AllDirectories))
						{
							// The source folder text in each file's path is replaced by the target
							// folder, which keeps the file's subfolder layout below the target.
							// Missing subfolders are created before the copy.
							var destFilePath = filePath.Replace(sourceFolderPath, targetFolderPath);
							if (!Directory.Exists(Path.GetDirectoryName(destFilePath)))
							{
								Directory.CreateDirectory(Path.GetDirectoryName(destFilePath));
							}
							// Passing true overwrites files already in the target, so running the
							// wizard again restores the samples over any edits.
							File.Copy(filePath, destFilePath, true);
						}
					}
				}
				if (vm.CamFolderVisibility == Visibility.Visible && !string.IsNullOrWhiteSpace(vm.CamFolder))
				{
					var sourceFolderPath = Path.Combine(exePath, @"..\CAMdata");
					var targetFolderPath = vm.CamFolder;
					if (Directory.Exists(sourceFolderPath))
					{
						if (!Directory.Exists(targetFolderPath))
						{
							Directory.CreateDirectory(targetFolderPath);
						}
						foreach (string filePath in Directory.GetFiles(sourceFolderPath, "*", SearchOption.AllDirectories))
						{
							var destFilePath = filePath.Replace(sourceFolderPath, targetFolderPath);
							if (!Directory.Exists(Path.GetDirectoryName(destFilePath)))
							{
								Directory.CreateDirectory(Path.GetDirectoryName(destFilePath));
							}
							File.Copy(filePath, destFilePath, true);
						}
					}
				}
				if (vm.CamArchiveFolderVisibility == Visibility.Visible && !string.IsNullOrWhiteSpace(vm.CamArchiveFolder))
				{
					var sourceFolderPath = Path.Combine(exePath, @"..\CAMarchive");
					var targetFolderPath = vm.CamArchiveFolder;
					if (Directory.Exists(sourceFolderPath))
					{
						if (!Directory.Exists(targetFolderPath))
						{
							Directory.CreateDirectory(targetFolderPath);
						}
						foreach (string filePath in Directory.GetFiles(sourceFolderPath, "*", SearchOption.AllDirectories))
						{
							var destFilePath = filePath.Replace(sourceFolderPath, targetFolderPath);
							if (!Directory.Exists(Path.GetDirectoryName(destFilePath)))
							{
								Directory.CreateDirectory(Path.GetDirectoryName(destFilePath));
							}
							File.Copy(filePath, destFilePath, true);
						}
					}
				}
				if (vm.CommonDataFolderVisibility == Visibility.Visible && !string.IsNullOrWhiteSpace(vm.CommonDataFolder))
				{
					var sourceFolderPath = Path.Combine(exePath, @"..\CommonData");
					var targetFolderPath = vm.CommonDataFolder;
					if (Directory.Exists(sourceFolderPath))
					{
						if (!Directory.Exists(targetFolderPath))
						{
							Directory.CreateDirectory(targetFolderPath);
						}
						foreach (string filePath in Directory.GetFiles(sourceFolderPath, "*", SearchOption.AllDirectories))
						{
							var destFilePath = filePath.Replace(sourceFolderPath, targetFolderPath);
							if (!Directory.Exists(Path.GetDirectoryName(destFilePath)))
							{
								Directory.CreateDirectory(Path.GetDirectoryName(destFilePath));
							}
							File.Copy(filePath, destFilePath, true);
						}
					}
				}
			}
		}

		#region Public dependency properties

		/// <summary>
		/// Defaults to null; the constructor assigns a new collection before adding the three
		/// buttons.
		/// </summary>
		public static readonly DependencyProperty ButtonItemsProperty =
			DependencyProperty.Register("ButtonItems", typeof(ObservableCollection<SiCButton>), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(null));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Liste der Buttons")]
		public ObservableCollection<SiCButton> ButtonItems
		{
			get { return (ObservableCollection<SiCButton>)GetValue(ButtonItemsProperty); }
			set { SetValue(ButtonItemsProperty, value); }
		}

		/// <summary>
		/// Defaults to false; nothing in this class changes it.
		/// </summary>
		public static readonly DependencyProperty IsCloseButtonVisibleProperty =
			 DependencyProperty.Register("IsCloseButtonVisible", typeof(bool), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(false));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Sichtbarkeit des X-Buttons")]
		public bool IsCloseButtonVisible
		{
			get { return (bool)GetValue(IsCloseButtonVisibleProperty); }
			set { SetValue(IsCloseButtonVisibleProperty, value); }
		}

		/// <summary>
		/// Defaults to true.
		/// </summary>
		public static readonly DependencyProperty IsSeparatorVisibleProperty =
			 DependencyProperty.Register("IsSeparatorVisible", typeof(bool), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(true));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Sichtbarkeit der Trennlinie zu den Buttons")]
		public bool IsSeparatorVisible
		{
			get { return (bool)GetValue(IsSeparatorVisibleProperty); }
			set { SetValue(IsSeparatorVisibleProperty, value); }
		}

		#endregion

		/// <summary>
		/// Exposed as a property so the buttons, and any XAML binding, share the one command
		/// instance that OnLoaded binds.
		/// </summary>
		public RoutedUICommand ButtonClickCommand
		{
			get { return _buttonClickCommand; }
		}

        /// <summary>
        /// Target of the folder picker buttons; DoSelectFolderCommand tells them apart by their
        /// Name.
        /// </summary>
        public RoutedUICommand SelectFolderCommand
        {
            get { return _selectFolderCommand; }
        }

		/// <summary>
		/// Set by the constructor only under the MOVREI style; OnCultureChanged reads it to decide
		/// whether to reapply the title.
		/// </summary>
		public static readonly DependencyProperty TitleToUpperCaseProperty =
			 DependencyProperty.Register("TitleToUpperCase", typeof(bool), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(false));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Setzt den Header in Großbuchstaben")]
		public bool TitleToUpperCase
		{
			get { return (bool)GetValue(TitleToUpperCaseProperty); }
			set { SetValue(TitleToUpperCaseProperty, value); }
		}

        /// <summary>
        /// Stays false until Start has run WriteConfig; OnClosing reads it to decide whether to
        /// prompt before closing.
        /// </summary>
        public static readonly DependencyProperty IsCompletedProperty =
			 DependencyProperty.Register("IsCompleted", typeof(bool), typeof(SiCFirstStartDialogWindow), new FrameworkPropertyMetadata(false));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Start-Button geklickt")]
		public bool IsCompleted
		{
			get { return (bool)GetValue(IsCompletedProperty); }
			set { SetValue(IsCompletedProperty, value); }
		}
	}
}
