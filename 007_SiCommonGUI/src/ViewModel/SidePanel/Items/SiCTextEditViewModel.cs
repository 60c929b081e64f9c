using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using System.ComponentModel;
using System.Windows;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Ein ClickableItem welches einen Text senden kann
    /// </summary>
    public class SiCTextEditViewModel : SiCClickableItemViewModel
    {
        /// <summary>
        /// In dieser Property kann der Text hinterlegt werden
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Eingabe für Text")]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SiCTextEditViewModel),
                    new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(TextPropertyChanged)));

        private static void TextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCTextEditViewModel;
            // Null is never sent. WPF runs this callback only when the value really changes, so
            // assigning the same text again sends nothing.
            if (control != null && args.NewValue != null)
                control.SendText();
        }


        /// <summary>
        /// Property für <see cref="IsReadOnly"/>
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Property für Schreibgeschützten Modus")]
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        public static DependencyProperty IsReadOnlyProperty =
        DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(SiCTextEditViewModel));


        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SiCTextEditViewModel"/> Klasse.
        /// </summary>
        /// <param name="adapter"></param>
        public SiCTextEditViewModel(SiIListItemInfoAdapterViewModel adapter)
            : base(adapter)
        {

        }

        /// <summary>
        /// Aktualisiert diese Instanz
        /// </summary>
        /// <param name="updateInfo">Die ggf. neuen Werte</param>
        public override void Update(SiSListItemInfoBase updateInfo)
        {
            base.Update(updateInfo);

            // When the text is the ignore template or the info is not a tool-aid item, neither
            // Text nor IsReadOnly changes.
            if (updateInfo is SiSToolAidItemInfo toolAidItemInfo && !VelleVan.Consts.SiSStringTemplates.IsIgnore(toolAidItemInfo.m_sText))
            {
                // Workaround for the case that we do not get any Text in the TextEditInfo item
                if (!string.IsNullOrEmpty(toolAidItemInfo.m_sText))
                {
                    Text = toolAidItemInfo.m_sText;
                }
                else
                {
                    // Setting Text here also sends it back through SendText, so the description
                    // fallback is echoed to the selection list.
                    Text = Adapter.Description;
                }

                // Without a value for isEnabled, the previous read-only state is kept.
                if (updateInfo.isEnabled.HasValue)
                {
                    IsReadOnly = !updateInfo.isEnabled.Value;
                }
            }
        }

        /// <summary>
        /// Sendet den eingegebenen Text
        /// </summary>
        public void SendText()
        {
            var selectionData = new VelleVan.Consts.SiSMessageWFASelectionListData();
            selectionData.selectionListKey = Adapter.SelectionListKey;

            // The text is written after FillResponseData so that it overrides any text the adapter
            // filled in.
            Adapter.FillResponseData(selectionData);

            // FillResponseData may leave the tool-aid info empty; creating one makes sure the text
            // is always sent.
            if (selectionData.m_ToolAidItemInfo == null)
            {
                selectionData.m_ToolAidItemInfo = new SiSToolAidItemInfo();
            }
            selectionData.m_ToolAidItemInfo.m_sText = Text;
            
            SiCSelectionListManager.Instance.Send(selectionData);
        }
    }
}
