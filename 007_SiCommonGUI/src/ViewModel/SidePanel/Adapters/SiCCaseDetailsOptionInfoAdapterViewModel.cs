using System.ComponentModel;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    /// <summary>
    /// Adaptert das SidePanelAdaptertInfo Item für Alle-Fräsen, Alle-Schleifen, Alle-Obermodellieren, Aufbissfrei-Prüfung
    /// </summary>
    public class SiCCaseDetailsOptionInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSCaseDetailsOptionInfo>
    {
        /// <summary>
        /// Dependency Property for <see cref="Title"/>
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(SiCCaseDetailsOptionInfoAdapterViewModel), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Dependency Property for <see cref="SubContent"/>
        /// </summary>
        public static readonly DependencyProperty SubContentProperty = DependencyProperty.Register("SubContent", typeof(string), typeof(SiCCaseDetailsOptionInfoAdapterViewModel), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Dependency Property for <see cref="IsSubContentChecked"/>
        /// </summary>
        public static readonly DependencyProperty IsSubContentCheckedProperty = DependencyProperty.Register("IsSubContentChecked", typeof(bool), typeof(SiCCaseDetailsOptionInfoAdapterViewModel), new FrameworkPropertyMetadata(false, OnIsSubContentCheckedChanged));

        /// <summary>
        /// Tool aid function from the last Update. FillResponseData writes it into every response
        /// so the receiving side can tell which option changed.
        /// </summary>
        private SiEToolAidFunction m_eToolAidFunction;

        /// <summary>
        /// Konstruktor der SiCCaseDetailsOptionInfoAdapterViewModel Datenklasse
        /// </summary>
        /// <param name="info">Selection-List item</param>
        public SiCCaseDetailsOptionInfoAdapterViewModel(SiSCaseDetailsOptionInfo info)
            : base(info)
        {
        }

        /// <summary>
        /// Überschrift fürs Case Details Option Item
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Titel")]
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Beschriftung der CheckBox unter dem Titel, bei null wird die CheckBox ausgeblendet.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Beschriftung für die CheckBox, bei null wird die CheckBox ausgeblendet")]
        public string SubContent
        {
            get { return (string)GetValue(SubContentProperty); }
            set { SetValue(SubContentProperty, value); }
        }

        /// <summary>
        /// Ob die SubContent CheckBox aktiviert/angehakt ist.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Zeigt an ob die CheckBox im SubContent angehakt ist")]
        public bool IsSubContentChecked
        {
            get { return (bool)GetValue(IsSubContentCheckedProperty); }
            set { SetValue(IsSubContentCheckedProperty, value); }
        }

        /// <summary>
        /// Called when the checked state of the sub content check box changes; sends the new state.
        /// </summary>
        /// <param name="sender">The adapter whose check state was changed.</param>
        /// <param name="e">Associated event args.</param>
        public static void OnIsSubContentCheckedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The callback also runs when Update applies a new checked state from an incoming
            // info, so that change is sent back as well.
            if (sender is SiCCaseDetailsOptionInfoAdapterViewModel viewModel)
            {
                var responseData = new SiSMessageWFASelectionListData();
                responseData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.CaseDetails); // is ignored in rhino anyway - different key would need additional registration on rhino side
                // FillResponseData must run first. It creates m_CaseDetailsOptionInfo on the fresh
                // response, which the next line writes into.
                viewModel.FillResponseData(responseData);
                responseData.m_CaseDetailsOptionInfo.m_tsIsSubContentChecked = viewModel.IsSubContentChecked;
                SiCSelectionListManager.Instance.Send(responseData);
            }
        }

        /// <inheritdoc/>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus = null, SiSRangeInfo newRangeInfo = null)
        {
            // An info already on the response is kept, so fields set by the caller survive. A new
            // one is marked as a write action.
            if (responseData.m_CaseDetailsOptionInfo == null)
            {
                responseData.m_CaseDetailsOptionInfo = new SiSCaseDetailsOptionInfo { eMsgAction = SiEMessageAction.eWrite };
            }

            responseData.m_CaseDetailsOptionInfo.m_eToolAidFunction = m_eToolAidFunction;
        }

        /// <inheritdoc/>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCCaseDetailsOptionViewModel(this);
        }

        /// <inheritdoc/>
        protected override object GetIdentifier(SiSCaseDetailsOptionInfo info)
        {
            return info.m_eToolAidFunction;
        }

        /// <inheritdoc/>
        public override void Update(SiSCaseDetailsOptionInfo updateInfo)
        {
            base.Update(updateInfo);

            m_eToolAidFunction = updateInfo.m_eToolAidFunction;
            // The resource key is formatted with the enum value, so every tool aid function needs
            // its own string resource.
            Title = SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}", updateInfo.m_eToolAidFunction, default /* default causes all languages loaded... because of things that do not even require strings...  */ );

            // m_tsHasSubContent is nullable: true loads the checkbox label, false hides the
            // checkbox, and null leaves the current SubContent unchanged.
            if (updateInfo.m_tsHasSubContent is true)
            {
                SubContent = SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}_SubContent", updateInfo.m_eToolAidFunction, default /* default causes all languages loaded... because of things that do not even require strings...  */ );
            }
            else if (updateInfo.m_tsHasSubContent is false)
            {
                SubContent = null;
            }

            // Null keeps the current check state. Assigning a differing value fires
            // OnIsSubContentCheckedChanged, which sends the state out again.
            if (updateInfo.m_tsIsSubContentChecked != null && updateInfo.m_tsIsSubContentChecked.Value != IsSubContentChecked)
            {
                IsSubContentChecked = updateInfo.m_tsIsSubContentChecked.Value;
            }
        }
    }
}
