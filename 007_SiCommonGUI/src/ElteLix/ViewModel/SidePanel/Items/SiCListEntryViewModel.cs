using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo.Commands;
using System.Windows;
using System.Windows.Input;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// This represents a UI "Entry" control, which has a mandatory text child and optional text (descriptive) child, plus
    /// a mandatory command child (delete entry) and a optional command child (edit entry).
    /// </summary>
    public class SiCListEntryViewModel : SiCClickableItemViewModel
    {
        #region Properties

        /// <summary>
        /// A new command is built on every read. Any parameter that is not a SiSToolAidItemInfo
        /// becomes null, and no message is sent.
        /// </summary>
        public ICommand DeleteEntryCommand => new SiCRelayCommand(param => ExecuteDeleteEntryCommand(param as SiSToolAidItemInfo));

        public ICommand EditEntryCommand => new SiCRelayCommand(param => ExecuteEditEntryCommand(param as SiSToolAidItemInfo));

        /// <summary>
        /// The text to show in the entry. It will also trigger the message command on the model, if available.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <see cref="SiCClickableItemViewModel.NeedsVerticalMargin"/>
        public override bool NeedsVerticalMargin => false;

        #endregion

        #region Constructor

        public SiCListEntryViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        { }

        #endregion

        #region Public Methods

        public void ExecuteDeleteEntryCommand(SiSToolAidItemInfo itemInfo)
        {
            SendMessage(itemInfo, SiEToolAidFunction.ToolAidFunction_DEL_ENTRY);
        }

        public void ExecuteEditEntryCommand(SiSToolAidItemInfo itemInfo)
        {
            SendMessage(itemInfo, SiEToolAidFunction.ToolAidFunction_EDIT_ENTRY);
        }

        /// <see cref="SiCListItemViewModel.Update"/>
        public override void Update(SiSListItemInfoBase updateInfo)
        {
            // The base update runs first, so its handling applies even when the text below is
            // skipped.
            base.Update(updateInfo); // Call first, to cover all cases.

            // Note that in single selection type only the changed entry is sent by the server.
            var info = updateInfo as SiSToolAidItemInfo;
            // An ignore marker or a different info type leaves the current text unchanged.
            if (info != null && !SiSStringTemplates.IsIgnore(info.m_sText))
            {
                Text = info.m_sText;
            }
        }

        #endregion

        #region Private Methods

        private void SendMessage(SiSToolAidItemInfo itemInfo, SiEToolAidFunction function)
        {
            if (itemInfo != null)
            {
                // The key is built as a new instance, so the target kind change below leaves the
                // adapter's own key untouched.
                var message = new SiSMessageWFASelectionListData
                {
                    selectionListKey = new SiCSelectionListKey(Adapter.SelectionListKey.GetTarget(),
                                                               Adapter.SelectionListKey.GetTargetKind(),
                                                               Adapter.SelectionListKey.GetTargetID())
                };
                // The target kind is taken from the adapter's SelectionTargetKind and replaces the
                // kind copied above.
                message.selectionListKey.SetTargettKindInt((int)Adapter.SelectionTargetKind);
                Adapter.FillResponseData(message);

                // If the adapter supplies no tool aid info, nothing is sent.
                if (message.m_ToolAidItemInfo != null)
                {
                    // The function is set after FillResponseData, so the fill cannot overwrite it.
                    message.m_ToolAidItemInfo.m_eToolAidFunction = function;
                    SiCSelectionListManager.Instance.Send(message);
                }
            }
        }

        #endregion

        #region Dependency Properties

        /// <summary>DependencyProperty of <see cref="SiCListEntryViewModel.Text"/> </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SiCListEntryViewModel), new FrameworkPropertyMetadata(string.Empty));

        #endregion
    }
}
