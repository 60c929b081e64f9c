/*
 * Builds the data and the XAML flow document for a stack legend: translated labels, stack details
 * and one table of jobs for each job group. OnRender runs GetStaticData, which creates
 * CurrentData, then GetDynamicData, which clones the template table in the XAML XmlDocument once
 * per group and once per job row. Binding paths in those clones are rewritten so that each clone
 * points at JobGroups[i] and Rows[j]. Edits to CommentText are debounced by a dispatcher timer.
 * When the timer fires, the comment is re-injected into the document and a message carrying it
 * goes back through SiCSelectionListManager.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Base;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml;
using SiCommonGUI.Controls.SelectionList.Model;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public partial class Data
    {
        /// <summary>
        /// Label properties hold translated captions; the unprefixed properties below hold the
        /// values for the current stack.
        /// </summary>
        public string HeaderTitle { get; set; }
        public string LabelBlankId { get; set; }
        public string LabelDate { get; set; }
        public string LabelBlankSize { get; set; }
        public string LabelLotNumber { get; set; }
        public string LabelEnlargement { get; set; }
        public string LabelManufacturer { get; set; }
        public string LabelMaterialName { get; set; }
        public string LabelMaterialClass { get; set; }
        public string LabelMaterialColor { get; set; }
        public string LabelProductionMethod { get; set; }
        public string LabelJobName { get; set; }
        public string LabelDateMachined { get; set; }
        public string LabelStatus { get; set; }
        public string LabelItems { get; set; }
        public string LabelJobs { get; set; }
        public string StackName { get; set; }
        public string BlankId { get; set; }
        public string Date { get; set; }
        public string BlankSize { get; set; }
        /// <summary>
        /// Holds the two enlargement factors rounded to four decimals, formatted as "x,y=&lt;x&gt;
        /// z=&lt;z&gt;".
        /// </summary>
        public string LotNumber { get; set; }
        public string Enlargement { get; set; }
        public string Manufacturer { get; set; }
        public string MaterialName { get; set; }
        public string MaterialClass { get; set; }
        public string MaterialColor { get; set; }
        public string ProductionMethod { get; set; }
        public bool ShowResidualBlockLength { get; set; } = false;
        /// <summary>
        /// Index i here must match the "JobGroups[i]" paths written into the cloned tables, so the
        /// list is filled in the same order as legend.m_JobGroups.
        /// </summary>
        public IList<JobGroup> JobGroups { get; set; }
        /// <summary>
        /// Set by OnRender from the stack thumbnail GUID, after GetStaticData has created this
        /// object.
        /// </summary>
        public System.Windows.Media.ImageSource StackImage { get; set; }
        public bool ShowBackground { get; set; }

        /// <summary>
        /// Refreshed from CommentText in UpdateLegend and written into the "CommentParagraph"
        /// paragraph by OnDataInjected.
        /// </summary>
        public string Comment { get; set; }
    }

    public partial class TableHeader
    {
        public string JobName { get; set; }
        public string DateMachined { get; set; }
        public string Status { get; set; }
    }

    public partial class JobGroup
    {
        public TableHeader JobHeader { get; set; }
        /// <summary>
        /// Holds a single DataTable whose rows the cloned rows reach through
        /// "JobDetails.Tables[0].Rows[n]".
        /// </summary>
        public DataSet JobDetails { get; set; }
    }

    /// <summary>
    /// Legend control for one stack, combining the stack legend info, the Data object above and the
    /// stack legend view model.
    /// </summary>
    public class SiCStackLegendControl : SiCLegendControl<SiSStackLegendInfo, Data, SiCStackLegendInfoViewModel>
    {
        #region CommentText

        // Using a DependencyProperty as the backing store for CommentText.  This enables animation, styling, binding, etc...

        public static readonly DependencyProperty CommentTextProperty = DependencyProperty.Register("CommentText", typeof(string), typeof(SiCStackLegendControl), new PropertyMetadata(new PropertyChangedCallback(OnCommentTextChanged)));

        /// <summary>
        /// These attributes only affect how the property appears in a designer's property grid.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den Kommentar, der zu dem Dokument angegeben werden kann.")]
        public string CommentText
        {
            get
            {
                return (string)GetValue(CommentTextProperty);
            }
            set
            {
                SetValue(CommentTextProperty, value);
            }
        }
        #endregion

        #region OnCommentTextChanged

        private static void OnCommentTextChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The property is registered for this type, so the cast yields the control whose
            // comment changed.
            SiCStackLegendControl selfref = source as SiCStackLegendControl;
            // A change away from null restarts the debounce timer, but the first assignment from
            // null does not, so filling the comment at first load neither re-injects the legend
            // nor sends a response.
            if (e.OldValue != null)
            {
                selfref.RestartUpdateCommentTimer();
            }
        }
        #endregion

        #region Constructors

        static SiCStackLegendControl()
        {
            // Makes the control pick up the theme style keyed by its own type instead of the base
            // control's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackLegendControl), new FrameworkPropertyMetadata(typeof(SiCStackLegendControl)));
        }

        #endregion Constructors-

        private void GetStaticData(SiSStackLegendInfo legend)
        {
            // Each call starts a fresh Data object and replaces CurrentData at the end, so
            // GetDynamicData must run after this method.
            Data data = new Data();
            data.HeaderTitle = SiCLanguageManager.TranslateString("IDS_LegendHeaderTitle");
            data.LabelBlankId = SiCLanguageManager.TranslateString("IDS_LegendLabelBlankId");
            data.LabelDate = SiCLanguageManager.TranslateString("IDS_LegendLabelDate");
            data.LabelBlankSize = SiCLanguageManager.TranslateString("IDS_LegendLabelBlankSize");
            data.LabelLotNumber = SiCLanguageManager.TranslateString("IDS_LegendLabelLotNumber");
            data.LabelEnlargement = SiCLanguageManager.TranslateString("IDS_LegendLabelEnlargement");
            data.LabelManufacturer = SiCLanguageManager.TranslateString("IDS_LegendLabelManufacturer");
            data.LabelMaterialName = SiCLanguageManager.TranslateString("IDS_LegendLabelMaterialName");
            data.LabelMaterialClass = SiCLanguageManager.TranslateString("IDS_LegendLabelMaterialClass");
            data.LabelMaterialColor = SiCLanguageManager.TranslateString("IDS_LegendLabelMaterialColor");
            data.LabelProductionMethod = SiCLanguageManager.TranslateString("IDS_LegendLabelProductionMethod");
            data.LabelJobName = SiCLanguageManager.TranslateString("IDS_LegendLabelJobName");
            data.LabelDateMachined = SiCLanguageManager.TranslateString("IDS_LegendLabelDateMachined");
            data.LabelStatus = SiCLanguageManager.TranslateString("IDS_LegendLabelStatus");
            data.LabelItems = SiCLanguageManager.TranslateString("IDS_LegendLabelItems");
            data.LabelJobs = SiCLanguageManager.TranslateString("IDS_LegendLabelJobs");

            data.StackName = RemoveIgnoreString(legend.m_StackOrderInfo.m_sDescription);
            data.BlankId = RemoveIgnoreString(legend.m_StackOrderInfo.m_sRemainingBlockName);
            data.Date = RemoveIgnoreString(legend.m_StackOrderInfo.m_sDate);
            data.BlankSize = RemoveIgnoreString(legend.m_StackOrderInfo.m_sBlockName);
            data.LotNumber = RemoveIgnoreString(legend.m_StackOrderInfo.m_sBatchNumber);
            // Example: 1.234567 rounds to 1.2346; String.Format without a provider uses the
            // current culture, so the decimal separator may be a comma.
            double valueX = Math.Round(legend.m_StackOrderInfo.m_fBlowFactorX, 4);
            double valueZ = Math.Round(legend.m_StackOrderInfo.m_fBlowFactorZ, 4);
            data.Enlargement = String.Format("x,y={0}  z={1}", valueX, valueZ);
            data.Manufacturer = RemoveIgnoreString(legend.m_StackOrderInfo.m_sMaterialCompany);
            data.MaterialName = RemoveIgnoreString(legend.m_StackOrderInfo.m_sMaterialName);
            data.MaterialClass = RemoveIgnoreString(legend.m_StackOrderInfo.m_sMaterialType);
            data.MaterialColor = RemoveIgnoreString(legend.m_StackOrderInfo.m_sBlockColor);
            // The stored integer is cast to the processing-mode enum so that
            // GetProcessingModeTypeText can map it to display text.
            data.ProductionMethod = GetProcessingModeTypeText((SiCAMManagedStructures.SiEProcessingMode)legend.m_StackOrderInfo.m_iProcessingModeEnum);

            data.Comment = RemoveIgnoreString(legend.m_sLegendComment);
            // Setting CommentText raises OnCommentTextChanged, which only restarts the timer when
            // a previous comment existed.
            CommentText = RemoveIgnoreString(legend.m_sLegendComment);

            CurrentData = data;
        }

        private void GetDynamicData(SiSStackLegendInfo legend)
        {
            // Without static data there is nowhere to store the job groups, so the XML document is
            // left untouched.
            if (CurrentData != null)
            {
                // The comment section is cloned before it is removed, so it can be appended again
                // after all job tables and stay last in the document.
                XmlNode sectionNodeForComment = GetSectionForCommentFromXmlDocument();
                XmlNode clonedSectionForComment = sectionNodeForComment.Clone();
                // Section XmlNode from Document must removed, because the Table with legend data must be directly from TableRowGroup
                XmlDocument.DocumentElement.RemoveChild(GetSectionForCommentFromXmlDocument());

                IList<JobGroup> jobGroups = new List<JobGroup>();
                // Create every Table (grouped by Jobs)
                for (int i = 0; i < legend.m_JobGroups.Count; i++)
                {
                    // Each group gets its own header data, its own DataSet and its own cloned
                    // table.
                    JobGroup jobGroup = new JobGroup();

                    SiSStackJobGroupInfo jobGroupInfo = legend.m_JobGroups[i];
                    // TableHeader with all necessary info about current Job
                    if (jobGroupInfo != null)
                    {
                        jobGroup.JobHeader = GetHeaderDataForTable(jobGroupInfo);
                    }

                    // The template table is still in place at this point, so every group clones
                    // the same original rather than an earlier clone.
                    XmlNode subTable = GetClonedSubTableWithNewBinding(i);
                    // Fills the group's DataSet and expands the cloned sub-table into one row per
                    // job.
                    SetDynamicDataForSubTable(jobGroup, jobGroupInfo.m_Jobs, i, subTable);

                    jobGroups.Add(jobGroup);
                }

                // Inital Table in xaml-FlowDocument is not needed. Only Clones of main Table shall be used.
                XmlDocument.DocumentElement.RemoveChild(GetMainTableFromXmlDocument());

                // Section-Node must be appended to xaml-FlowDocument behind all Tables (always directly from root)
                XmlDocument.DocumentElement.AppendChild(clonedSectionForComment);

                // Assigned only after the XML is built; the clones' bindings resolve against these
                // indices once the data is injected.
                CurrentData.JobGroups = jobGroups;
            }
        }

        /// <summary>
        /// This function get the main Table node (contain header info) and clone it. Due to cloning the binding in the table must be corrected with the appendant
        /// </summary>
        /// <param name="jobGroupIndex">Needed for managing the binding to backend data</param>
        /// <returns>Appended subTable node. This subTable will be used for updating the tableRow-Nodes with the (dynamic) content.</returns>
        private XmlNode GetClonedSubTableWithNewBinding(int jobGroupIndex)
        {
            // Cloning leaves the template untouched so later groups can clone it again, and the
            // template is removed only after all groups are built.
            XmlNode mainTable = GetMainTableFromXmlDocument();
            XmlNode clonedTable = mainTable.Clone();
            // The header bindings are rewritten while the clone is still detached from the
            // document.
            AdaptBindingInHeaderOfTable(jobGroupIndex, clonedTable);

            XmlNamespaceManager xmlnsManager = GetNameSpace();
            // The absolute path is evaluated on the detached clone, where "/" is the cloned Table
            // itself, so this query has to run before AppendChild; it picks the first Table nested
            // in a cell, which holds the job rows.
            XmlNode subTable = clonedTable.SelectSingleNode(@"/ns1:TableRowGroup/ns1:TableRow/ns1:TableCell/ns1:Table", xmlnsManager);

            // Tables must be appended to xaml-FlowDocument (always directly from root)
            XmlDocument.DocumentElement.AppendChild(clonedTable);
            // The returned sub-table is part of the clone that was just appended, so editing its
            // rows changes the document.
            return subTable;
        }

        /// <summary>
        /// Only the dynamic content in the TableHeader must be adjusted "JobGroups[0]" -> "JobGroups[jobGroupIndex]"
        /// </summary>
        /// <param name="jobGroupIndex">Needed for managing the binding to backend data</param>
        /// <param name="clonedTable">Cloned tablenode to adapt binding in this clone</param>
        private void AdaptBindingInHeaderOfTable(int jobGroupIndex, XmlNode clonedTable)
        {
            // Rows are addressed by position, TableRow[1], TableRow[2] and so on, using a counter
            // that advances with each row.
            XmlNamespaceManager xmlnsManager = GetNameSpace();
            XmlNodeList cloneHeader = clonedTable.SelectNodes(@"/ns1:TableRowGroup/ns1:TableRow", xmlnsManager);
            int index = 1;
            foreach (XmlNode node in cloneHeader)
            {
                // The absolute path picks the index-th row of the detached clone, whatever the
                // current loop node is; only the TextBlock in the second cell carries a binding
                // that needs rewriting.
                XmlNode cell0 = node.SelectSingleNode(@"/ns1:TableRowGroup/ns1:TableRow[" + index + "]/ns1:TableCell[2]/ns1:Paragraph/ns1:TextBlock", xmlnsManager);
                index++;
                // Rows without a TextBlock in their second cell are skipped.
                if (cell0 != null)
                {
                    string text = cell0.Attributes["Text"].Value;
                    text = GetBindingTextForNextJobGroup(jobGroupIndex, text);
                    cell0.Attributes["Text"].Value = text;
                }
            }
        }

        private TableHeader GetHeaderDataForTable(SiSStackJobGroupInfo jobGroupInfo)
        {
            // Fills the header from the group's milled state; the timestamp and the state enum are
            // turned into display text by the helpers.
            TableHeader header = new TableHeader();
            header.JobName = RemoveIgnoreString(jobGroupInfo.m_MilledState.m_strJobName);
            header.DateMachined = GetStringDateFormatFromTimeStamp(jobGroupInfo.m_MilledState.m_uiTimeStamp);
            header.Status = GetStateText(jobGroupInfo.m_MilledState.m_eElementMilledState);
            return header;
        }

        private XmlNode GetMainTableFromXmlDocument()
        {
            XmlNamespaceManager xmlnsManager = GetNameSpace();
            // Picks the second Table child of the FlowDocument. Clones are appended behind it, so
            // this position keeps finding the template until it is removed.
            XmlNode mainTable = XmlDocument.DocumentElement.SelectSingleNode("//ns1:FlowDocument/ns1:Table[2]", xmlnsManager);
            return mainTable;
        }

        /// <summary>
        /// Get (Empty) Section node from Xaml-Document. It must be added to the end of xaml-document, but each time in the
        /// new adapted manner for the data in "CommentTextBox".
        /// </summary>
        /// <returns>Empty Section node. Later it must be appended to the XAML-Document-XmlDocument</returns>
        private XmlNode GetSectionForCommentFromXmlDocument()
        {
            XmlNamespaceManager xmlnsManager = GetNameSpace();
            // Picks the first Section under the FlowDocument; after the original is removed and
            // its clone appended, this finds the clone.
            XmlNode mainTable = XmlDocument.DocumentElement.SelectSingleNode("//ns1:FlowDocument/ns1:Section", xmlnsManager);
            return mainTable;
        }

        private XmlNamespaceManager GetNameSpace()
        {
            // XAML elements live in the WPF presentation default namespace; unprefixed XPath names
            // match only no-namespace elements, so every query needs this "ns1" prefix.
            XmlNamespaceManager ns = new XmlNamespaceManager(XmlDocument.NameTable);
            ns.AddNamespace("ns1", @"http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            return ns;
        }

        private string GetBindingTextForNextJobGroup(int jobGroupIndex, string bindingText)
        {
            string stackBind = "JobGroups[0]";
            // Replaces every occurrence: with group index 2, "JobGroups[0].JobHeader" becomes
            // "JobGroups[2].JobHeader", and index 0 leaves the text unchanged.
            return bindingText.Replace(stackBind, "JobGroups[" + jobGroupIndex + "]");
        }

        private void SetDynamicDataForSubTable(JobGroup jobGroupData, List<SiSStackJobInfo> jobs, int jobGroupIndex, XmlNode subTable)
        {
            // TableData provided as ItemSource to Table
            jobGroupData.JobDetails = new DataSet();
            // Column names are translated strings, and row values are added in the same order as
            // the columns.
            DataTable selectedJobsTable = jobGroupData.JobDetails.Tables.Add();
            selectedJobsTable.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendID"), typeof(string));
            selectedJobsTable.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendDentist"), typeof(string));
            selectedJobsTable.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendPatient"), typeof(string));
            selectedJobsTable.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendTechnician"), typeof(string));
            selectedJobsTable.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendRestorationType"), typeof(string));
            selectedJobsTable.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendToothNumber"), typeof(string));
            selectedJobsTable.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendProductionQuality"), typeof(string));
            foreach (SiSStackJobInfo info in jobs)
            {
                // The restoration type is translated from "IDS_" plus the enum's name, while the
                // other fields only pass through RemoveIgnoreString.
                selectedJobsTable.Rows.Add(RemoveIgnoreString(info.m_sElementID),
                                            RemoveIgnoreString(info.m_sDentist),
                                            RemoveIgnoreString(info.m_sPatient),
                                            RemoveIgnoreString(info.m_sTechnican),
                                            SiCLanguageManager.TranslateString("IDS_" + info.m_eStackRestorationType, null),
                                            RemoveIgnoreString(info.m_sToothNumber),
                                            GetDetailLevelText(info.m_eDetailLevel));
            }

            // Every ROW must be provided with manual generated binding, so every row should have a clone with new text in the Paragraph
            // by adjusting the Binding from {Binding DataSetTableClassData/Legend.Tables[0].Rows[0]} to {Binding DataSetTableClassData/Legend.Tables[0].Rows[1]}
            // Clone last tablerow due to, the columns are in the right format.
            XmlNode cloneSource = subTable.LastChild;
            // Produces one cloned row per job; with no jobs, no rows are cloned and the template
            // row is still removed below.
            for (int i = 0; i < selectedJobsTable.Rows.Count; i++)
            {
                XmlNode clone = cloneSource.Clone();

                // Create new binding, e.g. "{Binding JobGroups[0].JobDetails.Tables[0].Rows[0]}" >> "{Binding JobGroups[0].JobDetails.Tables[0].Rows[1]}
                string text = clone.Attributes["DataContext"].Value;
                // Everything from the last '[' onward is cut and a new index appended:
                // "...Tables[0].Rows[0]}" with i = 1 becomes "...Tables[0].Rows[1] }". This relies
                // on the row index being the last bracket in the text.
                text = text.Remove(text.LastIndexOf('[')) + "[" + i + "] }"; // e.g. ... Tables[0].Rows[1]}
                text = GetBindingTextForNextJobGroup(jobGroupIndex, text);
                clone.Attributes["DataContext"].Value = text;

                // Inserting every clone before the template row keeps the rows in ascending order,
                // 0, 1, 2, ahead of it.
                subTable.InsertBefore(clone, cloneSource);
            }
            // RemoveChild must be done after the cloning process, because otherwise the outer bindings in subTable will not be declared.
            // Therefor the undissolved Tablerow has to be done after the InsertBefore-commands (with given clone from cloneSource)
            subTable.RemoveChild(cloneSource);
        }

        private void UpdateLegend()
        {
            // The refresh is skipped when ValidateLegendData fails; a null comment is stored as an
            // empty string.
            if (ValidateLegendData())
            {
                CurrentData.Comment = CommentText != null ? CommentText : string.Empty;
                InjectData(CurrentData);
            }
        }

        private void SendResponseData()
        {
            // A message is sent for each view model item whose stack description equals the
            // current stack name, so matching items each send one.
            foreach (SiCStackLegendInfoViewModel item in LegendModel.Items)
            {
                if (CurrentData.StackName.Equals(item.StackOrderInfo.m_sDescription))
                {
                    SiSStackLegendInfo stackLegendInfo = new SiSStackLegendInfo();
                    stackLegendInfo.m_bAutoPrint = item.AutoPrint;
                    stackLegendInfo.m_sFileName = item.FileName;
                    stackLegendInfo.m_sGUIDStackThumbnail = item.GUIDStackThumbnail;
                    // Carries the edited comment back together with the item's own file, thumbnail
                    // and stack order info.
                    stackLegendInfo.m_sLegendComment = CommentText;
                    stackLegendInfo.m_StackOrderInfo = item.StackOrderInfo;

                    SiSMessageWFASelectionListData selectionData = new SiSMessageWFASelectionListData
                    {
                        selectionListKey = LegendModel.GuiElementKey,
                        selectionClickType = SiESelectionClickType.eClickState,
                        m_StackLegendInfo = stackLegendInfo
                    };
                    SiCSelectionListManager.Instance.Send(selectionData);
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // If the template is applied after data was rendered, the viewer is handed the
            // existing CurrentData here.
            if (_currentFlowDocumentViewer != null && CurrentData != null)
            {
                _currentFlowDocumentViewer.SetDocumentData(CurrentData);
            }
        }

        protected override string GetXmlResourceString()
        {
            // Manifest resource name of the XAML legend template whose XML the dynamic methods
            // edit.
            return "SiCommonGUI.Themes.Default.SelectionList.Stack.SiRXpsLegendTemplate.xaml";
        }

        #region Override Methods

        protected override void OnRender(SiSStackLegendInfo legend)
        {
            // Order matters: GetStaticData creates CurrentData, GetDynamicData needs it, and the
            // image is set on that same object last.
            GetStaticData(legend);
            GetDynamicData(legend);
            CurrentData.StackImage = Helpers.SiCGuidToImageBrushHelper.GetImageBrushFromGuid(legend.m_sGUIDStackThumbnail);
        }

        protected override bool CompareInfoAndModel(SiSStackLegendInfo info, SiCStackLegendInfoViewModel stackLegendInfoVM)
        {
            bool retVal = false;
            // Matches by file name only; string.Equals is ordinal and case-sensitive.
            if (info.m_sFileName.Equals(stackLegendInfoVM.FileName))
            {
                retVal = true;
            }
            return retVal;
        }

        protected override string GetDefaultFilename()
        {
            string retVal = string.Empty;
            // Falls back to an empty string when no data has been rendered or the stack has no
            // name.
            if (CurrentData != null && CurrentData.StackName != null)
            {
                retVal = CurrentData.StackName;
            }
            return retVal;
        }

        protected override void OnDataInjected()
        {
            if (Document != null)
            {
                // Clearing before adding stops repeated injections from piling up copies of the
                // comment; adding a string appends it as a single Run.
                System.Windows.Documents.Paragraph commentParagraph = LogicalTreeHelper.FindLogicalNode(Document, "CommentParagraph") as System.Windows.Documents.Paragraph;
                commentParagraph.Inlines.Clear();
                commentParagraph.Inlines.Add(CurrentData.Comment);
            }
        }

        #endregion


        #region Comment Binding

        /// <summary>
        /// Created lazily on the first comment change and set back to null after each tick, so it
        /// exists only while an update is pending.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _UpdateCommentDispatcherTimer;
        /// <summary>
        /// Debounce interval: the legend is updated once typing pauses for 350 ms.
        /// </summary>
        private const int UpdateCommentTime = 350; // in milliseconds

        /// <summary>
        /// Starts updateing the legend on text field Comment changed
        /// </summary>
        private void RestartUpdateCommentTimer()
        {
            // Stopping and starting again resets the interval, so a burst of keystrokes produces a
            // single tick 350 ms after the last one.
            if (_UpdateCommentDispatcherTimer == null)
            {
                _UpdateCommentDispatcherTimer = new System.Windows.Threading.DispatcherTimer(new TimeSpan(0, 0, 0, 0, UpdateCommentTime), System.Windows.Threading.DispatcherPriority.Send, new EventHandler(UpdateCommentTimer_Tick), Dispatcher);
            }
            else
            {
                _UpdateCommentDispatcherTimer.Stop();
            }
            _UpdateCommentDispatcherTimer.Start();
        }

        /// <summary>
        /// Stop updating the legend after the timer has elapsed
        /// </summary>
        private void StopUpdateCommentTimer()
        {
            // Unhooking the handler and dropping the reference means the next comment change
            // builds a new timer.
            if (_UpdateCommentDispatcherTimer != null)
            {
                _UpdateCommentDispatcherTimer.Stop();
                _UpdateCommentDispatcherTimer.Tick -= UpdateCommentTimer_Tick;
                _UpdateCommentDispatcherTimer = null;
            }
        }

        private bool IsUpdateCommentTimerEnabled()
        {
            // True only while a timer exists and is running, meaning an update is still pending.
            bool retVal = false;
            if (_UpdateCommentDispatcherTimer != null)
            {
                retVal = _UpdateCommentDispatcherTimer.IsEnabled;
            }
            return retVal;
        }

        /// <summary>
        /// Handles the updating process of the legend
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UpdateCommentTimer_Tick(object sender, EventArgs args)
        {
            // The timer is stopped first so it fires only once per burst; the refreshed legend is
            // injected before the response is sent.
            StopUpdateCommentTimer();
            UpdateLegend();
            SendResponseData();
        }

        #endregion

    }
}
