/*
 * Tool-aid item showing a help text that each click hides or shows. Updates copy the text into the
 * template's "helpText" block and record the tool-aid function. The visual states then set the
 * help text state and an action state for the function, and only infoSI has an action state.
 */
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SidePanel.Controls
{
    class SiCIconPresenterButtonToolAidBaseText : SiCIconPresenterButtonToolAidBase
    {
        #region New members

        /// <summary>
        /// The help text starts shown, and each click flips it.
        /// </summary>
        bool _showHelpText = true;

        /// <summary>
        /// Starts as infoSI so the states can be set before any update names a function.
        /// </summary>
        SiEToolAidFunction _toolAidFunction = SiEToolAidFunction.infoSI;

        #endregion

        protected override string TemplateName
        {
            get { return "SiRIconPresenterTemplateToolAidContentText"; }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);
            if (newItemInfo == null)
            {
                return;
            }

            var info = newItemInfo as SiSToolAidItemInfo;

            // An ignore marker leaves the current text as it is.
            if (!SiSStringTemplates.IsIgnore(info.m_sText))
            {
                if (ValidateDescriptionTextBox())
                {
                    _helpTextBlock.Text = info.m_sText;
                }
            }

            if (info.m_eToolAidFunction != SiEToolAidFunction.UNKNOWN)
            {
                _toolAidFunction = info.m_eToolAidFunction;
            }

            UpdateVisualStates(true);
        }

        /// <summary>
        /// Sends no message; a click only flips the help text's visibility.
        /// </summary>
        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            _showHelpText = !_showHelpText;

            UpdateVisualStates(true);
        }

        protected override void UpdateVisualStates(bool useTransitions)
        {
            // Base states are applied first, then the help and action states.
            base.UpdateVisualStates(useTransitions);
            
            if (_showHelpText)
            {
                VisualStateManager.GoToState(IconPresenter, "HelpTextOn", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(IconPresenter, "HelpTextOff", useTransitions);
            }

            string actionState;

            // Any function other than infoSI throws NotSupportedException.
            switch (_toolAidFunction)
            {
                case SiEToolAidFunction.infoSI:
                    actionState = "Information";
                    break;
                default:
                    throw new System.NotSupportedException();
            }

            if (actionState != string.Empty)
                VisualStateManager.GoToState(IconPresenter, actionState, useTransitions);
        }

        #region Help text functions

        private TextBlock _helpTextBlock;

        private bool ValidateDescriptionTextBox()
        {
            if (_helpTextBlock != null)
                return true;

            // Cached after the first hit; the direct cast throws if the named element is not a
            // TextBlock.
            _helpTextBlock = (TextBlock)IconPresenter.Template.FindName("helpText", IconPresenter);
            if( _helpTextBlock != null )
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
