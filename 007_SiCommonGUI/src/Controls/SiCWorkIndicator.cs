/*
 * Tracks long-running work reported through a proxy callback and mirrors each task as a wait-time
 * entry in the step menu. Messages can arrive on any thread. They are queued and drained on the
 * element's dispatcher thread, where HandleIncomingData keeps the static task list in step with
 * Start, Update and Stop events and creates, updates or deletes the matching step-menu entry.
 * Selection and visibility changes from the restoration manager show or hide Command-kind entries.
 * NotifyDataChanged then collects the IDs of restoration-bound tasks outside the given selection
 * and raises WorkIndicatorChanged with the new and previous lists.
 */
using System;
using VelleVan;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VelleVan.Consts;
using FenraNo.Diagnostics;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Managers;
using SiCommonGUI.Events;
using System.Collections.Concurrent;

namespace SiCommonGUI.Controls {
    public class SiCWorkIndicator : FrameworkElement {

        #region Singleton

        /// <summary>
        /// Static field initializers run before the static constructor body, so this instance is
        /// built while taskList and ActualMsgDataPropertyKey are still null; the instance
        /// constructor must not touch either. Being a FrameworkElement, it belongs to the
        /// dispatcher of the thread that first touches the type, and ProcessQueue marshals work
        /// onto that dispatcher.
        /// </summary>
        private static SiCWorkIndicator _instance = new SiCWorkIndicator();
        public static SiCWorkIndicator Instance { get { return _instance; } }

        #endregion

        #region Notification

        /// <summary>
        /// Raised by NotifyDataChanged with the freshly built list of needed indicator IDs and the
        /// list from the previous call.
        /// </summary>
        public event EventHandler<WorkIndicatorChangedEventArgs> WorkIndicatorChanged;

        #endregion

        #region Waittime Notification

        /// <summary>
        /// Static event raised from HandleIncomingData on the dispatcher thread: true after a Start
        /// event and false after every Stop event.
        /// </summary>
        public static event Action<bool> NotifyWaitTimeActivityChanged;

        #endregion

        #region Private, static fields

        /// <summary>
        /// Active tasks in start order. Start appends, Update replaces and Stop removes the first
        /// entry whose sID matches. COI tasks never enter it, and all step-menu refreshes on
        /// selection changes iterate this list.
        /// </summary>
        private static List<SWorkIndicatorMsgData> taskList;
        private static readonly DependencyPropertyKey ActualMsgDataPropertyKey;

        #endregion //Private, static fields

        #region Private fields

        /// <summary>
        /// Restoration IDs from the restoration manager events; their order-preserving intersection
        /// decides which Command-kind entries are visible. HandleIncomingData also seeds
        /// _selectedRestorations with a task's sID when it is empty.
        /// </summary>
        private List<string> _selectedRestorations = new List<string>();
        private List<string> _visibleRestorations = new List<string>();
        /// <summary>
        /// _neededIndicators is a new list on each NotifyDataChanged call. _oldneededIndicators is
        /// one list that is cleared and refilled after the event, so a handler that keeps a
        /// reference to the old list sees its contents change on the next call.
        /// </summary>
        private List<string> _neededIndicators = new List<string>();
        private List<string> _oldneededIndicators = new List<string>();
        /// <summary>
        /// Hands messages from the callback thread to the dispatcher thread; ConcurrentQueue allows
        /// enqueueing from any thread without a lock.
        /// </summary>
        private ConcurrentQueue<SWorkIndicatorMsgData> _msgDataQueue =
            new ConcurrentQueue<SWorkIndicatorMsgData>();
     

        #endregion //Private fields

        #region Constructors

        // Explicit static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static SiCWorkIndicator() {
            // Registering read-only keeps the key private to this class, so only the class can set
            // ActualMsgData; outside code gets just ActualMsgDataProperty for reading and binding.
            ActualMsgDataPropertyKey = DependencyProperty.RegisterReadOnly("ActualMsgData",
                                                                           typeof(SWorkIndicatorMsgData),
                                                                           typeof(SiCWorkIndicator),
                                                                           new PropertyMetadata(null));

            ActualMsgDataProperty = ActualMsgDataPropertyKey.DependencyProperty;
            taskList = new List<SWorkIndicatorMsgData>();
        }

