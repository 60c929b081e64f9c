/*
 * Shows the volume data sets held in an ImportModel and turns user actions on them into
 * selection-list messages. The Loaded handler binds the routed commands exposed to the template to
 * Do/CanDo handler pairs and subscribes to the model's SelectedItemChanged, and the Unloaded
 * handler mirrors these steps. Each handler builds a message through PrepareResponseData, sets an
 * import action and sometimes a path, and sends it through SiCSelectionListManager.Instance. Items
 * come in through the selection-list interface methods, which forward to the model.
 * UpdateOptionalParameters sets the model's folder path, which is the starting point for both
 * dialogs and the path the Load command sends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonSysResources;
using FenraNo.Base;
using FenraNo.CustomControls;
using FenraNo.Data;
using FenraNo.Helper;
using FenraNo.Manager;
using FenraNo.Messaging;
using System.Windows.Threading;
using DialogResult = System.Windows.Forms.DialogResult;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Control for selecting and importing volume data sets
    /// </summary>
    [TemplatePart(
        Name = "PART_DataGrid",
        Type = typeof(SiCDataGrid))]
    [TemplatePart(
        Name = "PART_FolderButton",
        Type = typeof(SiCButton))]
    [TemplatePart(
        Name = "PART_ImportButton",
        Type = typeof(SiCButton))]
    public class SiCVolumeDataImportControl : Control, SelectionList.SiISelectionList, FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>, SiIOptionalInfoReceiver
    {
        #region consts

        /// <summary>
        /// Key read in UpdateOptionalParameters; its value becomes ImportModel.FolderPath.
        /// </summary>
        private const string FolderPathParamName = "FolderPath";

        #endregion

        #region private fields

        /// <summary>
        /// These must match the TemplatePart names on the class. A part that is missing or has
        /// another type leaves its field null, and every use of these fields checks for null first.
        /// </summary>
        private const string TemplatePartNameDataGrid = "PART_DataGrid";
        private const string TemplatePartNameFolderButton = "PART_FolderButton";
        private const string TemplatePartNameImportButton = "PART_ImportButton";

        /// <summary>
        /// Each control instance has its own commands. The template reaches them through the
        /// read-only properties below, and they only do something once Loaded has added their
        /// bindings.
        /// </summary>
        private readonly RoutedUICommand _importButtonClickCommand = new RoutedUICommand("ImportButtonClickCommand", "ImportButtonClickCommand", typeof(SiCVolumeDataImportControl));
        private readonly RoutedUICommand _cancelButtonClickCommand = new RoutedUICommand("CancelButtonClickCommand", "CancelButtonClickCommand", typeof(SiCVolumeDataImportControl));
        private readonly RoutedUICommand _itemClickCommand = new RoutedUICommand("ItemClickCommand", "ItemClickCommand", typeof(SiCVolumeDataImportControl));
        private readonly RoutedUICommand _itemDoubleClickCommand = new RoutedUICommand("ItemDoubleClickCommand", "ItemDoubleClickCommand", typeof(SiCVolumeDataImportControl));
        private readonly RoutedUICommand _folderButtonClickCommand = new RoutedUICommand("FolderButtonClickCommand", "FolderButtonClickCommand", typeof(SiCVolumeDataImportControl));
        private readonly RoutedUICommand _fileButtonClickCommand = new RoutedUICommand("FileButtonClickCommand", "FileButtonClickCommand", typeof(SiCVolumeDataImportControl));
        private readonly RoutedUICommand _loadButtonClickCommand = new RoutedUICommand("LoadButtonClickCommand", "LoadButtonClickCommand", typeof(SiCVolumeDataImportControl));

        private SiCDataGrid _dataGrid;
        private SiCButton _folderButton;
        private SiCButton _importButton;

        /// <summary>
        /// Starts as Volume. It is only stored and returned through SelectionListType.
        /// </summary>
        private SiESelectionListType _selectionListType = SiESelectionListType.Volume;

        /// <summary>
        /// Backing field for the `new IsVisible` below. Writing it does not change whether the
        /// control is actually rendered.
        /// </summary>
        private bool _isVisible;

        #endregion

        #region dependency properties

        /// <summary>
        /// Registered in the static constructor with a null default. Each instance then gets its
        /// own model in the instance constructor, so instances never share one.
        /// </summary>
        public static readonly DependencyProperty ImportModelProperty;

        #endregion

        #region constructors

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up this type's default style, which supplies
        /// the template and its PART_ elements.
        /// </summary>
        static SiCVolumeDataImportControl()
        {
            ImportModelProperty = DependencyProperty.Register(
                "ImportModel", 
                typeof(SiCVolumeDataImportModel), 
                typeof(SiCVolumeDataImportControl), 
                new FrameworkPropertyMetadata(null));
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SiCVolumeDataImportControl),
                new FrameworkPropertyMetadata(typeof(SiCVolumeDataImportControl)));
        }

        public SiCVolumeDataImportControl()
        {
            // ImportModel has to stay non-null. OnApplyTemplate, the command handlers and the list
            // methods all dereference it without a check.
            ImportModel = new SiCVolumeDataImportModel();

            // Command bindings and the model subscription are tied to Loaded and Unloaded rather
            // than to the constructor.
            Unloaded += SiCVolumeDataImportControl_Unloaded;
            Loaded += SiCVolumeDataImportControl_Loaded;
        }

        #endregion

        #region public properties

        [Browsable(true), Category("Evvovik"), Description("ImportModel")]
        public SiCVolumeDataImportModel ImportModel
        {
            get
            {
                return (SiCVolumeDataImportModel)GetValue(ImportModelProperty);
            }
            set
            {
                SetValue(ImportModelProperty, value);
            }
        }

        public RoutedUICommand ImportButtonClickCommand
        {
            get { return _importButtonClickCommand; }
        }

        public RoutedUICommand CancelButtonClickCommand
        {
            get { return _cancelButtonClickCommand; }
        }

        public RoutedUICommand ItemClickCommand
        {
            get { return _itemClickCommand; }
        }

        public RoutedUICommand ItemDoubleClickCommand
        {
            get { return _itemDoubleClickCommand; }
        }

        public RoutedUICommand FolderButtonClickCommand
        {
            get { return _folderButtonClickCommand; }
        }

        public RoutedUICommand FileButtonClickCommand
        {
            get { return _fileButtonClickCommand; }
        }

        public RoutedUICommand LoadButtonClickCommand
        {
            get { return _loadButtonClickCommand; }
        }

        #endregion

        #region from Control

        /// <summary>
        /// After the template is applied, fetches the parts and queues keyboard focus for one of
        /// the buttons. The Focus call is queued at ApplicationIdle priority, so it runs after the
        /// pending dispatcher work for the new visual tree.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _dataGrid = GetTemplateChild(TemplatePartNameDataGrid) as SiCDataGrid;
            _folderButton = GetTemplateChild(TemplatePartNameFolderButton) as SiCButton;
            _importButton = GetTemplateChild(TemplatePartNameImportButton) as SiCButton;

            // With an empty list the folder button gets focus, so the user can pick a source. With
            // at least one item the import button gets focus instead.
            if (ImportModel.Items.Count <= 0)
            {
                if (_folderButton != null)
                {
                    Application.Current.Dispatcher.BeginInvoke(
                        new Action(() => _folderButton.Focus()),
                        DispatcherPriority.ApplicationIdle,
                        null);
                }
            }
            else
            {
                if (_importButton != null)
                {
                    Application.Current.Dispatcher.BeginInvoke(
                        new Action(() => _importButton.Focus()),
                        DispatcherPriority.ApplicationIdle,
                        null);
                }
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Mirrors the Loaded handler command by command with Remove calls, then stops listening to
        /// the model's SelectedItemChanged.
        /// </summary>
        private void SiCVolumeDataImportControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Remove(new CommandBinding(
                ImportButtonClickCommand,
                DoImportButtonClick,
                CanDoImportButtonClick));

            CommandBindings.Remove(new CommandBinding(
                CancelButtonClickCommand,
                DoCancelButtonClick,
                CanDoCancelButtonClick));

            CommandBindings.Remove(new CommandBinding(ItemClickCommand,
                DoItemClick,
                CanDoItemClick));

            CommandBindings.Remove(new CommandBinding(
                ItemDoubleClickCommand,
                DoItemDoubleClick,
                CanDoItemDoubleClick));

            CommandBindings.Remove(new CommandBinding(
                FolderButtonClickCommand,
                DoFolderButtonClick,
                CanDoFolderButtonClick));

            CommandBindings.Remove(new CommandBinding(
                FileButtonClickCommand,
                DoFileButtonClick,
                CanDoFileButtonClick));

            CommandBindings.Remove(new CommandBinding(
                LoadButtonClickCommand,
                DoLoadButtonClick,
                CanDoLoadButtonClick));

            ImportModel.SelectedItemChanged -= OnSelectedItemChanged;
        }

        /// <summary>
        /// Binds each command to its Execute and CanExecute handlers. Template buttons that use
        /// these commands reach the handlers through command routing.
        /// </summary>
        void SiCVolumeDataImportControl_Loaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Add(new CommandBinding(
                ImportButtonClickCommand,
                DoImportButtonClick,
                CanDoImportButtonClick));

            CommandBindings.Add(new CommandBinding(
                CancelButtonClickCommand,
                DoCancelButtonClick,
                CanDoCancelButtonClick));

            CommandBindings.Add(new CommandBinding(ItemClickCommand,
                DoItemClick,
                CanDoItemClick));

            CommandBindings.Add(new CommandBinding(
                ItemDoubleClickCommand,
                DoItemDoubleClick,
                CanDoItemDoubleClick));

            CommandBindings.Add(new CommandBinding(
                FolderButtonClickCommand,
                DoFolderButtonClick,
                CanDoFolderButtonClick));

            CommandBindings.Add(new CommandBinding(
                FileButtonClickCommand,
                DoFileButtonClick,
                CanDoFileButtonClick));

            CommandBindings.Add(new CommandBinding(
                LoadButtonClickCommand,
                DoLoadButtonClick,
                CanDoLoadButtonClick));

            // The handler is attached to the model that is current at load time. If ImportModel is
            // later set to another model, that model is not observed.
            ImportModel.SelectedItemChanged += OnSelectedItemChanged;
        }

        /// <summary>
        /// Moves keyboard focus to the import button whenever the model gets a non-null selection.
        /// Clearing the selection leaves focus where it is.
        /// </summary>
        private void OnSelectedItemChanged(object sender, EventArgs e)
        {
            if (ImportModel.SelectedItem != null &&
                _importButton != null)
            {
                _importButton.Focus();
            }
        }

        /// <summary>
        /// The Import command is enabled only while the model has a selected item.
        /// </summary>
        private void CanDoImportButtonClick(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute =
                ImportModel.SelectedItem != null;
        }

        /// <summary>
        /// Marks the message as data carrying the Import action. The volume fields come from the
        /// grid's selection, which PrepareResponseData reads, not from ImportModel.SelectedItem.
        /// </summary>
        private void DoImportButtonClick(object sender, ExecutedRoutedEventArgs e)
        {
            SiSMessageWFASelectionListData responseData = PrepareResponseData();
            responseData.m_VolumeInfo.eMsgAction = SiEMessageAction.Data;
            responseData.m_VolumeInfo.m_eVolumeImportAction = SiEVolumeImportAction.Import;

            SiCSelectionListManager.Instance.Send(responseData);
        }

        private void CanDoCancelButtonClick(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Unlike Import, this handler leaves eMsgAction as PrepareResponseData produced it and
        /// only sets the Cancel action.
        /// </summary>
        private void DoCancelButtonClick(object sender, ExecutedRoutedEventArgs e)
        {
            SiSMessageWFASelectionListData responseData = PrepareResponseData();
            responseData.m_VolumeInfo.m_eVolumeImportAction = SiEVolumeImportAction.Cancel;

            SiCSelectionListManager.Instance.Send(responseData);
        }

        private void CanDoItemClick(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Copies the grid's selection into the model first, then sends a Data message. That
        /// message keeps the Idle action set by PrepareResponseData, so it reports the selection
        /// without asking for an import.
        /// </summary>
        private void DoItemClick(object sender, ExecutedRoutedEventArgs e)
        {
            if (_dataGrid != null)
            {
                if (ImportModel.SelectedItem != _dataGrid.SelectedItem)
                {
                    // The `as` cast turns a grid selection that is not an item model into null,
                    // which clears the model's selection.
                    ImportModel.SelectedItem = _dataGrid.SelectedItem as SiCVolumeDataImportItemModel;
                }

                SiSMessageWFASelectionListData responseData = PrepareResponseData();

                responseData.m_VolumeInfo.eMsgAction = SiEMessageAction.Data;

                SiCSelectionListManager.Instance.Send(responseData);
            }
        }

        private void CanDoItemDoubleClick(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Always overwrites the model's selection, even if it is unchanged, then sends the
        /// ImportOnDoubleClick action.
        /// </summary>
        private void DoItemDoubleClick(object sender, ExecutedRoutedEventArgs e)
        {
            if (_dataGrid != null)
            {
                ImportModel.SelectedItem = _dataGrid.SelectedItem as SiCVolumeDataImportItemModel;            

                SiSMessageWFASelectionListData responseData = PrepareResponseData();
                responseData.m_VolumeInfo.m_eVolumeImportAction = SiEVolumeImportAction.ImportOnDoubleClick;

                SiCSelectionListManager.Instance.Send(responseData);
            }
        }

        private void CanDoFolderButtonClick(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The folder browser starts at the model's folder path. If the dialog is cancelled,
        /// OpenFolderDialog returns null and nothing is sent.
        /// </summary>
        private void DoFolderButtonClick(object sender, ExecutedRoutedEventArgs e)
        {
            string path = OpenFolderDialog(ImportModel.FolderPath);
            if (!string.IsNullOrEmpty(path))
            {
                SiSMessageWFASelectionListData responseData = PrepareResponseData();
                // The chosen folder replaces any DataSetPath that PrepareResponseData copied from
                // the selected row.
                responseData.m_VolumeInfo.m_sDataSetPath = path;
                responseData.m_VolumeInfo.m_eVolumeImportAction = SiEVolumeImportAction.FolderButton;

                SiCSelectionListManager.Instance.Send(responseData);
            }
        }

        private void CanDoFileButtonClick(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Same flow as the folder button, but the user picks a single file. The file's full path
        /// goes into m_sDataSetPath.
        /// </summary>
        private void DoFileButtonClick(object sender, ExecutedRoutedEventArgs e)
        {
            var path = OpenFileDialog(ImportModel.FolderPath);
            if (!string.IsNullOrEmpty(path))
            {
                SiSMessageWFASelectionListData responseData = PrepareResponseData();
                responseData.m_VolumeInfo.m_eVolumeImportAction = SiEVolumeImportAction.FileButton;
                responseData.m_VolumeInfo.m_sDataSetPath = path;

                SiCSelectionListManager.Instance.Send(responseData);
            }
        }

        /// <summary>
        /// Load is enabled only once a folder path is known, for example one set through
        /// UpdateOptionalParameters.
        /// </summary>
        private void CanDoLoadButtonClick(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !string.IsNullOrEmpty(ImportModel.FolderPath);
        }

        /// <summary>
        /// Sends the stored folder path directly, without opening any dialog.
        /// </summary>
        private void DoLoadButtonClick(object sender, ExecutedRoutedEventArgs e)
        {
            SiSMessageWFASelectionListData responseData = PrepareResponseData();
            responseData.m_VolumeInfo.m_eVolumeImportAction = SiEVolumeImportAction.LoadButton;
            responseData.m_VolumeInfo.m_sDataSetPath = ImportModel.FolderPath;

            SiCSelectionListManager.Instance.Send(responseData);
        }

        /// <summary>
        /// Builds a message keyed to the VolumeImport target and copies the grid's current row into
        /// a fresh SiSVolumeInfo. If the grid part is missing, m_VolumeInfo is not assigned here.
        /// If no row is selected, the info carries only constructor defaults plus the Idle action.
        /// Example: with the row whose ID is 7 selected, the info has m_uiID 7, isSelected true and
        /// action Idle, and DoImportButtonClick then changes the action to Import.
        /// </summary>
        private SiSMessageWFASelectionListData PrepareResponseData()
        {
            var responseData = new SiSMessageWFASelectionListData();
            responseData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.VolumeImport);

            if (_dataGrid != null)
            {
                var selectedItem = _dataGrid.SelectedItem as SiCVolumeDataImportItemModel;

                var volumeInfo = new SiSVolumeInfo();

                if (selectedItem != null)
                {
                    volumeInfo.m_uiID = selectedItem.ID;
                    volumeInfo.isEnabled = selectedItem.IsEnabled;
                    // isSelected is set to true directly, because the data comes from the selected
                    // row.
                    volumeInfo.isSelected = true;
                    volumeInfo.isVisible = selectedItem.IsVisible;
                    volumeInfo.m_sBirthdate = selectedItem.Birthdate;
                    volumeInfo.m_sDescription = selectedItem.Description;
                    volumeInfo.m_sPatientName = selectedItem.PatientName;
                    volumeInfo.m_sPixelSize = selectedItem.PixelSize;
                    volumeInfo.m_sProducer = selectedItem.Producer;
                    volumeInfo.m_sResolution = selectedItem.Resolution;
                    volumeInfo.m_sScanDate = selectedItem.ScanDate;
                    volumeInfo.m_sDataSetPath = selectedItem.DataSetPath;
                }

                //Default setting without action
                volumeInfo.m_eVolumeImportAction = SiEVolumeImportAction.Idle;

                responseData.m_VolumeInfo = volumeInfo;
            }

            return responseData;
        }

        /// <summary>
        /// Returns the chosen folder on OK and null on any other result. The description text is
        /// translated, with an empty fallback, and creating new folders is turned off.
        /// </summary>
        private string OpenFolderDialog(string folderPath)
        {
            var openFileDialog = new FolderBrowserDialog();

            //Configure folder dialog box
            openFileDialog.Description = SiCLanguageManager.TranslateString("IDS_VolumeImport_LoadFolder", "");
            openFileDialog.SelectedPath = folderPath;
            openFileDialog.ShowNewFolderButton = false;

            //Show folder dialog box
            DialogResult dialogResult = openFileDialog.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                return openFileDialog.SelectedPath;
            }
          
            return null;
        }

        /// <summary>
        /// Lets the user pick one file. The name field is prefilled with DICOMDIR and the dialog
        /// opens at the given folder. RestoreDirectory makes the dialog put the process's current
        /// directory back after it closes. Returns the full file name on OK, otherwise null.
        /// </summary>
        private string OpenFileDialog(string folderPath)
        {
            var openFileDialog = new OpenFileDialog();

            //Configure openFileDialog box
            openFileDialog.Title = SiCLanguageManager.TranslateString("IDS_VolumeImport_LoadFile", "");
            openFileDialog.InitialDirectory = folderPath;
            openFileDialog.FileName = "DICOMDIR";

            openFileDialog.Multiselect = false;
            openFileDialog.RestoreDirectory = true;

            //Show open file dialog box
            DialogResult dialogResult = openFileDialog.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                return openFileDialog.FileName;
            }

            return null;
        }
        #endregion

        #region implementation of ISirUIControl

        #region from ISelectionList

        public SiESelectionListType SelectionListType
        {
            get
            {
                return _selectionListType;
            }
            set
            {
                _selectionListType = value;
            }
        }

        /// <summary>
        /// Hides the framework's read-only IsVisible with a plain settable property for the
        /// selection-list interface. Reading it returns the stored flag, not the real rendering
        /// state.
        /// </summary>
        public new bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
            }
        }

        /// <summary>
        /// Unlike IsVisible, this setter for the interface writes through to the control's real
        /// IsEnabled.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled
        {
            set
            {
                IsEnabled = value;
            }
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool ShowOnCrystalLayer()
        {
            return true;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public Type ContainerType
        {
            get
            {
                return null;
            }
        }
        public object GetSelectedItem()
        {
            return ImportModel.GetSelectedItem();
        }
        #endregion

        #region from ISelectionList

        /// <summary>
        /// Input that is not a SiSVolumeInfo reaches the model as null, because of the `as` cast.
        /// </summary>
        public void AddItem(SiSListItemInfoBase info)
        {
            ImportModel.AddItem(info as SiSVolumeInfo);
        }

        /// <summary>
        /// The foreach casts each element to SiSListItemInfoBase. An element of another type throws
        /// InvalidCastException partway through, after the earlier items have already been added.
        /// </summary>
        public void AddRange(IList list)
        {
            foreach (SiSListItemInfoBase info in list)
            {
                AddItem(info);
            }
        }

        /// <summary>
        /// Returns whatever the model reports. Any input that is not a SiSVolumeInfo is passed on
        /// as null.
        /// </summary>
        public bool UpdateItem(SiSListItemInfoBase info)
        {
            return ImportModel.UpdateItem(info as SiSVolumeInfo);
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            return ImportModel.RemoveItem(info as SiSVolumeInfo);
        }

        public void ClearItems()
        {
            ImportModel.ClearItems();
        }

        #endregion
        #endregion

        #region over static interface

        /// <summary>
        /// Every read returns a new key for the VolumeImport target, and the setter ignores its
        /// value. The key always matches the one PrepareResponseData puts into outgoing messages.
        /// </summary>
        public SiCSelectionListKey GuiElementKey
        {
            get
            {
                return new SiCSelectionListKey(SiESelectionTarget.VolumeImport);
            }
            set
            {
                // no action here
            }
        }

        #endregion

        #region from interface IOptionalInfoReceiver

        /// <summary>
        /// Only the FolderPath entry is used, and other keys are ignored. If the key is absent, the
        /// current folder path is kept.
        /// </summary>
        public void UpdateOptionalParameters(Dictionary<string, string> parameters)
        {
            if (parameters.ContainsKey(FolderPathParamName))
            {
                ImportModel.FolderPath = parameters[FolderPathParamName];
            }
        }
        #endregion
    }
}
