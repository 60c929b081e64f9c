/*
 * Adapts a case-details option message to the side panel. Each update sets a localized title from
 * the tool-aid function, shows or hides a checkbox label, and syncs the checkbox state. The
 * tool-aid function stored by Update is both the item identifier and the value copied into every
 * outgoing response. When the checkbox state changes, the static callback builds a selection-list
 * message for the case-details option target. It lets FillResponseData create and stamp the option
 * info, adds the checked state, and sends the message through the shared selection-list manager.
 */
using System.ComponentModel;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCCaseDetailsOptionInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSCaseDetailsOptionInfo>
    {
        #region DependencyProperty
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(SiCCaseDetailsOptionInfoAdapterViewModel), new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty SubContentProperty =
            DependencyProperty.Register(nameof(SubContent), typeof(string), typeof(SiCCaseDetailsOptionInfoAdapterViewModel), new FrameworkPropertyMetadata(default(PropertyChangedCallback)));

        /// <summary>
        /// Registers OnIsSubContentCheckedChanged, so every effective change of the checkbox value,
        /// whether it comes from the UI or from Update, sends a response.
        /// </summary>
        public static readonly DependencyProperty IsSubContentCheckedProperty =
            DependencyProperty.Register(nameof(IsSubContentChecked), typeof(bool), typeof(SiCCaseDetailsOptionInfoAdapterViewModel),
                new FrameworkPropertyMetadata(false, OnIsSubContentCheckedChanged));

        #endregion
        #region Constructor

        public SiCCaseDetailsOptionInfoAdapterViewModel(SiSCaseDetailsOptionInfo info) : base(info)
        {
        }

        #endregion
        #region Properties

        [Browsable(true), Category("Evvovik"), Description("Titel")]
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        [Browsable(true), Category("Evvovik"), Description("Beschriftung für die CheckBox, bei null wird die CheckBox ausgeblendet")]
        public string SubContent
        {
            get => (string)GetValue(SubContentProperty);
            set => SetValue(SubContentProperty, value);
        }

        [Browsable(true), Category("Evvovik"), Description("Zeigt an ob die CheckBox im SubContent angehakt ist")]
        public bool IsSubContentChecked
        {
            get => (bool)GetValue(IsSubContentCheckedProperty);
            set => SetValue(IsSubContentCheckedProperty, value);
        }

        #endregion
        #region public

        public static void OnIsSubContentCheckedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is SiCCaseDetailsOptionInfoAdapterViewModel viewModel)
            {
                SiSMessageWFASelectionListData responseWFA = new SiSMessageWFASelectionListData
                {
                    selectionListKey = new SiCSelectionListKey(SiESelectionTarget.CaseDetailsOptionSelection)
                };

                // FillResponseData must run first because it creates m_CaseDetailsOptionInfo,
                // which the next line writes into; it ignores both selection status and range,
                // hence the nulls.
                viewModel.FillResponseData(responseWFA, null, null);

                responseWFA.m_CaseDetailsOptionInfo.m_tsIsSubContentChecked = viewModel.IsSubContentChecked;

                SiCSelectionListManager.Instance.Send(responseWFA);
            }
        }

        /// <summary>
        /// Creates the option info with the Update action only when the message has none yet, so an
        /// existing info object is reused. It then stamps the info with this item's tool-aid
        /// function; the status and range arguments are not used.
        /// </summary>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            if (responseData.m_CaseDetailsOptionInfo == null)
            {
                responseData.m_CaseDetailsOptionInfo = new SiSCaseDetailsOptionInfo() { eMsgAction = SiEMessageAction.Update };
            }

            responseData.m_CaseDetailsOptionInfo.m_eToolAidFunction = m_eToolAidFunction;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCCaseDetailsOptionViewModel(this);
        }

        protected override object GetIdentifier(SiSCaseDetailsOptionInfo info)
        {
            return info.m_eToolAidFunction;
        }

        public override void Update(SiSCaseDetailsOptionInfo updateInfo)
        {
            base.Update(updateInfo);

            m_eToolAidFunction = updateInfo.m_eToolAidFunction;
            // The resource key is built from the enum value, e.g. a function named X yields the
            // key IDS_SidePanel_X.
            Title = SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}", updateInfo.m_eToolAidFunction);

            // m_tsHasSubContent is nullable: true loads the checkbox label, false clears it to
            // null, which hides the checkbox, and null leaves the current label unchanged.
            if (true == updateInfo.m_tsHasSubContent)
            {
                SubContent = SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}_SubContent", updateInfo.m_eToolAidFunction);
            }
            else if (false == updateInfo.m_tsHasSubContent)
            {
                SubContent = null;
            }

            // A null checked state means no change. Assigning a different value here triggers the
            // change callback above, so an incoming update also results in a response being sent.
            if (updateInfo.m_tsIsSubContentChecked != null && updateInfo.m_tsIsSubContentChecked != IsSubContentChecked)
            {
                IsSubContentChecked = (bool)updateInfo.m_tsIsSubContentChecked;
            }
        }
        #endregion
        #region private

        /// <summary>
        /// Set only by Update; it holds the enum's default until the first update arrives.
        /// </summary>
        private SiEToolAidFunction m_eToolAidFunction;

        #endregion
    }
}