        private SiCWorkIndicator() {
            // Both restoration events end in UpdateWorkIndicatorForRestorations; the proxy
            // callback feeds the message queue.
            SiCRestorationManager.Instance.RestorationSelectionChanged += RestorationSelectionChanged;
            SiCRestorationManager.Instance.RestorationVisibilityChanged += RestorationVisibilityChanged;
            SiCAPIWorkIndicatorManager.Instance.RegisterProxyCallback(HandleDataFromCallbackRoute);
        }

        #endregion //Constructors

        #region Public Dependency Properties

        public static readonly DependencyProperty ActualMsgDataProperty;
        /// <summary>
        /// Holds the most recent message processed, COI messages included, with sDescShort already
        /// filled in.
        /// </summary>
        public SWorkIndicatorMsgData ActualMsgData {
            get { return (SWorkIndicatorMsgData)GetValue(ActualMsgDataPropertyKey.DependencyProperty); }
            private set { SetValue(ActualMsgDataPropertyKey, value); }
        }

        #endregion //Public Dependency Properties

        #region Internal methods

        /// <summary>
        /// May run on any thread. Enqueueing before ProcessQueue keeps arrival order even when
        /// processing is deferred to the dispatcher.
        /// </summary>
        private void HandleDataFromCallbackRoute(SWorkIndicatorMsgData data) {
            _msgDataQueue.Enqueue(data);
            ProcessQueue();
        }


        private void ProcessQueue() {
            // On the dispatcher thread the queue is drained in FIFO order. From any other thread
            // the same method is posted asynchronously, so the callback never blocks. A posted
            // call that finds the queue already drained does nothing.
            if (Dispatcher.CheckAccess()) {
                SWorkIndicatorMsgData ele;
                while (_msgDataQueue.TryDequeue(out ele)) {
                    HandleIncomingData(ref ele);
                }
            } else
                Dispatcher.BeginInvoke(new Action(() => ProcessQueue()));
        }

        #region process messages

        /// <summary>
        /// Handle incoming data and change stepmenu according to data
        /// </summary>
        /// <param name="data">Incoming data</param>
        private void HandleIncomingData(ref SWorkIndicatorMsgData data) {
            // A description left as the ignore template is replaced by the translated text for the
            // task. Because the parameter is by ref, the entry stored in taskList and
            // ActualMsgData already carry that text.
            if (SiSStringTemplates.IsIgnore(data.sDescShort))
                data.sDescShort = TranslateTaskToWorkIndicatorText(data.eTask);

            ActualMsgData = data;
            // COI messages stop after updating ActualMsgData; they never enter taskList or the
            // step menu.
            switch (data.eTask) {
                case EWorkIndicatorTask.COI:
                    break;
                default:
                    switch (data.eEvent) {
                        case EWorkIndicatorEvent.Start: {
                                taskList.Add(data);
                                break;
                            }
                        case EWorkIndicatorEvent.Update: {
                                // Update and Stop act on the first entry with the same sID. An
                                // unknown ID gives -1 and leaves the list unchanged, but the
                                // step-menu handling below still runs: Stop still deletes and
                                // signals false, and Update still updates while any task is
                                // active.
                                int listIndex = GetTaskIndex(ref data, false);
                                if (listIndex >= 0 && listIndex < taskList.Count)
                                    taskList[listIndex] = data;

                                break;
                            }
                        case EWorkIndicatorEvent.Stop: {
                                int listIndex = GetTaskIndex(ref data, false);
                                if (listIndex >= 0 && listIndex < taskList.Count)
                                    taskList.RemoveAt(listIndex);
                                break;
                            }
                        default:break;
                    }

                    // After a Start the list is never empty, so a Start always creates its entry
                    // and signals true. An Update reaches the step menu only while at least one
                    // task is active. Other event values only reach the selection seeding below.
                    if (taskList.Count > 0 && data.eEvent != EWorkIndicatorEvent.Stop) {
                        switch (data.eEvent) {
                            case EWorkIndicatorEvent.Start: {
                                    CreateWorkIndicatorStepMenu(data);
                                    NotifyWaitTimeActivityChanged?.Invoke(true);
                                    break;
                                }
                            case EWorkIndicatorEvent.Update: {
                                    UpdateWorkIndicatorStepMenu(data, true);
                                    break;
                                }
                            default:break;
                        }

                        // With no restoration selected, the task's own ID becomes the selection,
                        // so NotifyDataChanged treats it as selected. Example: the selection is
                        // empty and a ToolStart for ID A starts; A is added to the selection and
                        // is not reported as needed.
                        if (_selectedRestorations.Count == 0 && data.sID.Length > 0) {
                            _selectedRestorations.Add(data.sID);
                            NotifyDataChanged(_selectedRestorations);
                        }
                    }
                    else if (data.eEvent == EWorkIndicatorEvent.Stop) {
                        DeleteWorkIndicatorStepMenu(data);
                        NotifyWaitTimeActivityChanged?.Invoke(false);
                        NotifyDataChanged(_selectedRestorations);
                    }

                    break;
            }
        }

