/*
 * Holds the current acquisition device, its status and its description as read-only dependency
 * properties that XAML can bind to, fed by SiCAPIMessageGUICAIAcquireDeviceStatusLevel2 messages.
 * The constructor subscribes MessageProcess to a command queue and registers the queue's Enqueue
 * with the API message handler for that message type. Each queued SiSAcqDeviceInfo reaches
 * MessageProcess, which copies over only the fields that do not carry a "leave unchanged" value
 * and then raises AcquireDeviceChanged. Only this class can set the properties, through their
 * private keys.
 */
using System;
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Base;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Für das Verwalten des aktiven/verfügbaren Aufnahmegeräts.
    /// Empfängt SiCAPIMessageGUICAIAcquireDeviceStatusLevel2 Nachrichten.
    /// </summary>
    public class SiCAcquireDeviceManager : DependencyObject
    {
        /// <summary>
        /// Sits between the API message handler, which enqueues, and MessageProcess, which receives
        /// the items through ProcessCommand.
        /// </summary>
        private readonly SiCCommandQueue<SiSAcqDeviceInfo> _messageQueueAcqDeviceInfo;
        /// <summary>
        /// Created on the first read of Instance or call to InitInstance.
        /// </summary>
        private static SiCAcquireDeviceManager _instance;

        /// <summary>
        /// Liefert die einzige Instanz.
        /// </summary>
        public static SiCAcquireDeviceManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        /// <summary>
        /// Initialisiert die einzige Instanz falls nicht initialisiert.
        /// </summary>
        public static void InitInstance()
        {
            // The constructor is public, so other instances can still be created, and each one
            // registers its own queue for the same message type.
            if (_instance == null)
            {
                _instance = new SiCAcquireDeviceManager();
            }
        }

        /// <summary>
        /// Erzeugt SiCAcquireDeviceManager.
        /// </summary>
        public SiCAcquireDeviceManager()
        {
            _messageQueueAcqDeviceInfo = new SiCCommandQueue<SiSAcqDeviceInfo>();
            // The processing handler is attached before registration, so ProcessCommand already
            // has a subscriber when the first message can arrive.
            _messageQueueAcqDeviceInfo.ProcessCommand += MessageProcess;

            RegisterMessages();
        }

        private void RegisterMessages()
        {
            // The handler is looked up by message type; the registered delegate wraps the queue's
            // Enqueue.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAIAcquireDeviceStatusLevel2))
                .Register(new SiCAPIMessageHandler<SiSAcqDeviceInfo>.MsgDelegate(_messageQueueAcqDeviceInfo.Enqueue));
        }

        private void UnregisterMessages()
        {
            // A new delegate with the same target and method is equal to the one registered, which
            // lets the handler match it.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAIAcquireDeviceStatusLevel2))
                .Unregister(new SiCAPIMessageHandler<SiSAcqDeviceInfo>.MsgDelegate(_messageQueueAcqDeviceInfo.Enqueue));
        }

        #region AcquireDevice

        /// <summary>
        /// The value stays ConnectionError until a message brings a device other than Unknown.
        /// </summary>
        private static readonly DependencyPropertyKey AcquireDevicePropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(AcquireDevice), typeof(EGUIAcquireDevice), typeof(SiCAcquireDeviceManager),
                                                new PropertyMetadata(EGUIAcquireDevice.EGUIAcqDevice_ConnectionError));

        public static readonly DependencyProperty AcquireDeviceProperty =
            AcquireDevicePropertyKey.DependencyProperty;

        /// <summary>
        /// Gets or sets the aktive Aufnahme Gerätenummer
        /// </summary>
        public EGUIAcquireDevice AcquireDevice
        {
            // This reads the same property that AcquireDeviceProperty exposes for bindings.
            get { return (EGUIAcquireDevice)GetValue(AcquireDevicePropertyKey.DependencyProperty); }

            private set { SetValue(AcquireDevicePropertyKey, value); }
        }
        #endregion

        #region AcquireDeviceStatus

        /// <summary>
        /// The value stays NotReady until a message carries a status other than IsNotSupported.
        /// </summary>
        private static readonly DependencyPropertyKey AcquireDeviceStatusPropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(AcquireDeviceStatus), typeof(EGUIAcquireDeviceStatus), typeof(SiCAcquireDeviceManager),
                                                new PropertyMetadata(EGUIAcquireDeviceStatus.EGUIAcqDeviceStatus_NotReady));

        public static readonly DependencyProperty AcquireDeviceStatusProperty =
            AcquireDeviceStatusPropertyKey.DependencyProperty;

        /// <summary>
        /// Gets or sets the aktuellen Status des Gerätes
        /// </summary>
        public EGUIAcquireDeviceStatus AcquireDeviceStatus
        {
            get { return (EGUIAcquireDeviceStatus)GetValue(AcquireDeviceStatusPropertyKey.DependencyProperty); }

            private set { SetValue(AcquireDeviceStatusPropertyKey, value); }
        }
        #endregion


        #region AcquireDeviceDescription

        /// <summary>
        /// Gets or sets the Beschreibung des Gerätes
        /// </summary>        
        private static readonly DependencyPropertyKey AcquireDeviceDescriptionPropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(AcquireDeviceDescription), typeof(string), typeof(SiCAcquireDeviceManager), 
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Public field for bindings; the description starts out as an empty string.
        /// </summary>
        public static readonly DependencyProperty AcquireDeviceDescriptionProperty = AcquireDeviceDescriptionPropertyKey.DependencyProperty;

        public string AcquireDeviceDescription
        {
            get { return (string)this.GetValue(AcquireDeviceDescriptionPropertyKey.DependencyProperty); }
            private set { this.SetValue(AcquireDeviceDescriptionPropertyKey, value); }
        }
        #endregion

        private void MessageProcess(object sender, SiCHandledEventArgs<SiSAcqDeviceInfo> args)
        {
            SiSAcqDeviceInfo info = args.Data;

            // A description that SiSStringTemplates.IsIgnore flags keeps the previous description,
            // so one message can update some fields and leave the rest alone.
            if (!SiSStringTemplates.IsIgnore(info.m_sDescription))
            {
                AcquireDeviceDescription = info.m_sDescription;
            }
            // Unknown means "keep the current device"; for example, a status-only message with
            // eAcqDevice Unknown changes just the status.
            if (!((int)info.eAcqDevice).Equals((int)EGUIAcquireDevice.EGUIAcqDevice_Unknown))
            {
                AcquireDevice = info.eAcqDevice;
            }
            // IsNotSupported likewise leaves the stored status unchanged.
            if (info.eAcqDeviceStatus != EGUIAcquireDeviceStatus.EGUIAcqDeviceStatus_IsNotSupported)
            {
                AcquireDeviceStatus = info.eAcqDeviceStatus;
            }

            // Raised after every processed message, even when all three fields were skipped.
            OnAcquireDeviceChanged();
        }

        public event EventHandler AcquireDeviceChanged;

        private void OnAcquireDeviceChanged()
        {
            // A local copy keeps the event from becoming null between the check and the call.
            var tmp = AcquireDeviceChanged;
            if (tmp != null)
            {
                tmp(this, EventArgs.Empty);
            }
        }
    }
}
