/*
 * Bridges Windows device-change notifications and the application's API message system. A lazily
 * created singleton subscribes to GUI device-change messages. A REGISTER request registers a
 * device interface class GUID for notifications on the main WPF window, records the returned
 * handle, and posts GUI_DEVICE_REGISTERED with that handle. An UNREGISTER request releases a
 * recorded handle and posts GUI_DEVICE_UNREGISTERED. If no window handle is available yet, the
 * request is retried through a dispatcher timer. ProcessDeviceChangeWindowMessage turns a raw
 * device-change window message into a WINDOWS_DEVICE_CHANGED message, and ExitInstance releases
 * every recorded handle before unsubscribing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Managers
{
    public class SiCDeviceChangeManager
    {
        private static SiCDeviceChangeManager _instance;
        /// <summary>
        /// Captured in the constructor, so it is the dispatcher of the thread that first touches
        /// Instance or InitInstance.
        /// </summary>
        public Dispatcher Dispatcher { get; private set; }
        /// <summary>
        /// Keyed by the notification handle widened to Int64, so UNREGISTER can find an entry by
        /// handle. The stored filter's class GUID is what IsDeviceRegistered compares against.
        /// </summary>
        private Dictionary<long, SiCWin32Helper.Types.DEV_BROADCAST_DEVICEINTERFACE> _registeredDevices = new Dictionary<long, SiCWin32Helper.Types.DEV_BROADCAST_DEVICEINTERFACE>();

        private SiCDeviceChangeManager()
        {
            Dispatcher = Dispatcher.CurrentDispatcher;
        }

        public static SiCDeviceChangeManager Instance
        {
            get
            {
                InitInstance();
                return _instance;
            }
        }

        public static void InitInstance()
        {
            if (_instance == null)
            {
                _instance = new SiCDeviceChangeManager();
                // Subscription happens only when the instance is created, so the handler is
                // attached once per instance.
                _instance.Register();
            }
        }

        public static void ExitInstance()
        {
            if (_instance != null)
            {
                // Handles are released before the message subscription is dropped; no
                // GUI_DEVICE_UNREGISTERED messages are posted on this path.
                _instance.UnregisterDevices();
                _instance.Unregister();
            }
        }

        protected void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIDeviceChange)).Register(new SiCAPIMessageHandler<SiSDeviceChangeData>.MsgDelegate(OnMessageGuiDeviceChange));
        }

        public void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIDeviceChange)).Unregister(new SiCAPIMessageHandler<SiSDeviceChangeData>.MsgDelegate(OnMessageGuiDeviceChange));
        }

        public IntPtr ProcessDeviceChangeWindowMessage(IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Always reports the message as handled and always returns zero, whatever the
            // broadcast contains.
            handled = true;
            string strDeviceGUID = "";

            // First parameter: lParam (DEV_BROADCAST_***)
            if (lParam != IntPtr.Zero)
            {
                try
                {
                    // Only the common header is read first, to check the device type before
                    // reading the larger interface structure. For any other broadcast type the
                    // GUID stays empty.
                    SiCWin32Helper.Types.DEV_BROADCAST_HDR hdr = (SiCWin32Helper.Types.DEV_BROADCAST_HDR)Marshal.PtrToStructure(lParam, typeof(SiCWin32Helper.Types.DEV_BROADCAST_HDR));
                    if (hdr.dbcc_devicetype == SiCWin32Helper.Types.DBT_DEVTYP_DEVICEINTERFACE)
                    {
                        SiCWin32Helper.Types.DEV_BROADCAST_DEVICEINTERFACE interfaceInfo
                           = (SiCWin32Helper.Types.DEV_BROADCAST_DEVICEINTERFACE)Marshal.PtrToStructure(lParam, typeof(SiCWin32Helper.Types.DEV_BROADCAST_DEVICEINTERFACE));
                        // it is the a device change of a device of the provided guid.
                        strDeviceGUID = interfaceInfo.dbcc_classguid.ToString();
                    }
                }
                catch (Exception)
                {
                    // ignore an exception
                }
            }

            // The raw wParam and lParam travel with the message so receivers can inspect the event
            // code and broadcast themselves; the notification handle is zero here.
            SiCAPIMessageDeviceChanged msgDeviceChanged = new SiCAPIMessageDeviceChanged(EDeviceChangeEvent.WINDOWS_DEVICE_CHANGED, strDeviceGUID, IntPtr.Zero, wParam, lParam);
            msgDeviceChanged.Send();

            return IntPtr.Zero; // obsolete
        }

        protected void OnMessageGuiDeviceChange(SiSDeviceChangeData data)
        {
            switch (data.eAction)
            {
                case EDeviceChangeAction.REGISTER:
                    // A GUID that is already registered is dropped without any reply message. An
                    // unparsable GUID returns false here and is then rejected at the Guid
                    // constructor below.
                    if (IsDeviceRegistered(data.sDeviceGUID))
                    {
                        return;
                    }

                    SiCWin32Helper.Types.DEV_BROADCAST_DEVICEINTERFACE inter = new SiCWin32Helper.Types.DEV_BROADCAST_DEVICEINTERFACE();
                    // The size field must hold the structure's own size for
                    // RegisterDeviceNotification to accept the filter.
                    inter.dbcc_size = Marshal.SizeOf(inter);
                    inter.dbcc_devicetype = SiCWin32Helper.Types.DBT_DEVTYP_DEVICEINTERFACE;
                    try
                    {
                        inter.dbcc_classguid = new Guid(data.sDeviceGUID);
                    }
                    catch (Exception)
                    {
                        // invalid guid passed, ignore device.
                        return;
                    }
                    inter.dbcc_reserved = 0;
                    // Cleared so that a zero handle reliably means failure when there is no main
                    // window, which selects the retry branch below.
                    data.hDevNotify = IntPtr.Zero;
                    IntPtr mainWindowHandle = IntPtr.Zero;
                    if (Application.Current.MainWindow != null)
                    {
                        mainWindowHandle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                            // Bad! MainWindow is <> MainHandle
                        data.hDevNotify = SiCWin32Helper.RegisterDeviceNotification(mainWindowHandle, ref inter,
                                                                                    SiCWin32Helper.Types.DEVICE_NOTIFY_WINDOW_HANDLE);
                    }
                    if (data.hDevNotify != IntPtr.Zero)
                    {
                        _registeredDevices.Add(data.hDevNotify.ToInt64(), inter);
                        // return handle of device to requesting client
                        SiCAPIMessageDeviceChanged msgDeviceRegistered = new SiCAPIMessageDeviceChanged(EDeviceChangeEvent.GUI_DEVICE_REGISTERED, data.sDeviceGUID, data.hDevNotify, IntPtr.Zero, IntPtr.Zero);
                        msgDeviceRegistered.Post();
                    }
                    else
                    {
                        // registering screen device failed!!
                        // if mainWindowHandle is zero. window is not loaded yet.
                        DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Send);
                        timer.Interval = TimeSpan.FromMilliseconds(250);
                        // The retry re-enters OnMessageGuiDeviceChange with the same data; if
                        // registration fails again it creates another timer. Retries therefore
                        // repeat every 250 ms until a handle is obtained.
                        timer.Tag = data; // store device data to re-try later
                        timer.Tick += DelayedMessageGuiDeviceChange;
                        timer.Start();
                    }
                    break;
                case EDeviceChangeAction.UNREGISTER:

                    SiCWin32Helper.Types.DEV_BROADCAST_DEVICEINTERFACE devRegistered;
                    // Unknown handles are ignored. If the OS call fails, the entry is kept and no
                    // message is posted.
                    if (_registeredDevices.TryGetValue(data.hDevNotify.ToInt64(), out devRegistered))
                    {
                        if (SiCWin32Helper.UnregisterDeviceNotification(data.hDevNotify))
                        {
                            _registeredDevices.Remove(data.hDevNotify.ToInt64());
                            // The GUID is sent empty, so receivers must match on the handle.
                            SiCAPIMessageDeviceChanged msgDeviceUnregistered = new SiCAPIMessageDeviceChanged(EDeviceChangeEvent.GUI_DEVICE_UNREGISTERED, "", data.hDevNotify, IntPtr.Zero, IntPtr.Zero);
                            msgDeviceUnregistered.Post();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        protected void DelayedMessageGuiDeviceChange(Object sender, EventArgs args)
        {
            DispatcherTimer timer = (DispatcherTimer)sender;
            // The timer is stopped and detached before the retry, so each timer fires exactly
            // once.
            timer.Stop();
            timer.Tick -= DelayedMessageGuiDeviceChange;
            OnMessageGuiDeviceChange((SiSDeviceChangeData)timer.Tag);
        }

        public void UnregisterDevices()
        {
            // Each handle is released regardless of the call's result, then all records are
            // dropped.
            foreach (long i in _registeredDevices.Keys)
            {
                IntPtr ptr = new IntPtr(i);
                SiCWin32Helper.UnregisterDeviceNotification(ptr);
            }
            _registeredDevices.Clear();
        }

        public bool IsDeviceRegistered(string deviceGuid)
        {
            Guid guid;

            try
            {
                guid = new Guid(deviceGuid);
            }
            catch (Exception)
            {
                // A string that is not a GUID counts as not registered.
                return false; // invalid guid passed, ignore device.
            }

            foreach (SiCWin32Helper.Types.DEV_BROADCAST_DEVICEINTERFACE interf in _registeredDevices.Values)
            {
                Guid ifGuid = interf.dbcc_classguid;
                // A linear scan over the recorded filters comparing class GUIDs; two entries for
                // the same GUID cannot arise because REGISTER checks here first.
                if (ifGuid.CompareTo(guid) == 0)
                {
                    return true;
                }
            }
            return false;
        }


    }
}