        /// <summary>
        /// Translate the enum to a string
        /// </summary>
        /// <param name="task">task, which got translated</param>
        /// <returns>string for the work indicator</returns>
        private string TranslateTaskToWorkIndicatorText(EWorkIndicatorTask task) {
            // None and COI give an empty string, and DeviceUpdate and DeviceAutoUpdate share one
            // text. A task value without a case throws NotSupportedException, which propagates out
            // of HandleIncomingData before ActualMsgData or taskList change. A new task type needs
            // a case here, in ConvertDataToMenuKey and in NotifyDataChanged.
            string sString = "";
            switch (task) {
                case EWorkIndicatorTask.None:
                    break;
                case EWorkIndicatorTask.ModelCreation:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_CreatingModels");
                    break;
                case EWorkIndicatorTask.MillIPCreation:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_CalculatingInitialProposal");
                    break;
                case EWorkIndicatorTask.MillPCreation:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_CalculatingMillPreview");
                    break;
                case EWorkIndicatorTask.ToolStart:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_StartTool");
                    break;
                case EWorkIndicatorTask.ToolApply:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ApplyTool");
                    break;
                case EWorkIndicatorTask.ToolStop:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_StopTool");
                    break;
                case EWorkIndicatorTask.DeviceUpdate:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_UpdateDeviceStatus");
                    break;
                case EWorkIndicatorTask.DeviceAutoUpdate:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_UpdateDeviceStatus");
                    break;

                case EWorkIndicatorTask.DeviceHexFileDownload:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_DownloadDeviceHexFile");
                    break;

                case EWorkIndicatorTask.PortalOpen:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_InitConnectPortal");
                    break;

                case EWorkIndicatorTask.BuccalRegistration:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_RegisteringBuccalImpression");
                    break;
                case EWorkIndicatorTask.ModelAxis:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ModelAxis");
                    break;
                case EWorkIndicatorTask.RestorationInit:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ResetRestorations");
                    break;
                case EWorkIndicatorTask.InsertionAxis:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_InstertionAxis");
                    break;
                case EWorkIndicatorTask.RestorationInitSingle:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ResetSingleRestoration");
                    break;
                case EWorkIndicatorTask.MillGenModelCreation:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_CalculatingMillModelGenPreview");
                    break;
                case EWorkIndicatorTask.COI://Do nothing, old GUI manages this
                    break;

                case EWorkIndicatorTask.COIToolStart:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_StartToolCOI");
                    break;
                case EWorkIndicatorTask.COIToolStop:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_StopToolCOI");
                    break;
                case EWorkIndicatorTask.COIToolApply:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ApplyToolCOI");
                    break;

                case EWorkIndicatorTask.COIOverlay:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_AcquisitionProcessing");
                    break;

                case EWorkIndicatorTask.COIScanFlagRecognition:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_FindingScanbody");
                    break;

                case EWorkIndicatorTask.COICalibration:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ConfigCameraCalibration");
                    break;

                case EWorkIndicatorTask.COIFirmwareUpload:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ConfigFirmwareUpload");
                    break;

                case EWorkIndicatorTask.SmileDesign:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_SmileDesign");
                    break;

                case EWorkIndicatorTask.COIOverlayCapture:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_AcquisitionCapturing");
                    break;

                case EWorkIndicatorTask.COIOverlaySettleComputations:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ComputingSettling");
                    break;

                case EWorkIndicatorTask.COIBuccalRegistrationInit:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ResetBuccalRegistration");
                    break;

                case EWorkIndicatorTask.COIBuccalRegistration:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_InitBuccalRegistration");
                    break;

                case EWorkIndicatorTask.ConnectorTeethGeneration:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_StackConnectorCalc");
                    break;

                case EWorkIndicatorTask.COIBuccalRegistrationManual:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ManualRegistration");
                    break;

                case EWorkIndicatorTask.ProcessingConstruction:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ProcessingConstruction");
                    break;

                case EWorkIndicatorTask.BioJaw:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_BioJaw");
                    break;

                case EWorkIndicatorTask.COIVolumeData:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_VolumeData");
                    break;

                case EWorkIndicatorTask.COIToothSegmentation:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ComputingSegmentation");
                    break;

                case EWorkIndicatorTask.COIToothCenters:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ComputingToothCenters");
                    break;

                case EWorkIndicatorTask.COIToothSegmentationPost:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_PostComputingSegmentation");
                    break;

                case EWorkIndicatorTask.ABOExportSTL:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ABOExport");
                    break;

                case EWorkIndicatorTask.VirtualSetupCalculation:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ComputingVirtualSetup");
                    break;

                case EWorkIndicatorTask.VirtualSetupComputingFeature:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ComputingFeaturesFromReferenceTooth");
                    break;

                case EWorkIndicatorTask.WorkflowExternalOperation:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_WorkflowExternalOperation");
                    break;

                case EWorkIndicatorTask.DocumentationPdf:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_CreatingPDF");
                    break;

                case EWorkIndicatorTask.MillPBottomPreparation:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ComputingBottomPreparation");
                    break;

                case EWorkIndicatorTask.MillPModelGenPreview:
                    sString = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_ComputingProductionSimulation");
                    break;

                default:
                    throw new NotSupportedException();
            }

            return sString;
        }

