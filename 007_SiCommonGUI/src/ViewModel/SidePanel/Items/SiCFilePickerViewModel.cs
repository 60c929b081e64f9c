/*
 * Side-panel item that lets the user pick one file to open and reports the chosen path through the
 * selection list manager, tagged with the STL import-location tool-aid function. FilePath only
 * mirrors what Update receives, so it changes when incoming tool-aid text arrives, not when the
 * dialog returns.
 */
using System;
using System.Windows.Input;

using FenraNo.Commands;
using FenraNo.Items;

using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonGUI.Controls.SelectionList;

using VelleVan.Consts;
using System.Collections.Generic;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCFilePickerViewModel : SiCClickableItemViewModel
    {
        /// <summary>
        /// OpenFileDialogCommand creates this on first read and reuses it afterwards.
        /// </summary>
        private SiCRelayCommand _openFileDialogCommand;

		#region Properties
        public string FilePath
        {
            get { return _filePath; }
            private set { SetField(ref _filePath, value); }
        }
        private string _filePath = "";

        public bool ShowHeader
        {
            get => _showHeader;
            set => SetField(ref _showHeader, value);
        }
        private bool _showHeader;
        #endregion

        #region Constructor
        public SiCFilePickerViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
        }
        #endregion

        #region Methods
        public ICommand OpenFileDialogCommand
        {
            get
            {
                if (_openFileDialogCommand == null)
                {
                    _openFileDialogCommand = new SiCRelayCommand(ExecuteOpenFileDialogCommand);
                }

                return _openFileDialogCommand;
            }
        }
        /// <summary>
        /// Shows a single-selection open dialog with no owner window. ShowFileDialog fills the
        /// result flag and the file name lists in the same data object, and only a true result
        /// sends the first name.
        /// </summary>
        private void ExecuteOpenFileDialogCommand(object obj)
        {
            SiSFileDialogData data = new SiSFileDialogData();
            data.m_eFileDialogType = SiEFileDialogType.Open;
            data.m_bMultiSelect = false;
            data.m_aFileNames = new List<string>();
            data.m_aSafeFileNames = new List<string>();
            Controls.SiCFileDialog.ShowFileDialog(data, System.IntPtr.Zero);

            if (data.m_bResult == true)
            {
                SendResponse(data.m_aFileNames[0]);
            }
        }

        /// <summary>
        /// Text matching the ignore template leaves FilePath as it was. Any other text, including
        /// an empty one, replaces it.
        /// </summary>
        public override void Update(SiSListItemInfoBase updateInfo)
        {
            base.Update(updateInfo);

            if (updateInfo is SiSToolAidItemInfo toolAidItem && !SiSStringTemplates.IsIgnore(toolAidItem.m_sText))
            {
                FilePath = toolAidItem.m_sText;
            }
        }

        
        /// <summary>
        /// A null path sends nothing. Otherwise the adapter fills the response, then the text and
        /// the tool-aid function are overwritten with the selected path and the import-location
        /// function.
        /// </summary>
        public void SendResponse(string requestedFilePath)
        {
            if (requestedFilePath == null) return;
            SiSMessageWFASelectionListData responseData = new SiSMessageWFASelectionListData(); 
            responseData.selectionListKey = Adapter.SelectionListKey;
            Adapter.FillResponseData(responseData);

            if (responseData.m_ToolAidItemInfo == null)
            {
                responseData.m_ToolAidItemInfo = new SiSToolAidItemInfo();
            }
            responseData.m_ToolAidItemInfo.m_sText = requestedFilePath;
            responseData.m_ToolAidItemInfo.m_eToolAidFunction = SiEToolAidFunction.TAF_STLSEARCHIMPORTLOCATION_SELECTED;
            SiCSelectionListManager.Instance.Send(responseData);
        }

        #endregion
    }
}
