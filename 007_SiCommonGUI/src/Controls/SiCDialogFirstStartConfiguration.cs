/*
 * Runs a first-start wizard inside a dialog window. It owns next, back and start buttons bound to
 * per-instance routed commands. Update adds or removes those buttons in the parent's ButtonItems
 * according to the active step and the CerecCam and Beta flags. The next and back handlers move
 * m_iActiveStep by one and call Update again, and the can-execute handlers read checkbox states
 * from the view model in Parent.Dialog.DataContext. Start saves the EULA and participation choices
 * and forwards the click to the parent, while the static ShowStartupDialogConditional enqueues the
 * dialog only while the EULA is unaccepted.
 */
namespace SiCommonGUI.Controls
{
    using VelleVan.Consts;
    using SiCommonGUI.Managers;
    using FenraNo;
    using FenraNo.Manager;
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Wizard step logic on top of the base dialog configuration; every instance method except the
    /// constructor reads Parent, so the parent must be set first, as Init receives it.
    /// </summary>
    public class SiCDialogFirstStartConfiguration : SiCDialogConfiguration
    {
        /// <summary>
        /// The three buttons are created once in the constructor and then only moved in and out of
        /// Parent.ButtonItems, so each Contains check compares these same instances.
        /// </summary>
        private SiCDialogButton _nextButton;
        private SiCDialogButton _backButton;
        private SiCDialogButton _startButton;

        /// <summary>
        /// Read once at construction; when true the wizard has two screens and step 1 is the last
        /// one.
        /// </summary>
        private readonly bool _isCerecCam = SiCApplicationInformationManager.Instance.IsCerecPremiumStack;

        /// <summary>
        /// When true and CerecCam is false, the wizard gains a screen and the last step becomes 3
        /// instead of 2.
        /// </summary>
        private readonly bool _isBeta = SiCApplicationInformationManager.Instance.IsBeta;


        #region Command

        /// <summary>Registry key for accepted eula</summary>
        private static readonly string _registryKeyLicense = "LicenseAgreementAccepted";

        /// <summary>Registry key for participation in quality improvement form</summary>
        private static readonly string _registryKeyParticipation = "ParticipateSoftwareImprovement";

        /// <summary>
        /// The commands are instance fields, so each configuration gets its own command objects,
        /// and UnregisterCommandBindings removes bindings by reference to exactly these objects.
        /// </summary>
        private readonly RoutedUICommand _nextButtonCommand = new RoutedUICommand("NextButtonCommand", "NextButtonCommand", typeof(SiCDialogFirstStartConfiguration));

        private readonly RoutedUICommand _backButtonCommand = new RoutedUICommand("BackButtonCommand", "BackButtonCommand", typeof(SiCDialogFirstStartConfiguration));

        private readonly RoutedUICommand _startButtonCommand = new RoutedUICommand("StartButtonCommand", "StartButtonCommand", typeof(SiCDialogFirstStartConfiguration));

        #endregion  // Command




        public SiCDialogFirstStartConfiguration()
        {
            this._nextButton = new SiCDialogButton
            {
                Command = this.NextButtonCommand,
                ButtonType = SiEButtonType.NEXT
            };
            // Next and start are both docked right; Update never shows them together, so they
            // share that slot.
            DockPanel.SetDock(this._nextButton, Dock.Right);


            this._backButton = new SiCDialogButton
            {
                Command = this.BackButtonCommand,
                ButtonType = SiEButtonType.PREVIOUS
            };
            // Back sits on the left, opposite the forward buttons.
            DockPanel.SetDock(this._backButton, Dock.Left);

            this._startButton = new SiCDialogButton
            {
                Command = this.StartButtonCommand,
                ButtonType = SiEButtonType.START_OR_CEREC_TANGO,
                Description = SiCLanguageManager.TranslateString("IDS_eDT_FirstStart_Button_Start")
            };
            DockPanel.SetDock(this._startButton, Dock.Right);

            //On Break Beam the End Scanning button is default which prevents you from entering EULA via keyboard.
            //Therefore, we specifically set the start button to the default button here.
            if (FenraNo.SiCThemeSettings.CurrentControlStyle == FenraNo.EControlStyle.BREAK_BEAM)
            {
                // Both are set as default because after any Update only one of them is in
                // ButtonItems.
                this._nextButton.IsDefault = true;
                this._startButton.IsDefault = true;
            }

            // Initialize
            this.SetButtonContent();

            // Lets the start button text and the window title follow language changes after
            // construction.
            SiCLanguageManager.CultureChanged += this.OnCultureChanged;
        }

