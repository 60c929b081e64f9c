/*
 * Bridges workflow messages from the VelleVan message manager to GUI code through static .NET
 * events. The static constructor of MessageDelegatesHandler registers one private callback per
 * message type with SiCAPIMessageManager. When a message arrives, its callback wraps the payload
 * in one of the EventArgs classes declared here and raises the matching event with a null sender.
 * The enable-window callbacks also push the enabled state, and for administration the visible
 * state, onto the object that SiCWFMLevel<...>.Get returns for that element. Registration runs
 * once, on the first access to the class, so subscribing to any of its events also brings up the
 * message wiring.
 */
using System;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands.WorkflowMessage;
using SiCommonGUI.Commands.WorkflowMessage.Level2;
using SiCommonGUI.Commands.WorkflowMessage.Level3;
using FenraNo;

namespace SiCommonGUI.MessageHandler
{

    #region EventArgs class

    /// <summary>
    /// Carries the menu payload of a level-2 step-menu message to StepMenuLevel2 subscribers; Data
    /// is set once in the constructor, and the private setter keeps handlers from replacing it.
    /// </summary>
    public class StepMenuLevel2EventArgs : EventArgs
    {
        public SiSMessageGUIMenuData Data { get; private set; }
        #region Constructor

        public StepMenuLevel2EventArgs(SiSMessageGUIMenuData data)
        {
            Data = data;
        }
        #endregion
    }

    /// <summary>
    /// Pairs the message-box payload with a pointer exposed on its own as PtrData;
    /// MessageGuiShowMessageBox takes both from the same message, passing its pData field a second
    /// time. The internal constructor means code outside this assembly can read these arguments but
    /// not create them.
    /// </summary>
    public class ShowMessageBoxEventArgs : EventArgs
    {
        public SiSMessageBoxData Data { get; private set; }
        public IntPtr PtrData { get; private set; }
        internal ShowMessageBoxEventArgs(SiSMessageBoxData data, IntPtr ptrData)
        {
            Data = data;
            PtrData = ptrData;
        }
    }

    /// <summary>
    /// Same shape as the message-box arguments: PtrData is filled from the m_pData field of the
    /// file-dialog payload that is also held in Data.
    /// </summary>
    public class ShowFileDialogEventArgs : EventArgs
    {
        public SiSFileDialogData Data { get; private set; }
        public IntPtr PtrData { get; private set; }
        internal ShowFileDialogEventArgs(SiSFileDialogData data, IntPtr ptrData)
        {
            Data = data;
            PtrData = ptrData;
        }
    }

    /// <summary>
    /// Administration is the only enable-window argument that carries IsVisible next to
    /// EnableWindow; both flags are copied straight from bIsVisible and bEnableWindow of the
    /// incoming message, together with its eElement.
    /// </summary>
    public class EnableWindowAdministrationLevel2EventArgs : EventArgs
    {
        public EWorkflowMessageMapLevel2Administration Element { get; private set; }
        public Boolean EnableWindow { get; private set; }
        public Boolean IsVisible { get; private set; }
        internal EnableWindowAdministrationLevel2EventArgs(EWorkflowMessageMapLevel2Administration element, Boolean enableWindow, Boolean isVisible)
        {
            Element = element;
            EnableWindow = enableWindow;
            IsVisible = isVisible;
        }
    }

    /// <summary>
    /// Carries the CAD element and its enable flag to EnableWindowCADLevel2 subscribers; it is
    /// raised before the matching workflow object is updated.
    /// </summary>
    public class EnableWindowCADLevel2EventArgs : EventArgs
    {
        public EWorkflowMessageMapCAD Element { get; private set; }
        public Boolean EnableWindow { get; private set; }
        internal EnableWindowCADLevel2EventArgs(EWorkflowMessageMapCAD element, Boolean enableWindow)
        {
            Element = element;
            EnableWindow = enableWindow;
        }
    }

