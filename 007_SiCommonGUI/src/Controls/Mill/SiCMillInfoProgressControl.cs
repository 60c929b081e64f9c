/*
 * Shows progress for one mill as a WPF control. The constructor picks a chamber icon brush from
 * application resources, based on the device type looked up for the mill's target ID. Progress
 * messages registered in RegisterMessages are pushed into a command queue and come back through
 * its ProcessCommand event. The queue handler drops messages meant for another target, sets the
 * title text and the clamped progress value, and passes the message on to the base class's
 * ProcessProxyProgressCommand. MillInfoParams, set once in the constructor, is the shared state
 * that decides which messages belong to this control.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.Mill.Status;
using FenraNo;
using FenraNo.Base;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SiCommonGUI.Controls.Mill
{
    public class SiCMillInfoProgressControl : SiCMillInfoControl
    {
        /// <summary>
        /// The three progress properties are protected and form a 0..1 range by default: minimum
        /// 0.0, maximum 1.0, and value 0.0 until a matching message arrives.
        /// </summary>
        protected static readonly DependencyProperty ProgressMinimumProperty;
        protected static readonly DependencyProperty ProgressMaximumProperty;
        protected static readonly DependencyProperty ProgressValueProperty;
        /// <summary>
        /// Holds the icon chosen in setupImage; it defaults to null and stays null if the named
        /// resource isn't found.
        /// </summary>
        public static readonly DependencyProperty ChamberIconBrushProperty;

        #region "DependencyProperty Properties"

        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Minimum value of progress indicator")]
        protected double ProgressMinimum
        {
            get { return (double)GetValue(ProgressMinimumProperty); }
            set { SetValue(ProgressMinimumProperty, value); }
        }

        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Maximum value of progress indicator")]
        protected double ProgressMaximum
        {
            get { return (double)GetValue(ProgressMaximumProperty); }
            set { SetValue(ProgressMaximumProperty, value); }
        }

        [System.ComponentModel.Category("Content"), System.ComponentModel.Description("Current value of progress indicator")]
        protected double ProgressValue
        {
            get { return (double)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }

        public Brush ChamberIconBrush
        {
            get { return (Brush)GetValue(ChamberIconBrushProperty); }
            set { SetValue(ChamberIconBrushProperty, value); }
        }

        #endregion

        /// <summary>
        /// In each progress registration, the arguments after the default mean: re-arrange the
        /// parent and re-render on change, no change or coerce callbacks, animation prohibited (the
        /// true), and bindings update their source on every change. With no coerce callback,
        /// nothing here keeps ProgressValue between the minimum and maximum; the queue handler
        /// clamps it instead.
        /// </summary>
        static SiCMillInfoProgressControl()
        {
            // Initial Value
            ProgressMinimumProperty = 
                DependencyProperty.Register("ProgressMinimum",
                typeof(double),
                typeof(SiCMillInfoProgressControl),
                new FrameworkPropertyMetadata(0.0,
                    FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                    null, null, true, UpdateSourceTrigger.PropertyChanged));

            // Initial Value
            ProgressMaximumProperty =
                DependencyProperty.Register("ProgressMaximum",
                typeof(double),
                typeof(SiCMillInfoProgressControl),
                new FrameworkPropertyMetadata(1.0,
#pragma warning disable CS0618 // Consider using WPF 4.0 and later way to change Target Framework
                    FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender,
#pragma warning restore CS0618 // Consider using WPF 4.0 and later way to change Target Framework
                    null, null, true, UpdateSourceTrigger.PropertyChanged));

            // Initial Value
            ProgressValueProperty =
                DependencyProperty.Register("ProgressValue",
                typeof(double),
                typeof(SiCMillInfoProgressControl),
                new FrameworkPropertyMetadata(0.0,
#pragma warning disable CS0618 // Consider using WPF 4.0 and later way to change Target Framework
                    FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender,
#pragma warning restore CS0618 // Consider using WPF 4.0 and later way to change Target Framework
                    null, null, true, UpdateSourceTrigger.PropertyChanged));

            ChamberIconBrushProperty = DependencyProperty.Register("ChamberIconBrush", typeof(Brush), typeof(SiCMillInfoProgressControl),
            new FrameworkPropertyMetadata(null));

            // Makes WPF look up the default style keyed by this type, so a template defined for
            // SiCMillInfoProgressControl applies instead of the base class's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMillInfoProgressControl), new FrameworkPropertyMetadata(typeof(SiCMillInfoProgressControl)));
        }

        /// <summary>
        /// Buffers incoming progress messages; each one queued by OnMessageArrived is handed back
        /// through the ProcessCommand event, whose handler is attached in the constructor.
        /// </summary>
        private readonly SiCCommandQueue<SiSNewMillUpdateProgressParams> messageQueueMillGuiProxyProgress;

        /// <summary>
        /// The queue handler is attached first, then MillInfoParams is stored and the icon chosen.
        /// The target ID must convert to a uint, and a device type with no icon case in setupImage
        /// makes this constructor throw NotImplementedException.
        /// </summary>
        public SiCMillInfoProgressControl(SiSNewMillInfoParams millInfoParams)
        {
            messageQueueMillGuiProxyProgress = new SiCCommandQueue<SiSNewMillUpdateProgressParams>();
            messageQueueMillGuiProxyProgress.ProcessCommand += OnMessageQueueMillGuiProxyProgress_ProcessCommand;

            MillInfoParams = millInfoParams;
            uint uiSerialNumber = Convert.ToUInt32(millInfoParams.keyContext.GetTargetID());
            setupImage(getDeviceTypeFromSerialNumber(uiSerialNumber));
            return;
        }

        /// <summary>
        /// Only forwards to SiCMillStatusManager.Instance, with the target ID used as the serial
        /// number key.
        /// </summary>
        private SiEDeviceType getDeviceTypeFromSerialNumber(uint uiSerialNumber)
        {
            SiEDeviceType type = SiCMillStatusManager.Instance.GetDeviceType(uiSerialNumber);

            return type;
        }

        /// <summary>
        /// Every case that finds an icon returns; cases that break, and any type not listed, fall
        /// to the throw after the switch, so deDeviceTypeMCXL2 gets IDI_MCXLBURCHANGECS while
        /// deDeviceTypeInlab throws. TryFindResource gives null for a missing key, and the as cast
        /// gives null for a resource that isn't a Brush, so the icon can end up null without an
        /// exception.
        /// </summary>
        private void setupImage(SiEDeviceType type)
        {
            switch (type)
            {
                    case SiEDeviceType.deDeviceTypeNone:
                        break;
                    case SiEDeviceType.deDeviceTypeMCL:
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCLBURCHANGECS") as Brush;
                        return;
                    case SiEDeviceType.deDeviceTypeMCLLithium:
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCLBURCHANGELS") as Brush;
                        return;
                    case SiEDeviceType.deDeviceTypeMCXL:
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCXLBURCHANGECS") as Brush;
                        return;
                    case SiEDeviceType.deDeviceTypeMCXLLithium:
                    case SiEDeviceType.deDeviceTypeMCXLC4Lithium:
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCXLBURCHANGELS") as Brush;
                        return;
                    case SiEDeviceType.deDeviceTypeInlab:
                        break;
                    case SiEDeviceType.deDeviceTypeInlab22:
                        break;
                    case SiEDeviceType.deDeviceTypeInlab2x38:
                        break;
                    case SiEDeviceType.deDeviceTypeSpeedfireFurnace:
                        break;
                    case SiEDeviceType.deDeviceTypeSpeedfireSinterMaterials:
                        break;
                    case SiEDeviceType.deDeviceTypeMulti:
                        break;
                    // MCXL2, MCXL2 Lithium and both Atlas types reuse the key of deDeviceTypeMCXL,
                    // with no check of the info type.
                    case SiEDeviceType.deDeviceTypeMCXL2:
                    case SiEDeviceType.deDeviceTypeMCXL2Lithium:
                    case SiEDeviceType.deDeviceTypeAtlasMill:
                    case SiEDeviceType.deDeviceTypeAtlasMillSiroDC5:
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCXLBURCHANGECS") as Brush;
                        return;
                    case SiEDeviceType.deDeviceTypeTscanWand:
                        break;
                    case SiEDeviceType.deDeviceTypeTscan3D:
                        break;
                    case SiEDeviceType.deDeviceTypeSpeedfireFurnaceN7N8:
                        break;
                    case SiEDeviceType.deDeviceTypeSpeedfireKiln:
                        break;
                    case SiEDeviceType.deDeviceTypeInLabProfire:
                        break;
                    case SiEDeviceType.deDeviceTypeInLabProfireC5:
                        break;
                    // deDeviceTypeMCXLC4 has its own key, while its Lithium variant shares the
                    // MCXL Lithium icon above.
                    case SiEDeviceType.deDeviceTypeMCXLC4:
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCD12BURCHANGE") as Brush;
                        return;
                    default:
                        break;
            }
            throw new NotImplementedException("SiEDeviceType not supported");
        }

        /// <summary>
        /// Adds the level-3 progress message to the base registrations, with OnMessageArrived as
        /// its handler.
        /// </summary>
        protected override void RegisterMessages()
        {
            base.RegisterMessages();
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillUpdateProgressLevel3)).Register(new SiCAPIMessageHandler<SiSNewMillUpdateProgressParams>.MsgDelegate(OnMessageArrived));
        }

        public override void UnregisterMessages()
        {
            base.UnregisterMessages();
            // Removes the same handler method that RegisterMessages added, after the base
            // unregistration.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUINewMillUpdateProgressLevel3)).Unregister(new SiCAPIMessageHandler<SiSNewMillUpdateProgressParams>.MsgDelegate(OnMessageArrived));
        }
        
        /// <summary>
        /// Does no filtering or processing itself; every message goes into the queue and is dealt
        /// with in the ProcessCommand handler.
        /// </summary>
        protected void OnMessageArrived(SiSNewMillUpdateProgressParams data)
        {
            messageQueueMillGuiProxyProgress.Enqueue(data);
        }

        /// <summary>
        /// A message counts as this control's only when target, target kind and target ID all equal
        /// those of MillInfoParams; the IDs are compared with CompareTo, where zero means equal. A
        /// null message, or any mismatch, returns before anything is changed.
        /// </summary>
        protected void OnMessageQueueMillGuiProxyProgress_ProcessCommand(object sender,
                                                          SiCHandledEventArgs<SiSNewMillUpdateProgressParams> args)
        {
            SiSNewMillUpdateProgressParams progressParams = args.Data;

            if (progressParams == null)
            {
                return;
            }

            if ((progressParams.keyContext.GetTarget() != MillInfoParams.keyContext.GetTarget()) ||
                (progressParams.keyContext.GetTargetKind() != MillInfoParams.keyContext.GetTargetKind()) ||
                (progressParams.keyContext.GetTargetID().CompareTo(MillInfoParams.keyContext.GetTargetID()) != 0))
            {
                // Not for us
                return;
            }

            // Title
            TitleMessageText = progressParams.sProgressInfo;

            // Clamp value to the range 0..1
            ProgressValue = Math.Min(Math.Max(progressParams.dProgress, 0.0), 1.0);

            // Runs only for messages that passed the target check, after TitleMessageText and
            // ProgressValue are already updated. The value was clamped first, so a dProgress of
            // 1.3 is stored as 1.0, -0.2 as 0.0, and 0.45 unchanged.
            ProcessProxyProgressCommand(progressParams);

        }

    }

}
