/*
 * Lets the user rename a side-panel header in place. StartEditing copies HeaderText into EditText
 * and turns IsEditing on, and each later change to EditText revalidates it through the
 * property-changed callback. AcceptEditing leaves edit mode and sends EditText through the
 * selection list manager, while CancelEditing only leaves edit mode. Update takes new header text
 * from incoming tool-aid or scan-object info, cancels any edit in progress first, and falls back
 * to the adapter's description when that text is empty. Nothing in this class copies EditText into
 * HeaderText on accept, so the header changes only when a later Update supplies new text.
 */
using System.Windows;

using VelleVan.Consts;
using FenraNo.Commands;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	public class SiCEditableHeaderViewModel : SiCHeaderViewModel
	{
		#region Properties

        /// <summary>
        /// This is the text shown when not editing. It defaults to null until Update or a binding
        /// sets it.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register
	    (
		    "HeaderText", typeof(string), typeof(SiCEditableHeaderViewModel), new FrameworkPropertyMetadata(null)
        );

		[System.ComponentModel.Description("HeaderText"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public string HeaderText
		{
			get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
		}

        /// <summary>
        /// Defaults to the empty string. Each change to a non-null value runs
        /// EditTextPropertyChanged, which revalidates the text, and a coerce callback is registered
        /// as well.
        /// </summary>
        public static readonly DependencyProperty EditTextProperty = DependencyProperty.Register
        (
            "EditText", typeof(string), typeof(SiCEditableHeaderViewModel), new FrameworkPropertyMetadata("", new PropertyChangedCallback(EditTextPropertyChanged), new CoerceValueCallback(EditTextCoerceValue))
        );

        [System.ComponentModel.Description("Eingabe für Headertext"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public string EditText
		{
			get { return (string)GetValue(EditTextProperty); }
            set { SetValue(EditTextProperty, value); }
		}

        /// <summary>
        /// The property system calls this static callback. A null new value is skipped, which
        /// leaves IsTextFieldDataCorrect as it was.
        /// </summary>
        private static void EditTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCEditableHeaderViewModel owner && args.NewValue != null)
            {
                string newValue = (string)args.NewValue;
                owner.UpdateIsTextFieldDataCorrect(newValue);
            }
        }
        
        /// <summary>
        /// Returns the base value unchanged, so EditText gets no coercion.
        /// </summary>
        private static object EditTextCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        public static readonly DependencyProperty IsEditingProperty = DependencyProperty.Register
        (
            "IsEditing", typeof(bool), typeof(SiCEditableHeaderViewModel), new FrameworkPropertyMetadata(false)
        );

        [System.ComponentModel.Description("Ist Editierung aktiv"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
		public bool IsEditing
		{
			get { return (bool)GetValue(IsEditingProperty); }
            set { SetValue(IsEditingProperty, value); }
		}

        /// <summary>
        /// Defaults to true, so a header that has never been edited counts as valid.
        /// </summary>
        public static readonly DependencyProperty IsTextFieldDataCorrectProperty = DependencyProperty.Register
        (
            "IsTextFieldDataCorrect", typeof(bool), typeof(SiCEditableHeaderViewModel), new FrameworkPropertyMetadata(true)
        );

        [System.ComponentModel.Description("MyDescription"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
        public bool IsTextFieldDataCorrect
        {
            get { return (bool)GetValue(IsTextFieldDataCorrectProperty); }
            set { SetValue(IsTextFieldDataCorrectProperty, value); }
        }

        private readonly SiCRelayCommand _startEditing;
        public SiCRelayCommand StartEditing
        {
            get { return _startEditing; }
        }

        private readonly SiCRelayCommand _acceptEditing;
        public SiCRelayCommand AcceptEditing
        {
            get { return _acceptEditing; }
        }

        private readonly SiCRelayCommand _cancelEditing;
        public SiCRelayCommand CancelEditing
        {
            get { return _cancelEditing; }
        }

		#endregion

        #region Constructor

        /// <summary>
        /// The three commands are built once here and held in readonly fields, so bindings to them
        /// stay valid for the object's lifetime.
        /// </summary>
        public SiCEditableHeaderViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
            _startEditing = new SiCRelayCommand(DoStartEditing);
            _acceptEditing = new SiCRelayCommand(DoAcceptEditing);
            _cancelEditing = new SiCRelayCommand(DoCancelEditing);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Order matters: EditText is seeded and validated before IsEditing turns on, so the edit
        /// box opens with the current header and a matching validity flag. The explicit
        /// revalidation covers the case where HeaderText equals the old EditText, because then no
        /// change callback fires. A null HeaderText gives a null EditText, which is not the empty
        /// string and so counts as correct.
        /// </summary>
        public void DoStartEditing(object parameter)
        {
            EditText = HeaderText;
            UpdateIsTextFieldDataCorrect(EditText);
            IsEditing = true;
        }

        /// <summary>
        /// Leaves edit mode before sending. EditText is kept as it is, so the text sent is what the
        /// user typed.
        /// </summary>
        public void DoAcceptEditing(object parameter)
        {
            IsEditing = false;
            SendHeaderText();
        }

        /// <summary>
        /// Only leaves edit mode. EditText keeps the discarded input until the next DoStartEditing
        /// overwrites it.
        /// </summary>
        public void DoCancelEditing(object parameter)
        {
            IsEditing = false;
        }

        public override void Update(SiSListItemInfoBase updateInfo)
        {
            base.Update(updateInfo);

            // Text matching the ignore template leaves both the header and any edit in progress
            // untouched.
            if (updateInfo is SiSToolAidItemInfo toolAidItemInfo && !SiSStringTemplates.IsIgnore(toolAidItemInfo.m_sText))
            {
                DoCancelEditing(null); // Eventuell noch aktives Editieren abbrechen

                // An empty m_sText shows the adapter's Description instead of a blank header.
                if (!string.IsNullOrEmpty(toolAidItemInfo.m_sText))
                {
                    HeaderText = toolAidItemInfo.m_sText;
                }
                else
                {
                    HeaderText = Adapter.Description;
                }
            }

            // Scan-object info follows the same rule as the tool-aid branch above, using its
            // display name.
            if (updateInfo is SiSScanObjectInfo scanObjectInfo && !SiSStringTemplates.IsIgnore(scanObjectInfo.m_sDisplayName))
            {
                DoCancelEditing(null); // Eventuell noch aktives Editieren abbrechen

                if (!string.IsNullOrEmpty(scanObjectInfo.m_sDisplayName))
                {
                    HeaderText = scanObjectInfo.m_sDisplayName;
                }
                else
                {
                    HeaderText = Adapter.Description;
                }
            }
        }

        /// <summary>
        /// Only the exact empty string counts as invalid, and null and whitespace-only text count
        /// as correct. For example, " " gives true and "" gives false.
        /// </summary>
        public void UpdateIsTextFieldDataCorrect(string newEditedText)
        {
            if( newEditedText == "" )
            {
                IsTextFieldDataCorrect = false;
            }
            else
            {
                IsTextFieldDataCorrect = true;
            }
        }

        /// <summary>
        /// The adapter fills the response first, then only the tool-aid text is overwritten with
        /// EditText. If there is no tool-aid info, one is created so the text always has a place to
        /// go.
        /// </summary>
        public void SendHeaderText() 
        {
            SiSMessageWFASelectionListData responseData = new SiSMessageWFASelectionListData(); 
            responseData.selectionListKey = Adapter.SelectionListKey;
            Adapter.FillResponseData(responseData);

            if (responseData.m_ToolAidItemInfo == null)
            {
                responseData.m_ToolAidItemInfo = new SiSToolAidItemInfo();
            }
            responseData.m_ToolAidItemInfo.m_sText = this.EditText;
            SiCSelectionListManager.Instance.Send(responseData);
        }

        #endregion
    }
}