    /// <summary>
    /// Acquisition counterpart of the CAD arguments, built from eElement and bEnableWindow of a
    /// level-2 acquisition message.
    /// </summary>
    public class EnableWindowCaiLevel2EventArgs : EventArgs
    {
        public EWorkflowMessageMapLevel2Acquisition Element { get; private set; }
        public Boolean EnableWindow { get; private set; }
        internal EnableWindowCaiLevel2EventArgs(EWorkflowMessageMapLevel2Acquisition element, Boolean enableWindow)
        {
            Element = element;
            EnableWindow = enableWindow;
        }
    }

    /// <summary>
    /// Mill counterpart, built by MessageGuiEnableWindowCamLevel2, which is the one raiser that
    /// code outside this class can call.
    /// </summary>
    public class EnableWindowCamLevel2EventArgs : EventArgs
    {
        public EWorkflowMessageMapLevel2Mill Element { get; private set; }
        public Boolean EnableWindow { get; private set; }
        internal EnableWindowCamLevel2EventArgs(EWorkflowMessageMapLevel2Mill element, Boolean enableWindow)
        {
            Element = element;
            EnableWindow = enableWindow;
        }
    }

    /// <summary>
    /// Level-3 margin counterpart; like the level-2 versions it carries an element and a single
    /// enable flag, with no visibility flag.
    /// </summary>
    public class EnableWindowMarginLevel3EventArgs : EventArgs
    {
        public EWorkflowMessageMapLevel3Margin Element { get; private set; }
        public Boolean EnableWindow { get; private set; }
        internal EnableWindowMarginLevel3EventArgs(EWorkflowMessageMapLevel3Margin element, Boolean enableWindow)
        {
            Element = element;
            EnableWindow = enableWindow;
        }
    }

    /// <summary>
    /// Level-3 restoration counterpart, filled from eElement and bEnableWindow of the restoration
    /// message.
    /// </summary>
    public class EnableWindowRestorationLevel3EventArgs : EventArgs
    {
        public EWorkflowMessageMapLevel3Restoration Element { get; private set; }
        public Boolean EnableWindow { get; private set; }
        internal EnableWindowRestorationLevel3EventArgs(EWorkflowMessageMapLevel3Restoration element, Boolean enableWindow)
        {
            Element = element;
            EnableWindow = enableWindow;
        }
    }

