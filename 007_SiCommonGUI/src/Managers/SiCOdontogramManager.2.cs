/*
 * Holds one application-wide odontogram setting and converts or classifies tooth numbers for
 * display. SetValue messages from MessageDelegatesHandler are put into a SiCCommandQueue. When the
 * queue processes a message that carries an INT value for the interface config id, the value is
 * stored in the Odontogram dependency property. The property's change callback then tells each
 * SiIOdontogramConsumer found under the main window about the new type. The single instance is
 * created lazily, and it subscribes to messages only once it exists.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.MessageHandler;
using FenraNo;
using FenraNo.Base;
using System;
using System.Windows;


namespace SiCommonGUI.Managers
{
    public class SiCOdontogramManager : DependencyObject
    {
        #region Types
        public enum SiEToothType
        {
            None,
            Incisor,
            Canine,
            Premolar,
            Molar,
        }

        public enum SiEJawType
        {
            None,
            Upper,
            Lower
        }
        #endregion

        #region Fields
        /// <summary>
        /// Incoming messages are buffered here rather than handled at once;
        /// OnMessageQueue_ProcessCommand is the handler the queue calls for each item.
        /// </summary>
        private SiCCommandQueue<SiSSetValueMsgData> messageQueueMsgData;

        private static SiCOdontogramManager instance;
        #endregion

        #region Properties
        public SiEOdontogramType Odontogram
        {
            get { return (SiEOdontogramType)GetValue(OdontogramProperty); }
            set { SetValue(OdontogramProperty, value); }
        }

        public static readonly DependencyProperty OdontogramProperty =
                DependencyProperty.Register("Odontogram",     // Owner property name
                typeof(SiEOdontogramType),                    // Property type
                typeof(SiCOdontogramManager),                 // Owner type
                new FrameworkPropertyMetadata(default(SiEOdontogramType), OdontogramPropertyChanged));

        /// <summary>
        /// WPF calls this only when the effective value actually changes, so receiving the same
        /// odontogram type twice notifies consumers once.
        /// </summary>
        private static void OdontogramPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCOdontogramManager manager = sender as SiCOdontogramManager;
            if (manager != null)
            {
                SiEOdontogramType newValue = (SiEOdontogramType)args.NewValue;
                SiEOdontogramType oldValue = (SiEOdontogramType)args.OldValue;
                manager.NotifyOdontogramConsumer();
            }
        }

        /// <summary>
        /// Each read goes through InitInstance, so the first access creates the manager and starts
        /// its message subscription.
        /// </summary>
        public static SiCOdontogramManager Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }
        #endregion


        #region Singleton
        /// <summary>
        /// Being internal, other code in the assembly can call this to create the instance, and so
        /// begin listening for messages, before anything reads Instance.
        /// </summary>
        internal static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCOdontogramManager();
            }
        }

        /// <summary>
        /// The subscription is to a static event, so from here on the handler keeps this instance
        /// reachable for the life of the process.
        /// </summary>
        private SiCOdontogramManager()
        {
            this.messageQueueMsgData = new SiCCommandQueue<SiSSetValueMsgData>();
            this.messageQueueMsgData.ProcessCommand += OnMessageQueue_ProcessCommand;

            //Register for new interface SetValue messages
            MessageDelegatesHandler.InterfaceSetValueMsgData += MessageDelegatesHandler_InterfaceSetValueMsgData;
        }
        #endregion

        #region EventHandlers

        private void MessageDelegatesHandler_InterfaceSetValueMsgData(object sender, SetValueMsgDataEventArgs e)
        {
            this.OnMessageArrived(e.Data);
        }

        public void OnMessageArrived(SiSSetValueMsgData data)
        {
            this.messageQueueMsgData.Enqueue(data);
        }

        /// <summary>
        /// All other messages are ignored. The integer is cast straight to SiEOdontogramType, so
        /// the sender's value must match one of its members.
        /// </summary>
        protected void OnMessageQueue_ProcessCommand(object sender, FenraNo.SiCHandledEventArgs<SiSSetValueMsgData> args)
        {
            if ((args.Data.ValueData.uiDataTypes == (uint)SiEDataTypes.INT) &&
                   (args.Data.eDataObject == EValueDataObject.InterfaceConfigId))
            {
                this.Odontogram = (SiEOdontogramType)args.Data.ValueData.iVal;
            }
        }
        #endregion

        /// <summary>
        /// Transforms the tooth number to the actually displayed tooth number
        /// </summary>
        /// <param name="toothInternational">The tooth number if ToothIntl odontogram is used</param>
        /// <returns></returns>
        public uint GetToothNoForActualOdontogram(uint toothInternational)
        {
            uint retVal = toothInternational;
            // Only SiAmerican changes the number; with any other odontogram the input comes back
            // unchanged, e.g. 11 stays 11.
            switch (this.Odontogram)
            {
                case SiEOdontogramType.SiAmerican:
                    retVal = (uint)SiCAPIOdontogramm.InternationalToAmerican((int)toothInternational);
                    break;
                default:
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Calls all subscribers, that the Odontogram changed
        /// </summary>
        public void NotifyOdontogramConsumer()
        {
            // The search starts at Application.Current.MainWindow, so consumers in other top-level
            // windows are not reached.
            foreach (var dependencyObject in SiCVisualTreeTools.FindChildren(Application.Current.MainWindow, typeof(SiIOdontogramConsumer)))
            {
                ((SiIOdontogramConsumer)dependencyObject).OdontogramChanged(this.Odontogram);
            }
        }

        /// <summary>
        /// Only the last digit is used: 23 gives 3, which is Canine, and 36 gives 6, which is
        /// Molar. A last digit of 0 or 9 throws NotSupportedException. The quadrant digit is not
        /// checked, so 93 still returns Canine.
        /// </summary>
        public static SiCOdontogramManager.SiEToothType GetToothType(uint toothInternational)
        {
            SiCOdontogramManager.SiEToothType type = SiEToothType.None;

            switch (toothInternational % 10)
            {
                case 1:
                case 2:
                    type = SiEToothType.Incisor;
                    break;
                case 3:
                    type = SiEToothType.Canine;
                    break;
                case 4:
                case 5:
                    type = SiEToothType.Premolar;
                    break;
                case 6:
                case 7:
                case 8:
                    type = SiEToothType.Molar;
                    break;
                default:
                    throw new NotSupportedException("Diese Zahnnummer gibt es nicht");
            }

            return type;
        }

        public static SiCOdontogramManager.SiEJawType GetJawType(uint toothInternational)
        {
            SiCOdontogramManager.SiEJawType type = SiEJawType.None;

            // Thresholds: 31 and above, e.g. 41, is Lower; 11 to 30, e.g. 25, is Upper; 10 or less
            // stays None.
            if (toothInternational > 30u)
                // Lower jaw
                type = SiEJawType.Lower;
            else if(toothInternational > 10u)
                // Upper jaw
                type = SiEJawType.Upper;

            return type;
        }


        /// <summary>
        /// Tooth-Recognition 
        /// </summary>
        /// <param name="toothnumber">refers to tooth (valid are n1 .. n8 with n=1..4, everything else is not a tooth)</param>
        /// <returns>if its in range return true, otherwise false</returns>
        public static bool IsTooth(int toothnumber)
        {
            // Integer division yields the quadrant digit and the remainder the position. For 47,
            // that gives 4 and 7, so true; for 49, 50, 111 or any negative number, the result is
            // false.
            return (((toothnumber / 10 <= 4 && toothnumber / 10 >= 1) && (toothnumber % 10 <= 8 && toothnumber % 10 >= 1))) ? true : false;
        }
    }
}
