/*
 * Builds a printable legend for one stack from a XAML flow-document template and keeps its
 * editable comment in step with the owner of the stack list. OnRender first fills a Data object
 * with translated labels and stack order values. It then rewrites the template XML: the job group
 * table is cloned once per group with its bindings pointed at that group, each clone's nested
 * table gets one row per job, and the comment section is moved after all of them. Edits to
 * CommentText restart a 350 ms timer. When that timer fires, the comment is injected into the
 * rendered document and a selection list message carrying it is sent for each list item whose
 * description matches the stack name.
 */
using VelleVan;
using VelleVan.Interface;
using VelleVan.Consts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Xml;
using FenraNo.Manager;
using SiCommonGUI.Converter;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.Data;
using SiCommonSysResources;
using SiCommonSysResources.Factory;
using Application = System.Windows.Application;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// Legend control for stacks. CurrentData, XmlDocument, Document, LegendModel and the flow
    /// document viewer are inherited, and the generic arguments tie it to the stack legend info,
    /// the Data binding object and the stack legend view model.
    /// </summary>
    public class SiCStackLegendControl : SiCLegendControl<SiSStackLegendInfo, Data, SiCStackLegendInfoViewModel>
    {
        #region DependencyProperties

        /// <summary>
        /// Holds the user-editable legend comment; its change callback drives the delayed update
        /// and send.
        /// </summary>
        public static readonly DependencyProperty CommentTextProperty = DependencyProperty.Register(
            "CommentText",
            typeof(string),
            typeof(SiCStackLegendControl),
            new PropertyMetadata(OnCommentTextChanged)
        );

        [Browsable(true)]
        [Category("Contoso")]
        [Description("Gibt zurück oder setzt den Kommentar, der zu dem Dokument angegeben werden kann.")]
        public string CommentText
        {
            get { return (string) GetValue(CommentTextProperty); }
            set { SetValue(CommentTextProperty, value); }
        }

        /// <summary>
        /// WPF calls this only when the value really changes. A change away from null, such as the
        /// first assignment made by GetStaticData on a fresh control, does not start the timer; any
        /// later change restarts it.
        /// </summary>
        static void OnCommentTextChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            SiCStackLegendControl currentControl = source as SiCStackLegendControl;
            if (e.OldValue != null)
            {
                currentControl.RestartUpdateCommentTimer();
            }
        }

        #endregion

        #region variable members

        /// <summary>
        /// Delay in milliseconds. Each comment change pushes the update back by this much, so five
        /// keystrokes 100 ms apart give a single update about 350 ms after the last one.
        /// </summary>
        private const int UpdateCommentTime = 350;
        /// <summary>
        /// Created on the first restart and set back to null after each tick, so every burst of
        /// edits gets a new timer.
        /// </summary>
        private DispatcherTimer _UpdateCommentDispatcherTimer = null;

        #endregion

        #region static members

        static SiCStackLegendControl()
        {
            // Makes WPF look up the default style keyed by this exact type instead of the base
            // class style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackLegendControl), new FrameworkPropertyMetadata(typeof(SiCStackLegendControl)));
        }

        #endregion

        #region non-static members

        /// <summary>
        /// Builds a new Data object and only publishes it to CurrentData at the end, so
        /// GetDynamicData, which needs CurrentData, must run after this. Labels come from
        /// translation keys, and stack values are passed through RemoveIgnoreString.
        /// </summary>
        private void GetStaticData(SiSStackLegendInfo legend)
        {
            Data rxpsLegendDataExchange = new Data();
            rxpsLegendDataExchange.HeaderTitle = SiCLanguageManager.TranslateString("IDS_LegendHeaderTitle");
            rxpsLegendDataExchange.LabelBlankId = SiCLanguageManager.TranslateString("IDS_LegendLabelBlankId");
            rxpsLegendDataExchange.LabelDate = SiCLanguageManager.TranslateString("IDS_LegendLabelDate");
            rxpsLegendDataExchange.LabelBlankSize = SiCLanguageManager.TranslateString("IDS_LegendLabelBlankSize");
            rxpsLegendDataExchange.LabelLotNumber = SiCLanguageManager.TranslateString("IDS_LegendLabelLotNumber");
            rxpsLegendDataExchange.LabelEnlargement = SiCLanguageManager.TranslateString("IDS_LegendLabelEnlargement");
            rxpsLegendDataExchange.LabelManufacturer = SiCLanguageManager.TranslateString("IDS_LegendLabelManufacturer");
            rxpsLegendDataExchange.LabelMaterialName = SiCLanguageManager.TranslateString("IDS_LegendLabelMaterialName");
            rxpsLegendDataExchange.LabelMaterialClass = SiCLanguageManager.TranslateString("IDS_LegendLabelMaterialClass");
            rxpsLegendDataExchange.LabelMaterialColor = SiCLanguageManager.TranslateString("IDS_LegendLabelMaterialColor");
            rxpsLegendDataExchange.LabelProductionMethod = SiCLanguageManager.TranslateString("IDS_LegendLabelProductionMethod");
            rxpsLegendDataExchange.LabelJobName = SiCLanguageManager.TranslateString("IDS_LegendLabelJobName");
            rxpsLegendDataExchange.LabelDateMachined = SiCLanguageManager.TranslateString("IDS_LegendLabelDateMachined");
            rxpsLegendDataExchange.LabelStatus = SiCLanguageManager.TranslateString("IDS_LegendLabelStatus");
            rxpsLegendDataExchange.LabelItems = SiCLanguageManager.TranslateString("IDS_LegendLabelItems");
            rxpsLegendDataExchange.LabelJobs = SiCLanguageManager.TranslateString("IDS_LegendLabelJobs");

            rxpsLegendDataExchange.StackName = RemoveIgnoreString(legend.m_StackOrderInfo.m_sDescription);
            rxpsLegendDataExchange.BlankId = RemoveIgnoreString(legend.m_StackOrderInfo.m_sRemainingBlockName);

            rxpsLegendDataExchange.Date = RemoveIgnoreString(legend.m_StackOrderInfo.m_sDate);
            rxpsLegendDataExchange.BlankSize = RemoveIgnoreString(legend.m_StackOrderInfo.m_sBlockName);

            rxpsLegendDataExchange.LotNumber = RemoveIgnoreString(legend.m_StackOrderInfo.m_sBatchNumber);
            // The blow factors are widened from float to double and rounded to four places so
            // float noise does not show. For example, 1.2f is 1.2000000476837158 as a double and
            // rounds to 1.2, and 1.23456f gives 1.2346, producing "x,y=1.2  z=1.2346" with the
            // current culture's decimal separator.
            Double xFactor = Math.Round((Double) (float) legend.m_StackOrderInfo.m_fBlowFactorX, 4);
            Double zFactor = Math.Round((Double) (float) legend.m_StackOrderInfo.m_fBlowFactorZ, 4);
            rxpsLegendDataExchange.Enlargement = string.Format("x,y={0}  z={1}", xFactor, zFactor);

            rxpsLegendDataExchange.Manufacturer = RemoveIgnoreString(legend.m_StackOrderInfo.m_sMaterialCompany);
            rxpsLegendDataExchange.MaterialName = RemoveIgnoreString(legend.m_StackOrderInfo.m_sMaterialName);

            rxpsLegendDataExchange.MaterialClass = RemoveIgnoreString(legend.m_StackOrderInfo.m_sMaterialType);
            rxpsLegendDataExchange.MaterialColor = RemoveIgnoreString(legend.m_StackOrderInfo.m_sBlockColor);

            rxpsLegendDataExchange.ProductionMethod = GetStackModeTypeText(legend.m_StackOrderInfo.m_eStackMode);

            // The comment goes both into the bound data and into CommentText; the CommentText
            // assignment passes through OnCommentTextChanged.
            rxpsLegendDataExchange.Comment = RemoveIgnoreString(legend.m_sLegendComment);
            CommentText = RemoveIgnoreString(legend.m_sLegendComment);

            CurrentData = rxpsLegendDataExchange;
        }

        /// <summary>
        /// Does nothing until GetStaticData has set CurrentData. Rewrites the template XML in
        /// place, so it relies on the document still having its first shape: a Section for the
        /// comment and the job group table as the second Table under the FlowDocument.
        /// </summary>
        private void GetDynamicData(SiSStackLegendInfo legend)
        {
            if (CurrentData != null)
            {
                XmlNode legendCommentNode = GetSectionForCommentFromXmlDocument();
                // Cloned before removal so the section can be appended again after all job group
                // tables.
                XmlNode currentNode = legendCommentNode.Clone();
                //delete SectionNode so the Comment Node will be after the MainTable
                XmlDocument.DocumentElement.RemoveChild(GetSectionForCommentFromXmlDocument());

                // The JobGroup at index i belongs to the cloned table whose bindings were
                // rewritten to JobGroups[i], so the list must keep the loop order.
                IList<JobGroup> jobGroups = new List<JobGroup>();
                for (int i = 0; i < legend.m_JobGroups.Count; i++)
                {
                    JobGroup jobGroup = new JobGroup();

                    SiSStackJobGroupInfo siStackJobGroupInfo = legend.m_JobGroups[i];
                    if (siStackJobGroupInfo != null)
                    {
                        TableHeader jobGroupHeader = GetHeaderDataForTable(siStackJobGroupInfo);
                        jobGroup.JobHeader = jobGroupHeader;
                    }

                    // Each pass clones the still-present original table, so every clone starts
                    // from bindings that point at JobGroups[0].
                    XmlNode subTable = GetClonedSubTableWithNewBinding(i);
                    SetDynamicDataForSubTable(jobGroup, siStackJobGroupInfo.m_Jobs, i, subTable);

                    jobGroups.Add(jobGroup);
                }

                // The clones were appended at the end, so Table[2] still selects the original
                // template table, which is removed here. Appending the saved section afterwards
                // leaves it last. With three job groups, the body ends as three bound tables
                // followed by the comment section.
                XmlNode mainTable = GetMainTableFromXmlDocument();
                XmlDocument.DocumentElement.RemoveChild(mainTable);
                XmlDocument.DocumentElement.AppendChild(currentNode);

                // The rewritten bindings address JobGroups by index, so this list fills those
                // slots in loop order.
                CurrentData.JobGroups = jobGroups;
            }
        }

        /// <summary>
        /// Clones the template table, retargets its header bindings to the given group and appends
        /// the clone to the document. It returns the nested table inside the first row's cell,
        /// which holds the job rows.
        /// </summary>
        private XmlNode GetClonedSubTableWithNewBinding(int jobGroupIndex)
        {
            XmlNode mainTable = GetMainTableFromXmlDocument();
            XmlNode clonedMainTable = mainTable.Clone();

            AdaptBindingInHeaderOfTable(jobGroupIndex, clonedMainTable);

            XmlNamespaceManager namespaceManager = GetNameSpace();
            // Queried before AppendChild, while the clone is still detached, so the leading slash
            // starts at the cloned table itself.
            XmlNode subTable = clonedMainTable.SelectSingleNode("/ns1:TableRowGroup/ns1:TableRow/ns1:TableCell/ns1:Table", namespaceManager);
            XmlDocument.DocumentElement.AppendChild(clonedMainTable);
            return subTable;
        }

        /// <summary>
        /// Walks the header rows of the cloned table by position. It rewrites the Text binding of
        /// the TextBlock in each row's second cell from JobGroups[0] to the given group, and skips
        /// rows without such a TextBlock.
        /// </summary>
        private void AdaptBindingInHeaderOfTable(int jobGroupIndex, XmlNode clonedTable)
        {
            XmlNamespaceManager namespaceManager = GetNameSpace();
            XmlNodeList nodeListTableRow = clonedTable.SelectNodes("/ns1:TableRowGroup/ns1:TableRow", namespaceManager);

            // XPath positions start at 1. The foreach item only serves as query context; the
            // rooted path with this counter picks row 1, 2 and so on in turn.
            int rowIndex = 1;
            foreach (XmlNode ignored in nodeListTableRow)
            {
                XmlNode node = ignored.SelectSingleNode("/ns1:TableRowGroup/ns1:TableRow[" + rowIndex + "]/ns1:TableCell[2]/ns1:Paragraph/ns1:TextBlock", namespaceManager);
                rowIndex++;

                if (node != null)
                {
                    string bindingText = node.Attributes["Text"].Value;
                    bindingText = GetBindingTextForNextJobGroup(jobGroupIndex, bindingText);
                    node.Attributes["Text"].Value = bindingText;
                }
            }
        }

        /// <summary>
        /// Fills the per-group header with the job name, the machined date converted from the
        /// stored time stamp, and the translated milled state.
        /// </summary>
        private TableHeader GetHeaderDataForTable(SiSStackJobGroupInfo jobGroupInfo)
        {
            TableHeader header = new TableHeader();
            header.JobName = RemoveIgnoreString(jobGroupInfo.m_MilledState.m_strJobName);
            header.DateMachined = GetStringDateFormatFromTimeStamp(jobGroupInfo.m_MilledState.m_uiTimeStamp);
            header.Status = GetStateText(jobGroupInfo.m_MilledState.m_eElementMilledState);
            return header;
        }

        private XmlNode GetMainTableFromXmlDocument()
        {
            XmlNamespaceManager namespaceManager = GetNameSpace();
            // Positional lookup: the second Table directly under the FlowDocument is the job group
            // template, so adding a Table before it in the template changes what this returns.
            XmlNode table = XmlDocument.DocumentElement.SelectSingleNode("//ns1:FlowDocument/ns1:Table[2]", namespaceManager);
            return table;
        }

        private XmlNode GetSectionForCommentFromXmlDocument()
        {
            XmlNamespaceManager namespaceManager = GetNameSpace();

            // Returns the first Section under the FlowDocument, which holds the comment part of
            // the template.
            XmlNode section = XmlDocument.DocumentElement.SelectSingleNode("//ns1:FlowDocument/ns1:Section", namespaceManager);
            return section;
        }

        /// <summary>
        /// XPath cannot match elements in a default namespace without a prefix, so the WPF
        /// presentation namespace used by the template is bound to ns1 for every query here.
        /// </summary>
        private XmlNamespaceManager GetNameSpace()
        {
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(XmlDocument.NameTable);
            namespaceManager.AddNamespace("ns1", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            return namespaceManager;
        }

        /// <summary>
        /// Replaces every occurrence. For group 0 the text stays the same; for group 2, any path
        /// containing JobGroups[0] becomes JobGroups[2].
        /// </summary>
        private string GetBindingTextForNextJobGroup(int jobGroupIndex, string bindingText)
        {
            return bindingText.Replace("JobGroups[0]", "JobGroups[" + jobGroupIndex + "]");
        }

        /// <summary>
        /// Gives the group a DataSet with one table and one row per job. It then expands the
        /// template row of the XML sub table into one row per DataTable row. Column names are
        /// translated texts, so they differ by language.
        /// </summary>
        private void SetDynamicDataForSubTable(JobGroup jobGroupData, List<SiSStackJobInfo> jobs, int jobGroupIndex, XmlNode subTable)
        {
            jobGroupData.JobDetails = new DataSet();
            DataTable table = jobGroupData.JobDetails.Tables.Add();
            table.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendID"), typeof(string));
            table.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendDentist"), typeof(string));
            table.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendPatient"), typeof(string));
            table.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendTechnician"), typeof(string));
            table.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendRestorationType"), typeof(string));
            table.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendToothNumber"), typeof(string));
            table.Columns.Add(SiCLanguageManager.TranslateString("IDS_LegendProductionQuality"), typeof(string));

            foreach (var siSStackJobInfo in jobs)
            {
                // Values are added in column order. The restoration type is looked up through a
                // translation key built from "IDS_" and the enum name.
                table.Rows.Add(
                        RemoveIgnoreString(siSStackJobInfo.m_sElementID),
                        RemoveIgnoreString(siSStackJobInfo.m_sDentist),
                        RemoveIgnoreString(siSStackJobInfo.m_sPatient),
                        RemoveIgnoreString(siSStackJobInfo.m_sTechnican),
                        SiCLanguageManager.TranslateString("IDS_" + siSStackJobInfo.m_eStackRestorationType, null),
                        RemoveIgnoreString(siSStackJobInfo.m_sToothNumber),
                        GetDetailLevelText(siSStackJobInfo.m_eDetailLevel)
                    );
            }

            //get the Row that should be repeated for each job. It represents the last table Row in the table
            var lastChild = subTable.LastChild;

            // For job i, the clone's DataContext is cut at its last '[', ends in "[i] }", and then
            // gets its group index rewritten; for the third job, a value ending in "[0] }" ends in
            // "[2] }". The value must contain '[', since Remove(-1) throws otherwise. Inserting
            // before the template keeps the rows in job order. With no jobs, only the template is
            // removed.
            for (var i = 0; i < table.Rows.Count; i++)
            {
                XmlNode clonedNode = lastChild.Clone();
                string dataContext = clonedNode.Attributes["DataContext"].Value;
                dataContext = dataContext.Remove(dataContext.LastIndexOf('[')) + "[" + i + "] }";
                dataContext = GetBindingTextForNextJobGroup(jobGroupIndex, dataContext);

                clonedNode.Attributes["DataContext"].Value = dataContext;

                subTable.InsertBefore(clonedNode, lastChild);
            }
            //remove last child, because it contains no data and only functions as the template
            subTable.RemoveChild(lastChild);
        }

        /// <summary>
        /// Runs only when the base validation passes. A null comment is stored as empty, and the
        /// data is pushed into the document through InjectData.
        /// </summary>
        private void UpdateLegend()
        {
            if (ValidateLegendData())
            {
                CurrentData.Comment = CommentText != null ? CommentText : String.Empty;
                InjectData(CurrentData);
            }
        }

        /// <summary>
        /// Sends one selection list message for each model item whose stack order description
        /// equals the current stack name. The message carries that item's print, file and thumbnail
        /// settings with the current comment. CurrentData and its StackName must be set; when
        /// nothing matches, nothing is sent.
        /// </summary>
        private void SendResponseData()
        {
            foreach (SiCStackLegendInfoViewModel currentElement in LegendModel.Items)
            {
                if (CurrentData.StackName.Equals(currentElement.StackOrderInfo.m_sDescription))
                {
                    SiSStackLegendInfo info = new SiSStackLegendInfo();
                    info.m_bAutoPrint = currentElement.AutoPrint;
                    info.m_sFileName = currentElement.FileName;
                    info.m_sGUIDStackThumbnail = currentElement.GUIDStackThumbnail;
                    info.m_sLegendComment = CommentText;
                    info.m_StackOrderInfo = currentElement.StackOrderInfo;

                    SiSMessageWFASelectionListData rxpsResponseData = new SiSMessageWFASelectionListData();
                    rxpsResponseData.selectionListKey = LegendModel.GuiElementKey;
                    rxpsResponseData.selectionClickType = SiESelectionClickType.Normal;
                    rxpsResponseData.m_StackLegendInfo = info;

                    SiCSelectionListManager.Instance.Send(rxpsResponseData);
                }
            }
        }

        /// <summary>
        /// Covers the case where data was rendered before the template supplied a viewer: the data
        /// is handed to the viewer now.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (_currentFlowDocumentViewer != null && CurrentData != null)
            {
                _currentFlowDocumentViewer.SetDocumentData(CurrentData);
            }
        }

        /// <summary>
        /// Manifest resource name of the XAML legend template; the XPath lookups in this class
        /// depend on its layout.
        /// </summary>
        protected override string GetXmlResourceString()
        {
            return "SiCommonGUI.Themes.Default.SelectionList.Stack.SiRXpsLegendTemplate.xaml";
        }

        /// <summary>
        /// The order matters: GetStaticData creates CurrentData, which GetDynamicData and the
        /// thumbnail assignment both use.
        /// </summary>
        protected override void OnRender(SiSStackLegendInfo legend)
        {
            GetStaticData(legend);
            GetDynamicData(legend);
            CurrentData.StackImage = SiCGuidToImageBrushHelper.GetImageBrushFromGuid(legend.m_sGUIDStackThumbnail);;
        }

        /// <summary>
        /// Items are matched by file name with an ordinal, case-sensitive comparison.
        /// </summary>
        protected override bool CompareInfoAndModel(SiSStackLegendInfo info, SiCStackLegendInfoViewModel stackLegendInfoVM)
        {
            bool res = false;
            if (info.m_sFileName.Equals(stackLegendInfoVM.FileName))
            {
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Falls back to an empty string when nothing has been rendered yet.
        /// </summary>
        protected override string GetDefaultFilename()
        {
            string res = string.Empty;
            if (CurrentData != null && CurrentData.StackName != null)
            {
                res = CurrentData.StackName;
            }
            return res;
        }

        /// <summary>
        /// Replaces the comment paragraph's content with the current comment as a single run, so
        /// repeated injections do not append text. The template must contain a Paragraph named
        /// CommentParagraph.
        /// </summary>
        protected override void OnDataInjected()
        {
            if (Document != null)
            {
                Paragraph commentParagraph = LogicalTreeHelper.FindLogicalNode(Document, "CommentParagraph") as Paragraph;
                commentParagraph.Inlines.Clear();
                commentParagraph.Inlines.Add(CurrentData.Comment);
            }
        }

        /// <summary>
        /// Stop followed by Start resets the interval, so the tick comes 350 ms after the latest
        /// change. The timer runs on this control's dispatcher at Send priority.
        /// </summary>
        private void RestartUpdateCommentTimer()
        {
            if (_UpdateCommentDispatcherTimer == null)
            {
                _UpdateCommentDispatcherTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, UpdateCommentTime),
                    DispatcherPriority.Send, UpdateCommentTimer_Tick, Dispatcher);
            }
            else
            {
                _UpdateCommentDispatcherTimer.Stop();
            }

            _UpdateCommentDispatcherTimer.Start();
        }

        /// <summary>
        /// Unhooks the handler and drops the timer, so the next change builds a new one.
        /// </summary>
        private void StopUpdateCommentTimer()
        {
            if (_UpdateCommentDispatcherTimer != null)
            {
                _UpdateCommentDispatcherTimer.Stop();
                _UpdateCommentDispatcherTimer.Tick -= UpdateCommentTimer_Tick;
                _UpdateCommentDispatcherTimer = null;
            }
        }

        private bool IsUpdateCommentTimerEnabled()
        {
            bool res = false;
            if (_UpdateCommentDispatcherTimer != null)
            {
                res = _UpdateCommentDispatcherTimer.IsEnabled;
            }
            return res;
        }

        /// <summary>
        /// One-shot: the timer is discarded before the legend is updated and the comment is sent.
        /// </summary>
        private void UpdateCommentTimer_Tick(object sender, EventArgs args)
        {
            StopUpdateCommentTimer();

            UpdateLegend();
            SendResponseData();
        }

        #endregion
    }
}
