/*
 * Keeps the state of the camera status and calibration views as a single shared object that views
 * can bind to, through property change notifications. Its constructor starts two background STA
 * threads, each running its own WPF dispatcher. The live-view thread owns three acquire displays
 * and the panorama thread owns one, and each exposes whichever of its displays is open. Incoming
 * value messages are queued, and ProcessCAISetValueMsgData turns each one into property updates:
 * calibration images, status text, a text field, a progress bar and a QR code window. The
 * text-field and QR-cancel actions post response messages back through the same message manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using VelleVan;
using VelleVan.Acquire;
using VelleVan.Consts;
using SiCommonGUI.Controls.Acquire;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonResources;
using SiCommonSysResources;
using SiConfiguration;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.Diagnostics;
using SiCommonGUI.Controls;
using FenraNo;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Threading;
using FenraNo.CustomControls;

namespace SiCommonGUI.Managers
{
  public class SiCCameraStatusManager : INotifyPropertyChanged
  {
    
    #region Variables

    /// <summary>
    /// Built on first access through CalibrationLiveStreamControl, and then kept as one instance,
    /// so the layer items collection checks, adds and removes the same object.
    /// </summary>
    FrameworkElement _calibrationLiveStreamControl;

    /// <summary>
    /// Holds the QR code window while a scan is shown, and is null otherwise; the eCAQRCodeScan
    /// case sets and clears it, and CancelQRCodeScan reads it.
    /// </summary>
    SiCModalWindow _QRCodeLiveView;

    /// <summary>
    /// Calibration images based on calibration step state or object such as gridcard, radial mount...
    /// </summary>
    BitmapSource _calibrationImage;

    /// <summary>
    /// Live image stream
    /// </summary>
    SiCAcquireDisplay _selectedLiveStream;

    /// <summary>
    /// Panorama image stream
    /// </summary>
    SiCAcquireDisplay _panoramaLiveStream;

    /// <summary>
    /// Tracks whether SelectedLiveStream currently has a non-null Bitmap; it is recomputed whenever
    /// the selected stream or one of its properties changes.
    /// </summary>
    bool _hasBitmap;

    bool _hasPanoramaBitmap;

    string _statusText;

    string _inputTextValue;

    BitmapSource _deviceImage;

    SiCRelayCommand _cancelQRScanCommand;

    /// <summary>
    /// Set by the *Live messages and read when a calibration state message arrives, to choose which
    /// image dictionary to look in; it returns to None when a live view is switched off.
    /// </summary>
    CalibrationDevice actualDevice;

    /// <summary>
    /// The device whose calibration live view is active; it decides how an eCACalibrationState
    /// value is turned into an image.
    /// </summary>
    private enum CalibrationDevice
    {
      None,
      inEosBlue,
      inEos2,
      inEos2M,
      BlueCam,
      CCTCam,
      ELC,
      QCCCam,
    }
    /// <summary>
    /// Maps InEos calibration states to images. Like the other tables, it is filled once when the
    /// type is first used, so Application.Current must exist by then. A resource key that is not
    /// found stores null, and the "as" cast also gives null for a non-bitmap resource. The last
    /// five states share one general device picture.
    /// </summary>
    static readonly Dictionary<ECAICalibrationState, BitmapSource> IneosCalibrationImagesDictionary = new Dictionary<ECAICalibrationState, BitmapSource>()
    {
      {ECAICalibrationState.eCACalibIneosHandlesTop, Application.Current.TryFindResource("IDI_InEosCameraCalibrationState1") as BitmapSource},
      {ECAICalibrationState.eCACalibIneosCassettePositionA, Application.Current.TryFindResource("IDI_InEosCameraCalibrationState2") as BitmapSource },
      {ECAICalibrationState.eCACalibIneosCassettePositionB, Application.Current.TryFindResource("IDI_InEosCameraCalibrationState3") as BitmapSource },
      {ECAICalibrationState.eCACalibIneosScanFrameLightIntensityCoarse, Application.Current.TryFindResource("IDI_InEosCameraCalibrationState4") as BitmapSource },
      {ECAICalibrationState.eCACalibIneosScanFrameLightIntensityFine, Application.Current.TryFindResource("IDI_InEosCameraCalibrationState5") as BitmapSource },
      {ECAICalibrationState.eCACalibIneosScanFrameExternalTriggerDelay, Application.Current.TryFindResource("IDI_InEosCameraCalibrationState6") as BitmapSource },
      {ECAICalibrationState.eCACalibIneosScanFrameExternalTriggerDelayRangeCoarse, Application.Current.TryFindResource("IDI_InEosBlue420") as BitmapSource },
      {ECAICalibrationState.eCACalibIneosScanFrameExternalTriggerDelayRangeFine, Application.Current.TryFindResource("IDI_InEosBlue420") as BitmapSource },
      {ECAICalibrationState.eCACalibIneosProgressBar, Application.Current.TryFindResource("IDI_InEosBlue420") as BitmapSource },
      {ECAICalibrationState.eCACalibIneosQRCode, Application.Current.TryFindResource("IDI_InEosBlue420") as BitmapSource },
      {ECAICalibrationState.eCACalibIneosCloseXYDoor , Application.Current.TryFindResource("IDI_InEosBlue420") as BitmapSource }
    };

    /// <summary>
    /// The InEos2 table also covers the camera upload steps; the InEos2M table reuses the same
    /// upload state keys with its own pictures, so the same state value shows a different image
    /// depending on actualDevice.
    /// </summary>
    static readonly Dictionary<ECAICalibrationState, BitmapSource> Ineos2CalibrationImagesDictionary = new Dictionary<ECAICalibrationState, BitmapSource>()
    {
      {ECAICalibrationState.eCACalibInEos2Hinge, Application.Current.TryFindResource("IDI_InEos2Calib420") as BitmapSource},
      {ECAICalibrationState.eCACalibInEos2CalibrationPlates, Application.Current.TryFindResource("IDI_InEos2CalibPlate420") as BitmapSource},
      {ECAICalibrationState.eCACalibInEos2CameraUploadSwitchOff, Application.Current.TryFindResource("IDI_InEos2CameraUploadSwitchOff") as BitmapSource},
      {ECAICalibrationState.eCACalibInEos2CameraUploadBootLoader, Application.Current.TryFindResource("IDI_InEos2CameraUploadBootLoader") as BitmapSource},
      {ECAICalibrationState.eCACalibInEos2CameraUploadRun, Application.Current.TryFindResource("IDI_InEos2CameraUploadRun") as BitmapSource},
      {ECAICalibrationState.eCACalibInEos2CameraUploadFinalize, Application.Current.TryFindResource("IDI_InEos2CameraUploadFinalize") as BitmapSource},            
    };

    static readonly Dictionary<ECAICalibrationState, BitmapSource> Ineos2MCalibrationImagesDictionary = new Dictionary<ECAICalibrationState, BitmapSource>()
    {
      {ECAICalibrationState.eCACalibInEos2CameraUploadSwitchOff, Application.Current.TryFindResource("IDI_InEos2MCameraUploadSwitchOff") as BitmapSource},
      {ECAICalibrationState.eCACalibInEos2CameraUploadBootLoader, Application.Current.TryFindResource("IDI_InEos2MCameraUploadBootLoader") as BitmapSource},
      {ECAICalibrationState.eCACalibInEos2CameraUploadRun, Application.Current.TryFindResource("IDI_InEos2MCameraUploadRun") as BitmapSource},
      {ECAICalibrationState.eCACalibInEos2CameraUploadFinalize, Application.Current.TryFindResource("IDI_InEos2MCameraUploadFinalize") as BitmapSource},
    };

    /// <summary>
    /// The CCT table includes the idle, unknown and hardware-version states, which all map to the
    /// general CCT camera picture, so those states reset the view to the device image instead of
    /// leaving the previous step's image.
    /// </summary>
    static readonly Dictionary<ECAICalibrationState, BitmapSource> CCTCAMCalibrationImagesDictionary = new Dictionary<ECAICalibrationState, BitmapSource>()
    {
      {ECAICalibrationState.eCACalibCCTCalibStateRadiusDone, Application.Current.TryFindResource("IDI_CCTCameraCalibrationStateNumber") as BitmapSource },
      {ECAICalibrationState.eCACalibCCTCalibStateSignatureDone, Application.Current.TryFindResource("IDI_CCTCameraCalibrationStateAxial") as BitmapSource },
      {ECAICalibrationState.eCACalibCCTCalibStateTrayPosClass2, Application.Current.TryFindResource("IDI_CCTCameraCalibrationStateNext") as BitmapSource },
      {ECAICalibrationState.eCACalibCCTCalibStateTrayPosClass3, Application.Current.TryFindResource("IDI_CCTCameraCalibrationStateNextDouble") as BitmapSource},
      {ECAICalibrationState.eCACalibCCTCalibStateTrayPosClass1, Application.Current.TryFindResource("IDI_CCTCameraCalibrationStatePrevious") as BitmapSource },
      {ECAICalibrationState.eCACalibCCTCalibStateRadialDone, Application.Current.TryFindResource("IDI_CCTCameraCalibrationStateRadial") as BitmapSource },
      {ECAICalibrationState.eCACalibCCTDC_CalibStateCameraMounting, Application.Current.TryFindResource("IDI_CCTCameraColorCalibrationStateMount") as BitmapSource},
      {ECAICalibrationState.eCACalibCCTDC_CalibStateQRCode, Application.Current.TryFindResource("IDI_CCTCameraColorCalibrationQRCode") as BitmapSource},

      {ECAICalibrationState.eCACalibCCTHardwareVersion, Application.Current.TryFindResource("IDI_CCTCam420") as BitmapSource},

      {ECAICalibrationState.eCACalibCCTCalibStateIdle, Application.Current.TryFindResource("IDI_CCTCam420") as BitmapSource},
      {ECAICalibrationState.eCACalibCCTDC_CalibStateIdle, Application.Current.TryFindResource("IDI_CCTCam420") as BitmapSource},
      {ECAICalibrationState.eCACalibCCTCalibStateUnknown, Application.Current.TryFindResource("IDI_CCTCam420") as BitmapSource},
      {ECAICalibrationState.eCACalibCCTDC_CalibStateUnknown, Application.Current.TryFindResource("IDI_CCTCam420") as BitmapSource}
    };

    /// <summary>
    /// Mirrors the CCT table for the QCC camera, with one extra high-voltage state that also falls
    /// back to the general QCC picture.
    /// </summary>
    static readonly Dictionary<ECAICalibrationState, BitmapSource> QCCCAMCalibrationImagesDictionary = new Dictionary<ECAICalibrationState, BitmapSource>()
    {
      {ECAICalibrationState.eCACalibQCCCalibStateRadiusDone, Application.Current.TryFindResource("IDI_QCCCameraCalibrationStateNumber") as BitmapSource},
      {ECAICalibrationState.eCACalibQCCCalibStateSignatureDone, Application.Current.TryFindResource("IDI_QCCCameraCalibrationStateAxial") as BitmapSource},
      {ECAICalibrationState.eCACalibQCCCalibStateTrayPosClass2, Application.Current.TryFindResource("IDI_QCCCameraCalibrationStateNext") as BitmapSource },
      {ECAICalibrationState.eCACalibQCCCalibStateTrayPosClass3, Application.Current.TryFindResource("IDI_QCCCameraCalibrationStateNextDouble") as BitmapSource},
      {ECAICalibrationState.eCACalibQCCCalibStateTrayPosClass1, Application.Current.TryFindResource("IDI_QCCCameraCalibrationStatePrevious") as BitmapSource },
      {ECAICalibrationState.eCACalibQCCCalibStateRadialDone, Application.Current.TryFindResource("IDI_QCCCameraCalibrationStateRadial") as BitmapSource },
      {ECAICalibrationState.eCACalibQCCDC_CalibStateCameraMounting, Application.Current.TryFindResource("IDI_QCCCameraColorCalibrationStateMount") as BitmapSource},
      {ECAICalibrationState.eCACalibQCCDC_CalibStateQRCode, Application.Current.TryFindResource("IDI_QCCCameraColorCalibrationQRCode") as BitmapSource},

      {ECAICalibrationState.eCACalibQCCHardwareVersion, Application.Current.TryFindResource("IDI_QCCCam420") as BitmapSource},

      {ECAICalibrationState.eCACalibQCCCalibStateIdle, Application.Current.TryFindResource("IDI_QCCCam420") as BitmapSource},
      {ECAICalibrationState.eCACalibQCCDC_CalibStateIdle, Application.Current.TryFindResource("IDI_QCCCam420") as BitmapSource},
      {ECAICalibrationState.eCACalibQCCCalibStateUnknown, Application.Current.TryFindResource("IDI_QCCCam420") as BitmapSource},
      {ECAICalibrationState.eCACalibQCCDC_CalibStateUnknown, Application.Current.TryFindResource("IDI_QCCCam420") as BitmapSource},
      {ECAICalibrationState.eCACalibQCCHighVoltage, Application.Current.TryFindResource("IDI_QCCCam420") as BitmapSource}
    };

    /// <summary>
    /// Only the two tray positions have pictures; any other acquisition index clears the image in
    /// ProcessCAISetValueMsgData.
    /// </summary>
    static readonly Dictionary<ECAIAcquisitionState, BitmapSource> AcquisitionStatesImagesDictionary = new Dictionary<ECAIAcquisitionState, BitmapSource>()
    {
      {ECAIAcquisitionState.eCAAcquisitionTrayA , Application.Current.TryFindResource("IDI_InEosX5_TripleTray_A") as BitmapSource},
      {ECAIAcquisitionState.eCAAcquisitionTrayB , Application.Current.TryFindResource("IDI_InEosX5_TripleTray_B") as BitmapSource},
    };

    // Flag for visibility
    private bool _isVisible = true;
    // Text Input
    private Visibility _textInputVisibility = Visibility.Collapsed;

    /// <summary>
    /// Shown when an eCAStatusText message carries bVal true, and collapsed otherwise.
    /// </summary>
    private Visibility _warningIconVisibility = Visibility.Collapsed;

    private Visibility _progressBarVisibility = Visibility.Collapsed;

    /// <summary>
    /// Both step counters start at -1, meaning no progress message has arrived yet; they are set by
    /// separate messages, so one may change before the other.
    /// </summary>
    private int _currentStepValue = -1;

    private int _maxSteps = -1;

    /// <summary>
    /// Value messages are enqueued by the message handler and handed to ProcessCAISetValueMsgData
    /// through the queue's ProcessCommand event.
    /// </summary>
    private readonly SiCCommandQueue<SCAISetValueMsgData> _messageQueueCAISetValueMsgData;

    private static SiCCameraStatusManager _instance;
    #endregion

    #region Constructor
    /// <summary>
    /// Private so that instances are created only through InitInstance. The order of steps matters:
    /// the stream threads are started first, the queue is created next, and the message
    /// registration runs last, because it passes the queue's Enqueue as a handler.
    /// </summary>
    private SiCCameraStatusManager()
    {
      // Attaches to the dispatcher of whichever thread first calls Instance, so the stream threads
      // are shut down together with that thread's dispatcher.
      Dispatcher.CurrentDispatcher.ShutdownStarted += OnDispatcherShutdownStarted;

      // The event makes the constructor wait until each stream thread has built its displays and
      // published its dispatcher, so LiveStreamDispatcher and PanoramaStreamDispatcher are set
      // once construction returns. The using block disposes the event only after both waits have
      // returned.
      using (AutoResetEvent aes = new AutoResetEvent(false))
      {
        // Live view thread
        Thread tLive = new Thread(LiveThread);
        // WPF objects need an STA thread, and each display belongs to the dispatcher of the thread
        // that created it. As a background thread, it does not keep the process alive.
        tLive.SetApartmentState(ApartmentState.STA);
        tLive.Name = "LiveViewThread";
        tLive.IsBackground = true;
        tLive.Start(aes);
        // Blocks until LiveThread calls Set, before the same event is reused for the panorama
        // thread; this keeps the two handshakes from mixing.
        aes.WaitOne();

        Thread tPana = new Thread(PanoramaThread);
        tPana.SetApartmentState(ApartmentState.STA);
        tPana.Name = "PanoramaThread";
        tPana.IsBackground = true;
        tPana.Start(aes);
        aes.WaitOne();
      }

      // init the communication
      _messageQueueCAISetValueMsgData = new SiCCommandQueue<SCAISetValueMsgData>();
      _messageQueueCAISetValueMsgData.ProcessCommand += ProcessCAISetValueMsgData;

      // The null second argument leaves the command with no can-execute check of its own;
      // CancelQRCodeScan itself ignores the call unless the QR window is active.
      _cancelQRScanCommand = new SiCRelayCommand(CancelQRCodeScan, null);

      RegisterMessages();
    }
    #endregion

    /// <summary>
    /// Asks each stream dispatcher to stop, at Send priority, unless it has already begun shutting
    /// down. The call is asynchronous: the stream thread's Dispatcher.Run then returns, and its
    /// cleanup code runs on that thread.
    /// </summary>
    private void OnDispatcherShutdownStarted(object sender, EventArgs e)
    {
      // shut down the live view and panorama stream threads
      if (LiveStreamDispatcher != null && !LiveStreamDispatcher.HasShutdownStarted)
      {
        LiveStreamDispatcher.BeginInvokeShutdown(DispatcherPriority.Send);
      }

      if (PanoramaStreamDispatcher != null && !PanoramaStreamDispatcher.HasShutdownStarted)
      {
        PanoramaStreamDispatcher.BeginInvokeShutdown(DispatcherPriority.Send);
      }
    }

    /// <summary>
    /// Posts a false eCAQRCodeScan response only while the QR window exists and is active. The
    /// window itself closes only when an eCAQRCodeScan message with bVal false comes back into
    /// ProcessCAISetValueMsgData.
    /// </summary>
    private void CancelQRCodeScan(object parameter)
    {
      if (_QRCodeLiveView != null && _QRCodeLiveView.IsActive)
      {
        SCAISetValueResponse response = new SCAISetValueResponse();
        SCAIValueData valueData = new SCAIValueData();
        // The flag tells the receiver that bVal is the field that carries the value.
        valueData.uiDataTypes = (uint)ECAIValueDataTypeFlags.BooleanVal;
        valueData.bVal = false;
        response.eDataObject = ECAIValueDataObject.eCAQRCodeScan;
        response.ValueData = valueData;

        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageGUICAISetValueResponseLevel3(response));
      }
    }

    #region LiveView
    /// <summary>
    /// Holds the picture that goes with the current calibration step or tray. It is replaced by the
    /// *Live, eCACalibrationState and eCAAcquisitionIndex messages, and set to null when a live
    /// view ends.
    /// </summary>
    public BitmapSource CalibrationImage
    {
      get { return _calibrationImage; }
      set
      {
        if (_calibrationImage != value)
        {
          _calibrationImage = value;
          OnPropertyChanged("CalibrationImage");
        }
      }
    }

    /// <summary>
    /// Set by LiveThread on its own thread before it signals the constructor, and reset to null
    /// after its dispatcher loop ends; callers can use it to marshal work onto the live displays'
    /// thread.
    /// </summary>
    public Dispatcher LiveStreamDispatcher { get; private set; }

    public Dispatcher PanoramaStreamDispatcher { get; private set; }

    /// <summary>
    /// Only UpdateSelectedDisplay assigns this property. The setter moves the PropertyChanged
    /// subscription from the old stream to the new one, so HasBitmap follows only the current
    /// stream, and it recomputes HasBitmap at once.
    /// </summary>
    public SiCAcquireDisplay SelectedLiveStream 
    { 
      get { return _selectedLiveStream; } 
      private set 
      {
        if (_selectedLiveStream != value)
        {
          if (_selectedLiveStream != null)
          {
            _selectedLiveStream.PropertyChanged -= _selectedLiveStream_PropertyChanged;
          }

          _selectedLiveStream = value;

          if (_selectedLiveStream != null)
          {
            _selectedLiveStream.PropertyChanged += _selectedLiveStream_PropertyChanged;
            HasBitmap = _selectedLiveStream.Bitmap != null;
          }
          else
          {
            HasBitmap = false;
          }

          OnPropertyChanged("SelectedLiveStream");
        }
      } 
    }

    /// <summary>
    /// Any property change on the selected stream re-evaluates HasBitmap; the HasBitmap setter
    /// raises events only if the value actually changed.
    /// </summary>
    private void _selectedLiveStream_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      HasBitmap = _selectedLiveStream != null && _selectedLiveStream.Bitmap != null;
    }

    /// <summary>
    /// Follows the same pattern as SelectedLiveStream for the single panorama display;
    /// UpdatePanoramaDisplay sets it to that display while its ImageDisplay is open, and to null
    /// otherwise.
    /// </summary>
    public SiCAcquireDisplay PanoramaLiveStream
    {
      get { return _panoramaLiveStream; }
      private set
      {
        if (_panoramaLiveStream != value)
        {
          if (_panoramaLiveStream != null)
          {
            _panoramaLiveStream.PropertyChanged -= _selectedPanoramaLiveStream_PropertyChanged;
          }

          _panoramaLiveStream = value;

          if (_panoramaLiveStream != null)
          {
            _panoramaLiveStream.PropertyChanged += _selectedPanoramaLiveStream_PropertyChanged;
            HasPanoramaBitmap = _panoramaLiveStream.Bitmap != null;
          }
          else
          {
            HasPanoramaBitmap = false;
          }

          OnPropertyChanged("PanoramaLiveStream");
        }
      }
    }


    private void _selectedPanoramaLiveStream_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      HasPanoramaBitmap = _panoramaLiveStream != null && _panoramaLiveStream.Bitmap != null;
    }

    /// <summary>
    /// The setter raises events only on a real change: first HasBitmapChanged, then PropertyChanged
    /// for HasBitmap.
    /// </summary>
    public bool HasBitmap
    {
      get { return _hasBitmap; }
      set
      {
        if (_hasBitmap != value)
        {
          var old = _hasBitmap;
          _hasBitmap = value;
          OnHasBitmapChanged(old, value);
        }
      }
    }

    public event EventHandler HasBitmapChanged;

    /// <summary>
    /// Copies the delegate into a local first, so a handler removed between the null check and the
    /// call cannot cause a null invocation.
    /// </summary>
    protected virtual void OnHasBitmapChanged(bool oldValue, bool newValue)
    {
      EventHandler handler = HasBitmapChanged;

      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
      OnPropertyChanged("HasBitmap");
    }


    public bool HasPanoramaBitmap
    {
      get { return _hasPanoramaBitmap; }
      set
      {
        if (_hasPanoramaBitmap != value)
        {
          var old = _hasPanoramaBitmap;
          _hasPanoramaBitmap = value;
          OnHasPanoramaBitmapChanged(old, value);
        }
      }
    }

    public event EventHandler HasPanoramaBitmapChanged;

    protected virtual void OnHasPanoramaBitmapChanged(bool oldValue, bool newValue)
    {
      var handler = HasPanoramaBitmapChanged;

      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
      OnPropertyChanged("HasPanoramaBitmap");
    }

    /// <summary>
    /// Starts as true; OnMessageGuiShowLiveView changes it from show-live-image messages.
    /// </summary>
    public bool IsVisible
    {
      get { return _isVisible; }
      set
      {
        if (_isVisible != value)
        {
          _isVisible = value;
          OnPropertyChanged("IsVisible");
        }
      }
    }

    public string StatusText
    {
      get { return _statusText; }
      set
      {
        if (_statusText != value)
        {
          _statusText = value;
          OnPropertyChanged("StatusText");
        }
      }
    }

    public Visibility TextInputVisibility
    {
      get { return _textInputVisibility; }
      set
      {
        if (_textInputVisibility != value)
        {
          _textInputVisibility = value;
          OnPropertyChanged("TextInputVisibility");
        }
      }
    }

    /// <summary>
    /// Holds the text for the input field. A text-field message sets it first, and
    /// SendCalibrationInputText reads it when OK is pressed.
    /// </summary>
    public string InputTextValue
    {
      get { return _inputTextValue; }
      set
      {
        if (_inputTextValue != value)
        {
          _inputTextValue = value;
          OnPropertyChanged("InputTextValue");
        }
      }
    }

    public Visibility WarningIconVisibility
    {
      get { return _warningIconVisibility; }
      set
      {
        if (_warningIconVisibility != value)
        {
          _warningIconVisibility = value;
          OnPropertyChanged("WarningIconVisibility");
        }
      }
    }

    public Visibility ProgressBarVisibility
    {
      get { return _progressBarVisibility; }
      set
      {
        if (_progressBarVisibility != value)
        {
          _progressBarVisibility = value;
          OnPropertyChanged("ProgressBarVisibility");
        }
      }
    }

    public int CurrentStepValue
    {
      get { return _currentStepValue; }
      set
      {
        if (_currentStepValue != value)
        {
          _currentStepValue = value;
          OnPropertyChanged("CurrentStepValue");
        }
      }
    }

    public int MaxSteps
    {
      get { return _maxSteps; }
      set
      {
        if (_maxSteps != value)
        {
          _maxSteps = value;
          OnPropertyChanged("MaxSteps");
        }
      }
    }

    public BitmapSource DeviceImage
    {
      get { return _deviceImage; }
      set
      {
        if (_deviceImage != value)
        {
          _deviceImage = value;
          OnPropertyChanged("DeviceImage");
        }
      }
    }


    public SiCRelayCommand CancelQRSCanCommand
    {
      get { return _cancelQRScanCommand; }
      private set { _cancelQRScanCommand = value; }
    }

    #region Singleton
    /// <summary>
    /// Creates the instance on first access through InitInstance. That first access starts the
    /// stream threads and ties their shutdown to the calling thread's dispatcher.
    /// </summary>
    public static SiCCameraStatusManager Instance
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
        _instance = new SiCCameraStatusManager();
      }
    }
    #endregion

    /// <summary>
    /// Holds the three live displays in priority order. The array is created and cleared only on
    /// the live thread; UpdateSelectedDisplay treats null as "no displays".
    /// </summary>
    private SiCAcquireDisplay[] _acquireDisplays;
    private SiCAcquireDisplay _panoramaDisplay;

    /// <summary>
    /// Thread body for the live view. It builds the three displays, picks the open one, signals the
    /// constructor, and then runs the dispatcher loop until shutdown. After the loop ends, whether
    /// it returned normally or threw, it clears the published state so that bindings see no stream.
    /// </summary>
    private void LiveThread(object sync)
    {
      // Track dispatcher object
      try
      {
        // Update thread dispatcher reference
        LiveStreamDispatcher = Dispatcher.CurrentDispatcher;
        // The same handler is attached to both stream dispatchers; it leaves the event arguments
        // untouched.
        LiveStreamDispatcher.UnhandledException += LiveStreamDispatcher_UnhandledException;

        _acquireDisplays = new SiCAcquireDisplay[]
        {
          CreateAcquireDisplay(SiEDisplayTarget.eBackIllumination),
          CreateAcquireDisplay(SiEDisplayTarget.eFrontIllumination),
          CreateAcquireDisplay(SiEDisplayTarget.eNoIllumination)
        };

        // Picks an initial stream before the constructor is released, so SelectedLiveStream
        // already reflects any display that is open from the start.
        UpdateSelectedDisplay();

        // Signal that this thread is initialized
        (sync as AutoResetEvent).Set();
        // Drops this thread's reference to the event, which the constructor disposes once both
        // threads have signalled.
        sync = null;

        // Blocks here, processing this thread's queue, until the dispatcher is shut down, for
        // example by OnDispatcherShutdownStarted.
        Dispatcher.Run();
      }
      catch (Exception ex)
      {
        // An exception is logged only when development logging is on; in every case, control falls
        // through to the cleanup below.
        if (SiCLogger.IsDevelopmentLoggingEnabled)
        {
          SiCDebugHelper.Error( "{0}", ex);
        }
      }

      // Update thread dispatcher reference
      LiveStreamDispatcher = null;
      // Setting the selected stream to null detaches its handler and makes HasBitmap false, before
      // the per-display handlers are removed.
      SelectedLiveStream = null;
      if (_acquireDisplays != null)
      {
        foreach (var item in _acquireDisplays)
        {
          item.PropertyChanged -= OnDispPropertyChanged;
        }
      }
      _acquireDisplays = null;
      // With the array now null, this leaves SelectedLiveStream as null.
      UpdateSelectedDisplay();
    }

    private void LiveStreamDispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
    }

    /// <summary>
    /// Creates a display, registers it with the display manager for the given illumination target,
    /// and subscribes it so that any change of its properties reselects the open display.
    /// </summary>
    private SiCAcquireDisplay CreateAcquireDisplay(SiEDisplayTarget target)
    {
      var result = new SiCAcquireDisplay();
      SiCAPIAcquireDisplayManager.Instance.SetDisplays(target, result, result.ImageDisplay, true);
      result.PropertyChanged += OnDispPropertyChanged;

      return result;
    }

    private void OnDispPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      UpdateSelectedDisplay();
    }

    /// <summary>
    /// Chooses the first display in the array whose ImageDisplay is open, in the order back, front,
    /// none, or null if none is open. For example, if back is closed and both front and none are
    /// open, front is selected.
    /// </summary>
    private void UpdateSelectedDisplay()
    {
      SiCAcquireDisplay result = null;

      if (_acquireDisplays != null)
      {
        foreach (SiCAcquireDisplay disp in _acquireDisplays)
        {
          if (disp.ImageDisplay.IsOpen)
          {
            result = disp;
            break;
          }
        }
      }

      SelectedLiveStream = result;
    }

    /// <summary>
    /// Works like LiveThread, but for the single panorama display; it publishes
    /// PanoramaStreamDispatcher and signals the constructor before entering its dispatcher loop.
    /// </summary>
    private void PanoramaThread(object sync)
    {
      // Track dispatcher object
      try
      {
        // Update thread dispatcher reference
        PanoramaStreamDispatcher = Dispatcher.CurrentDispatcher;
        PanoramaStreamDispatcher.UnhandledException += LiveStreamDispatcher_UnhandledException;

        _panoramaDisplay = CreatePanoramaDisplay(SiEDisplayTarget.ePanorama);
        UpdatePanoramaDisplay();

        // Signal that this thread is initialized
        (sync as AutoResetEvent).Set();
        sync = null;

        Dispatcher.Run();
      }
      catch (Exception ex)
      {
        if (SiCLogger.IsDevelopmentLoggingEnabled)
        {
          SiCDebugHelper.Error( "{0}", ex);
        }
      }

      // Update thread dispatcher reference
      PanoramaStreamDispatcher = null;
      // Clearing the stream detaches its property handler and sets HasPanoramaBitmap to false.
      PanoramaLiveStream = null;

      if (_panoramaDisplay != null)
      {
        _panoramaDisplay.PropertyChanged -= OnDispPropertyChanged;
      }
      _panoramaDisplay = null;
      UpdatePanoramaDisplay();
    }

    /// <summary>
    /// Differs from CreateAcquireDisplay only in its handler: changes on this display update the
    /// panorama stream, not the live selection.
    /// </summary>
    private SiCAcquireDisplay CreatePanoramaDisplay(SiEDisplayTarget target)
    {
      var result = new SiCAcquireDisplay();
      SiCAPIAcquireDisplayManager.Instance.SetDisplays(target, result, result.ImageDisplay, true);
      result.PropertyChanged += OnPanoDispPropertyChanged;

      return result;
    }

    void OnPanoDispPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      UpdatePanoramaDisplay();
    }

    /// <summary>
    /// Exposes the panorama display only while its ImageDisplay is open; a closed or missing
    /// display gives null.
    /// </summary>
    private void UpdatePanoramaDisplay()
    {
      SiCAcquireDisplay result = null;
      if (_panoramaDisplay != null && _panoramaDisplay.ImageDisplay.IsOpen)
      {
        result = _panoramaDisplay;
      }

      PanoramaLiveStream = result;
    }
    #endregion

    private FrameworkElement CalibrationLiveStreamControl
    {
      get
      {
        if (_calibrationLiveStreamControl == null)
        {
          _calibrationLiveStreamControl = new Controls.Acquire.SiCAcquireCalibrationControl();
        }
        return _calibrationLiveStreamControl;
      }
    }

    #region CommunicationMessages

    /// <summary>
    /// Subscribe to CAI message methods
    /// </summary>
    private void RegisterMessages()
    {
      // Value messages are only enqueued here; their processing happens later, through the queue's
      // ProcessCommand event.
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAISetValueLevel3)).Register(_messageQueueCAISetValueMsgData.Enqueue);

      // Show-live-image messages skip the queue and go straight to OnMessageGuiShowLiveView.
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAIShowLiveImageLevel3)).Register<SiSShowLiveImageParams>(OnMessageGuiShowLiveView);
    }

    /// <summary>
    /// Unsubscribe from CAI message methods
    /// </summary>
    private void UnregisterMessages()
    {
      // Removes the same two registrations made by RegisterMessages, using the same handler
      // delegates so they can be matched.
      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAISetValueLevel3)).Unregister(_messageQueueCAISetValueMsgData.Enqueue);

      SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUICAIShowLiveImageLevel3)).Unregister<SiSShowLiveImageParams>(OnMessageGuiShowLiveView);
    }

    /// <summary>
    /// Process the value data
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args">Data</param>
    private void ProcessCAISetValueMsgData(object sender, SiCHandledEventArgs<SCAISetValueMsgData> args)
    {
      // Dispatches on eDataObject. Within ValueData, bVal is usually an on/off or visible flag,
      // iVal a state or number, and sVal text. Data objects that are not listed are ignored.
      var aCAIds = args.Data;
      switch (aCAIds.eDataObject)
      {
        case ECAIValueDataObject.eCAQCCCamIcon:
          DeviceImage = Application.Current.TryFindResource("IDI_QCCCam420") as BitmapSource;
          break;
        case ECAIValueDataObject.eCACCTCamIcon:
          DeviceImage = Application.Current.TryFindResource("IDI_CCTCam420") as BitmapSource;
          break;

        // Each *Live case follows one pattern. On true, it records the device, adds the shared
        // calibration control to the configuration layer if it is not already there, and shows the
        // device's starting image. On false, it resets the device to None, clears the image and
        // removes the control.
        case ECAIValueDataObject.eCABlueCamLive:
          if (args.Data.ValueData.bVal)
          {
            actualDevice = CalibrationDevice.BlueCam;
            if (!SiCConfigurationLayerManager.Instance.Items.Contains(CalibrationLiveStreamControl))
            {
              SiCConfigurationLayerManager.Instance.Items.Add(CalibrationLiveStreamControl);
            }
            CalibrationImage = Application.Current.TryFindResource("IDI_BlueCam420") as BitmapSource;
          }
          else
          {
            actualDevice = CalibrationDevice.None;
            CalibrationImage = null;
            SiCConfigurationLayerManager.Instance.Items.Remove(CalibrationLiveStreamControl);
          }
          break;
        case ECAIValueDataObject.eCAIneosCameraCalibrationLive:
          if (args.Data.ValueData.bVal)
          {
            actualDevice = CalibrationDevice.inEosBlue;
            if (!SiCConfigurationLayerManager.Instance.Items.Contains(CalibrationLiveStreamControl))
            {
              SiCConfigurationLayerManager.Instance.Items.Add(CalibrationLiveStreamControl);
            }
            CalibrationImage = Application.Current.TryFindResource("IDI_InEosBlue420") as BitmapSource;
          }
          else
          {
            actualDevice = CalibrationDevice.None;
            CalibrationImage = null;
            SiCConfigurationLayerManager.Instance.Items.Remove(CalibrationLiveStreamControl);
          }
          break;

        case ECAIValueDataObject.eCAInEos2CameraCalibrationLive:
          if (args.Data.ValueData.bVal)
          {
            actualDevice = CalibrationDevice.inEos2;
            if (!SiCConfigurationLayerManager.Instance.Items.Contains(CalibrationLiveStreamControl))
            {
              SiCConfigurationLayerManager.Instance.Items.Add(CalibrationLiveStreamControl);
            }
            // The InEos2 variants start with no image; a picture appears only once a calibration
            // state found in their table arrives.
            CalibrationImage = null;
          }
          else
          {
            actualDevice = CalibrationDevice.None;
            CalibrationImage = null;
            SiCConfigurationLayerManager.Instance.Items.Remove(CalibrationLiveStreamControl);
          }
          break;

        case ECAIValueDataObject.eCAInEos2MCameraCalibrationLive:
          if (args.Data.ValueData.bVal)
          {
            actualDevice = CalibrationDevice.inEos2M;
            if (!SiCConfigurationLayerManager.Instance.Items.Contains(CalibrationLiveStreamControl))
            {
              SiCConfigurationLayerManager.Instance.Items.Add(CalibrationLiveStreamControl);
            }
            CalibrationImage = null;
          }
          else
          {
            actualDevice = CalibrationDevice.None;
            CalibrationImage = null;
            SiCConfigurationLayerManager.Instance.Items.Remove(CalibrationLiveStreamControl);
          }
          break;
        
        // The meaning of the state depends on the device recorded by the last *Live message. For
        // example, after eCACCTCameraCalibrationLive true, an iVal equal to
        // eCACalibCCTCalibStateRadialDone shows the CCT radial image. A state that is not in that
        // device's table leaves the current image in place, and for None, BlueCam and ELC every
        // state is ignored.
        case ECAIValueDataObject.eCACalibrationState:

          //Check the type of calibration state that is coming
          switch (actualDevice)
          {
            case CalibrationDevice.None:
            case CalibrationDevice.BlueCam:
            case CalibrationDevice.ELC:
              break;
            case CalibrationDevice.QCCCam:
              // The ContainsKey check keeps an unknown state value from throwing
              // KeyNotFoundException on the indexer.
              if (QCCCAMCalibrationImagesDictionary.ContainsKey((ECAICalibrationState)aCAIds.ValueData.iVal))
              {
                CalibrationImage = QCCCAMCalibrationImagesDictionary[(ECAICalibrationState)aCAIds.ValueData.iVal];
              }
              break;
            case CalibrationDevice.CCTCam:
              if (CCTCAMCalibrationImagesDictionary.ContainsKey((ECAICalibrationState)aCAIds.ValueData.iVal))
              {
                CalibrationImage = CCTCAMCalibrationImagesDictionary[(ECAICalibrationState)aCAIds.ValueData.iVal];
              }
              break;
            case CalibrationDevice.inEosBlue:
              if (IneosCalibrationImagesDictionary.ContainsKey((ECAICalibrationState)aCAIds.ValueData.iVal))
              {
                CalibrationImage = IneosCalibrationImagesDictionary[(ECAICalibrationState)aCAIds.ValueData.iVal];
              }
              break;
            case CalibrationDevice.inEos2:
              if (Ineos2CalibrationImagesDictionary.ContainsKey((ECAICalibrationState)aCAIds.ValueData.iVal))
              {
                CalibrationImage = Ineos2CalibrationImagesDictionary[(ECAICalibrationState)aCAIds.ValueData.iVal];
              }
              break;
            case CalibrationDevice.inEos2M:
              if (Ineos2MCalibrationImagesDictionary.ContainsKey((ECAICalibrationState)aCAIds.ValueData.iVal))
              {
                CalibrationImage = Ineos2MCalibrationImagesDictionary[(ECAICalibrationState)aCAIds.ValueData.iVal];
              }
              break;
          }

          break;


        case ECAIValueDataObject.eCACCTCameraCalibrationLive:
          if (args.Data.ValueData.bVal)
          {
            actualDevice = CalibrationDevice.CCTCam;
            if (!SiCConfigurationLayerManager.Instance.Items.Contains(CalibrationLiveStreamControl))
            {
              SiCConfigurationLayerManager.Instance.Items.Add(CalibrationLiveStreamControl);
            }
            CalibrationImage = Application.Current.TryFindResource("IDI_CCTCam420") as BitmapSource;
          }
          else
          {
            actualDevice = CalibrationDevice.None;
            CalibrationImage = null;
            SiCConfigurationLayerManager.Instance.Items.Remove(CalibrationLiveStreamControl);
          }
          break;

        case ECAIValueDataObject.eCAQCCCameraCalibrationLive:
          if (args.Data.ValueData.bVal)
          {
            actualDevice = CalibrationDevice.QCCCam;
            if (!SiCConfigurationLayerManager.Instance.Items.Contains(CalibrationLiveStreamControl))
            {
              SiCConfigurationLayerManager.Instance.Items.Add(CalibrationLiveStreamControl);
            }
            CalibrationImage = Application.Current.TryFindResource("IDI_QCCCam420") as BitmapSource;
          }
          else
          {
            actualDevice = CalibrationDevice.None;
            CalibrationImage = null;
            SiCConfigurationLayerManager.Instance.Items.Remove(CalibrationLiveStreamControl);
          }
          break;

        case ECAIValueDataObject.eCAAcquisitionIndex:
          ECAIAcquisitionState actualState;
          // TryParse on the number's text succeeds for any integer, even one that is not a named
          // member. For example, iVal 99 parses to (ECAIAcquisitionState)99, reaches the default
          // branch, and clears the image.
          if (Enum.TryParse(aCAIds.ValueData.iVal.ToString(), out actualState))
          {
            switch (actualState)
            {
              case ECAIAcquisitionState.eCAAcquisitionTrayA:
              case ECAIAcquisitionState.eCAAcquisitionTrayB:
                if (AcquisitionStatesImagesDictionary.ContainsKey(actualState))
                {
                  CalibrationImage = AcquisitionStatesImagesDictionary[actualState];

                }
                break;
              default:
                CalibrationImage = null;
                break;
            }
          }
          break;

        // True opens one borderless modal QR window; a second true is ignored while that window
        // exists. False closes the window and forgets it, so the next true creates a new one.
        case ECAIValueDataObject.eCAQRCodeScan:
          // Show or close the QR code live view
          if (args.Data.ValueData.bVal)
          {
            if (_QRCodeLiveView == null)
            {
              _QRCodeLiveView = new SiCModalWindow() { HasCloseButton = false, HasHeader = false };

              _QRCodeLiveView.Content = new Controls.Acquire.SiCQRCodeScanDisplay();

              _QRCodeLiveView.Show();
            }
          }
          else
          {
            if (_QRCodeLiveView != null)
            {
              _QRCodeLiveView.Close();
              _QRCodeLiveView = null;
            }
          }
          break;

        // The text is taken from sVal, while bVal decides whether the warning icon is shown
        // alongside it.
        case ECAIValueDataObject.eCAStatusText:
          StatusText = aCAIds.ValueData.sVal;
          if (args.Data.ValueData.bVal)
          {
            WarningIconVisibility = Visibility.Visible;
          }
          else
          {
            WarningIconVisibility = Visibility.Collapsed;
          }
          break;

        // True switches the context bar into input mode: it shows the field, removes page
        // navigation, and adds OK and Cancel, which post the typed text or an empty response.
        // False hides the field and removes only the OK and Cancel options.
        case ECAIValueDataObject.eCATextField:
          InputTextValue = aCAIds.ValueData.sVal;
          if (args.Data.ValueData.bVal)
          {
            //gui is waiting for user input - enable flags
            TextInputVisibility = Visibility.Visible;
            // unregister menu items
            SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.eMIF_PreviousPage, null);
            SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.eMIF_NextPage, null);
            // register OK - Send response
            SiCContextBarManager.Instance.RegisterOption(SiEInputTextFieldButtons.eITFB_Ok, new SiCRelayCommand(SendCalibrationInputText), null, false);
            // register Cancel - send empty response
            SiCContextBarManager.Instance.RegisterOption(SiEInputTextFieldButtons.eITFB_Cancel, new SiCRelayCommand(CancelInputText), null, false);
          }
          else
          {
            TextInputVisibility = Visibility.Collapsed;
            SiCContextBarManager.Instance.UnregisterOption(SiEInputTextFieldButtons.eITFB_Ok, null);
            SiCContextBarManager.Instance.UnregisterOption(SiEInputTextFieldButtons.eITFB_Cancel, null);
          }
          break;

        // The step comes from iVal and the visibility from bVal; the maximum arrives separately
        // through eCAProgressBarMaxSteps.
        case ECAIValueDataObject.eCAProgressBarStep:
          CurrentStepValue = aCAIds.ValueData.iVal;

          if (args.Data.ValueData.bVal)
          {
            ProgressBarVisibility = Visibility.Visible;
          }
          else
          {
            ProgressBarVisibility = Visibility.Collapsed;
          }

          break;

        case ECAIValueDataObject.eCAProgressBarMaxSteps:
          MaxSteps = aCAIds.ValueData.iVal;
          break;
      }
    }

    /// <summary>
    /// Ignores a null message; otherwise it copies the show flag into IsVisible.
    /// </summary>
    private void OnMessageGuiShowLiveView(SiSShowLiveImageParams data)
    {
      if (data != null && data.m_bShow != null)
      {
        IsVisible = data.m_bShow;
      }
    }

    /// <summary>
    /// If user sets a text and press Ok button, there is a response which sends the text
    /// </summary>
    /// <param name="obj"></param>
    public void SendCalibrationInputText(object obj)
    {
      // Posts the current InputTextValue typed as eString, with the same data object that
      // CancelInputText uses; the receiver tells the two apart by the data type.
      SCAISetValueResponse response = new SCAISetValueResponse();
      var valueData = new SCAIValueData();
      valueData.uiDataTypes = (uint)EDataType.eString;
      valueData.sVal = InputTextValue;
      response.eDataObject = ECAIValueDataObject.eCATextFieldResponse;
      response.ValueData = valueData;

      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageGUICAISetValueResponseLevel3(response));
    }

    /// <summary>
    /// If user cancels the text input, an empty value is sent
    /// </summary>
    /// <param name="obj"></param>
    public void CancelInputText(object obj)
    {
      SCAISetValueResponse response = new SCAISetValueResponse();
      var valueData = new SCAIValueData();
      // The eDataUnknown type, together with the empty string, marks a cancel, so that an empty
      // string sent with OK can still be told apart from one.
      valueData.uiDataTypes = (uint)EDataType.eDataUnknown;
      valueData.sVal = string.Empty;
      response.eDataObject = ECAIValueDataObject.eCATextFieldResponse;
      response.ValueData = valueData;

      SiCAPIMessageManager.Instance.Post(new SiCAPIMessageGUICAISetValueResponseLevel3(response));
    }
    #endregion

    #region INotifyPropertyChanged Members
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged on the calling thread, which can be a stream thread when the change
    /// comes from a display's property event.
    /// </summary>
    protected void OnPropertyChanged(string propertyName)
    {
      // The handler is copied into a local first, so a subscriber that is removed after the null
      // check cannot cause a null call.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion
  }
}