        public override void Init(SiCDialogWindow parent)
        {
            base.Init(parent);

            // Step 0 is always a first screen, so next is added up front; Update later checks
            // Contains, so it is not added twice.
            parent.ButtonItems.Add(this._nextButton);
        }

        public override void Update(SiSDialogInfo info)
        {
            base.Update(info);

            // The three conditions below work out whether this step is the last one; && binds
            // tighter than ||, so each line is one product case.
            SiSDialogFirstStartInfo firstStartInfo = info.m_firstStartInfo;

            // First screen
            if (firstStartInfo.m_iActiveStep < 2 && !this._isCerecCam || 
                (firstStartInfo.m_iActiveStep < 1 && this._isCerecCam)||
                (firstStartInfo.m_iActiveStep < 3 && !this._isCerecCam && this._isBeta))
            {
                //Add has no effect when button is already added
                if (!this.Parent.ButtonItems.Contains(this._nextButton))
                {
                    // Example: without CerecCam and with Beta at step 2, the first clause fails (2
                    // < 2) but the third holds (2 < 3), so next stays; at step 3 it is removed and
                    // start is added.
                    this.Parent.ButtonItems.Add(this._nextButton);
                }
                
            }

            //Last Screen
            if ((firstStartInfo.m_iActiveStep >= 2 && !this._isCerecCam && !this._isBeta) || 
                (firstStartInfo.m_iActiveStep >= 1 && this._isCerecCam)||
                (firstStartInfo.m_iActiveStep >= 3 && !this._isCerecCam && this._isBeta))
            {
                //Remove has no effect if button isn't added
                if (this.Parent.ButtonItems.Contains(this._nextButton))
                {
                    // Without CerecCam and Beta, step 2 triggers this; with CerecCam, step 1
                    // already does.
                    this.Parent.ButtonItems.Remove(this._nextButton);
                } 
            }

            // Every screen but the first one
            if (firstStartInfo.m_iActiveStep > 0)
            {
                if (!this.Parent.ButtonItems.Contains(this._backButton))
                {
                    // Back appears from step 1 on, so the back command cannot lower the step below
                    // 0.
                    this.Parent.ButtonItems.Add(this._backButton);
                }
            }
            else
            {
                if (this.Parent.ButtonItems.Contains(this._backButton))
                {
                    this.Parent.ButtonItems.Remove(this._backButton);
                }
            }

            // Last screen
            if ((firstStartInfo.m_iActiveStep >= 2 && !this._isCerecCam && !this._isBeta) || 
                (firstStartInfo.m_iActiveStep >= 1 && this._isCerecCam)||
                (firstStartInfo.m_iActiveStep >= 3 && !this._isCerecCam && this._isBeta))
            {
                if (!this.Parent.ButtonItems.Contains(this._startButton))
                {
                    // Same last-screen test as above, so start replaces next on the final screen.
                    this.Parent.ButtonItems.Add(this._startButton);
                }
            }
            else
            {
                if (this.Parent.ButtonItems.Contains(this._startButton))
                {
                    this.Parent.ButtonItems.Remove(this._startButton);
                }
            }
        }

        public override void UpdateItemInfo()
        {
            base.UpdateItemInfo();

            // If the DataContext is not the first-start view model, the ItemInfo values are left
            // as they were.
            SiCDialogFirstStartViewModel viewModel = this.Parent.Dialog?.DataContext as SiCDialogFirstStartViewModel;
            if (viewModel != null)
            {
                // Copies the checkbox states into ItemInfo so the choices travel with the dialog
                // info.
                this.ItemInfo.m_firstStartInfo.m_bAcceptEula = viewModel.IsEulaChecked;
                this.ItemInfo.m_firstStartInfo.m_bParticipate = viewModel.IsParticipationChecked;
            }
        }

        public override void RegisterCommandBindings(System.Windows.UIElement sender)
        {
            base.RegisterCommandBindings(sender);

            // Each binding pairs a command with its execute and can-execute handler; without them
            // the buttons' commands would not reach this class.
            sender.CommandBindings.Add(new CommandBinding(NextButtonCommand, this.DoNextButtonCommand, this.CanDoNextButtonCommand));
            sender.CommandBindings.Add(new CommandBinding(BackButtonCommand, this.DoBackButtonCommand, this.CanDoBackButtonCommand));
            sender.CommandBindings.Add(new CommandBinding(StartButtonCommand, this.DoStartButtonCommand, this.CanDoStartButtonCommand));
        }

