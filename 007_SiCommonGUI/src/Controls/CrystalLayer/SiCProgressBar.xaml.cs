/*
 * Backs a templated progress control that owns one view model, fills it from incoming progress
 * messages through Update, and offers an OK and a Cancel command. Each command posts a user-action
 * message through the API message manager rather than changing the control. The two commands guard
 * on opposite conditions: OK can run only when the current value equals the maximum, and Cancel
 * only when it does not. Because the view model is never replaced, bindings to ViewModel stay
 * valid across every update.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VelleVan.Consts;
using VelleVan;
using SiCommonGUI.Localization;
using SiCommonGUI.ViewModel.CrystalLayer;

namespace SiCommonGUI.Controls.CrystalLayer
{
    /// <summary>
    /// Base class of progress bar user control.
    /// </summary>
    public class SiCCrystalLayerProgressBar : System.Windows.Controls.Control
    {
        #region Member

        /// <summary>
        /// Created once in the constructor and only mutated afterwards. Update writes into it, and
        /// both command guards read CurrentValue and MaxValue from it.
        /// </summary>
        private SiCCrystalLayerProgressBarViewModel _viewModel;
        private System.Windows.Input.ICommand _okCommand;
        private System.Windows.Input.ICommand _cancelCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the View-Model of the progress bar.
        /// </summary>
        public SiCCrystalLayerProgressBarViewModel ViewModel
        {
            get { return _viewModel; }
        }

        /// <summary>
        /// Gets the Ok-Command.
        /// </summary>
        public System.Windows.Input.ICommand OKCommand
        {
            get
            {
                // Built on first access and then cached, so every binding and caller shares the
                // same command instance and its guard.
                if (_okCommand == null)
                    _okCommand = new FenraNo.Commands.SiCRelayCommand(DoOKCommand, CanDoOKCommand);

                return _okCommand;
            }
        }

        /// <summary>
        /// Gets the Cancel-Command.
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                // Cached the same way as OKCommand, so repeated reads return one shared instance.
                if (_cancelCommand == null)
                    _cancelCommand = new FenraNo.Commands.SiCRelayCommand(DoCancelCommand, CanDoCancelCommand);

                return _cancelCommand;
            }
        }
        #endregion

        #region C'tor

        static SiCCrystalLayerProgressBar()
        {
            // Redirects the default style key to this type, so WPF looks up the control's template
            // by this type instead of falling back to the plain Control style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCrystalLayerProgressBar), new FrameworkPropertyMetadata(typeof(SiCCrystalLayerProgressBar)));
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the progress bar.
        /// </summary>
        public SiCCrystalLayerProgressBar()
        {
            _viewModel = new SiCCrystalLayerProgressBarViewModel();
        }

        #endregion
        
        #endregion

        #region Functions

        /// <summary>
        /// Sets the progress bar data.
        /// </summary>
        /// <param name="data"></param>
        public void Update(SiSMessageGUICrystalLayerProgressBarData data)
        {
            // A null message is ignored and leaves every view-model value unchanged.
            if (data != null)
            {
                // Icon
                if (data.m_eIcon != SiEProgressBarIcon.Ignore)
                {
                    // Keys are built from the enum's name, so a value named Busy would be looked
                    // up as "IDI_Busy" for the image and "IDS_Busy" for the text. A missing or
                    // wrongly typed resource yields null and clears that icon or text. The Ignore
                    // value keeps the previous icon.
                    _viewModel.IconSource = Application.Current.TryFindResource(string.Format("IDI_{0}", data.m_eIcon.ToString())) as ImageSource;
                    _viewModel.IconText = Application.Current.TryFindResource(string.Format("IDS_{0}", data.m_eIcon.ToString())) as string;
                }

                // Caption
                if (data.m_sCaption != null)
                {
                    // A null, empty or whitespace caption, or an ignore template, keeps the
                    // previous caption, so Update can never blank a caption once it is set.
                    if (!string.IsNullOrWhiteSpace(data.m_sCaption) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(data.m_sCaption))
                    {
                        _viewModel.CaptionText = data.m_sCaption;
                    }
                }

                // Info
                if (data.m_sInfo != null)
                {
                    // The info text follows the same rule as the caption.
                    if (!string.IsNullOrWhiteSpace(data.m_sInfo) && !VelleVan.Consts.SiSStringTemplates.IsIgnore(data.m_sInfo))
                    {
                        _viewModel.InfoText = data.m_sInfo;
                    }
                }
                // Indeterminate
                if (data.m_tsIsIndeterminate != null)
                {
                    // The indeterminate flag is nullable, and null keeps the previous mode.
                    _viewModel.IsIndeterminate = data.m_tsIsIndeterminate.Value;
                }
                // From here on, every field is copied unconditionally on each update, including
                // the button and icon visibility flags.
                _viewModel.MaxValue = data.m_dMaxValue;
                _viewModel.MinValue = data.m_dMinValue;
                // Fortschritt
                _viewModel.CurrentValue = data.m_dCurrentValue;
                // OK-Button
                _viewModel.OkButtonIsVisible = data.m_bOkButtonIsVisible;
                // Cancel-button
                _viewModel.CancelButtonIsVisible = data.m_bCancelButtonIsVisible;
                // Icon
                _viewModel.IconIsVisible = data.m_bIconIsVisible;
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// CanExecute-Handler for ok-command.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanDoOKCommand(object parameter)
        {
            // Uses exact equality, so OK becomes executable only once the current value reaches
            // the maximum exactly. For example, 99 of 100 keeps OK disabled and 100 of 100 enables
            // it.
            return _viewModel.CurrentValue == _viewModel.MaxValue;
        }

        /// <summary>
        /// CanExecute-Handler for cancel-command.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanDoCancelCommand(object parameter)
        {
            // This is the exact complement of the OK guard, so at any moment exactly one of the
            // two commands can execute.
            return _viewModel.CurrentValue != _viewModel.MaxValue;
        }

        /// <summary>
        /// Execute-Handler for ok-command.
        /// </summary>
        /// <param name="parameter"></param>
        private void DoOKCommand(object parameter)
        {
            // The action is posted as a message for another layer to handle; the control does not
            // hide or reset itself here.
            SiSMessageWFACrystalLayerProgressBarData command = new SiSMessageWFACrystalLayerProgressBarData(SiEProgressBarUserAction.Ok);
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFACrystalLayerLevel2(command));
        }

        /// <summary>
        /// Execute-Handler for cancel-command.
        /// </summary>
        /// <param name="parameter"></param>
        private void DoCancelCommand(object parameter)
        {
            // Mirrors the OK handler, posting the Cancel action instead.
            SiSMessageWFACrystalLayerProgressBarData command = new SiSMessageWFACrystalLayerProgressBarData(SiEProgressBarUserAction.Cancel);
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFACrystalLayerLevel2(command));
        }

        #endregion
    }
}
