using System.Windows.Input;

using VelleVan.Consts;

using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

using FenraNo;
using FenraNo.Commands;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// ViewModel for detail or option items.
    /// An item is a selectable option in the manner of a menu entry.
    /// </summary>
    class SiCCaseDetailsOptionViewModel : SiCCaseDetailsRestorationViewModel
    {
        #region Fields

        private SiCRelayCommand _selectCommand;

        private SiCRelayCommand _deleteCommand;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Constructes a new view model for the option item.
        /// </summary>
        /// <param name="adapter">The adapter instance containing all informations required to build this item.</param>
        public SiCCaseDetailsOptionViewModel(SiIListItemInfoAdapterViewModel adapter)
            : base(adapter)
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the command that is executed when the item is clicked (usually this is handled in the behavior objects invoked by pressing enter key).
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                if (_selectCommand == null)
                {
                    _selectCommand = new SiCRelayCommand(ExecuteSelectCommand);
                }

                return _selectCommand;
            }
        }

        /// <summary>
        /// Listeners can claim the selection request by marking it handled. Otherwise the current
        /// selection state is toggled.
        /// </summary>
        private void ExecuteSelectCommand(object obj)
        {
            var e = new SiCHandledEventArgs();
            OnSelectionRequested(e);
            if (!e.Handled)
            {
                // This calls the option class's own SendResponse, which hides the base method, so
                // the response targets SELCO_CASE_DETAILS_OPTION.
                SendResponse(Adapter.ItemInfo.isSelected == true ? false : true);
            }
        }

        /// <summary>
        /// Gets the command that is executed when the item is clicked (usually this is handled in the behavior objects invoked by pressing enter key).
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_deleteCommand == null)
                {
                    _deleteCommand = new SiCRelayCommand(ExecuteDeleteCommand);
                }

                return _deleteCommand;
            }
        }

        private void ExecuteDeleteCommand(object obj)
        {
            // Deleting keeps the current selection state and sends a MSG_ACTION_REMOVE action.
            SendResponse(Adapter.ItemInfo.isSelected == true ? true : false, true);
        }
        #endregion Properties

        #region Methods

        private void SendResponse(bool isSelected, bool? isDeleted = null)
        {
            var resultMessage = new SiSMessageWFASelectionListData();
            resultMessage.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SELCO_CASE_DETAILS_OPTION);

            resultMessage.m_CaseDetailsOptionInfo = new SiSCaseDetailsOptionInfo();
            // The adapter's item info must be a SiSCaseDetailsOptionInfo, otherwise the direct
            // cast throws InvalidCastException.
            resultMessage.m_CaseDetailsOptionInfo.m_eToolAidFunction = ((SiSCaseDetailsOptionInfo)Adapter.ItemInfo).m_eToolAidFunction;

            resultMessage.m_CaseDetailsOptionInfo.isSelected = isSelected;
            resultMessage.m_CaseDetailsOptionInfo.eMsgAction = isDeleted == true ? SiEMessageAction.MSG_ACTION_REMOVE : SiEMessageAction.MSG_ACTION_UPDATE;

            SiCSelectionListManager.Instance.Send(resultMessage);
        }

        public override void Update(SiSListItemInfoBase updateInfo)
        {
            base.Update(updateInfo);

            if (updateInfo is SiSCaseDetailsOptionInfo caseDetailsOption)
            {
                // A blank message clears the tooltip. An "ignore" message leaves the current
                // tooltip as it is.
                if (!string.IsNullOrWhiteSpace(caseDetailsOption.m_sDisabledMessage))
                {
                    if (!SiSStringTemplates.IsIgnore(caseDetailsOption.m_sDisabledMessage))
                    {
                        InactiveToolTip = caseDetailsOption.m_sDisabledMessage;
                    }
                }
                else
                {
                    InactiveToolTip = null;
                }
            }
        }
        #endregion Methods
    }
}