        public override void UnregisterCommandBindings(System.Windows.UIElement sender)
        {
            base.UnregisterCommandBindings(sender);

            // Runs backwards so RemoveAt does not shift the indices that are still to be visited.
            for (int i = sender.CommandBindings.Count - 1; i >= 0; i--)
            {
                ICommand command = sender.CommandBindings[i].Command;
                // Reference comparison, so only bindings for this instance's commands are removed
                // and bindings for other commands on sender stay.
                if (command == NextButtonCommand || command == BackButtonCommand || command == StartButtonCommand)
                {
                    sender.CommandBindings.RemoveAt(i);
                }
            }
        }

        private void OnCultureChanged(object sender, CultureChangeEventArgs e)
        {
            this.SetButtonContent();

            // The title is translated again here because a culture change does not update it by
            // itself.
            this.Parent.Title = SiCLanguageManager.TranslateString("IDS_Dialog_eDT_FirstStart");
        }

        private void SetButtonContent()
        {
            this._startButton.Description = SiCLanguageManager.TranslateString("IDS_eDT_FirstStart_Button_Start");
        }

        /// <summary>
        /// Shows the start up dialog if demanded.
        /// </summary>
        public static void ShowStartupDialogConditional()
        {
            // First checks the global licence flag; only development versions fall back to the
            // user-scope MainWindow key.
            bool eulaAccepted = SiCConfigurationManager.Instance.GetLicenseAgreementAccepted();
            if (!eulaAccepted && SiCApplicationInformationManager.Instance.IsDevelopmentVersion)
            {
                // We are dealing with the development version -> check the user's settings
                eulaAccepted = SiCConfigurationManager.Instance.GetConfigBool(
                    SiCConfigurationManager.SiEConfigScope.User,
                    SiCConfigurationManager.SiEConfigSection.MainWindow,
                    string.Empty,
                    _registryKeyLicense,
                    defaultValue: false);
            }

            if (!eulaAccepted)
            {
                // The user's Usability section is cleared each time the dialog is about to be
                // shown, i.e. whenever the EULA is still unaccepted.
                SiCConfigurationManager.Instance.CleanConfigurationSection(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability);

                // Pre-fills the participation checkbox from the stored first-start configuration.
                bool participated = SiCConfigurationManager.Instance.Configuration.FirstStartDialogConfiguration.ParticipateInQualityImprovement;

                // Inside this branch eulaAccepted is false, so the dialog always starts with the
                // EULA unchecked and at step 0, the default of m_iActiveStep.
                SiCDialogManager.Instance.Enqueue(new SiSDialogInfo
                {
                    m_eDialogType = SiEDialogType.FIRST_START,
                    m_sID = "FirstStartDialog",
                    eMsgAction = SiEMessageAction.REPORT_ACTIVITY,
                    isEnabled = true,
                    isSelected = false,
                    isVisible = true,
                    m_tsHeaderHasCloseButton = true,
                    m_tsHeaderHasIcon = false,
                    m_firstStartInfo = new SiSDialogFirstStartInfo()
                    {
                        m_aLanguageList = new System.Collections.Generic.List<SiSConfigLanguageInfo>(),
                        m_bAcceptEula = eulaAccepted,
                        m_bParticipate = participated
                    }
                });
            }
        }

        public RoutedUICommand NextButtonCommand => this._nextButtonCommand;

        /// <summary>
        /// If the next button is possible then this function returns true.
        /// Otherwise it returns false.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CanDoNextButtonCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Any step other than 0, 1 or 2 falls through with false, e.g. step 3 in the Beta
            // flow, where next is hidden anyway.
            bool canExecute = false;

