/*
 * Turns a Lua call into a tooth-selector response message and sends it to the selection list
 * manager. It also tracks whether each jaw still has an enabled tooth button. The constructor
 * hooks the IsEnabledChanged event of every tooth button on the canvas. Each change rescans the
 * buttons and writes IsUpperJawEnabled and IsLowerJawEnabled, whose change callbacks raise
 * PropertyChanged for binding listeners. DeviceInfo messages fill DeviceSerialNo, and an attached
 * property carries restoration element info onto tooth buttons. The virtual click hooks and
 * UseDoubleClickDelay are no-op defaults for derived controls to override.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Markup;
using SiCommonGUI.Managers;
using System.Diagnostics.CodeAnalysis;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Base;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Interaction logic for SiRToothSelectorControl.xaml
    /// </summary>
    [SiCLuaAutoRegister("cadcam.gui.admin")]
    public partial class SiCToothSelectorControl : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        #region Lua Functions

        /// <summary>
        /// Arguments are positional and each is optional; a missing argument leaves that field as
        /// the freshly created info object holds it.
        /// </summary>
        [SiCLuaFunction("ToothSelectorItemResponse", "usage: ToothSelectorItemResponse(\"nStartTooth\", \"nStopTooth\", \"sBridgeID\", \"sRestorationElementID\", \"eResponseType\") ")]
        public static void LuaToothSelectorItemResponse(object sender, SiCAPILuaEventArgs args)
        {
            // The message always targets the tooth selector with a Set click, so only the response
            // info varies between calls.
            SiSMessageWFASelectionListData msgSelectionListData = new SiSMessageWFASelectionListData();
            msgSelectionListData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.ToothSelector);
            msgSelectionListData.selectionClickType = SiESelectionClickType.Set;
            msgSelectionListData.m_ToothSelectorItemResponseInfo = new SiSToothSelectorItemResponseInfo();

            // Int32.TryParse writes 0 into the field when the text does not parse, so an argument
            // such as "abc" yields start tooth 0 rather than keeping the earlier value.
            if (0 < args.Parameters.Count)
            {
                // StartTooth                
                Int32.TryParse(args.Parameters[0].ToString(), out msgSelectionListData.m_ToothSelectorItemResponseInfo.m_nStartTooth);
            }

            if (1 < args.Parameters.Count)
            {
                // StopTooth
                Int32.TryParse(args.Parameters[1].ToString(), out msgSelectionListData.m_ToothSelectorItemResponseInfo.m_nStopTooth);
            }

            // Only a non-empty string is taken, so a number or an empty string in this slot leaves
            // the bridge ID untouched.
            if (2 < args.Parameters.Count && args.Parameters[2] is string && !String.IsNullOrEmpty((string)args.Parameters[2]))
            {
                // BridgeID
                msgSelectionListData.m_ToothSelectorItemResponseInfo.m_sBridgeID = args.Parameters[2].ToString();
            }

            if (3 < args.Parameters.Count && args.Parameters[3] is string && !String.IsNullOrEmpty((string)args.Parameters[3]))
            {
                // RestorationElementID
                msgSelectionListData.m_ToothSelectorItemResponseInfo.m_sRestorationElementID = args.Parameters[3].ToString();
            }

            // Starts at 0 so that a missing or unparseable response type still casts to a value:
            // with four arguments, the response type becomes (SiEResponseType)0.
            int intAssistValue = 0;
            if (4 < args.Parameters.Count)
            {
                // ResponseType
                Int32.TryParse(args.Parameters[4].ToString(), out intAssistValue);                
            }

            // The integer is cast as is, so "3" gives (SiEResponseType)3 whether or not that value
            // has a named member.
            msgSelectionListData.m_ToothSelectorItemResponseInfo.m_eResponseType = (SiEResponseType)intAssistValue;

            SiCSelectionListManager.Instance.Send(msgSelectionListData);
        }
        #endregion

        #region get/set RestorationElementInfo

        // Using a DependencyProperty as the backing store for RestorationElementInfo.
        public static readonly DependencyProperty RestorationElementInfoProperty
            = DependencyProperty.RegisterAttached("RestorationElementInfo", typeof(SiSRestorationElementSelectionInfo), typeof(SiCToothSelectorControlAdministration), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Returns null when nothing was set, the metadata default.
        /// </summary>
        public static SiSRestorationElementSelectionInfo GetRestorationElementInfo(DependencyObject obj)
        {
            return (SiSRestorationElementSelectionInfo)obj.GetValue(RestorationElementInfoProperty);
        }

        /// <summary>
        /// Validation runs after SetValue, so the tooth button revalidates its description against
        /// the value just stored; other objects only store it.
        /// </summary>
        public static void SetRestorationElementInfo(DependencyObject obj, SiSRestorationElementSelectionInfo value)
        {
            obj.SetValue(RestorationElementInfoProperty, value);
            if (obj is SiCToothSelectorToothButtonControl)
            {
                ((SiCToothSelectorToothButtonControl)obj).ValidateToothDescription();
            }
        }
        #endregion

        /// <summary>
        /// Defaults to true, so both jaws read as enabled until the first tooth button changes its
        /// enabled state.
        /// </summary>
        public static readonly DependencyProperty IsUpperJawEnabledProperty
            = DependencyProperty.Register("IsUpperJawEnabled", typeof(Boolean), typeof(SiCToothSelectorControl), new FrameworkPropertyMetadata(true, new PropertyChangedCallback(IsUpperJawEnabledPropertyChanged)));

        public Boolean IsUpperJawEnabled
        {
            get
            {
                return (Boolean)GetValue(IsUpperJawEnabledProperty);
            }
            set
            {
                SetValue(IsUpperJawEnabledProperty, value);
            }
        }

        /// <summary>
        /// WPF calls this only when the value actually changes, so PropertyChanged fires once per
        /// real transition of the flag.
        /// </summary>
        private static void IsUpperJawEnabledPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCToothSelectorControl self = sender as SiCToothSelectorControl;
            if (null != self)
            {
                Boolean value = (Boolean)args.NewValue;
            }

            self.InvokePropertyChanged(new PropertyChangedEventArgs("IsUpperJawEnabled"));
        }

        public static readonly DependencyProperty IsLowerJawEnabledProperty
            = DependencyProperty.Register("IsLowerJawEnabled", typeof(Boolean), typeof(SiCToothSelectorControl), new FrameworkPropertyMetadata(true, new PropertyChangedCallback(IsLowerJawEnabledPropertyChanged)));

        public Boolean IsLowerJawEnabled
        {
            get
            {
                return (Boolean)GetValue(IsLowerJawEnabledProperty);
            }
            set
            {
                SetValue(IsLowerJawEnabledProperty, value);
            }
        }

        /// <summary>
        /// Mirrors the upper jaw callback: the dependency property change is forwarded as a
        /// PropertyChanged event for INotifyPropertyChanged listeners.
        /// </summary>
        private static void IsLowerJawEnabledPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCToothSelectorControl self = sender as SiCToothSelectorControl;
            if (null != self)
            {
                Boolean value = (Boolean)args.NewValue;
            }

            self.InvokePropertyChanged(new PropertyChangedEventArgs("IsLowerJawEnabled"));
        }


        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SiCToothSelectorControl()
            : base()
        {
            // InitializeComponent must run first because it fills canvasButtons, which
            // RegisterToothEnabledChangedAction walks; before it, no tooth buttons exist to hook.
            InitializeComponent();
            // DeviceInfo is a static event, so the handler below runs for each DeviceInfo message
            // while this control is subscribed.
            MessageHandler.MessageDelegatesHandler.DeviceInfo += new EventHandler<MessageHandler.DeviceInfoEventArgs>(MessageDelegatesHandler_DeviceInfo);            

            // register the name of control and call the delegate that is specified in the xaml window class
            RegisterToothEnabledChangedAction();
        }

        /// <summary>
        /// This method initializes the DeviceSerialNo Property with the serial number sent by the DeviceInfo message.
        /// </summary>
        /// <param name="sender">The sender.An instance of MessageDelegatesHandler object</param>
        /// <param name="e">MessageHandler.DeviceInfoEventArgs object</param>
        private void MessageDelegatesHandler_DeviceInfo(object sender, MessageHandler.DeviceInfoEventArgs e)
        {
            // The numeric serial number is stored as its decimal string form.
            DeviceSerialNo = e.Data.uiSerialNumber.ToString();
        }

        #endregion

        #region Serial Property
        /// <summary>
        /// Gets or sets the DeviceSerialNo.
        /// The DeviceSerialNo is specified in the implementation of the member DEL_DeviceInfo event handler
        /// </summary>
        public string DeviceSerialNo
        {
            get { return (string)GetValue(DeviceSerialNoProperty); }
            set { SetValue(DeviceSerialNoProperty, value); }
        }
        /// <summary>
        /// DeviceSerialNo property definition.
        /// </summary>
        //Using a DependencyProperty as the backing store for DeviceSerialNo. 
        public static readonly DependencyProperty DeviceSerialNoProperty =
            DependencyProperty.Register("DeviceSerialNo", typeof(string), typeof(SiCToothSelectorToothButtonControl), new FrameworkPropertyMetadata(new PropertyChangedCallback(DeviceSerialNoPropertyChanged)));

        /// <summary>
        /// Registered as the change callback but does nothing, so setting DeviceSerialNo has no
        /// side effects here.
        /// </summary>
        static void DeviceSerialNoPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }
        #endregion

        #region control properties
        #region UseDoubleClickDelay
        /// <summary>
        /// Base control never asks for a double-click delay; derived controls override this to
        /// change click handling.
        /// </summary>
        internal virtual bool UseDoubleClickDelay
        {
            get
            {
                return false;
            }
        }
        #endregion
        #endregion

        #region event declarations
        #region OnButtonClick
        /// <summary>
        /// Empty hook; a derived control supplies the reaction to a single click on a tooth button.
        /// </summary>
        internal virtual void OnButtonClick(SiCToothSelectorToothButtonControl button)
        {

        }
        #endregion

        #region OnButtonDoubleClick
        internal virtual void OnButtonDoubleClick(SiCToothSelectorToothButtonControl button)
        {

        } 
        #endregion
        #endregion

        /// <summary>
        /// Only subscribes and does not compute an initial state, so the jaw flags keep their
        /// default true until some button's enabled state changes.
        /// </summary>
        protected void RegisterToothEnabledChangedAction()
        {
            foreach (UIElement uiElement in this.canvasButtons.Children)
            {
                if (uiElement is SiCToothSelectorToothButtonControl)
                {
                    var toothButton = uiElement as SiCToothSelectorToothButtonControl;
                    if (null != toothButton)
                    {
                        // The anonymous handler captures this control, so any single button
                        // toggling enabled triggers a full rescan of both jaws.
                        toothButton.IsEnabledChanged += delegate(Object s, DependencyPropertyChangedEventArgs args)
                        {
                            ValidateJawEnabledState();
                        };
                    }
                }
            }
        }        

        /// <summary>
        /// A jaw counts as enabled when at least one of its tooth buttons is enabled; e.g. only
        /// tooth 11 enabled gives upper true, lower false, if GetJawType puts 11 in the upper jaw.
        /// </summary>
        protected void ValidateJawEnabledState()
        {
            Boolean IsUpperJawLocal = false;
            Boolean IsLowerJawLocal = false;

            foreach (UIElement uiElement in this.canvasButtons.Children)
            {
                if (uiElement is SiCToothSelectorToothButtonControl)
                {
                    var toothButton = uiElement as SiCToothSelectorToothButtonControl;
                    if (null != toothButton)
                    {
                        // The jaw comes from the tooth number alone, via the odontogram manager,
                        // not from the button's position on the canvas.
                        switch (SiCOdontogramManager.GetJawType((UInt32)toothButton.ToothNumber))
                        {
                            case SiCOdontogramManager.SiEJawType.Upper:
                                IsUpperJawLocal = IsUpperJawLocal || toothButton.IsEnabled;
                                break;

                            case SiCOdontogramManager.SiEJawType.Lower:
                                IsLowerJawLocal = IsLowerJawLocal || toothButton.IsEnabled;
                                break;

                            default:
                            // A tooth number in neither jaw throws, which ends the scan before the
                            // flags below are written, so both keep their previous values.
                            throw new NotSupportedException();
                        }

                        // Once both flags are true no further button can change them, so the scan
                        // stops early.
                        if (IsUpperJawLocal && IsLowerJawLocal)
                        {
                            break;
                        }
                    }
                }
            }
            // Setting through the dependency properties lets their callbacks raise PropertyChanged
            // when a flag flips.
            IsUpperJawEnabled = IsUpperJawLocal;
            IsLowerJawEnabled = IsLowerJawLocal;
        }

        #region INotifyPropertyChanged interface
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this control as sender; when no handler is attached it does
        /// nothing.
        /// </summary>
        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion
    }
}