        /// <summary>
        /// Get index of task in taskList
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="bIsDoubleCheck">false for first time</param>
        /// <returns>index of taskList, -1 when not found</returns>
        private static int GetTaskIndex(ref SWorkIndicatorMsgData data, bool bIsDoubleCheck) {
            // Linear scan comparing sID strings, so duplicates resolve to the earliest entry.
            // Example: list [A, B, A] with data A returns 0; a Stop removes index 0 and the later
            // A stays until a second Stop.
            for (int i = 0; i < taskList.Count; i++) {
                try {
                    if (taskList[i].sID == data.sID) {
                        // On the first pass the scan is repeated with bIsDoubleCheck set, and the
                        // index is returned only if both scans agree; otherwise a new first pass
                        // starts. The repeat call returns at its first match or gives -1, so it
                        // never recurses further.
                        if (bIsDoubleCheck == false) {
                            if (i == GetTaskIndex(ref data, true))
                                return i;

                            return GetTaskIndex(ref data, false);
                        }

                        return i;
                    }
                }
                catch (Exception) {}
            }
            return -1;
        }

        /// <summary>
        /// Converts the Data to a SiCMenuKey
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="isPrimaryMenu">determines, if stepmenu will become the primary element when notification window is on</param>
        /// <returns></returns>
        private SiCMenuKey ConvertDataToMenuKey(SWorkIndicatorMsgData data, out bool? isPrimaryMenu) {
            // Every key targets ESWP with the task's sID and differs only in target kind.
            // DeviceHexFileDownload keeps this default key. isPrimaryMenu stays null unless a case
            // sets it to false, which only Command-kind cases do.
            var menuKey = new SiCMenuKey();
            isPrimaryMenu = null;
            switch (data.eTask) {
                case EWorkIndicatorTask.None:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.None,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.ModelCreation:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.ActiveObject,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.MillIPCreation:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    isPrimaryMenu = false;
                    break;
                case EWorkIndicatorTask.MillPCreation:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    isPrimaryMenu = false;
                    break;
                case EWorkIndicatorTask.ToolStart:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    isPrimaryMenu = false;
                    break;
                case EWorkIndicatorTask.ToolApply:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    isPrimaryMenu = false;
                    break;
                case EWorkIndicatorTask.ToolStop:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    isPrimaryMenu = false;
                    break;
                case EWorkIndicatorTask.DeviceUpdate:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    isPrimaryMenu = false;
                    break;
                case EWorkIndicatorTask.DeviceAutoUpdate:
                    // Unlike DeviceUpdate, the automatic variant is placed under the Help kind and
                    // leaves isPrimaryMenu null.
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Help,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.DeviceHexFileDownload:

                    break;

                case EWorkIndicatorTask.PortalOpen:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.ObjectExplorer,
                                             data.sID);
                    break;

                case EWorkIndicatorTask.BuccalRegistration:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.ActiveObject,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.ModelAxis:
                case EWorkIndicatorTask.RestorationInit:
                case EWorkIndicatorTask.COIBuccalRegistrationInit:
                case EWorkIndicatorTask.COIBuccalRegistration:
                case EWorkIndicatorTask.COIBuccalRegistrationManual:
                case EWorkIndicatorTask.COIToolStart:
                case EWorkIndicatorTask.COIToolApply:
                case EWorkIndicatorTask.COIToolStop:
                case EWorkIndicatorTask.COIOverlaySettleComputations:
                case EWorkIndicatorTask.COIToothSegmentation:
                case EWorkIndicatorTask.COIToothCenters:
                case EWorkIndicatorTask.COIToothSegmentationPost:
                case EWorkIndicatorTask.ABOExportSTL:
                case EWorkIndicatorTask.VirtualSetupCalculation:
                case EWorkIndicatorTask.VirtualSetupComputingFeature:
                case EWorkIndicatorTask.DocumentationPdf:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.ActiveObject,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.COICalibration:
                case EWorkIndicatorTask.COIFirmwareUpload:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Help,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.InsertionAxis:
                case EWorkIndicatorTask.RestorationInitSingle:
                case EWorkIndicatorTask.MillGenModelCreation:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    isPrimaryMenu = false;
                    break;
                case EWorkIndicatorTask.COIOverlay:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.DescriptionArea,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.COIScanFlagRecognition:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    isPrimaryMenu = false;
                    break;
                case EWorkIndicatorTask.SmileDesign:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.ObjectInspection,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.COIOverlayCapture:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.DescriptionArea,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.ConnectorTeethGeneration:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    isPrimaryMenu = false;
                    break;
                // Unlike the other Command-kind tasks, this one leaves isPrimaryMenu null.
                case EWorkIndicatorTask.ProcessingConstruction:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.BioJaw:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.ActiveObject,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.COIVolumeData:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.ViewArea,
                                             data.sID);
                    break;
                case EWorkIndicatorTask.WorkflowExternalOperation:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.ActiveObject,
                                             data.sID);
                    break;

                case EWorkIndicatorTask.MillPBottomPreparation:
                case EWorkIndicatorTask.MillPModelGenPreview:
                    menuKey = new SiCMenuKey(SiEMenuTarget.ESWP,
                                             SiEMenuTargetKind.Command,
                                             data.sID);
                    isPrimaryMenu = false;
                    break;
                // COI has no case here and would throw. COI messages never reach this method,
                // because they are kept out of taskList and the step-menu calls.
                default:
                    throw new NotSupportedException(string.Format("Task '{0}' in der GUI noch nicht implementiert!", data.eTask));
            }

            return menuKey;
        }

        private void CovertDataAndHandleStepMenu(SWorkIndicatorMsgData data, SiEMessageAction action, bool visible = true) {

            // Builds one step-menu message for the task's key with the given action and
            // visibility. The same key is derived for new_, upd and del, so all three address the
            // same entry.
            var singleMessage = new SiSMessageGUIMenuData();
            singleMessage.eMsgAction = action;
            bool? isPrimaryMenu;
            singleMessage.menuKey = ConvertDataToMenuKey(data, out isPrimaryMenu);
            singleMessage.items = new List<SiSMenuItem>();
            singleMessage.isVisible = visible;

            // The WaitTime item is always sent. Its group ID is the enum name of its function, and
            // it is shown in the cockpit state bar with the same visibility as the message.
            var msgItemData1 = new SiSMenuItem();
            msgItemData1.eMsgAction = action;
            msgItemData1.isVisible = visible;
            msgItemData1.eMenuItemFunction = SiEMenuItemFunction.WaitTime;
            msgItemData1.m_sGroupID = msgItemData1.eMenuItemFunction.ToString();
            msgItemData1.eStatebarVisibility = SiEMenuItemStatebarVisibility.Cockpit;
            singleMessage.items.Add(msgItemData1);

            // A caption item is added only for a non-empty description that is not the ignore
            // template. For task None with an ignored description the translation is empty, so no
            // caption is sent.
            if (!string.IsNullOrEmpty(data.sDescShort) && !SiSStringTemplates.IsIgnore(data.sDescShort)) {
                var msgItemData2 = new SiSMenuItem();
                msgItemData2.eMsgAction = action;
                msgItemData2.eMenuItemFunction = SiEMenuItemFunction.ButtonCaption;
                msgItemData2.m_sGroupID = msgItemData2.eMenuItemFunction.ToString();
                msgItemData2.sData = data.sDescShort;
                msgItemData2.eStatebarVisibility = SiEMenuItemStatebarVisibility.Cockpit;
                singleMessage.items.Add(msgItemData2);
            }
            
            // The WorkIndicator priority and isPrimaryMenu go to the step-menu manager as extended
            // data beside the message.
            SiCStepMenuManager.Instance.ProcessMessage(singleMessage,
                                                       new SiCStepMenuExtendedData {
                                                           Priority = SiEStepMenuPriorities.WorkIndicator,
                                                           IsPrimaryVisibility = isPrimaryMenu
                                                       });
        }

        private void UpdateWorkIndicatorForRestorations() {
            // Only Command-kind tasks are shown or hidden here: an entry is visible when its sID
            // is both selected and visible, and hidden otherwise. Example: selected [A, B] and
            // visible [B]; a ToolStart entry for A is hidden and one for B is shown.
            var selectedList = GetRestorationSelectionVisibilityIntersection();
            // Are there any actual progress indicators that need to be displayed/updated?
            foreach (var msgData in taskList) {
                bool? isPrimary;
                var key = ConvertDataToMenuKey(msgData, out isPrimary);
                if (key.GetTargetKind() == SiEMenuTargetKind.Command) {
                    if (selectedList.Contains(msgData.sID))
                        UpdateWorkIndicatorStepMenu(msgData, true);
                    else
                        UpdateWorkIndicatorStepMenu(msgData, false);
                }
            }

            // The intersection, not the raw selection, is passed on, so a selected but invisible
            // restoration counts as unselected when the needed indicators are collected.
            NotifyDataChanged(selectedList);
        }

        private void CreateWorkIndicatorStepMenu(SWorkIndicatorMsgData data) {
            CovertDataAndHandleStepMenu(data, SiEMessageAction.new_);
        }

        private void UpdateWorkIndicatorStepMenu(SWorkIndicatorMsgData data, bool visible) {
            CovertDataAndHandleStepMenu(data, SiEMessageAction.upd, visible);
        }

        private void DeleteWorkIndicatorStepMenu(SWorkIndicatorMsgData data) {
            CovertDataAndHandleStepMenu(data, SiEMessageAction.del);
        }

        #endregion //process messages

        #region Management

        private List<string> GetRestorationSelectionVisibilityIntersection() {
            var result = new List<string>();
            // Keeps the order and any duplicates of _selectedRestorations. Example: selected [A,
            // B, C] and visible [C, A] give [A, C]; an empty selection gives an empty result.
            foreach (string s in _selectedRestorations)
                if (_visibleRestorations.Contains(s))
                    result.Add(s);

            return result;
        }

        public void NotifyDataChanged(List<string> selectedList) {
            // A new list rather than a cleared one, so the list handed to the previous event's
            // handlers is left as it was.
            _neededIndicators = new List<string>();
            // Only the restoration-bound tasks in the first group add their sID, and only when it
            // is not in selectedList; every other listed task is skipped. Example: ToolStart A,
            // ToolApply B and PortalOpen C with selectedList [A] give [B]. Two tasks with the same
            // ID add it twice.
            foreach (SWorkIndicatorMsgData msgData in taskList) {
                switch (msgData.eTask) {
                    case EWorkIndicatorTask.None:
                        break;
                    case EWorkIndicatorTask.ModelCreation:
                        break;
                    case EWorkIndicatorTask.MillIPCreation:
                    case EWorkIndicatorTask.MillPCreation:
                    case EWorkIndicatorTask.ToolStart:
                    case EWorkIndicatorTask.ToolApply:
                    case EWorkIndicatorTask.ToolStop:
                    case EWorkIndicatorTask.ModelAxis:
                    case EWorkIndicatorTask.RestorationInit:
                    case EWorkIndicatorTask.InsertionAxis:
                    case EWorkIndicatorTask.RestorationInitSingle:
                    case EWorkIndicatorTask.MillGenModelCreation:
                    case EWorkIndicatorTask.COIToolStart:
                    case EWorkIndicatorTask.COIToolStop:
                    case EWorkIndicatorTask.COIToolApply:
                    case EWorkIndicatorTask.COIScanFlagRecognition:
                    case EWorkIndicatorTask.ConnectorTeethGeneration:
                    case EWorkIndicatorTask.ProcessingConstruction:
                    case EWorkIndicatorTask.MillPBottomPreparation:
                    case EWorkIndicatorTask.MillPModelGenPreview:
                        if (selectedList.Contains(msgData.sID) == false)
                            _neededIndicators.Add(msgData.sID);

                        break;
                    case EWorkIndicatorTask.DeviceUpdate:
                        break;
                    case EWorkIndicatorTask.DeviceAutoUpdate:
                        break;
                    case EWorkIndicatorTask.DeviceHexFileDownload:
                    case EWorkIndicatorTask.PortalOpen:
                    case EWorkIndicatorTask.BuccalRegistration:
                    case EWorkIndicatorTask.COIOverlay:
                    case EWorkIndicatorTask.COICalibration:
                    case EWorkIndicatorTask.COIFirmwareUpload:
                    case EWorkIndicatorTask.SmileDesign:
                    case EWorkIndicatorTask.COIOverlayCapture:
                    case EWorkIndicatorTask.COIOverlaySettleComputations:
                    case EWorkIndicatorTask.COIBuccalRegistrationInit:
                    case EWorkIndicatorTask.COIBuccalRegistration:
                    case EWorkIndicatorTask.COIBuccalRegistrationManual:
                    case EWorkIndicatorTask.BioJaw:
                    case EWorkIndicatorTask.COIVolumeData:
                    case EWorkIndicatorTask.COIToothSegmentation:
                    case EWorkIndicatorTask.COIToothCenters:
                    case EWorkIndicatorTask.COIToothSegmentationPost:
                    case EWorkIndicatorTask.ABOExportSTL:
                    case EWorkIndicatorTask.VirtualSetupCalculation:
                    case EWorkIndicatorTask.VirtualSetupComputingFeature:
                    case EWorkIndicatorTask.WorkflowExternalOperation:
                    case EWorkIndicatorTask.DocumentationPdf:
                        break;
                    // A task value not listed here throws ArgumentOutOfRangeException before the
                    // event is raised, and the old list keeps its previous contents.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // During the event the old list still holds the previous result, which is empty on the
            // first call; it is refilled only after all handlers return.
            if (WorkIndicatorChanged != null)
                WorkIndicatorChanged(this, new WorkIndicatorChangedEventArgs(_neededIndicators, _oldneededIndicators));

            _oldneededIndicators.Clear();

            foreach (string _neededIndicator in _neededIndicators)
                _oldneededIndicators.Add(_neededIndicator);
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Restoration selection changed, so changes for needed progress indicators are determined and applied to the GUI
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">event arguments</param>
        private void RestorationSelectionChanged(object sender, SiCRestorationSelectionChangedEventArgs e) {
            // The incoming list replaces the field. Selection and visibility changes both run the
            // same recomputation, which also raises WorkIndicatorChanged.
            _selectedRestorations = e.newRestorationSelection;
            // update
            UpdateWorkIndicatorForRestorations();
        }

        /// <summary>
        /// Restoration visibility changed, so changes for needed progress indicators are determined and applied to the GUI
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">event arguments</param>
        private void RestorationVisibilityChanged(object sender, SiCRestorationVisibilityChangedEventArgs e) {
            // A restoration hidden here drops out of the intersection even while it stays
            // selected, so its Command-kind entries are hidden.
            _visibleRestorations = e.newRestorationVisibility;
            // update
            UpdateWorkIndicatorForRestorations();
        }

        #endregion

        private List<SWorkIndicatorMsgData> GetWorkIndicatorTasks(string id) {
            // Collects every task with the given ID in list order, where GetTaskIndex yields only
            // the first. An unmatched ID gives an empty list.
            var list = new List<SWorkIndicatorMsgData>();
            foreach (var task in taskList) {
                if(task.sID.Equals(id))
                    list.Add(task);
            }

            return list;
        }

        #endregion //Internal methods
    }
}