            if (this.ItemInfo.m_firstStartInfo.m_iActiveStep == 0)
            {
                SiCDialogFirstStartViewModel viewModel = this.Parent.Dialog?.DataContext as SiCDialogFirstStartViewModel;
                // Step 0 needs a region selection, except on CerecOrtho where no region is
                // required.
                if (viewModel != null && (viewModel.IsRegionSelected || SiCApplicationInformationManager.Instance.IsCerecOrtho))
                {
                    canExecute = true;
                }
                else
                {
                    canExecute = false;
                }
            }
            else if (this.ItemInfo.m_firstStartInfo.m_iActiveStep == 1)
            {
                SiCDialogFirstStartViewModel viewModel = this.Parent.Dialog?.DataContext as SiCDialogFirstStartViewModel;
                // Step 1 is the EULA screen; next stays disabled until it is checked.
                if (viewModel != null && viewModel.IsEulaChecked)
                {
                    canExecute = true;
                }
            }
            else if (this.ItemInfo.m_firstStartInfo.m_iActiveStep == 2)
            {
                if (SiCApplicationInformationManager.Instance.IsBeta)
                {
                    SiCDialogFirstStartViewModel viewModel = this.Parent.Dialog?.DataContext as SiCDialogFirstStartViewModel;
                    // In Beta, step 2 needs the participation box checked; with no view model the
                    // check is skipped and next is enabled.
                    canExecute = viewModel?.IsParticipationChecked ?? true;
                }
                else
                {
                    canExecute = true;
                }
            }

            e.CanExecute = canExecute;
        }

        /// <summary>
        /// Goes to the next dialog page when the next button is clicked.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void DoNextButtonCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var info = this.ItemInfo;
            // No range check is made here; the upper bound comes from Update hiding next on the
            // last screen and from CanDoNextButtonCommand returning false above step 2.
            info.m_firstStartInfo.m_iActiveStep++;
            // Update re-evaluates which buttons belong on the new step.
            this.Update(info);
        }

        public RoutedUICommand BackButtonCommand => this._backButtonCommand;

        /// <summary>
        /// If the previous button is possible then this function returns true.
        /// Otherwise it returns false.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CanDoBackButtonCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled; the lower bound comes from Update showing back only when the step is
            // above 0.
            e.CanExecute = true;
        }

        /// <summary>
        /// Goes back to the last dialog page when the back button is clicked.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void DoBackButtonCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var info = this.ItemInfo;
            info.m_firstStartInfo.m_iActiveStep--;
            // Reverses DoNextButtonCommand, e.g. step 2 back to 1 makes next visible and removes
            // start.
            this.Update(info);
        }

        public RoutedUICommand StartButtonCommand => this._startButtonCommand;

        /// <summary>
        /// If the start button is possible then this function returns true. Otherwise it returns false.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CanDoStartButtonCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Checks run in order and the first match wins: CerecCam needs the EULA, RC needs
            // participation, Beta needs the disclaimer, and any other build is always enabled.
            if (this._isCerecCam)
            {
                SiCDialogFirstStartViewModel viewModel = this.Parent.Dialog?.DataContext as SiCDialogFirstStartViewModel;
                e.CanExecute = viewModel != null && viewModel.IsEulaChecked;
                return;
            }

            if (SiCApplicationInformationManager.Instance.IsRC)
            {
                SiCDialogFirstStartViewModel viewModel = this.Parent.Dialog?.DataContext as SiCDialogFirstStartViewModel;
                // A build that is both RC and Beta therefore needs participation here, not the
                // disclaimer.
                e.CanExecute = viewModel != null && viewModel.IsParticipationChecked;
                return;
            }

            if (this._isBeta)
            {
                SiCDialogFirstStartViewModel viewModel = this.Parent.Dialog?.DataContext as SiCDialogFirstStartViewModel;
                e.CanExecute = viewModel != null && viewModel.IsDisclaimerChecked;
                return;
            }

            e.CanExecute = true;
        }

        /// <summary>
        /// Saves the choices and forwards the click on the start button.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void DoStartButtonCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Only a click that comes from a SiCDialogButton is handled; from any other source
            // nothing is saved or forwarded.
            SiCDialogButton clickedButton = e.OriginalSource as SiCDialogButton;

            if (clickedButton != null)
            {
                // Both values are nullable; the == true checks below turn a missing view model
                // into false.
                bool? eulaAccepted = (this.Parent.Dialog.DataContext as SiCDialogFirstStartViewModel)?.IsEulaChecked;
                bool? participationAccepted = (this.Parent.Dialog.DataContext as SiCDialogFirstStartViewModel)?.IsParticipationChecked;

                // Stores the EULA choice through the licence-specific setter that
                // ShowStartupDialogConditional reads first.
                SiCConfigurationManager.Instance.SetLicenseAgreementAccepted(eulaAccepted == true);
                //Save the value in the user config to ensure the changes will be set
                SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.FirstStartDialog, string.Empty, _registryKeyParticipation, participationAccepted == true);

                // The clicked button is passed as the parameter so the parent can tell which
                // button closed the dialog.
                this.Parent.ButtonClickCommand.Execute(null, clickedButton);
            }
        }
    }
}
