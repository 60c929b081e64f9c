/*
 * Holds the text of a text-edit side panel item as a dependency property and sends it back through
 * the selection list manager whenever the property changes. Update takes the text from an incoming
 * tool aid info unless it is the ignore template, and falls back to the adapter description when
 * that text is null or empty. Because Update writes through the Text property, an update that
 * changes the text also triggers a send.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using System.ComponentModel;
using System.Windows;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCTextEditViewModel : SiCClickableItemViewModel
    {
        #region DependencyPropertys

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
                                                        typeof(string), typeof(SiCTextEditViewModel),
                                                        new FrameworkPropertyMetadata(string.Empty, TextPropertyChanged));

        /// <summary>
        /// Eingabefeld für Text
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Eingabe für Text")]
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }
        private static void TextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var owner = sender as SiCTextEditViewModel;
            // WPF calls this only when the value actually changes; a null new value is not sent.
            if (owner == null || args.NewValue == null)
            {
                return;
            }
            owner.SendText();
        }

        #endregion
        #region Constructor

        public SiCTextEditViewModel(SiIListItemInfoAdapterViewModel adapter)
            : base(adapter)
        {
        }
        #endregion
        #region public Methods
        public override void Update(SiSListItemInfoBase updateInfo)
        {
            base.Update(updateInfo);

            SiSToolAidItemInfo toolAidItemInfo = updateInfo as SiSToolAidItemInfo;
            if (toolAidItemInfo != null && !SiSStringTemplates.IsIgnore(toolAidItemInfo.m_sText))
            {
                if (!string.IsNullOrEmpty(toolAidItemInfo.m_sText))
                {
                    this.Text = toolAidItemInfo.m_sText;
                }
                else
                {
                    this.Text = this.Adapter.Description;
                }
            }
        }
        #endregion

        #region Internal Public Methods
        public void SendText()
        {
            // The adapter fills the response first; a tool aid info is created only if none was
            // filled in, and the current Text then overwrites its text.
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.selectionListKey = this.Adapter.SelectionListKey;
            this.Adapter.FillResponseData(data);
            if (data.m_ToolAidItemInfo == null)
            {
                data.m_ToolAidItemInfo = new SiSToolAidItemInfo();
            }
            data.m_ToolAidItemInfo.m_sText = this.Text;
            Controls.SelectionList.SiCSelectionListManager.Instance.Send(data);
        }
        #endregion
    }
}