    /// <summary>
    /// Its constructor is public, unlike the enable-window arguments, so code outside this assembly
    /// can build one too.
    /// </summary>
    public class PlaySoundEventArgs : EventArgs
    {
        public SiSSoundData Data { get; private set; }
        public PlaySoundEventArgs(SiSSoundData data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// Unlike the plain EventArgs classes above, this one and the next three derive from
    /// SiCHandledEventArgs&lt;T&gt; and forward both constructors unchanged. The callbacks here use
    /// the data-only form, so the handled flag starts at whatever the base class sets in that
    /// constructor.
    /// </summary>
    public class LockInterfaceDataEventArgs : SiCHandledEventArgs<SiSLockInterfaceData>
    {
        public LockInterfaceDataEventArgs(SiSLockInterfaceData data, Boolean handled)
            : base(data, handled) { }
        public LockInterfaceDataEventArgs(SiSLockInterfaceData data)
            : base(data) { }
    }

    /// <summary>
    /// Wraps the tool-list payload raised for the CAD tools level-3 message.
    /// </summary>
    public class ToolListMsgDataEventArgs : SiCHandledEventArgs<SToolListMsgData>
    {
        public ToolListMsgDataEventArgs(SToolListMsgData data, Boolean handled)
            : base(data, handled) { }
        public ToolListMsgDataEventArgs(SToolListMsgData data)
            : base(data) { }
    }
    /// <summary>
    /// Wraps the margin tool-list payload raised for the margin tools level-3 message.
    /// </summary>
    public class MarginToolListMsgDataEventArgs : SiCHandledEventArgs<SMarginToolListMsgData>
    {
        public MarginToolListMsgDataEventArgs(SMarginToolListMsgData data, Boolean handled)
            : base(data, handled) { }
        public MarginToolListMsgDataEventArgs(SMarginToolListMsgData data)
            : base(data) { }
    }
    /// <summary>
    /// Wraps the initialisation payload raised for the restoration-created init level-3 message.
    /// </summary>
    public class RestorationElementSelectionCtrlInitMsgDataEventArgs : SiCHandledEventArgs<SiSRestorationElementSelectionCtrlInitMsgData>
    {
        public RestorationElementSelectionCtrlInitMsgDataEventArgs(SiSRestorationElementSelectionCtrlInitMsgData data, Boolean handled)
            : base(data, handled) { }
        public RestorationElementSelectionCtrlInitMsgDataEventArgs(SiSRestorationElementSelectionCtrlInitMsgData data)
            : base(data) { }
    }

    /// <summary>
    /// Carries level-1 enable-window data; no workflow object is updated for level 1, so this event
    /// is that message's only effect.
    /// </summary>
    public class WorkflowMessageMapLevel1DataEventArgs : EventArgs
    {
        public SWorkflowMessageMapLevel1Data Data { get; private set; }
        public WorkflowMessageMapLevel1DataEventArgs(SWorkflowMessageMapLevel1Data data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// Carries the about-dialog payload of the level-1 about-dialog message.
    /// </summary>
    public class ShowAboutDialogEventArgs : EventArgs
    {
        public SiSMessageGUIAboutDialogData Data { get; private set; }
        public ShowAboutDialogEventArgs(SiSMessageGUIAboutDialogData data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// Carries the level-1 subsystem activation payload to ActivateSubsystemLevel1Arrived
    /// subscribers.
    /// </summary>
    public class SubsystemMapEventArgs : EventArgs
    {
        public SiSActivateSubsystemLevel1Data Data { get; private set; }
        public SubsystemMapEventArgs(SiSActivateSubsystemLevel1Data data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// Stack-collect counterpart of the level-2 enable-window arguments, with an element and one
    /// enable flag.
    /// </summary>
    public class EnableWindowStackCollectLevel2EventArgs : EventArgs
    {
        public EWorkflowMessageMapLevel2StackCollect Element { get; private set; }
        public Boolean EnableWindow { get; private set; }
        internal EnableWindowStackCollectLevel2EventArgs(EWorkflowMessageMapLevel2StackCollect element, Boolean enableWindow)
        {
            Element = element;
            EnableWindow = enableWindow;
        }
    }

    #endregion

    #region MessageDelegatesHandler class

    /// <summary>
    /// Class to distribute workflow actions and status to GUI
    /// </summary>
    public static class MessageDelegatesHandler
    {
        #region Events

        /// <summary>
        /// These events are static, so the class holds every subscriber's delegate and keeps it
        /// reachable until it is removed with -=.
        /// </summary>
        public static event EventHandler<StepMenuLevel2EventArgs> StepMenuLevel2;
        /// <summary>
        /// Each raiser copies the event field into a local before the null check, so a subscriber
        /// that unsubscribes between the check and the call on another thread cannot cause a
        /// NullReferenceException. With no subscribers, the message is dropped here.
        /// </summary>
        private static void MessageGUIStepMenuLevel2(SiSMessageGUIMenuData data)
        {
            var temp = StepMenuLevel2;
            if (temp != null)
                temp(null, new StepMenuLevel2EventArgs(data));
        }
        /// <summary>
        /// Raised for the about-dialog message registered last in the static constructor.
        /// </summary>
        public static event EventHandler<ShowAboutDialogEventArgs> ShowAboutDialogMsgArrived;
        private static void OnAboutDlgMessageArrived(SiSMessageGUIAboutDialogData data)
        {
            var temp = ShowAboutDialogMsgArrived;
            if (temp != null)
                temp(null, new ShowAboutDialogEventArgs(data));
        }

        public static event EventHandler<SubsystemMapEventArgs> ActivateSubsystemLevel1Arrived;
        /// <summary>
        /// Wraps the subsystem activation payload and raises ActivateSubsystemLevel1Arrived with a
        /// null sender, as every raiser here does, so handlers cannot use sender to tell messages
        /// apart.
        /// </summary>
        private static void OnMessageGuiActivateSubsystemLevel1Arrived(SiSActivateSubsystemLevel1Data data)
        {
            var temp = ActivateSubsystemLevel1Arrived;
            if (temp != null)
                temp(null, new SubsystemMapEventArgs(data));
        }

        public static event EventHandler<WorkflowMessageMapLevel1DataEventArgs> EnableWindowLevel1Arrived;
        /// <summary>
        /// Level 1 only raises the event; unlike the level-2 and level-3 enable callbacks, it makes
        /// no SiCWFMLevel lookup.
        /// </summary>
        private static void OnMessageGuiEnableWindowLevel1Arrived(VelleVan.Consts.SWorkflowMessageMapLevel1Data data)
        {
            EventHandler<WorkflowMessageMapLevel1DataEventArgs> temp = EnableWindowLevel1Arrived;
            if (temp != null)
                temp(null, new WorkflowMessageMapLevel1DataEventArgs(data));
        }

        public static event EventHandler<PlaySoundEventArgs> PlaySound;
        /// <summary>
        /// Forwards the sound payload unchanged; any playback is left to the subscribers.
        /// </summary>
        private static void OnMessageGuiPlaySound(SiSSoundData data)
        {
            EventHandler<PlaySoundEventArgs> temp = PlaySound;
            if (temp != null)
                temp(null, new PlaySoundEventArgs(data));
        }

        public static event EventHandler<LockInterfaceDataEventArgs> LockInterface;
        /// <summary>
        /// A single LockInterfaceDataEventArgs is created per message and shared by all subscribers
        /// in invocation order, so a later handler sees any state an earlier one left on it.
        /// </summary>
        private static void OnMessageGuiLockInterface(SiSLockInterfaceData data)
        {
            EventHandler<LockInterfaceDataEventArgs> temp = LockInterface;
            if (temp != null)
                temp(null, new LockInterfaceDataEventArgs(data));
        }

        public static event EventHandler<CamSetValueMsgDataEventArgs> CamSetValueMsgData;
        /// <summary>
        /// Level-3 set-value message for CAM; its payload type differs from the CAD set-value
        /// message, which goes to InterfaceSetValueMsgData.
        /// </summary>
        private static void MessageGuiCamSetValueLevel3(SiSCAMSetValueMsgData data)
        {
            EventHandler<CamSetValueMsgDataEventArgs> temp = CamSetValueMsgData;
            if (temp != null)
                temp(null, new CamSetValueMsgDataEventArgs(data));
        }
        public static event EventHandler<ToolListMsgDataEventArgs> InterfaceToolListMsgData;
        /// <summary>
        /// The CAD tools message is published under the InterfaceToolListMsgData event, not under a
        /// name containing Cad.
        /// </summary>
        private static void MessageGuiCadToolsLevel3(SToolListMsgData data)
        {
            EventHandler<ToolListMsgDataEventArgs> temp = InterfaceToolListMsgData;
            if (temp != null)
                temp(null, new ToolListMsgDataEventArgs(data));
        }
        public static event EventHandler<MarginToolListMsgDataEventArgs> MarginToolListMsgData;
        /// <summary>
        /// Margin tools have their own event and argument type, separate from the CAD tool list,
        /// even though both carry a tool list.
        /// </summary>
        private static void MessageGuiMarginToolsLevel3(SMarginToolListMsgData data)
        {
            EventHandler<MarginToolListMsgDataEventArgs> temp = MarginToolListMsgData;
            if (temp != null)
                temp(null, new MarginToolListMsgDataEventArgs(data));
        }
        public static event EventHandler<RestorationElementSelectionCtrlInitMsgDataEventArgs> RestorationElementSelectionCtrlInitMsgData;
        /// <summary>
        /// The restoration-created init message raises RestorationElementSelectionCtrlInitMsgData;
        /// the later update message goes to InterfaceRestorationCreatedUpdateData.
        /// </summary>
        private static void MessageGuiRestorationCreatedInitLevel3(SiSRestorationElementSelectionCtrlInitMsgData data)
        {
            EventHandler<RestorationElementSelectionCtrlInitMsgDataEventArgs> temp = RestorationElementSelectionCtrlInitMsgData;
            if (temp != null)
                temp(null, new RestorationElementSelectionCtrlInitMsgDataEventArgs(data));
        }

        public static event EventHandler<SetValueMsgDataEventArgs> InterfaceSetValueMsgData;
        /// <summary>
        /// CAD set-value messages are raised as InterfaceSetValueMsgData.
        /// </summary>
        private static void MessageGuiCadSetValueLevel3(SiSSetValueMsgData data)
        {
            EventHandler<SetValueMsgDataEventArgs> temp = InterfaceSetValueMsgData;
            if (temp != null)
                temp(null, new SetValueMsgDataEventArgs(data));
        }

        public static event EventHandler<DeviceInfoEventArgs> DeviceInfo;
        /// <summary>
        /// The CAM device-info message is forwarded as DeviceInfo with its SiSDeviceInfo payload.
        /// </summary>
        private static void MessageGuiCamShowDeviceInfoLevel3(SiSDeviceInfo data)
        {
            EventHandler<DeviceInfoEventArgs> temp = DeviceInfo;
            if (temp != null)
                temp(null, new DeviceInfoEventArgs(data));
        }

        public static event EventHandler<RestorationCreatedUpdateDataEventArgs> InterfaceRestorationCreatedUpdateData;
        /// <summary>
        /// Update counterpart of the restoration-created init message, raised as
        /// InterfaceRestorationCreatedUpdateData.
        /// </summary>
        private static void MessageGuiRestorationCreatedUpdateLevel3(SiSRestorationCreatedUpdateData data)
        {
            EventHandler<RestorationCreatedUpdateDataEventArgs> temp = InterfaceRestorationCreatedUpdateData;
            if (temp != null)
                temp(null, new RestorationCreatedUpdateDataEventArgs(data));
        }

        public static event EventHandler<ShowMessageBoxEventArgs> ShowMessageBox;
        /// <summary>
        /// Passes data.pData next to data itself, so subscribers reach the pointer directly through
        /// PtrData.
        /// </summary>
        private static void MessageGuiShowMessageBox(SiSMessageBoxData data)
        {
            EventHandler<ShowMessageBoxEventArgs> temp = ShowMessageBox;
            if (temp != null)
                temp(null, new ShowMessageBoxEventArgs(data, data.pData));
        }

        public static event EventHandler<ShowFileDialogEventArgs> ShowFileDialog;
        /// <summary>
        /// The file-dialog payload names its pointer m_pData, while the message-box payload names
        /// it pData; each raiser reads its own field.
        /// </summary>
        private static void MessageGuiShowFileDialog(SiSFileDialogData data)
        {
            EventHandler<ShowFileDialogEventArgs> temp = ShowFileDialog;
            if (temp != null)
                temp(null, new ShowFileDialogEventArgs(data, data.m_pData));
        }
        public static event EventHandler<EnableWindowAdministrationLevel2EventArgs> EnableWindowAdministrationLevel2;
        /// <summary>
        /// Raises the event first and only then updates the workflow object, so subscribers still
        /// see the old Enabled and IsVisible values. If a subscriber throws, nothing here catches
        /// the exception and the update below never runs.
        /// </summary>
        private static void MessageGuiEnableWindowAdministrationLevel2(SiSWorkflowMessageLevel2AdministrationData data)
        {
            EventHandler<EnableWindowAdministrationLevel2EventArgs> temp = EnableWindowAdministrationLevel2;
            if (temp != null)
                temp(null, new EnableWindowAdministrationLevel2EventArgs(data.eElement, data.bEnableWindow, data.bIsVisible));
            // Get receives a new message object built from the element. A null result leaves the
            // event as the only effect. Example: bEnableWindow false with bIsVisible true leaves
            // the object disabled but visible.
            var c = SiCWFMLevel<SiCAPIMessageGUIEnableWindowAdministrationLevel2, SiCWFM2Administration>.Get(new SiCAPIMessageGUIEnableWindowAdministrationLevel2(data.eElement));
            if (c != null)
            {
                c.Enabled = data.bEnableWindow;
                c.IsVisible = data.bIsVisible;
            }
        }
        public static event EventHandler<EnableWindowCADLevel2EventArgs> EnableWindowCADLevel2;
        /// <summary>
        /// Same order as administration, but only Enabled is set, because the CAD payload has no
        /// visibility flag.
        /// </summary>
        private static void MessageGuiEnableWindowCadLevel2(SiSWorkflowMessageLevel2CADData data)
        {
            EventHandler<EnableWindowCADLevel2EventArgs> temp = EnableWindowCADLevel2;
            if (temp != null)
                temp(null, new EnableWindowCADLevel2EventArgs(data.eElement, data.bEnableWindow));
            // The lookup pairs the CAD enable message with SiCWFM2Restoration as its second type
            // argument; a null result skips the update.
            var c = SiCWFMLevel<SiCAPIMessageGUIEnableWindowCADLevel2, SiCWFM2Restoration>.Get(new SiCAPIMessageGUIEnableWindowCADLevel2(data.eElement));
            if (c != null)
                c.Enabled = data.bEnableWindow;
        }

        public static event EventHandler<EnableWindowCaiLevel2EventArgs> EnableWindowCaiLevel2;
        /// <summary>
        /// Acquisition variant: raise the event, then set Enabled on whatever Get returns for the
        /// element, if anything.
        /// </summary>
        private static void MessageGuiEnableWindowCaiLevel2(SiSWorkflowMessageLevel2AcquisitionData data)
        {
            EventHandler<EnableWindowCaiLevel2EventArgs> temp = EnableWindowCaiLevel2;
            if (temp != null)
                temp(null, new EnableWindowCaiLevel2EventArgs(data.eElement, data.bEnableWindow));
            var c = SiCWFMLevel<SiCAPIMessageGUIEnableWindowCAILevel2, SiCWFM2Acquisition>.Get(new SiCAPIMessageGUIEnableWindowCAILevel2(data.eElement));
            if (c != null)
                c.Enabled = data.bEnableWindow;
        }

        public static event EventHandler<EnableWindowCamLevel2EventArgs> EnableWindowCamLevel2;
        /// <summary>
        /// This raiser is public, so other code can feed a mill message in directly and get the
        /// same event plus workflow update as a message routed through the manager.
        /// </summary>
        public static void MessageGuiEnableWindowCamLevel2(SiSWorkflowMessageLevel2MillData data)
        {
            EventHandler<EnableWindowCamLevel2EventArgs> temp = EnableWindowCamLevel2;
            if (temp != null)
                temp(null, new EnableWindowCamLevel2EventArgs(data.eElement, data.bEnableWindow));
            // Uses the CAM enable message type with SiCWFM2Mill for the lookup.
            var c = SiCWFMLevel<SiCAPIMessageGUIEnableWindowCAMLevel2, SiCWFM2Mill>.Get(new SiCAPIMessageGUIEnableWindowCAMLevel2(data.eElement));
            if (c != null)
                c.Enabled = data.bEnableWindow;
        }

        public static event EventHandler<EnableWindowMarginLevel3EventArgs> EnableWindowMarginLevel3;
        /// <summary>
        /// Level-3 margin variant of the same raise-then-update sequence; the lookup uses
        /// SiCWFM3Margin.
        /// </summary>
        private static void MessageGuiEnableWindowMarginLevel3(SiSWorkflowMessageLevel3MarginData data)
        {
            EventHandler<EnableWindowMarginLevel3EventArgs> temp = EnableWindowMarginLevel3;
            if (temp != null)
                temp(null, new EnableWindowMarginLevel3EventArgs(data.eElement, data.bEnableWindow));
            var c = SiCWFMLevel<SiCAPIMessageGUIEnableWindowMarginLevel3, SiCWFM3Margin>.Get(new SiCAPIMessageGUIEnableWindowMarginLevel3(data.eElement));
            if (c != null)
                c.Enabled = data.bEnableWindow;
        }

        public static event EventHandler<EnableWindowRestorationLevel3EventArgs> EnableWindowRestorationLevel3;
        /// <summary>
        /// Level-3 restoration variant; the lookup uses SiCWFM3Restoration, and only Enabled is
        /// changed.
        /// </summary>
        private static void MessageGuiEnableWindowRestorationLevel3(SiSWorkflowMessageLevel3RestorationData data)
        {
            EventHandler<EnableWindowRestorationLevel3EventArgs> temp = EnableWindowRestorationLevel3;
            if (temp != null)
                temp(null, new EnableWindowRestorationLevel3EventArgs(data.eElement, data.bEnableWindow));
            var c = SiCWFMLevel<SiCAPIMessageGUIEnableWindowRestorationLevel3, SiCWFM3Restoration>.Get(new SiCAPIMessageGUIEnableWindowRestorationLevel3(data.eElement));
            if (c != null)
                c.Enabled = data.bEnableWindow;
        }
        public static event EventHandler<EnableWindowStackCollectLevel2EventArgs> EnableWindowStackCollectLevel2;
        /// <summary>
        /// Stack-collect variant: the event is raised, then the lookup is keyed by a
        /// SiCAPIMessageWorkflowActionStackCollectLevel2 built from the element.
        /// </summary>
        private static void MessageGuiEnableWindowStackCollectLevel2(SiSWorkflowMessageLevel2StackCollectData data)
        {
            EventHandler<EnableWindowStackCollectLevel2EventArgs> temp = EnableWindowStackCollectLevel2;
            if (temp != null)
                temp(null, new EnableWindowStackCollectLevel2EventArgs(data.eElement, data.bEnableWindow));
            // When Get returns null, bEnableWindow reaches subscribers only through the event
            // above.
            var c = SiCWFMLevel<SiCAPIMessageWorkflowActionStackCollectLevel2, SiCWFM2StackCollect>.Get(new SiCAPIMessageWorkflowActionStackCollectLevel2(data.eElement));
            if (c != null)
                c.Enabled = data.bEnableWindow;
        }
        #endregion

        #region Constructor

        /// <summary>
        ///  Constructor
        /// </summary>
        static MessageDelegatesHandler()
        {
            // GUI
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUILockInterface)).Register(
                (SiCAPIMessageHandler<SiSLockInterfaceData>.MsgDelegate)OnMessageGuiLockInterface);
            // Each line looks up the manager's handler for one message type and registers a
            // callback cast to SiCAPIMessageHandler<T>.MsgDelegate, where T must match the
            // callback's parameter. If any call here throws, the static constructor fails and
            // every later access to the class raises TypeInitializationException.
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPlaySound)).Register(
                (SiCAPIMessageHandler<SiSSoundData>.MsgDelegate)OnMessageGuiPlaySound);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIStepMenuLevel2)).Register(
                (SiCAPIMessageHandler<SiSMessageGUIMenuData>.MsgDelegate)MessageGUIStepMenuLevel2);
            // The message-box and file-dialog registrations route payloads that carry their own
            // pointer field.
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIShowMessageBox)).Register(
                (SiCAPIMessageHandler<SiSMessageBoxData>.MsgDelegate)MessageGuiShowMessageBox);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIShowFileDialog)).Register(
                (SiCAPIMessageHandler<SiSFileDialogData>.MsgDelegate)MessageGuiShowFileDialog);
            // The level-2 and level-3 enable-window registrations, each paired with the callback
            // that raises its event and then updates the workflow object.
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIEnableWindowAdministrationLevel2)).Register(
                (SiCAPIMessageHandler<SiSWorkflowMessageLevel2AdministrationData>.MsgDelegate)MessageGuiEnableWindowAdministrationLevel2);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIEnableWindowCADLevel2)).Register(
                (SiCAPIMessageHandler<SiSWorkflowMessageLevel2CADData>.MsgDelegate)MessageGuiEnableWindowCadLevel2);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIEnableWindowCAILevel2)).Register(
                (SiCAPIMessageHandler<SiSWorkflowMessageLevel2AcquisitionData>.MsgDelegate)MessageGuiEnableWindowCaiLevel2);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIEnableWindowCAMLevel2)).Register(
                (SiCAPIMessageHandler<SiSWorkflowMessageLevel2MillData>.MsgDelegate)MessageGuiEnableWindowCamLevel2);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIEnableWindowMarginLevel3)).Register(
                (SiCAPIMessageHandler<SiSWorkflowMessageLevel3MarginData>.MsgDelegate)MessageGuiEnableWindowMarginLevel3);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIEnableWindowRestorationLevel3)).Register(
                (SiCAPIMessageHandler<SiSWorkflowMessageLevel3RestorationData>.MsgDelegate)MessageGuiEnableWindowRestorationLevel3);
            // Level-3 data messages for device info, set-value, tool lists and restoration init
            // and update, which only raise events.
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAMShowDeviceInfoLevel3)).Register(
                (SiCAPIMessageHandler<SiSDeviceInfo>.MsgDelegate)MessageGuiCamShowDeviceInfoLevel3);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAMSetValueLevel3)).Register(
                (SiCAPIMessageHandler<SiSCAMSetValueMsgData>.MsgDelegate)MessageGuiCamSetValueLevel3);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICADSetValueLevel3)).Register(
                (SiCAPIMessageHandler<SiSSetValueMsgData>.MsgDelegate)MessageGuiCadSetValueLevel3);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICADToolsLevel3)).Register(
                (SiCAPIMessageHandler<SToolListMsgData>.MsgDelegate)MessageGuiCadToolsLevel3);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIMarginToolsLevel3)).Register(
                (SiCAPIMessageHandler<SMarginToolListMsgData>.MsgDelegate)MessageGuiMarginToolsLevel3);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIRestorationCreatedInitLevel3)).Register(
                (SiCAPIMessageHandler<SiSRestorationElementSelectionCtrlInitMsgData>.MsgDelegate)MessageGuiRestorationCreatedInitLevel3);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIRestorationCreatedUpdateLevel3)).Register(
                (SiCAPIMessageHandler<SiSRestorationCreatedUpdateData>.MsgDelegate)MessageGuiRestorationCreatedUpdateLevel3);
            // Level-1 registrations for enable-window and subsystem activation, neither of which
            // updates a workflow object.
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIEnableWindowLevel1)).Register(
                (SiCAPIMessageHandler<SWorkflowMessageMapLevel1Data>.MsgDelegate)OnMessageGuiEnableWindowLevel1Arrived);
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIActivateSubsystemLevel1)).Register(
                (SiCAPIMessageHandler<SiSActivateSubsystemLevel1Data>.MsgDelegate)OnMessageGuiActivateSubsystemLevel1Arrived);
            // The stack-collect enable message is registered under the GUI enable-window message
            // type.
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIEnableWindowStackCollectLevel2)).Register(
                (SiCAPIMessageHandler<SiSWorkflowMessageLevel2StackCollectData>.MsgDelegate)MessageGuiEnableWindowStackCollectLevel2);
            // The about-dialog callback is registered last, so all other callbacks are in place
            // before this constructor returns.
            VelleVan.SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIAboutDialogLevel1)).Register(
                    (SiCAPIMessageHandler<SiSMessageGUIAboutDialogData>.MsgDelegate)OnAboutDlgMessageArrived);
        }
        #endregion
    }

    #endregion

}
